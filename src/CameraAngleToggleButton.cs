/*
 * A click moves the shared CarFollowCamera on to its next viewing angle.
 */
using UnityEngine;

public class CameraAngleToggleButton : MonoBehaviour {

	void OnClick () {
		CarFollowCamera.instance.SwitchAngle();
	}
}
