/*
 * Handles the truck's wheels. It fills each wheel mount with a copy of the wheels prefab pruned to
 * one named mesh, and spins the mounts every frame. It shifts the body and mounts for ride height,
 * and scales mud emission with wheel speed. Awake fits wheel style 1 at height 0, and
 * TruckManager's Start later applies the chosen style and height. Start finds the emitters
 * RaceController placed under Mud Holder and silences them until the next speed is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class WheelManager : MonoBehaviour {
	
	public GameObject wheelsPrefab;

	public Transform[] leftWheelMounts;
	public Transform[] rightWheelMounts;
	
	private Vector3[] originalLeftWheelLocalPositions;
	private Vector3[] originalRightWheelLocalPositions;

	private ParticleSystem[] mudParticleSystems;

	private float wheelMovementSpeed = 50;

	private List<GameObject> wheelList = new List<GameObject>();
	
	// Use this for initialization
	void  Awake () {
		
		ApplyWheels(1);
		ApplyHeight(0);
	}
	
	void Start(){
		Transform mudHolder = transform.FindChild("Mud Holder");
		
		
		if(mudHolder != null){
			mudParticleSystems = mudHolder.GetComponentsInChildren<ParticleSystem>();
			
			if(mudParticleSystems != null){
				for(int i=0;i<mudParticleSystems.Length;i++){
					mudParticleSystems[i].emissionRate = 0;	
				}
			}
		}
		
		SetWheelSpeed(0);
	}
	
	// Update is called once per frame
	void Update () {
		for(int i=0;i<rightWheelMounts.Length;i++){
			// Left mounts rotate opposite to right ones at the same speed.
			rightWheelMounts[i].Rotate(0, 0, wheelMovementSpeed * Time.deltaTime);	
		}
		
		for(int i=0;i<leftWheelMounts.Length;i++){
			leftWheelMounts[i].Rotate(0, 0, -1 * wheelMovementSpeed * Time.deltaTime);	
		}
	}
	
	public void ApplyHeight(float newHeight){
		Transform truckMesh = transform.GetChild(0);
		
		// Mount positions are captured only on the first call, so each later height is applied to
		// the original positions rather than compounding.
		if(originalLeftWheelLocalPositions == null || originalRightWheelLocalPositions == null){
			originalLeftWheelLocalPositions = new Vector3[leftWheelMounts.Length];
			originalRightWheelLocalPositions = new Vector3[rightWheelMounts.Length];
			
			for(int i=0;i<leftWheelMounts.Length;i++){
				originalLeftWheelLocalPositions[i] = leftWheelMounts[i].localPosition;	
			}
			
			for(int i=0;i<rightWheelMounts.Length;i++){
				originalRightWheelLocalPositions[i] = rightWheelMounts[i].localPosition;
			}
		}
		
		
		// For example, a height of 2 raises the body to local y 2 and moves every wheel mount 2
		// below its original position.
		truckMesh.localPosition = new Vector3(0,newHeight,0);
		
		for(int i=0;i<leftWheelMounts.Length;i++){
			leftWheelMounts[i].localPosition = originalLeftWheelLocalPositions[i] - new Vector3(0,newHeight,0);
		}
		
		for(int i=0;i<rightWheelMounts.Length;i++){
			rightWheelMounts[i].localPosition = originalRightWheelLocalPositions[i] - new Vector3(0,newHeight,0);
		}
		
		
	}
	
	public void ApplyWheels(int wheelsNumber){
		
		// For example, 2 names "FrontWheel002", and the same mesh name is used for both sides.
		string name = "FrontWheel00" + wheelsNumber.ToString();
		
		RemoveWheels();
		
		InitialiseWheels(leftWheelMounts, name);
		InitialiseWheels(rightWheelMounts, name);
		
	}
	
	private void RemoveWheels(){
		for(int i=0;i<wheelList.Count;i++){
			Destroy(wheelList[i]);
		}
		
		wheelList.Clear();
	}
	
	private void InitialiseWheels(Transform[] wheelMounts, string wheelsName){
		for(int i=0;i<wheelMounts.Length;i++){
			GameObject newObject = Instantiate(wheelsPrefab) as GameObject;
			newObject.transform.parent = wheelMounts[i].transform;
			newObject.transform.localPosition = Vector3.zero;
			newObject.transform.localRotation = Quaternion.identity;
			
			MeshFilter[] components = newObject.GetComponentsInChildren<MeshFilter>();
			for(int j=0;j<components.Length;j++){
				if(components[j].name == wheelsName){
					continue;	
				}
				
				// Every mesh object not named for the chosen style is destroyed, so an unknown
				// number leaves no visible wheel.
				Destroy(components[j].gameObject);
			}
			
			wheelList.Add(newObject);
		}
	}
	
	public void SetWheelSpeed(float movementSpeed){
		wheelMovementSpeed = movementSpeed;
		
		if(mudParticleSystems != null){
			for(int i=0;i<mudParticleSystems.Length;i++){
				// Emission is the speed as a share of 1200, times 100. Full pedal gives 100, and
				// half pedal gives 50.
				mudParticleSystems[i].emissionRate = (wheelMovementSpeed / 1200) * 100;	
			
			}
		}
	}
}
