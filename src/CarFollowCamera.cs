/*
 * Keeps the camera trailing a target transform at one of several preset position and rotation
 * offsets, and saves the chosen preset index in PlayerPrefs under "Camera Angle". Start snaps
 * straight to the preset, and LateUpdate then eases toward it every frame.
 */
using UnityEngine;

[System.Serializable]
public class CarFollowCameraPosition {
	public Vector3 positionOffset = Vector3.zero;
	public Vector3 rotationOffset = Vector3.zero;
}

public class CarFollowCamera : MonoBehaviour {

	public static CarFollowCamera instance;

	public Transform followTransform;
	public CarFollowCameraPosition[] cameraPositions;
	public int currentCameraPosition;
	public float followSpeed = 5f;

	void Awake(){
		instance = this;
		currentCameraPosition = PlayerPrefs.GetInt("Camera Angle", 0);
	}

	void Start(){
		transform.position = followTransform.position + cameraPositions[currentCameraPosition].positionOffset;
		transform.rotation = Quaternion.Euler(cameraPositions[currentCameraPosition].rotationOffset);
	}

	public void SwitchAngle(){
		// The index wraps to 0 after the last preset. For example, with 3 presets, index 2 becomes
		// 3 and is reset to 0.
		currentCameraPosition++;
		if (currentCameraPosition < 0 || currentCameraPosition >= cameraPositions.Length){
			currentCameraPosition = 0;
		}

		PlayerPrefs.SetInt("Camera Angle", currentCameraPosition);
	}

	// Similar to update, but runs after all objects have had their update method called
	void LateUpdate () {
		// The blend factor is deltaTime*followSpeed. At 60 fps with a speed of 5, the camera
		// closes about 8% of the remaining gap each frame, which gives a smooth catch-up.
		transform.position = Vector3.Lerp(transform.position, followTransform.position + cameraPositions[currentCameraPosition].positionOffset, Time.deltaTime * followSpeed);
		transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(cameraPositions[currentCameraPosition].rotationOffset), Time.deltaTime * followSpeed);
	}
}
