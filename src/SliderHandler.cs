/*
 * Forwards each slider change to the truck as the target gas-pedal value.
 */
using UnityEngine;

public class SliderHandler : MonoBehaviour {

	private void OnSliderChange(float newSliderValue){
		TruckManager.instance.SetGasPedal(newSliderValue);
	}
	
}
