/*
 * A click asks FadeManager to switch to level index 0.
 */
using UnityEngine;

public class ExitGameButton : MonoBehaviour {

	void OnClick () {
		FadeManager.instance.SwitchLevel(0);
	}
}
