using UnityEngine;

/// <summary>
/// One value for each class leaderboard.
/// </summary>
public enum ScoreCentralScoreboard {
	WorkStock,
	Turbo26,
	Turbo30,
	ProModified,
	RWD,
}

/// <summary>
/// Reports pull scores to the class leaderboards and opens the achievements view; the first
/// instance wins and is kept across levels.
/// </summary>
public class ScoreCentral : MonoBehaviour {
	
	public static ScoreCentral instance = null;
	
	// Leaderboard ids in ScoreCentralScoreboard order.
	static readonly string[] leaderboardIds = { "work_stock", "26_Turbo", "30_Turbo", "pro_modified", "rwd" };
	
	void Awake() {
		if(instance == null) {
			instance = this;
			DontDestroyOnLoad(this.gameObject);
		} else {
			Destroy (this.gameObject);
			return;
		}
	}
	
	public void SendScore(int score, ScoreCentralScoreboard scoreboard) {
		Social.ReportScore(score, leaderboardIds[(int)scoreboard], succeeded => {
			if(!succeeded) {
				Debug.Log("Score not reported");
			}
		});
	}
	
	public void ShowAchievements() {
		Social.ShowAchievementsUI();
	}
}
