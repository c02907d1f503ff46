/*
 * Category tabs of the garage. A click switches GarageMenu's mode and highlights this tab while
 * graying every other registered tab.
 */
using UnityEngine;
using System.Collections.Generic;

public class GarageMenuCategoryButton : MonoBehaviour
{
	public GarageMenuMode newMode;
	
	/// <summary>
	/// The default tab highlights itself in Start, which runs after every tab has registered in
	/// Awake.
	/// </summary>
	public bool isDefault;
	
	void Awake ()
	{
		// The list is static. Entries left behind when buttons are destroyed are dropped here.
		garageMenuButtons.RemoveAll(button => button == null);
		garageMenuButtons.Add(this);
	}
	
	void Start ()
	{
		if (isDefault)
			HighlightSelf();
	}
	
	/// <summary>
	/// Shared by all tabs and filled in Awake.
	/// </summary>
	public static List<GarageMenuCategoryButton> garageMenuButtons = new List<GarageMenuCategoryButton>();
	
	void OnClick ()
	{
		GarageMenu.instance.SwitchMode(newMode);
		
		HighlightSelf();
	}
	
	/// <summary>
	/// Colors the first UISprite under each registered tab: white for this tab, gray for the rest.
	/// Null entries are skipped.
	/// </summary>
	void HighlightSelf ()
	{
		for (int i = 0; i < GarageMenuCategoryButton.garageMenuButtons.Count; i++)
		{
			if (GarageMenuCategoryButton.garageMenuButtons[i] == null)
				continue;
			
			if (GarageMenuCategoryButton.garageMenuButtons[i] == this)
				GarageMenuCategoryButton.garageMenuButtons[i].GetComponentInChildren<UISprite>().color = Color.white;
			else
				GarageMenuCategoryButton.garageMenuButtons[i].GetComponentInChildren<UISprite>().color = Color.gray;
		}
	}
}
