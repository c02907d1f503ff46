/*
 * Once the controls fade has ended, a click hides the advert and returns to scene 0.
 */
using UnityEngine;

public class RaceEndScreenCloseButton : MonoBehaviour {
	
	void OnClick(){
		if(RaceEndScreen.instance.fadingOutGameControls == false){
			
			AdvertsManager.instance.HideAdvert();
			FadeManager.instance.SwitchLevel(0);
		}
	}
	
}
