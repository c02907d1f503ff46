/*
 * Sets up and scores a pull. Awake spawns the chosen truck prefab with mud emitters under each
 * wheel, a sled and a shadow plane, and points the follow camera at it. If no truck was chosen, it
 * loads scene 0 instead. Start waits a second, then starts the countdown. CountDownFinished
 * enables driving and stamps the start time. RaceFinished hands the elapsed time to the end screen
 * once, and the end screen later calls AwardCredits, which pays out and posts the score once per
 * race.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RaceController : MonoBehaviour {
	
	public static RaceController instance = null;
	
	public static int  racePayout;
	public static int raceDistanceTarget;
	
	public static bool reachedTarget;
	
	/// <summary>
	/// Reads always come from PlayerPrefs, defaulting to 500 when unset. Writes are clamped at zero
	/// and saved at once, so the backing field is only a scratch copy.
	/// </summary>
	public int credits{
		get{
			_credits = PlayerPrefs.GetInt("Credits", 500);
			return _credits;
		}set{
			_credits = value;
			
			if(_credits < 0){
				_credits = 0;
			}
			
			PlayerPrefs.SetInt("Credits",_credits);
            PlayerPrefs.Save();
		}
	}
	

	
	public GameObject sledPrefab;
	public GameObject mudParticlePrefab;
	public GameObject shadowPlanePrefab;
	
	private float raceStartTime;
	
	
	
	private bool creditsAwarded;
	private bool scorePosted;
	
	private int _credits;
	
	void Awake () {
		
		instance = this;
		
		if(TruckManager.truckPrefab == null){
			Application.LoadLevel(0);
			return;
		}
		
		// Instantiate Truck
		GameObject newTruck = Instantiate(TruckManager.truckPrefab) as GameObject;
		newTruck.transform.position = new Vector3(600,0,0);
		newTruck.transform.rotation = Quaternion.Euler(0,90,0);
		
		// AddComponent runs TruckManager's Awake immediately, so it captures the spawn position
		// set above as the pull's start point.
		newTruck.AddComponent<TruckManager>();
		
		// Add mud to wheels
		GameObject mudObject = new GameObject("Mud Holder");
		mudObject.transform.parent = newTruck.transform;
		mudObject.transform.localPosition = Vector3.zero;
		
		WheelManager wheelManager = newTruck.GetComponent<WheelManager>();
		for(int i=0;i<wheelManager.leftWheelMounts.Length;i++){
			Vector3 particlePosition = wheelManager.leftWheelMounts[i].position;
			// The emitters sit at ground level beneath each wheel mount. WheelManager finds them
			// later through the Mud Holder name.
			particlePosition.y = 0;
			GameObject mud = Instantiate(mudParticlePrefab,particlePosition,Quaternion.Euler(345,90,0)) as GameObject;
			mud.transform.parent = mudObject.transform;
		}
		
		for(int i=0;i<wheelManager.rightWheelMounts.Length;i++){
			Vector3 particlePosition = wheelManager.rightWheelMounts[i].position;
			particlePosition.y = 0;
			GameObject mud = Instantiate(mudParticlePrefab,particlePosition,Quaternion.Euler(345,90,0)) as GameObject;
			mud.transform.parent = mudObject.transform;
		}
		
		
		// Add Sled
		GameObject newSled = Instantiate(sledPrefab) as GameObject;
		newSled.transform.parent = newTruck.transform;
		newSled.transform.localRotation = Quaternion.identity;
		newSled.transform.localPosition = new Vector3(0,4.34f,65);
		
		// Add shadow plane
		GameObject shadowPlane = Instantiate(shadowPlanePrefab) as GameObject;
		shadowPlane.transform.parent = newTruck.transform;
		shadowPlane.transform.localRotation = Quaternion.identity;
		shadowPlane.transform.localPosition = new Vector3(0,0.35f,0f);
		
		// Connect the camera
		Camera.main.GetComponent<CarFollowCamera>().followTransform = newTruck.transform;
		
	}
	
	IEnumerator Start(){
		yield return new WaitForSeconds(1.0f);
		CountDownManager.instance.StartCountDown();
	}
	
	public void CountDownFinished(){
		TruckManager.instance.canDrive = true;
		// realtimeSinceStartup ignores time scale, so the race time is wall-clock time.
		raceStartTime = Time.realtimeSinceStartup;
	}
	
	public void RaceFinished(){
		// The raceFinished flag makes repeat calls do nothing. TruckManager keeps calling this
		// every frame once a finish condition holds.
		if(TruckManager.instance.raceFinished == false){
			RaceEndScreen.instance.raceDuration = Time.realtimeSinceStartup - raceStartTime;	
			TruckManager.instance.raceFinished = true;
			RaceEndScreen.instance.ExecuteRaceEndSequence();
			
			SoundManager.instance.PlaySoundEffect(SoundManager.EngineSoundEffect.Finish);
		}
	}
	
	public void AwardCredits(){
		// For example, with payout 200 and target 100, reaching 100 pays 200. Stopping short pays
		// 100 in a quick pull and nothing otherwise. creditsAwarded stops a second call from
		// paying again.
		if(TruckManager.instance.currentDistance >= raceDistanceTarget){
			if(creditsAwarded == false){
				credits += racePayout;
				reachedTarget = true;
				PullMenu.SetCurrentPullCompletion(true);
				
				creditsAwarded = true;
			}
		}else{
			if(creditsAwarded == false){
				
				if(PullMenu.isQuickPull == true){
					credits += racePayout/2;
				}
				
				reachedTarget = false;
				creditsAwarded = true;
			}
		}
		
		if(scorePosted == false){
			PostScoreToLeaderboard();
			scorePosted = true;
		}
	}
	
	private void PostScoreToLeaderboard(){
		
		// Only quick pulls reach the leaderboard.
		if(PullMenu.isQuickPull == false){
			return;
		}
		
		string scoreboardName = string.Empty;
		// The distance is truncated to whole units, so 87.9 posts as 87.
		int distance = (int)TruckManager.instance.currentDistance;
		
		if(TruckManager.pullClass == "Work Stock"){
			scoreboardName = "work_stock";
		}else if(TruckManager.pullClass == "2.6\" Turbo"){
			scoreboardName = "26_Turbo";
		}else if(TruckManager.pullClass == "3.0\" Turbo"){
			scoreboardName = "30_Turbo";
		}else if(TruckManager.pullClass == "Pro Modified"){
			scoreboardName = "pro_modified";
		}else if(TruckManager.pullClass == "RWD"){
			scoreboardName = "rwd";
		}
		
		ScoreCentral.instance.SendScore(distance,PullMenu.currentScoreboard);
	}
	
}
