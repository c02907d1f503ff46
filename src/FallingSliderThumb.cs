/*
 * Makes the parent UISlider drain back toward zero at dropRate per second whenever its thumb is
 * not being pressed.
 */
using UnityEngine;

public class FallingSliderThumb : MonoBehaviour {

	private bool isPressed;

	UISlider parentSlider;

	public float dropRate = 2f;

	void Awake () {
		parentSlider = transform.parent.GetComponent<UISlider>();
	}
	
	// Update is called once per frame
	void Update () {
		if (isPressed == false && parentSlider.sliderValue > 0f){
			parentSlider.sliderValue -= dropRate * Time.deltaTime;
		}
	}

	void OnPress(bool pressed){
		isPressed = pressed;
	}
}
