/*
 * Keeps one menu from menuItems active at a time. The tab buttons of the other menus are shown in
 * a grid, and the whole grid is hidden on the main menu. Back closes a shop submenu if one is
 * open, and otherwise returns to Main.
 */
using UnityEngine;

/// <summary>
/// The menus NavigationManager switches between; Back is a request, not a menu.
/// </summary>
public enum NavigationMenuType
{
	Main,
	Shop,
	Garage,
	Service,
	Pull,
	Back,
}

[System.Serializable]
public class NavigationMenuItem
{
	public NavigationMenuType menuType;
	public GameObject menuObject;
	public UISprite menuButtonSprite;
}

public class NavigationManager : MonoBehaviour
{
	public static NavigationManager instance;
	
	public UIGrid menuButtonGrid;
	
	public NavigationMenuItem[] menuItems;
	
	public NavigationMenuType currentMenu = NavigationMenuType.Main;
	
	void Awake ()
	{
		instance = this;
		// Shop is shown in Awake and replaced by Main in Start, so the shop menu object is
		// activated once before the first frame.
		SwitchMenu(NavigationMenuType.Shop);
	}
	
	void Start ()
	{
		SwitchMenu(NavigationMenuType.Main);
	}
	
	/// <summary>
	/// The matching item's menu is shown and its own tab button hidden. Every other menu is hidden
	/// and its tab shown. Back goes to Back() and leaves currentMenu unchanged. A type with no
	/// entry hides every menu.
	/// </summary>
	public void SwitchMenu (NavigationMenuType menuToSwitchTo)
	{
		if (menuToSwitchTo == NavigationMenuType.Back)
		{
			Back ();
		}
		else
		{
			currentMenu = menuToSwitchTo;
		
			// Main menu exception.
			if (currentMenu == NavigationMenuType.Main)
			{
				menuButtonGrid.gameObject.SetActive(false);
			}
			else
			{
				menuButtonGrid.gameObject.SetActive(true);
			}
			
			for (int i = 0; i < menuItems.Length; i++)
			{
				if (menuItems[i].menuType == menuToSwitchTo)
				{
					menuItems[i].menuObject.SetActive(true);
					
					if (menuItems[i].menuButtonSprite != null)
						menuItems[i].menuButtonSprite.gameObject.SetActive(false);
				}
				else 
				{
					menuItems[i].menuObject.SetActive(false);
					
					if (menuItems[i].menuButtonSprite != null)
						menuItems[i].menuButtonSprite.gameObject.SetActive(true);
				}
			}
			
			// Lays out the grid again, since the set of visible tab buttons has changed.
			menuButtonGrid.Reposition();
        	menuButtonGrid.repositionNow = true;
		}
	}
	
	private void Back ()
	{
		if (ShopMenu.instance != null && ShopMenu.instance.buttonCarousel.isInSubmenu)
		{
			ShopMenu.instance.Back();
		}
		else
		{
			SwitchMenu(NavigationMenuType.Main);
		}
	}
}
