/*
 * Forwards a click on the garage buy button to GarageMenu.PerformButtonAction.
 */
using UnityEngine;

public class GarageMenuActionButton : MonoBehaviour
{
	void OnClick ()
	{
		GarageMenu.instance.PerformButtonAction();
	}
}
