/*
 * Hides the shop action button's child widgets while the linked carousel is empty and shows them
 * again when items appear. Clicks reach ShopMenu only while the button is visible.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class ShopMenuActionButton : MonoBehaviour {

	public ItemCarousel carousel;
	
	UIWidget[] mWidgets;
	bool isVisible = true;

	void Awake() {
		mWidgets = GetComponentsInChildren<UIWidget>();
	}
	
	void Update() {
		UpdateButton();
	}
	
	void OnClick() {
		if(isVisible) {
			ShopMenu.instance.PerformButtonAction();
		}
	}
	
	/// <summary>
	/// Widgets are toggled only when visibility changes, not every frame.
	/// </summary>
	void UpdateButton() {
		if(isVisible && carousel.numberOfItems < 1) {
			for(int i = 0; i < mWidgets.Length; i++) {
				mWidgets[i].enabled = false;
			}
			isVisible = false;
		} else if(!isVisible && carousel.numberOfItems > 0) {
			for(int i = 0; i < mWidgets.Length; i++) {
				mWidgets[i].enabled = true;
			}
			isVisible = true;
		}
	}
}
