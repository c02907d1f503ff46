/*
 * Animates a gauge needle. Other scripts write normalisedValue, and each frame Update maps it onto
 * the z angles between the low and high rotations and eases the needle toward that target.
 */
using UnityEngine;

public class RPMDial : MonoBehaviour {
	
	public Transform dialTransform;
	public Vector3 localLowRotation = Vector3.zero;
	public Vector3 localHighRotation = Vector3.zero;

	public bool recordLow;
	public bool recordHigh;
	
	public float normalisedValue;
	
	public float interpolationSpeed = 5;
	
	private float targetRotationValue;
	private float currentRotationValue;
	
	// Use this for initialization
	void Start () {
		currentRotationValue = localLowRotation.z;
		dialTransform.localRotation = Quaternion.Euler(localLowRotation);
	}
	
	// Update is called once per frame
	void Update () {
		normalisedValue = Mathf.Clamp01(normalisedValue);
		
		targetRotationValue = Mathf.Lerp(localLowRotation.z,localHighRotation.z,normalisedValue);
		// The easing depends on frame rate. At speed 5 and 60 fps, each frame closes about 8% of
		// the remaining gap.
		currentRotationValue = Mathf.Lerp(currentRotationValue,targetRotationValue,Time.deltaTime * interpolationSpeed);
		dialTransform.localRotation = Quaternion.Euler(0,0,currentRotationValue);
	}
}
