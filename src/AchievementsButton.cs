/*
 * Forwards a click on its object to ScoreCentral's achievements display.
 */
using UnityEngine;

public class AchievementsButton : MonoBehaviour {

	void OnClick() {
		ScoreCentral.instance.ShowAchievements();
	}
}
