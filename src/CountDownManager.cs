/*
 * Runs a 3-2-1 on-screen countdown. Each digit grows and fades in along scaleAndFadeCurve, then a
 * tick sound plays and the digit fades out at its full size. After the last digit and a
 * half-second pause, the go clip plays and RaceController is told the countdown has finished.
 */
using UnityEngine;
using System.Collections;

public class CountDownManager : MonoBehaviour {

	public static CountDownManager instance;

	public AudioClip countdownSound;
	public AudioClip goSound;
	UILabel countdownLabel;
	public float scaleSpeed = 2f;
	public float countdownMaxScale = 2f;
	public AnimationCurve scaleAndFadeCurve = new AnimationCurve(new Keyframe[] {new Keyframe(0f, 0f), new Keyframe(1f, 1f)});

	AudioSource ownSource;

	void Awake(){
		instance = this;
		countdownLabel = GetComponentInChildren<UILabel>();
		countdownLabel.text = string.Empty;

		ownSource = GetComponent<AudioSource>();
		ownSource.clip = countdownSound;
	}
	
	public void StartCountDown(){
		StartCoroutine("DoCountDown");
	}

	void PerformPostCountDownActions(){
		RaceController.instance.CountDownFinished();
	}

	IEnumerator DoCountDown(){
		float timeCount = 0f;
		
		Transform countdownTransform = countdownLabel.transform;
		Vector3 minimumScale = new Vector3(0.001f, 0.001f, 0.001f);
		// The scale is multiplied by 100 as well as countdownMaxScale, so with the default of 2 a
		// digit peaks at 200 local units.
		Vector3 maximumScale = Vector3.one * 100f * countdownMaxScale;
		
		for (int i = 3; i > 0; i--){
			countdownLabel.text = i.ToString();
			timeCount = 0f;
			countdownTransform.localScale = minimumScale;
		
			while(timeCount < 1f){
				countdownLabel.alpha = scaleAndFadeCurve.Evaluate(timeCount);
				countdownTransform.localScale = minimumScale + maximumScale * scaleAndFadeCurve.Evaluate(timeCount);
				
				// With a scaleSpeed of 2, each fade phase takes about half a second, so each digit
				// lasts about one second.
				timeCount += Time.deltaTime * scaleSpeed;
				yield return new WaitForEndOfFrame();
			}
			
			ownSource.Play();
			timeCount = 1f;
			
			while(timeCount > 0f){
				countdownLabel.alpha = scaleAndFadeCurve.Evaluate(timeCount);
				
				timeCount -= Time.deltaTime * scaleSpeed;
				yield return new WaitForEndOfFrame();
			}
			// This sets full transparency because the loop can end with timeCount slightly below
			// zero.
			countdownLabel.alpha = 0f;
		}
		
		yield return new WaitForSeconds(0.5f);
	
		ownSource.clip = goSound;
		ownSource.Play();
		
		PerformPostCountDownActions();
	}
}
