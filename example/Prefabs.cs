// The prefabs the scenes and scripts instantiate. Prefabs are assets: made once, they belong to
// no scene and outlive level loads. Art is blank: mesh slots without meshes.
using UnityEngine;

public static class Prefabs
{
	public static GameObject itemPreview, submenuButton, sled, mud, shadowPlane, wheels, mufflers;
	public static GameObject[] trucks;
	public static UIAtlas atlas;

	public static void Create()
	{
		// Creation runs once per process. The menu scene calls this on every load, and once atlas
		// is set, later calls return at once and keep the first set of prefabs.
		if (atlas != null)
			return;
		atlas = Engine.CreatePrefab("Atlas").AddComponent<UIAtlas>();

		// Wheels and mufflers are made before the trucks because Truck copies these two fields
		// into each truck's WheelManager and MufflerManager; made later, the trucks would hold
		// null. The wheels prefab gets 15 mesh children, and the mufflers prefab gets 9 pipes plus
		// one smoke child.
		wheels = Engine.CreatePrefab("Wheels");
		for (int i = 1; i <= 15; i++)
			Scenes.Make("FrontWheel00" + i, wheels.transform).AddComponent<MeshFilter>();
		mufflers = Engine.CreatePrefab("Mufflers");
		for (int i = 1; i <= 9; i++)
			Scenes.Make("Pipe00" + i, mufflers.transform).AddComponent<MeshFilter>();
		Scenes.Make("Smoke", mufflers.transform).AddComponent<MeshFilter>();

		// The index into this array is the truck class that Catalogue.Truck passes, 0 to 4, so
		// this order must stay in step with the shop's truck list.
		string[] classes = { "Work Stock", "2.6\" Turbo", "3.0\" Turbo", "Pro Modified", "RWD" };
		trucks = new GameObject[classes.Length];
		for (int i = 0; i < classes.Length; i++)
			trucks[i] = Truck(classes[i] + " Truck");

		itemPreview = Engine.CreatePrefab("Item Preview");
		itemPreview.AddComponent<ShopItemPreview>().previewPointTransform = Scenes.Make("Preview Point", itemPreview.transform).transform;

		submenuButton = Engine.CreatePrefab("Submenu Button");
		submenuButton.AddComponent<UISprite>().spriteName = "Button";
		submenuButton.AddComponent<BoxCollider>();
		submenuButton.AddComponent<ShopMenuCategoryButton>();
		Scenes.Make("Label", submenuButton.transform).AddComponent<UILabel>();

		sled = Engine.CreatePrefab("Sled");
		SledManager sledManager = sled.AddComponent<SledManager>();
		sledManager.weightTransform = Scenes.Make("Weight", sled.transform).transform;
		// The sled wheels sit 3 units either side of centre, 1 up and 8 along z. The weight is set
		// to travel 20 units along local z, from z 10 to z -10.
		sledManager.leftWheelTransform = Scenes.Make("Left Sled Wheel", sled.transform, -3f, 1f, 8f).transform;
		sledManager.rightWheelTransform = Scenes.Make("Right Sled Wheel", sled.transform, 3f, 1f, 8f).transform;
		sledManager.weightLocalStartPosition = new Vector3(0f, 2f, 10f);
		sledManager.weightLocalEndPosition = new Vector3(0f, 2f, -10f);

		mud = Engine.CreatePrefab("Mud");
		mud.AddComponent<ParticleSystem>();
		shadowPlane = Engine.CreatePrefab("Shadow Plane");
		shadowPlane.AddComponent<MeshFilter>();
	}

	// The body is child 0, then two left and two right wheel mounts.
	static GameObject Truck(string name)
	{
		GameObject truck = Engine.CreatePrefab(name);
		Scenes.Make("Body", truck.transform).AddComponent<MeshFilter>();
		WheelManager wheelManager = truck.AddComponent<WheelManager>();
		wheelManager.wheelsPrefab = wheels;
		// Each mount array lists front, then rear. Fronts are at z -12 and rears at z 10, the left
		// side at x -4 and the right at x 4, all 2 units up.
		wheelManager.leftWheelMounts = new Transform[] { Scenes.Make("Left Front Mount", truck.transform, -4f, 2f, -12f).transform, Scenes.Make("Left Rear Mount", truck.transform, -4f, 2f, 10f).transform };
		wheelManager.rightWheelMounts = new Transform[] { Scenes.Make("Right Front Mount", truck.transform, 4f, 2f, -12f).transform, Scenes.Make("Right Rear Mount", truck.transform, 4f, 2f, 10f).transform };
		truck.AddComponent<MufflerManager>().mufflersPrefab = mufflers;
		return truck;
	}
}
