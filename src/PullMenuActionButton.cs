/*
 * Enter button of the pull menu. Each frame it hides all its widgets and ignores clicks while the
 * carousel is empty or PullMenu has left the label empty. It shows them again once both conditions
 * hold.
 */
using UnityEngine;

[RequireComponent (typeof(BoxCollider))]
public class PullMenuActionButton : MonoBehaviour
{
	public ItemCarousel carousel;
	
	UIWidget[] mWidgets;
	
	UILabel mLabel;
	
	private bool isVisible = true;
	
	void Awake ()
	{
		mWidgets = GetComponentsInChildren<UIWidget>();
		mLabel = GetComponentInChildren<UILabel>();
	}
	
	void Update ()
	{	
		UpdateButton();
	}
	
	void OnClick ()
	{
		if (isVisible)
			PullMenu.instance.PerformButtonAction();
	}
	
	/// <summary>
	/// The widgets are toggled only when visibility flips, not on every frame.
	/// </summary>
	void UpdateButton ()
	{
		if (isVisible && (carousel.numberOfItems < 1 || mLabel.text == string.Empty))
		{
			for (int i = 0; i < mWidgets.Length; i++)
			{
				mWidgets[i].enabled = false;
			}
			
			isVisible = false;
		}
		else if (!isVisible && carousel.numberOfItems > 0 && mLabel.text != string.Empty)
		{
			for (int i = 0; i < mWidgets.Length; i++)
			{
				mWidgets[i].enabled = true;
			}
			
			isVisible = true;
		}
	}
}
