// Builds what the game's scenes hold, as Unity would load them: the menu scene (level 0) and the
// pull arena (levels 1 and 2), with the public fields set as the scripts expect. Art is blank:
// objects without meshes or textures.
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Levels 1 and 2 are built by the same method, so both load the same pull arena.
	/// </summary>
	public static void Register()
	{
		Engine.RegisterLevel(0, BuildMenu);
		Engine.RegisterLevel(1, BuildPull);
		Engine.RegisterLevel(2, BuildPull);
	}

	/// <summary>
	/// The parent is set before the local position, so x, y and z are relative to the parent. With
	/// no parent they are relative to the world origin. All three default to 0.
	/// </summary>
	internal static GameObject Make(string name, Transform parent = null, float x = 0f, float y = 0f, float z = 0f)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static UILabel Label(string name, Transform parent, string text = "")
	{
		UILabel label = Make(name, parent).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	static UISprite Sprite(string name, Transform parent, string spriteName)
	{
		UISprite sprite = Make(name, parent).AddComponent<UISprite>();
		sprite.spriteName = spriteName;
		return sprite;
	}

	// A tappable sprite with its script, and a child label "NAME Label" when text is given.
	static T Button<T>(string name, Transform parent, string text = null, string spriteName = "") where T : MonoBehaviour, new()
	{
		// Passing null text makes no label, while "" makes an empty one. The action buttons pass
		// "" so that LabelOf can find their label later.
		GameObject go = Sprite(name, parent, spriteName).gameObject;
		go.AddComponent<BoxCollider>();
		if (text != null)
			Label(name + " Label", go.transform, text);
		return go.AddComponent<T>();
	}

	static UILabel LabelOf(Component button)
	{
		// Looks for the child named after the button plus " Label", so it works only for buttons
		// made with non-null text. For example, "Shop Action" gives "Shop Action Label".
		return button.transform.FindChild(button.name + " Label").GetComponent<UILabel>();
	}

	static AudioClip[] Clips(int count)
	{
		AudioClip[] clips = new AudioClip[count];
		for (int i = 0; i < count; i++)
			clips[i] = new AudioClip();
		return clips;
	}

	static void BuildMenu()
	{
		// Prefabs must exist before the menus are built: BuildShop uses the atlas, item preview
		// and submenu button, and Catalogue.Shop reads Prefabs.trucks.
		Prefabs.Create();

		// FadeManager keeps this object, and so every manager on it, across levels. It is made first:
		// the shop, which the navigation opens in its Awake, asks the PurchaseManager.
		GameObject managers = Make("Managers");
		managers.AddComponent<FadeManager>().loadingFont = new Font();
		SoundManager sound = managers.AddComponent<SoundManager>();
		sound.musicClip = new AudioClip();
		sound.engineClip = new AudioClip();
		sound.menuSoundEffects = Clips(3);
		sound.engineSoundEffects = Clips(4);
		managers.AddComponent<AdvertsManager>();
		// If level 0 loads again, a second Managers object is made. The new PurchaseManager finds
		// an instance already set and destroys this whole object in its Awake, and the
		// ReviewManager does the same.
		managers.AddComponent<PurchaseManager>();
		managers.AddComponent<ScoreCentral>();
		managers.AddComponent<ReviewManager>();
		managers.AddComponent<AnalyticsManager>();

		GameObject camera = Make("Main Camera");
		// The tag makes this the camera that Camera.main returns.
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();

		GameObject mainMenu = Make("Main Menu");
		string[] menus = { "Shop", "Garage", "Service", "Pull" };
		for (int i = 0; i < menus.Length; i++)
			Button<NavigationButton>(menus[i] + " Button", mainMenu.transform, menus[i]).buttonType = (NavigationMenuType)(i + 1);
		OptionsMenuOpenButton optionsButton = Button<OptionsMenuOpenButton>("Options Button", mainMenu.transform, "Options");
		Button<AchievementsButton>("Achievements Button", mainMenu.transform, "Achievements");

		// OptionsMenuCloseButton and PointsDialog hide and show the bar as a whole, while NavigationManager
		// hides only the grid of buttons in it, on the main menu.
		GameObject navigationBar = Make("Navigation Bar");
		UIGrid buttonGrid = Make("Navigation Buttons", navigationBar.transform).AddComponent<UIGrid>();
		// Cell width 160 spaces the grid's buttons: Back first, then one Nav button per menu.
		buttonGrid.cellWidth = 160f;
		Button<NavigationButton>("Back Button", buttonGrid.transform, "Back").buttonType = NavigationMenuType.Back;
		NavigationMenuItem[] items = new NavigationMenuItem[5];
		items[0] = new NavigationMenuItem { menuType = NavigationMenuType.Main, menuObject = mainMenu };
		// The menus are built in the order of the menus array, so menuObjects[i] and the button
		// cast to i + 1 name the same menu. menuObjects[0], the shop, is read again for the
		// preview corners.
		GameObject[] menuObjects = { BuildShop(), BuildGarage(), BuildService(), BuildPullMenu() };
		for (int i = 0; i < menus.Length; i++)
		{
			NavigationButton navButton = Button<NavigationButton>("Nav " + menus[i], buttonGrid.transform, menus[i]);
			navButton.buttonType = (NavigationMenuType)(i + 1);
			// Garage, for example, is i = 1: its Nav button gets type 2 and goes into items[2],
			// along with that button's sprite.
			items[i + 1] = new NavigationMenuItem { menuType = navButton.buttonType, menuObject = menuObjects[i], menuButtonSprite = navButton.GetComponent<UISprite>() };
		}

		GameObject options = Make("Options Menu");
		optionsButton.optionsMenuObject = options;
		OptionsMenuToggleMusic music = Button<OptionsMenuToggleMusic>("Music Toggle", options.transform, "Music");
		music.tickBoxSprite = Sprite("Music Tick", music.transform, "");
		OptionsMenuToggleSoundFx soundFx = Button<OptionsMenuToggleSoundFx>("Sound FX Toggle", options.transform, "Sound FX");
		soundFx.tickBoxSprite = Sprite("Sound FX Tick", soundFx.transform, "");
		Button<OptionsMenuRestorePurchasesButton>("Restore Purchases", options.transform, "Restore Purchases");
		OptionsMenuCloseButton close = Button<OptionsMenuCloseButton>("Options Close", options.transform, "Close");
		close.optionsMenuObject = options;
		close.navigationBarObject = navigationBar;
		close.mainMenuObject = mainMenu;
		// The options menu is wired while active and deactivated only at the end, so it starts
		// hidden.
		options.SetActive(false);

		NavigationManager navigation = Make("Navigation").AddComponent<NavigationManager>();
		navigation.menuButtonGrid = buttonGrid;
		// The navigation gets the grid and all five items; items[0], the main menu, has no button
		// sprite.
		navigation.menuItems = items;

		// Made after the navigation, so that its Start comes after the one that shows the main menu.
		GameObject pointsDialog = Make("Points Dialog");
		PointsDialog dialog = pointsDialog.AddComponent<PointsDialog>();
		dialog.mainMenuObject = mainMenu;
		dialog.navigationBarObject = navigationBar;
		Label("Points Message", pointsDialog.transform, "Your points have been topped up to 50.");
		Button<PointsDialogCloseButton>("Points Close", pointsDialog.transform, "OK");

		GameObject previewCamera = Make("Preview Camera");
		previewCamera.AddComponent<Camera>();
		UIViewport viewport = previewCamera.AddComponent<UIViewport>();
		// These names must match the objects BuildShop makes under Shop Selection.
		Transform shopSelection = menuObjects[0].transform.FindChild("Shop Selection");
		viewport.topLeft = shopSelection.FindChild("Preview Top Left");
		viewport.bottomRight = shopSelection.FindChild("Preview Bottom Right");
	}

	static ItemCarousel Carousel(string menuName, Transform parent)
	{
		// Names derive from menuName: "Shop" gives "Shop Carousel", "Shop Items", "Shop Left" and
		// "Shop Right". The arrows are siblings of the carousel under parent and have no label.
		// Only the right one sets moveRight.
		ItemCarousel carousel = Make(menuName + " Carousel", parent).AddComponent<ItemCarousel>();
		carousel.itemGrid = Make(menuName + " Items", carousel.transform).AddComponent<UIGrid>();
		carousel.itemPreviewPrefab = Prefabs.itemPreview;
		Button<ItemCarouselNavigationButton>(menuName + " Left", parent, null, "ArrowLeft").carousel = carousel;
		ItemCarouselNavigationButton right = Button<ItemCarouselNavigationButton>(menuName + " Right", parent, null, "ArrowRight");
		right.carousel = carousel;
		right.moveRight = true;
		return carousel;
	}

	static Transform Bar(string name, Transform graph, string spriteName)
	{
		GameObject bar = Sprite(name, graph, spriteName).gameObject;
		// Each graph bar is returned inactive, and the graph holds its transform.
		bar.SetActive(false);
		return bar.transform;
	}

	static GameObject BuildShop()
	{
		GameObject shopObject = Make("Shop Menu");
		Transform shop = shopObject.transform;
		ShopMenu menu = shopObject.AddComponent<ShopMenu>();
		menu.shopCategories = Catalogue.Shop();
		menu.shopItemsAtlas = Prefabs.atlas;
		menu.creditsLabel = Label("Credits", shop);
		menu.currentTruckLabel = Label("Current Truck", shop);

		// The category buttons slide out to the left as the submenu buttons slide in.
		Transform buttons = Make("Shop Buttons", shop, 152f).transform;
		string[] categories = { "Trucks", "Engine", "Turbo", "Extras", "Points" };
		for (int i = 0; i < categories.Length; i++)
		{
			ShopMenuCategoryButton categoryButton = Button<ShopMenuCategoryButton>(categories[i], buttons, categories[i]);
			// The cast follows the categories array, whose order matches Catalogue.Shop's
			// categories.
			categoryButton.category = (ShopMenuCategoryType)i;
			categoryButton.subCategoryIndex = -1;
		}
		ButtonCarousel buttonCarousel = shopObject.AddComponent<ButtonCarousel>();
		// The submenu grid is a child of Shop Buttons, 301 along x from it. That object is the
		// carousel's movingTransform, so moving it carries the category buttons (152 along x from
		// the shop) and the submenu grid together.
		buttonCarousel.buttonGrid = Make("Submenu Grid", buttons, 301f).AddComponent<UIGrid>();
		buttonCarousel.buttonPrefab = Prefabs.submenuButton;
		buttonCarousel.movingTransform = buttons;
		menu.buttonCarousel = buttonCarousel;

		GameObject selection = Make("Shop Selection", shop);
		menu.selectionPanelObject = selection;
		menu.itemCarousel = Carousel("Shop", selection.transform);
		menu.itemNameLabel = Label("Item Name", selection.transform);
		menu.itemCostLabel = Label("Item Cost", selection.transform);
		// Empty text still makes the label child, which LabelOf then hands to the menu.
		ShopMenuActionButton action = Button<ShopMenuActionButton>("Shop Action", selection.transform, "");
		action.carousel = menu.itemCarousel;
		menu.shopActionButtonLabel = LabelOf(action);
		HPGraph graph = Make("HP Graph", selection.transform).AddComponent<HPGraph>();
		// Each of the low, mid and high bands gets a gain bar (GraphUp) and a loss bar
		// (GraphDown), six in all, all starting inactive.
		graph.lowBarHigh = Bar("Low HP Gain", graph.transform, "GraphUp");
		graph.lowBarLow = Bar("Low HP Loss", graph.transform, "GraphDown");
		graph.medBarHigh = Bar("Mid HP Gain", graph.transform, "GraphUp");
		graph.medBarLow = Bar("Mid HP Loss", graph.transform, "GraphDown");
		graph.highBarHigh = Bar("High HP Gain", graph.transform, "GraphUp");
		graph.highBarLow = Bar("High HP Loss", graph.transform, "GraphDown");
		menu.itemGraph = graph;
		// The corners of the 3D preview's view, on the UI camera's orthographic plane.
		Make("Preview Top Left", selection.transform, -0.5f, 0.5f);
		// The area runs from -0.5 to 0.5 across and from 0.5 down to -0.3, so it is 1 unit wide
		// and 0.8 high.
		Make("Preview Bottom Right", selection.transform, 0.5f, -0.3f);

		GameObject iapWindow = Make("IAP Window", shop);
		Label("IAP Message", iapWindow.transform);
		// The IAP close button is given the selection panel. The window itself is not deactivated
		// here; only shopObject is.
		Button<IapNotificationWindow>("IAP Close", iapWindow.transform, "OK").selectionPanelObject = selection;
		menu.iapNotificationWindowObject = iapWindow;
		// The shop is built while active and deactivated last; the navigation holds it as its Shop
		// item.
		shopObject.SetActive(false);
		return shopObject;
	}

	static GameObject BuildGarage()
	{
		GameObject garageObject = Make("Garage Menu");
		Transform garage = garageObject.transform;
		GarageMenu menu = garageObject.AddComponent<GarageMenu>();
		string[] tabs = { "Height", "Rims", "Stacks" };
		for (int i = 0; i < tabs.Length; i++)
		{
			GarageMenuCategoryButton tab = Button<GarageMenuCategoryButton>(tabs[i] + " Tab", garage, tabs[i]);
			// Tabs take GarageMenuMode values 0 to 2 in array order, and only the first, Height,
			// is the default.
			tab.newMode = (GarageMenuMode)i;
			tab.isDefault = i == 0;
		}
		UISlider slider = Make("Height Slider", garage).AddComponent<UISlider>();
		// The slider's event receiver is the garage object, which carries GarageMenu.
		slider.eventReceiver = garageObject;
		menu.heightSliderObject = slider.gameObject;
		GarageMenuLeftRightButton left = Button<GarageMenuLeftRightButton>("Garage Left", garage, null, "ArrowLeft");
		// Only the left button sets left; the right one keeps the field's default.
		left.left = true;
		GarageMenuLeftRightButton right = Button<GarageMenuLeftRightButton>("Garage Right", garage, null, "ArrowRight");
		GarageMenuActionButton action = Button<GarageMenuActionButton>("Garage Action", garage, "");
		menu.actionButtonLabel = LabelOf(action);
		// The two arrows and the action button are handed over as one group.
		menu.navigationObjects = new GameObject[] { left.gameObject, right.gameObject, action.gameObject };
		menu.itemDescriptionLabel = Label("Garage Description", garage);
		menu.selectionPanelTransform = Make("Garage Preview", garage).transform;
		menu.itemPreviewPrefab = Prefabs.itemPreview;
		garageObject.SetActive(false);
		return garageObject;
	}

	static GameObject BuildService()
	{
		GameObject serviceObject = Make("Service Menu");
		Transform service = serviceObject.transform;
		ServiceMenu menu = serviceObject.AddComponent<ServiceMenu>();
		menu.serviceCategories = Catalogue.Service();
		menu.serviceItemsAtlas = Prefabs.atlas;
		string[] tabs = { "Fuel", "Engine Oil", "Gear Oil" };
		for (int i = 0; i < tabs.Length; i++)
		{
			ServiceMenuCategoryButton tab = Button<ServiceMenuCategoryButton>(tabs[i] + " Tab", service, tabs[i]);
			// Fuel, Engine Oil and Gear Oil take ServiceMenuCategoryType values 0 to 2, in the
			// same order as Catalogue.Service. Fuel is the default.
			tab.category = (ServiceMenuCategoryType)i;
			tab.isDefault = i == 0;
		}
		menu.itemCarousel = Carousel("Service", service);
		menu.itemNameLabel = Label("Service Item Name", service);
		menu.itemCostLabel = Label("Service Item Cost", service);
		ServiceMenuActionButton action = Button<ServiceMenuActionButton>("Service Action", service, "");
		action.carousel = menu.itemCarousel;
		menu.serviceActionButtonLabel = LabelOf(action);
		UISprite fuelBar = Sprite("Fuel Bar", service, "FuelBar");
		// Each status script sits on its own sprite's object and is given that sprite.
		fuelBar.gameObject.AddComponent<ServiceMenuFuelStatus>().fillSprite = fuelBar;
		UISprite engineOilLight = Sprite("Engine Oil Light", service, "");
		engineOilLight.gameObject.AddComponent<ServiceMenuEngineOilStatus>().lightSprite = engineOilLight;
		UISprite gearOilLight = Sprite("Gear Oil Light", service, "");
		gearOilLight.gameObject.AddComponent<ServiceMenuGearOilStatus>().lightSprite = gearOilLight;
		serviceObject.SetActive(false);
		return serviceObject;
	}

	static GameObject BuildPullMenu()
	{
		GameObject pullObject = Make("Pull Menu");
		Transform pull = pullObject.transform;
		PullMenu menu = pullObject.AddComponent<PullMenu>();
		menu.pullCategories = Catalogue.Pull();
		menu.pullItemsAtlas = Prefabs.atlas;
		menu.buttonsObject = Make("Pull Buttons", pull);
		// There is one tab per catalogue category, named after the category plus " Tab" with the
		// category name as its text, so six tabs. The first, Quick Pull, is the default.
		for (int i = 0; i < menu.pullCategories.Length; i++)
		{
			PullMenuCategoryButton tab = Button<PullMenuCategoryButton>(menu.pullCategories[i].name + " Tab", menu.buttonsObject.transform, menu.pullCategories[i].name);
			tab.category = (PullMenuCategoryType)i;
			tab.isDefault = i == 0;
		}
		menu.selectionPanelObject = Make("Pull Selection", pull);
		menu.itemCarousel = Carousel("Pull", menu.selectionPanelObject.transform);
		// The action button sits among the category tabs under Pull Buttons, not in the selection
		// panel that holds the carousel.
		PullMenuActionButton action = Button<PullMenuActionButton>("Pull Action", menu.buttonsObject.transform, "");
		action.carousel = menu.itemCarousel;
		menu.raceActionButtonLabel = LabelOf(action);
		menu.infoPanelObject = Make("Race Info Panel", pull);
		menu.raceNameLabel = Label("Race Name", menu.infoPanelObject.transform);
		menu.raceInfoLabel = Label("Race Info", menu.infoPanelObject.transform);
		menu.raceEntryLabel = Label("Race Entry", menu.infoPanelObject.transform);
		menu.racePayoutLabel = Label("Race Payout", menu.infoPanelObject.transform);
		menu.trophyObject = Sprite("Trophy", pull, "Trophy").gameObject;
		menu.buyTruckPopupObject = Make("Buy Truck Popup", pull);
		Label("Buy Truck Message", menu.buyTruckPopupObject.transform, "Buy a truck in the shop first.");
		pullObject.SetActive(false);
		return pullObject;
	}

	/// <summary>
	/// The needle is a child transform. highAngle becomes localHighRotation around z: -270 for the
	/// RPM dial and -180 for the EGT and boost dials.
	/// </summary>
	static RPMDial Dial(string name, Transform parent, float highAngle)
	{
		RPMDial dial = Make(name, parent).AddComponent<RPMDial>();
		Sprite("Background", dial.transform, "");
		dial.dialTransform = Make("Needle", dial.transform).transform;
		dial.localHighRotation = new Vector3(0f, 0f, highAngle);
		return dial;
	}

	static void BuildPull()
	{
		// Prefabs.Create is not called here. The sled, mud and shadow plane prefabs come from the
		// menu scene's call, which has already run because the game starts at level 0.
		GameObject camera = Make("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		CarFollowCamera follow = camera.AddComponent<CarFollowCamera>();
		// There are three camera positions. The first is 40 to the side looking in at yaw -90, the
		// second 60 along z looking back at yaw 180, and the third 60 overhead looking straight
		// down at pitch 90. The first two tilt down 10 degrees.
		follow.cameraPositions = new CarFollowCameraPosition[] {
			new CarFollowCameraPosition { positionOffset = new Vector3(40f, 12f, 0f), rotationOffset = new Vector3(10f, -90f, 0f) },
			new CarFollowCameraPosition { positionOffset = new Vector3(0f, 15f, 60f), rotationOffset = new Vector3(10f, 180f, 0f) },
			new CarFollowCameraPosition { positionOffset = new Vector3(0f, 60f, 0f), rotationOffset = new Vector3(90f, 0f, 0f) },
		};

		RaceController race = Make("Race Controller").AddComponent<RaceController>();
		race.sledPrefab = Prefabs.sled;
		race.mudParticlePrefab = Prefabs.mud;
		race.shadowPlanePrefab = Prefabs.shadowPlane;

		GameObject countdown = Make("Countdown");
		// The countdown object carries its own AudioSource beside CountDownManager, plus a label
		// child.
		countdown.AddComponent<AudioSource>();
		CountDownManager countDownManager = countdown.AddComponent<CountDownManager>();
		countDownManager.countdownSound = new AudioClip();
		countDownManager.goSound = new AudioClip();
		Label("Countdown Label", countdown.transform);

		GameObject controls = Make("Game Controls");
		controls.AddComponent<UIPanel>();
		GaugeManager gauges = Make("Gauges", controls.transform).AddComponent<GaugeManager>();
		gauges.rpmDial = Dial("RPM Dial", gauges.transform, -270f);
		gauges.egtDial = Dial("EGT Dial", gauges.transform, -180f);
		gauges.boostDial = Dial("Boost Dial", gauges.transform, -180f);
		GameObject distance = Make("Distance", controls.transform);
		// The distance label sits on the same object as its DistanceIndicator.
		distance.AddComponent<DistanceIndicator>().distanceLabel = distance.AddComponent<UILabel>();
		GameObject gas = Make("Gas Slider", controls.transform);
		gas.AddComponent<UISlider>();
		gas.AddComponent<SliderHandler>();
		// The gas thumb is a child of the gas slider, with no label, and holds FallingSliderThumb.
		Button<FallingSliderThumb>("Gas Thumb", gas.transform, null, "GasThumb");
		Button<BrakePedalButton>("Brake Pedal", controls.transform, null, "Pedal");
		Button<CameraAngleToggleButton>("Camera Button", controls.transform, "Camera");
		Button<ExitGameButton>("Exit Button", controls.transform, "Exit");

		GameObject endScreen = Make("Race End Screen");
		RaceEndScreen end = endScreen.AddComponent<RaceEndScreen>();
		// The end screen is handed the game controls object. Its own children are made here, with
		// fixed texts for the win and exit labels.
		end.gameControlsObject = controls;
		end.backgroundSprite = Sprite("End Background", endScreen.transform, "EndBackground");
		end.winLabel = Label("Win Label", endScreen.transform, "Target reached!");
		end.timeDisplayLabel = Label("Time Label", endScreen.transform);
		end.distanceDisplayLabel = Label("Distance Label", endScreen.transform);
		end.awardDisplayLabel = Label("Reward Label", endScreen.transform);
		end.exitLabel = Label("Exit Label", endScreen.transform, "Tap Close to return to the menu");
		end.shareButtons = Sprite("Share Buttons", endScreen.transform, "Share").gameObject;
		// The end screen holds the close button's GameObject, not its script.
		end.closeButton = Button<RaceEndScreenCloseButton>("Race Close", endScreen.transform, "Close").gameObject;
	}
}
