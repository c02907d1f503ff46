/*
 * On click, tells ShopMenu to switch to this button's category and sub-category.
 */
using UnityEngine;

public class ShopMenuCategoryButton : MonoBehaviour {
	
	public ShopMenuCategoryType category;
	public int subCategoryIndex;
	
	void OnClick() {
		ShopMenu.instance.ChangeCategory(category, subCategoryIndex);	
	}
}
