/*
 * When clicked, switches NavigationManager to the menu set in buttonType.
 */
using UnityEngine;

public class NavigationButton : MonoBehaviour
{
	public NavigationMenuType buttonType;
	
	void OnClick ()
	{
		NavigationManager.instance.SwitchMenu(buttonType);
	}
}
