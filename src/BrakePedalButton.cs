/*
 * Pressing this widget swaps its sprite between the pressed and released pedal images and copies
 * the press state into TruckManager.instance.brakeIsDown.
 */
using UnityEngine;

public class BrakePedalButton : MonoBehaviour {

	public static BrakePedalButton instance;
	
	UISprite ownSprite;

	void Awake(){
		instance = this;
		ownSprite = GetComponent<UISprite>();
	}
	
	void OnPress (bool buttonIsDown) {
		if (buttonIsDown){	
			ownSprite.spriteName = "PedalPressed";
		} else {
			ownSprite.spriteName = "Pedal";
		}

		TruckManager.instance.brakeIsDown = buttonIsDown;
	}
}
