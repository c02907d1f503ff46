/*
 * Activates the options menu object when clicked.
 */
using UnityEngine;

public class OptionsMenuOpenButton : MonoBehaviour
{
	public GameObject optionsMenuObject;
	
	void OnClick ()
	{
		optionsMenuObject.SetActive(true);
	}
}
