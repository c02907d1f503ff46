/*
 * Drives the truck during a pull. Static fields carry the garage choices into the race scene.
 * Awake folds the fuel and oil modifiers into the three power bands, and Start fits the muffler,
 * wheels and ride height and sets the finish distance. Each frame, Update eases the pedal toward
 * its target and derives RPM and a power band. It then feeds the gauges, sound, wheels and sled
 * and moves the truck. It asks RaceController to finish once the distance is reached or the pedal
 * is released after moving.
 */
using UnityEngine;

public class TruckManager : MonoBehaviour {
	
	public static TruckManager instance;	

	public static int wheelNumber = 1;
	public static int mufflerNumber = 1;
	
	public static int lowHpValue;
	public static int medHpValue;
	public static int highHpValue;

    public static int fuel;
    public static int engineOil;
    public static int gearOil;
    public static int fuelHpModifier;
    public static int engineOilHpModifier;
    public static int gearOilHpModifier;

    public static float height;

	public static string pullClass = "Work Stock";

	public static float maxPsi = 120;
	public static float maxEgt = 13;

	public static GameObject truckPrefab;

	public bool canDrive;
	public bool brakeIsDown;
	public bool raceFinished;
	public bool truckHasMoved;

	public bool turboSoundPlayed;

	public float currentDistance;
	
	private WheelManager wheelManager;
	private MufflerManager mufflerManager;

	private float maxDistance;
	private float currentSpeed;
	
	private float targetGasPedalValue;
	private float currentGasPedalValue;

	private Vector3 startPosition = Vector3.zero;
	
	void Awake () {
		instance = this;
		
		wheelManager = GetComponent<WheelManager>();
		mufflerManager = GetComponent<MufflerManager>();

        // The static bands are changed in place, so these modifiers stack with any earlier
        // additions that were not reset.
        lowHpValue += fuelHpModifier + engineOilHpModifier + gearOilHpModifier;
        medHpValue += fuelHpModifier + engineOilHpModifier + gearOilHpModifier;
        highHpValue += fuelHpModifier + engineOilHpModifier + gearOilHpModifier;

		startPosition = transform.position;
	}
	
	void Start(){
		mufflerManager.ApplyMuffler(mufflerNumber);
		wheelManager.ApplyWheels(wheelNumber);
		wheelManager.ApplyHeight(height);

		// For example, bands of 30, 40 and 50 give a finish distance between 115 and 125.
		maxDistance = lowHpValue + medHpValue + highHpValue + Random.Range(-5f, 5f);
		
		Debug.Log("Maximum Distance = " + maxDistance);
		Debug.Log("Total HP: " + (lowHpValue + medHpValue + highHpValue).ToString());
	}
	
	public void SetGasPedal(float newPedalValue){
		targetGasPedalValue = newPedalValue;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(raceFinished){
			targetGasPedalValue = 0;
		}
	
		
		currentGasPedalValue = Mathf.Lerp(currentGasPedalValue, targetGasPedalValue, Time.deltaTime * 3);
		
		// 6000 max RPM
		
		float currentRPM = 6000 * currentGasPedalValue;
		float currentSpeedModifier = 0;
		// For example, pedal 0.5 gives 3000 RPM, which selects the medium band.
		if(currentRPM <= 2000){
			currentSpeedModifier = lowHpValue;
		}else if(currentRPM > 2000 && currentRPM <= 4000){
			currentSpeedModifier = medHpValue;
		}else if(currentRPM > 4000){
			currentSpeedModifier = highHpValue;
		}
		
		GaugeManager.instance.rpmDial.normalisedValue = currentGasPedalValue;
		SoundManager.instance.PlayEngineAtRpm(currentRPM);
		
		// Boost rises twice as fast as the pedal and tops out at maxPsi/120. With maxPsi 120, the
		// needle is full at half pedal.
		GaugeManager.instance.boostDial.normalisedValue = Mathf.Clamp(currentGasPedalValue * 2 * (maxPsi / 120), 0, maxPsi / 120);
		
		if(currentRPM > 500){
			// Above 500 RPM, EGT reads maxEgt out of 24 with up to one unit of jitter either way.
			// With maxEgt 13, it reads about 0.54.
			GaugeManager.instance.egtDial.normalisedValue = (maxEgt + Random.Range(-1f, 1f)) / 24;
		}else{
			GaugeManager.instance.egtDial.normalisedValue = (maxEgt) / 24;
		}
		
		if(turboSoundPlayed == false && currentRPM >= 2000){
			SoundManager.instance.PlaySoundEffect(SoundManager.EngineSoundEffect.Turbo);
			turboSoundPlayed = true;
		}
		
		
		if(canDrive == true && brakeIsDown == false){
			// For example, full pedal with a high band of 30 gives 80, which is clamped to 70. The
			// truck moves along its local negative z.
			float truckMovementSpeed = currentGasPedalValue * (50 + currentSpeedModifier);
			truckMovementSpeed = Mathf.Clamp(truckMovementSpeed, 0, 70);
			currentSpeed = Mathf.Lerp(currentSpeed, truckMovementSpeed, Time.deltaTime * 3);
			transform.Translate(0,0,-currentSpeed * Time.deltaTime);
			
			
			
			SetNormalisedWheelSpeed(currentGasPedalValue);
			
			if(SledManager.instance != null){
				SledManager.instance.SetWheelSpeed(600 * currentGasPedalValue);
			}
		}
		
		currentDistance = Vector3.Distance(startPosition, transform.position);
		
		if(currentDistance > 0.1f && BrakePedalButton.instance.gameObject.activeSelf){
			BrakePedalButton.instance.gameObject.SetActive(false);
		}
		
		// This call repeats every frame once the distance is reached, and RaceController ignores
		// the repeats.
		if(currentDistance >= maxDistance){
			RaceController.instance.RaceFinished();
		}
		
		if(truckHasMoved){
			
			// Releasing the pedal after the truck has started ends the pull, so the finish can
			// come short of maxDistance.
			if(targetGasPedalValue < 0.01f){
				RaceController.instance.RaceFinished();
			}
			
		}else{
			if(canDrive == true && brakeIsDown == false && targetGasPedalValue > 0){
				truckHasMoved = true;
			}
		}
		
		DistanceIndicator.instance.distanceLabel.text = Vector3.Distance(startPosition, transform.position).ToString("000");
		
	}
	
	public void SetNormalisedWheelSpeed(float wheelSpeed){
		
		wheelSpeed = Mathf.Clamp01(wheelSpeed);
		
		// Full pedal maps to 1200, which WheelManager turns into a mud emission of 100.
		wheelManager.SetWheelSpeed(1200 * wheelSpeed);
	}
	
	
}
