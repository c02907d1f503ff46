/*
 * Closes the points dialog through its static instance on click.
 */
using UnityEngine;

public class PointsDialogCloseButton : MonoBehaviour
{
	void OnClick ()
	{
		PointsDialog.instance.CloseDialog();
	}
}
