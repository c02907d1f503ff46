using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Horizontal item browser. Sprite and texture items sit side by side in a grid that slides into
/// view. 3D items are shown one at a time by toggling them on and off.
/// </summary>
public class ItemCarousel : MonoBehaviour
{
	public UIGrid itemGrid;
	
	/// <summary>
	/// This index always lies between 0 and Count - 1 while the carousel has items, and it resets
	/// to 0 when the carousel is cleared. PullMenu reads it every frame.
	/// </summary>
	public int currentItem = 0;
	public int numberOfItems = 0;
	
	public UIAtlas carouselItemsAtlas;
	
	public GameObject itemPreviewPrefab;
	
	private bool isMoving = false;
	
	List<GameObject> carouselItems = new List<GameObject>();
	
	void OnEnable ()
	{
		isMoving = false;
	}
	
	public void AddItem (string itemSpriteName)
	{
		// Create item.
		GameObject newCarouselItem = new GameObject("Item " + carouselItems.Count.ToString());
		UISprite newCarouselItemSprite = newCarouselItem.AddComponent<UISprite>();
		
		// Set item's layer to the same as itemGrid.
		newCarouselItem.layer = itemGrid.gameObject.layer;
		
		// Set item's transform.
		newCarouselItem.transform.parent = itemGrid.transform;
		
		// Set up sprite.
		newCarouselItemSprite.atlas = carouselItemsAtlas;
		newCarouselItemSprite.spriteName = itemSpriteName;
		newCarouselItemSprite.MakePixelPerfect();
		
		carouselItems.Add(newCarouselItem);
		
		this.numberOfItems = carouselItems.Count;
	}
	
		/// <summary>
		/// Same as the sprite overload, but the item shows a texture instead of an atlas sprite.
		/// </summary>
		public void AddItem (Texture itemTexture)
	{
		// Create item.
		GameObject newCarouselItem = new GameObject("Item " + carouselItems.Count.ToString());
		UITexture newCarouselItemTexture = newCarouselItem.AddComponent<UITexture>();
		
		// Set item's layer to the same as itemGrid.
		newCarouselItem.layer = itemGrid.gameObject.layer;
		
		// Set item's transform.
		newCarouselItem.transform.parent = itemGrid.transform;
		
		// Set up texture.
		newCarouselItemTexture.mainTexture = itemTexture;
		newCarouselItemTexture.MakePixelPerfect();
		
		carouselItems.Add(newCarouselItem);
		
		this.numberOfItems = carouselItems.Count;
	}
	
	/// <summary>
	/// The "3D" in the object name is the marker MoveLeft and MoveRight check to choose toggling
	/// over sliding.
	/// </summary>
	public void AddItem (GameObject itemObject)
	{
		// Create item.
		GameObject newCarouselItem = new GameObject("Item 3D " + carouselItems.Count.ToString());
		
		// Place it.
		newCarouselItem.transform.parent = itemGrid.transform;
		newCarouselItem.transform.localPosition = Vector3.zero;
		newCarouselItem.transform.localPosition += new Vector3(0,0,-0.2f);
		newCarouselItem.transform.localScale = Vector3.one;
		
		// Create a preview object.
		GameObject turntableObject = (GameObject)Instantiate(itemPreviewPrefab);
		
		// Get shop preview component on the turntable preview object.
		ShopItemPreview shopPreview = turntableObject.GetComponent<ShopItemPreview>();
		
		// Set preview object in shop preview component.
		shopPreview.previewObject = itemObject;
		
		// Parent the turntable object to our container.
		turntableObject.transform.parent = newCarouselItem.transform;
		turntableObject.transform.localPosition = Vector3.zero;
		turntableObject.transform.localRotation = Quaternion.identity;
		
		// If this isnt the first item in the carousel hide it.
		if (carouselItems.Count > 0)
		{
			newCarouselItem.SetActive(false);
		}
		
		carouselItems.Add(newCarouselItem);
		this.numberOfItems = carouselItems.Count;
	}
	
	public void ApplyAddedCarouselItems ()
	{
		// The grid keeps its children in the order they were added, which is the list order; a name
		// sort would place "Item 10" before "Item 2".
		itemGrid.sorted = false;
        itemGrid.Reposition();
        itemGrid.repositionNow = true;
	}
	
	public void ClearItems ()
	{
		for (int i = 0; i < carouselItems.Count; i++)
		{
			// Taken off the grid first: the destroy waits for the end of the frame, and the grid
			// lays out the new items before then.
			carouselItems[i].transform.parent = null;
			Destroy(carouselItems[i]);
		}
		
		carouselItems.Clear();
		this.currentItem = 0;
		this.numberOfItems = 0;
		// A running slide is stopped and the grid moved back to the origin, so a new item list
		// starts on its first cell.
		StopCoroutine("DoMoveToCurrentItem");
		isMoving = false;
		itemGrid.transform.localPosition = Vector3.zero;
	}
	
	public void MoveRight ()
	{
		if (carouselItems.Count == 0)
			return;
		
		this.currentItem++;
		
		// Moving past the last item clamps to it. The slide still runs, but toward the position
		// the grid is already at.
		if (currentItem > (carouselItems.Count - 1))
			currentItem = (carouselItems.Count - 1);
		
		// Check for 3d
		if (carouselItems[currentItem].name.Contains("3D"))
		{
			for (int i = 0; i < carouselItems.Count; i++)
			{
				if (i == currentItem)
					carouselItems[i].SetActive(true);
				else
					carouselItems[i].SetActive(false);
			}
		}
		
		// Otherwise, it's a sprite. Animate.
		else
		{
			// A slide already in progress is stopped so the new one starts from wherever the grid
			// currently is.
			if (isMoving)
				StopCoroutine("DoMoveToCurrentItem");
			
			StartCoroutine("DoMoveToCurrentItem");
		}
	}
	
	public void MoveLeft ()
	{
		if (carouselItems.Count == 0)
			return;
		
		this.currentItem--;
		
		if (currentItem < 0)
			currentItem = 0;
		
		// Check for 3d
		if (carouselItems[currentItem].name.Contains("3D"))
		{
			for (int i = 0; i < carouselItems.Count; i++)
			{
				if (i == currentItem)
					carouselItems[i].SetActive(true);
				else
					carouselItems[i].SetActive(false);
			}
		}
		// Otherwise, it's a sprite. Animate.
		else
		{
			if (isMoving)
				StopCoroutine("DoMoveToCurrentItem");
			
			StartCoroutine("DoMoveToCurrentItem");
		}
	}
	
	/// <summary>
	/// Slides the grid so currentItem sits at the origin, over about a quarter second at 4 ×
	/// deltaTime per frame. For item 3 with a cell width of 200, the target x is -600.
	/// </summary>
	IEnumerator DoMoveToCurrentItem ()
	{
		isMoving = true;
		
		float timeCount = 0;
		
		Transform targetTransform = itemGrid.transform;
		
		Vector3 startPosition = targetTransform.localPosition;
		Vector3 endPosition = startPosition;
		endPosition.x = -(itemGrid.cellWidth * this.currentItem);
		
		while (timeCount < 1)
		{
			targetTransform.localPosition = Vector3.Lerp(startPosition, endPosition, timeCount);
			itemGrid.repositionNow = true;

			timeCount += (Time.deltaTime * 4);

			yield return new WaitForEndOfFrame();
		}

		// The loop stops at a fraction below 1, so the end position is set exactly here.
		targetTransform.localPosition = endPosition;
		
		this.isMoving = false;
	}
}
