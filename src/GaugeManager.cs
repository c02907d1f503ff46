/*
 * Picks the gauge artwork for the current pull class. Awake publishes itself as the static
 * instance, then swaps the Background sprite under each of the three dials to one matching
 * numbered set. TruckManager reaches the dials through that instance to drive their needles.
 */
using UnityEngine;

public class GaugeManager : MonoBehaviour {
	
	public static GaugeManager instance;
	
	public RPMDial rpmDial;
	public RPMDial egtDial;
	public RPMDial boostDial;

	// Use this for initialization
	void Awake () {
		instance = this;
		
		UISprite rpmSprite = rpmDial.transform.FindChild("Background").GetComponent<UISprite>();
		UISprite egtSprite = egtDial.transform.FindChild("Background").GetComponent<UISprite>();
		UISprite boostSprite = boostDial.transform.FindChild("Background").GetComponent<UISprite>();
		
		// An unmatched class name leaves all three sprites as they were authored. The 3.0" Turbo
		// and Pro Modified classes share set 01.
		if(TruckManager.pullClass == "Work Stock"){
			rpmSprite.spriteName = "RPMgauge02";
			egtSprite.spriteName = "EGT02";
			boostSprite.spriteName = "Boost02";
		}else if(TruckManager.pullClass == "2.6\" Turbo"){
			rpmSprite.spriteName = "RPMgauge03";
			egtSprite.spriteName = "EGT03";
			boostSprite.spriteName = "Boost03";
		}else if(TruckManager.pullClass == "3.0\" Turbo" || TruckManager.pullClass == "Pro Modified"){
			rpmSprite.spriteName = "RPMgauge01";
			egtSprite.spriteName = "EGT01";
			boostSprite.spriteName = "Boost01";
		}else if(TruckManager.pullClass == "RWD"){
			rpmSprite.spriteName = "RPMgauge04";
			egtSprite.spriteName = "EGT04";
			boostSprite.spriteName = "Boost04";
		}
		
		
	}
	
	
	

}
