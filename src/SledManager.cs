/*
 * Animates the sled. Both wheels spin at the speed TruckManager sets, and the weight slides from
 * its start position to its end position over the truck's first 100 distance units. For example,
 * at distance 25 the weight sits a quarter of the way along, and beyond 100 it stays at the end.
 */
using UnityEngine;

public class SledManager : MonoBehaviour {

	public static SledManager instance;

	public Transform weightTransform;
	public Transform leftWheelTransform;
	public Transform rightWheelTransform;

	public Vector3 weightLocalStartPosition = Vector3.zero;
	public Vector3 weightLocalEndPosition = Vector3.zero;

	private float wheelMovementSpeed;

	void Awake () {
		instance = this;

		weightTransform.localPosition = weightLocalStartPosition;
	}
	
	// Update is called once per frame
	void Update () {
		rightWheelTransform.Rotate(-1 * wheelMovementSpeed * Time.deltaTime, 0,0);
		leftWheelTransform.Rotate(-1 * wheelMovementSpeed * Time.deltaTime, 0,0);
		
		float normalisedDistance = Mathf.Clamp(TruckManager.instance.currentDistance, 0, 100) / 100;
		
		
		weightTransform.localPosition = Vector3.Lerp(weightLocalStartPosition, weightLocalEndPosition, normalisedDistance);
	}
	
	public void SetWheelSpeed(float movementSpeed){
		wheelMovementSpeed = movementSpeed;
	}
}
