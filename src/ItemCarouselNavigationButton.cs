/*
 * Arrow button for an ItemCarousel. While the carousel holds fewer than two items it hides its
 * sprite and ignores clicks.
 */
using UnityEngine;

[RequireComponent (typeof(BoxCollider))]
public class ItemCarouselNavigationButton : MonoBehaviour
{
	public ItemCarousel carousel;
	
	private UISprite mSprite;
	
	private bool isVisible = true;
	
	public bool moveRight;
	
	void Awake ()
	{
		mSprite = GetComponent<UISprite>();
	}
	
	void OnClick ()
	{
		if (isVisible)
		{
			if (moveRight)
				carousel.MoveRight();
			else
				carousel.MoveLeft();
		}
	}
	
	/// <summary>
	/// Polls the count every frame but touches the sprite only when visibility flips.
	/// </summary>
	void Update ()
	{
		if (isVisible && carousel.numberOfItems < 2)
		{
			mSprite.enabled = false;
			isVisible = false;
		}
		else if (!isVisible && carousel.numberOfItems > 1)
		{
			mSprite.enabled = true;
			isVisible = true;
		}
	}
}
