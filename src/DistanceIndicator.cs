/*
 * Makes its distance label reachable by other scripts through a static instance.
 */
using UnityEngine;

public class DistanceIndicator : MonoBehaviour {

	public static DistanceIndicator instance;
#pragma warning disable
	public UILabel distanceLabel;

	void Awake(){
		instance = this;
	}
}
