using UnityEngine;

/// <summary>
/// Counts finished pulls and, once enough are done, asks the player once for a review on the store
/// page; the first instance wins and is kept across levels.
/// </summary>
public class ReviewManager : MonoBehaviour {
	
	public static ReviewManager instance = null;
	
	public int pullsBeforeReview = 5;
	
	private const string storePageUrl = "YOUR_STORE_PAGE_URL";
	
	void Awake() {
		if(instance == null) {
			instance = this;
			DontDestroyOnLoad(this.gameObject);
		} else {
			Destroy (this.gameObject);
			return;
		}
	}
	
	public void GameFinished() {
		int finishedPulls = PlayerPrefs.GetInt("Finished Pulls", 0) + 1;
		PlayerPrefs.SetInt("Finished Pulls", finishedPulls);
		
		// The review is asked for only once, however many pulls follow.
		if(finishedPulls >= pullsBeforeReview && PlayerPrefs.GetInt("Review Asked", 0) == 0) {
			PlayerPrefs.SetInt("Review Asked", 1);
			Application.OpenURL(storePageUrl);
		}
		PlayerPrefs.Save();
	}
}
