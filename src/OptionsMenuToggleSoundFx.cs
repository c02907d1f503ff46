/*
 * Flips SoundManager's sound effects flag on click and shows it as a Checked or Unchecked sprite,
 * which is also set in Awake.
 */
using UnityEngine;

public class OptionsMenuToggleSoundFx : MonoBehaviour
{
	public UISprite tickBoxSprite;
	
	void Awake ()
	{
		ApplySpriteChange();
	}
	
	void OnClick ()
	{
		SoundManager.instance.soundFxEnabled = !SoundManager.instance.soundFxEnabled;
		ApplySpriteChange();
	}
	
	private void ApplySpriteChange ()
	{
		if (SoundManager.instance.soundFxEnabled)
		{
			tickBoxSprite.spriteName = "Checked";
		}
		else
		{
			tickBoxSprite.spriteName = "Unchecked";
		}
	}
}
