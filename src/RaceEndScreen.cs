/*
 * Runs the end-of-race presentation. Awake hides every element and deactivates the object.
 * ExecuteRaceEndSequence reactivates it, shows an advert when an AdvertsManager exists, and fades
 * out the in-game controls. A second coroutine then awards credits, fills the labels and reveals
 * them one by one with a beep each. RaceController sets raceDuration before the sequence starts.
 * fadingOutGameControls tells the close button whether closing is allowed yet.
 */
using UnityEngine;
using System.Collections;

public class RaceEndScreen : MonoBehaviour {
	
	public static RaceEndScreen instance;
	
	public GameObject closeButton;
	public GameObject shareButtons;
	public GameObject gameControlsObject;
	
	public UISprite backgroundSprite;
	public UILabel winLabel;
	public UILabel timeDisplayLabel;
	public UILabel distanceDisplayLabel;
	public UILabel awardDisplayLabel;
	public UILabel exitLabel;
	
	public float raceDuration;
	
	public AnimationCurve fadeCurve = new AnimationCurve(new Keyframe[2] {new Keyframe(0, 0), new Keyframe(1, 1)});

	public bool fadingOutGameControls;
	private bool isAnimatingTextElements;

	void Awake () {
		instance = this;
		
		closeButton.SetActive(false);
		shareButtons.SetActive(false);
		backgroundSprite.enabled = false;
		winLabel.enabled = false;
		timeDisplayLabel.enabled = false;
		distanceDisplayLabel.enabled = false;
		awardDisplayLabel.enabled = false;
		exitLabel.enabled = false;
		
		// Because the object is inactive until ExecuteRaceEndSequence, neither coroutine can start
		// before then.
		gameObject.SetActive(false);
	}
	
	public void ExecuteRaceEndSequence(){
		gameObject.SetActive(true);
		StartCoroutine("DoFadeOutGameControls");
		
		if(AdvertsManager.instance != null){
			AdvertsManager.instance.ShowAdvert();
		}
	}
	
	
	IEnumerator DoFadeOutGameControls(){
		
		fadingOutGameControls = true;
		
		UIPanel gameControlsPanel = gameControlsObject.GetComponent<UIPanel>();
		
		// After a two-second pause the panel fades over about half a second. timeCount starts at 1
		// and drops by twice the frame time, so the curve is sampled from 1 down toward 0.
		yield return new WaitForSeconds(2);
		
		
		float timeCount = 1.0f;
		while(timeCount > 0.0f){
			gameControlsPanel.alpha = fadeCurve.Evaluate(timeCount);
			timeCount -= Time.deltaTime * 2;
			yield return new WaitForEndOfFrame();
		}
		
		// The loop's last sample is taken above zero, so alpha is set to zero explicitly.
		gameControlsPanel.alpha = 0;
		gameControlsObject.SetActive(false);
		
		fadingOutGameControls = false;
		StartCoroutine("DoAnimateTextElements");
		
	}
	
	IEnumerator DoAnimateTextElements(){
		
		
		// This guard keeps a second start from running the reveal and the award twice.
		if(isAnimatingTextElements == true){
			yield break;
		}
		
		isAnimatingTextElements = true;
		
		// Awarding first ensures reachedTarget is current before the reward text below mirrors
		// AwardCredits' rules.
		RaceController.instance.AwardCredits();
		
		timeDisplayLabel.text = "Time : " + raceDuration.ToString("0.00");
		distanceDisplayLabel.text = "Distance : " + TruckManager.instance.currentDistance.ToString("0.00");
		
		if(RaceController.reachedTarget){
			awardDisplayLabel.text = "Reward : " + RaceController.racePayout.ToString() + " Pts";
		}else if(PullMenu.isQuickPull == true){
			awardDisplayLabel.text = "Reward : " + (RaceController.racePayout/2).ToString() + " Pts";
		}else{
			awardDisplayLabel.text = "Reward : 0 Pts";
		}
		
		// From here the reveal takes about 5.5 seconds, one element per second after the
		// background.
		yield return new WaitForSeconds(1.5f);
		
		backgroundSprite.enabled = true;
		
		if(RaceController.reachedTarget){
			SoundManager.instance.PlaySoundEffect(SoundManager.EngineSoundEffect.Win);
			winLabel.enabled = true;
		}else{
			SoundManager.instance.PlaySoundEffect(SoundManager.EngineSoundEffect.Beep);
		}
		
		
		yield return new WaitForSeconds(1);
		
		timeDisplayLabel.enabled = true;
		SoundManager.instance.PlaySoundEffect(SoundManager.EngineSoundEffect.Beep);
		
		yield return new WaitForSeconds(1);
		
		distanceDisplayLabel.enabled = true;
        SoundManager.instance.PlaySoundEffect(SoundManager.EngineSoundEffect.Beep);

		yield return new WaitForSeconds(1);
		
		awardDisplayLabel.enabled = true;
        SoundManager.instance.PlaySoundEffect(SoundManager.EngineSoundEffect.Beep);

		yield return new WaitForSeconds(1);
		
		ReviewManager.instance.GameFinished();
		
		exitLabel.enabled = true;
		closeButton.SetActive(true);
        shareButtons.SetActive(true);
		SoundManager.instance.PlaySoundEffect(SoundManager.EngineSoundEffect.Beep);
		
		isAnimatingTextElements = false;
	}

}
