/*
 * Flips SoundManager's music flag on click and shows the state as a Checked or Unchecked sprite,
 * which is also set in Awake.
 */
using UnityEngine;

public class OptionsMenuToggleMusic : MonoBehaviour
{
	public UISprite tickBoxSprite;
	
	void Awake ()
	{
		ApplySpriteChange();
	}
	
	void OnClick ()
	{
		SoundManager.instance.musicEnabled = !SoundManager.instance.musicEnabled;
		ApplySpriteChange();
	}
	
	private void ApplySpriteChange ()
	{
		if (SoundManager.instance.musicEnabled)
		{
			tickBoxSprite.spriteName = "Checked";
		}
		else
		{
			tickBoxSprite.spriteName = "Unchecked";
		}
	}
}
