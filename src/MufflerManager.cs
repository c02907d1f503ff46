/*
 * Builds the truck's exhaust. Awake creates two empty mount points under this object's first
 * child, places them for the current pull class, then fits muffler 1. ApplyMuffler changes the
 * style by destroying the current muffler instances and instantiating the muffler prefab again. It
 * then prunes every mesh child except the chosen pipe and the smoke. Only the 2.6" Turbo and RWD
 * classes get a second muffler on the secondary mount. The mount points are created once, and
 * every later change reuses them.
 */
using UnityEngine;

public class MufflerManager : MonoBehaviour {

	public Transform mufflerMountPoint;
	public Transform secondaryMufflerMountPoint;
	
	public GameObject mufflersPrefab;
	
	private GameObject mufflerObject;
	private GameObject secondMufflerObject;
	
	// Use this for initialization
	void Awake () {
		InitialiseMountPoint();
		
		ApplyMuffler(1);
	}
	
	public void ApplyMuffler(int mufflerNumber){
		
		// For example, 3 yields "Pipe003", while 10 yields "Pipe0010".
		string name = "Pipe00" + mufflerNumber.ToString();
		
		// The old instances go first, so a change never leaves two mufflers on one mount.
		RemoveMuffler();
		
		InitialiseMuffler(name);
	}
	
	private void RemoveMuffler(){
		if(mufflerObject != null){
			Destroy(mufflerObject);
		}
		
		if(secondMufflerObject != null){
			Destroy(secondMufflerObject);
		}
		
		// Destroy takes effect only at the end of the frame. Clearing the fields stops later code
		// in the same frame from still treating the old instances as fitted.
		mufflerObject = null;
		secondMufflerObject = null;
	}
	
	private void InitialiseMountPoint(){
		
		GameObject newObject = new GameObject("Muffler Mount Point");
		newObject.transform.parent = transform.GetChild(0);
		newObject.transform.localScale = Vector3.one;
			
		GameObject secondObject = new GameObject("Second Muffler Mount Point");
		secondObject.transform.parent = transform.GetChild(0);
		secondObject.transform.localScale = Vector3.one;
		
		// The second mount point is created for every class but positioned only for the two
		// dual-exhaust classes. Elsewhere it keeps the position it had when it was parented, as
		// the main mount does for an unmatched class.
		if(TruckManager.pullClass == "Work Stock"){
			newObject.transform.localPosition = new Vector3(-7.46f,4.53f,24.21f);
			newObject.transform.localRotation = Quaternion.Euler(17.58f,-133f,-87.14f);
		}else if(TruckManager.pullClass == "2.6\" Turbo" || TruckManager.pullClass == "RWD"){
			newObject.transform.localPosition = new Vector3(6.12f,7.12f,7.57f);
			newObject.transform.localRotation = Quaternion.Euler(0f,0f,0f);
			secondObject.transform.localPosition = new Vector3(6.12f,7.12f,10.87f);
			secondObject.transform.localRotation = Quaternion.Euler(0f,0f,0f);
		}else if(TruckManager.pullClass == "3.0\" Turbo" || TruckManager.pullClass == "Pro Modified"){
			newObject.transform.localPosition = new Vector3(-3.68f,10.8f,-21.5f);
			newObject.transform.localRotation = Quaternion.Euler(0f,0f,0f);
		}
		
		
		
		mufflerMountPoint = newObject.transform;
		secondaryMufflerMountPoint = secondObject.transform;
	}
	
	private void InitialiseMuffler(string mufflerName){
		mufflerObject = Instantiate(mufflersPrefab) as GameObject;
		mufflerObject.transform.parent = mufflerMountPoint;
		mufflerObject.transform.localPosition = Vector3.zero;
		mufflerObject.transform.localRotation = Quaternion.identity;
			
		// Every mesh object whose name is neither the requested pipe nor Smoke is destroyed, so an
		// unknown muffler number leaves only the smoke.
		MeshFilter[] components = mufflerObject.GetComponentsInChildren<MeshFilter>();
		for(int i=0;i<components.Length;i++){
			if(components[i].name == mufflerName){
				continue;
			}
			
			if(components[i].name == "Smoke"){
				continue;
			}
			
			Destroy(components[i].gameObject);
		}
		
		// The dual-exhaust classes repeat the same pruning on a second copy placed at the
		// secondary mount.
		if(TruckManager.pullClass == "2.6\" Turbo" || TruckManager.pullClass == "RWD"){
			secondMufflerObject = Instantiate(mufflersPrefab) as GameObject;
			secondMufflerObject.transform.parent = secondaryMufflerMountPoint;
			secondMufflerObject.transform.localPosition = Vector3.zero;
			secondMufflerObject.transform.localRotation = Quaternion.identity;
				
			components = secondMufflerObject.GetComponentsInChildren<MeshFilter>();
			for(int i=0;i<components.Length;i++){
				if(components[i].name == mufflerName){
					continue;
				}
				
				if(components[i].name == "Smoke"){
					continue;
				}
				
				Destroy(components[i].gameObject);
			}
		}
	}
}
