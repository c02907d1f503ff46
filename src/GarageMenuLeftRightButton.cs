/*
 * Sends a click to GarageMenu's left or right step, depending on the left flag.
 */
using UnityEngine;

public class GarageMenuLeftRightButton : MonoBehaviour
{
	public bool left;
	
	void OnClick ()
	{
		if (left)
		{
			GarageMenu.instance.PerformLeftAction();
		}
		else
		{
			GarageMenu.instance.PerformRightAction();
		}
	}
}
