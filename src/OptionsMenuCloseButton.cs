/*
 * Hides the main menu and navigation bar while this button is active and restores them when it is
 * disabled. A click closes the options menu.
 */
using UnityEngine;

public class OptionsMenuCloseButton : MonoBehaviour
{
	public GameObject optionsMenuObject;
	
	public GameObject navigationBarObject;
	public GameObject mainMenuObject;
	
	void OnEnable ()
	{
		mainMenuObject.SetActive(false);
		navigationBarObject.SetActive(false);
	}
	
	void OnDisable ()
	{
		mainMenuObject.SetActive(true);
		navigationBarObject.SetActive(true);
	}
	
	void OnClick ()
	{
		optionsMenuObject.SetActive(false);
	}
}
