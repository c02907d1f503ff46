/*
 * Lists the pull events of the chosen category in an ItemCarousel and starts a pull for the
 * current truck. OnEnable and ChangeCategory rebuild the carousel from pullCategories. Update
 * watches the carousel index and refreshes the labels, trophy and button text when it changes.
 * PerformButtonAction checks the truck's class, required part, fluid levels and credits, then
 * charges the entry. It then fills RaceController and TruckManager with the event's settings and
 * fades to a random level. The chosen category and item indices are held in static fields, which
 * form the PlayerPrefs key for the completion flag.
 */
using UnityEngine;

/// <summary>
/// Each value is its category's index in PullMenu.pullCategories: the quick pull, then the five
/// truck classes.
/// </summary>
public enum PullMenuCategoryType
{
	QuickPull,
	WorkStock,
	Turbo26,
	Turbo30,
	ProModified,
	RWD,
}

/// <summary>
/// The part or truck an event asks for; PullMenu checks each one.
/// </summary>
public enum PullMenuRequiredItemType
{
	None,
	BatmowheelTurbo,
	BullseyePowerTruck,
	FuelPump,
	Intercooler,
	Rods,
	StainlessDieselTruck,
	TripleTurbo,
	Hazy,
	VitaBuilt,
	WaterInjection,
	Graze,
}

[System.Serializable]
public class PullMenuItem
{
	public string name;
	public string raceInfo;
	public string raceEntry;
	public string racePayout;
	public int raceDistanceTarget;
	public string spriteName;
	public PullMenuRequiredItemType requiredItem;
}

[System.Serializable]
public class PullMenuCategory
{
	public string name;
	public PullMenuCategoryType categoryType;
	public ScoreCentralScoreboard scoreboard;
	public PullMenuItem[] items;
}

public class PullMenu : MonoBehaviour 
{
	/// <summary>
	/// Scoreboard of the category last entered, set when a pull starts.
	/// </summary>
	public static ScoreCentralScoreboard currentScoreboard;
	/// <summary>
	/// Category and item indices of the event on show, set in Update. Together they form the
	/// completion key.
	/// </summary>
	public static int currentPullCategoryNumber = 0;
	public static int currentPullItemNumber = 0;
	/// <summary>
	/// True when the entered pull came from category 0, the quick pull.
	/// </summary>
	public static bool isQuickPull = false;
	public UIAtlas pullItemsAtlas;
	
	public ItemCarousel itemCarousel;
	
	public UILabel raceNameLabel;
	public UILabel raceInfoLabel;
	public UILabel raceEntryLabel;
	public UILabel racePayoutLabel;
	public UILabel raceActionButtonLabel;

	public GameObject trophyObject;
	
	public GameObject buttonsObject;
	public GameObject infoPanelObject;
	public GameObject selectionPanelObject;
	public GameObject buyTruckPopupObject;
	
	/// <summary>
	/// Indexed by PullMenuCategoryType value. Category 0 skips the class check.
	/// </summary>
	public PullMenuCategory[] pullCategories;
	
	public static PullMenu instance = null;
	
	private int currentCategoryIndex = 0;
	/// <summary>
	/// -1 forces Update to refresh on the next frame, because carousel indices are never negative.
	/// </summary>
	private int lastItemIndex = -1;
	
	void Awake ()
	{
		 instance = this;
	}
	
	void OnEnable ()
	{
		// Check if there is a truck active.
		if (ShopMenu.instance.currentTruck == null)
		{
			this.buttonsObject.SetActive(false);
			this.infoPanelObject.SetActive(false);
			this.selectionPanelObject.SetActive(false);
			this.trophyObject.SetActive(false);
			
			this.buyTruckPopupObject.SetActive(true);
		}
		else
		{
			this.buyTruckPopupObject.SetActive(false);
			this.buttonsObject.SetActive(true);
			this.infoPanelObject.SetActive(true);
			this.selectionPanelObject.SetActive(true);
		
			itemCarousel.carouselItemsAtlas = pullItemsAtlas;
			UpdatePullMenu();
		}
	}
	
	void Update ()
	{
		// Refreshes only when the index changes. ChangeCategory and UpdatePullMenu reset
		// lastItemIndex to force a refresh.
		if (itemCarousel.currentItem != lastItemIndex)
		{
			PullMenuItem currentItem = pullCategories[currentCategoryIndex].items[itemCarousel.currentItem];
			
			currentPullCategoryNumber = currentCategoryIndex;
			currentPullItemNumber = itemCarousel.currentItem;
			trophyObject.SetActive(ShopMenu.instance.currentTruck != null && IsCurrentPullCompleted());
			
			raceNameLabel.text = currentItem.name;
			raceInfoLabel.text = currentItem.raceInfo;
			raceEntryLabel.text = currentItem.raceEntry + " Pts";
			racePayoutLabel.text = currentItem.racePayout + " Pts";
			
			if (CurrentTruckQualifiesForCurrentRace())
			{
				// A pull uses 4 gear oil, 3 engine oil and 6 fuel. Below any of these, the button
				// asks for a service instead.
				if (TruckManager.gearOil < 4 || TruckManager.engineOil < 3 || TruckManager.fuel < 6)
				{
					raceActionButtonLabel.text = "Service Truck";
				}
				else if (ShopMenu.instance.credits < int.Parse(currentItem.raceEntry))
				{
					// Shows the shortfall as a negative number, so 80 credits against a 100 entry
					// shows -20.
					raceActionButtonLabel.text = (ShopMenu.instance.credits - int.Parse(currentItem.raceEntry)).ToString();
				}
				else
				{
					raceActionButtonLabel.text = "Enter";
				}
			}
			else
			{
				// Empty text makes PullMenuActionButton hide itself.
				raceActionButtonLabel.text = string.Empty;
			}
			
			lastItemIndex = itemCarousel.currentItem;
		}
	}
	
	public static bool IsCurrentPullCompleted ()
	{
		// The key reads "Pull <category> <item> Completed", for example "Pull 2 4 Completed". A
		// missing key reads as false.
		return bool.Parse(PlayerPrefs.GetString("Pull " + PullMenu.currentPullCategoryNumber.ToString() + " " + PullMenu.currentPullItemNumber.ToString() + " Completed", bool.FalseString));
	}
	
	public static void SetCurrentPullCompletion (bool state)
	{
		// Save writes the preferences out at once.
		PlayerPrefs.SetString("Pull " + PullMenu.currentPullCategoryNumber.ToString() + " " + PullMenu.currentPullItemNumber.ToString() + " Completed", state.ToString());
		PlayerPrefs.Save();
	}
	
	public void PerformButtonAction ()
	{
		// A second tap while the fade to the pull runs would charge the entry again.
		if (FadeManager.instance.isFading)
			return;
		
		// These are the same checks Update uses for the label, so tapping a button that shows
		// "Service Truck" or a shortfall does nothing.
		if (CurrentTruckQualifiesForCurrentRace())
		{
			if (TruckManager.gearOil < 4 || TruckManager.engineOil < 3 || TruckManager.fuel < 6)
				return;
			
			PullMenuItem currentItem = pullCategories[currentCategoryIndex].items[itemCarousel.currentItem];
			
			if (ShopMenu.instance.credits < int.Parse(currentItem.raceEntry))
				return;
			
			// Entry and payout are stored as strings in the event data and parsed each time.
			ShopMenu.instance.credits -= int.Parse(currentItem.raceEntry);
			RaceController.racePayout = int.Parse(currentItem.racePayout);

			// Minimum 150m distance.
			if (currentItem.raceDistanceTarget < 150)
				currentItem.raceDistanceTarget = 150;
			
			// A distance raised to 150 is written back into the event entry itself, not only
			// passed to RaceController.
			RaceController.raceDistanceTarget = currentItem.raceDistanceTarget;

			// The amounts match the check above, so every level stays at zero or more.
			TruckManager.fuel -= 6;
			TruckManager.gearOil -= 4;
			TruckManager.engineOil -= 3;

			// Saves the reduced fluid levels through ShopMenu before the level changes.
			ShopMenu.instance.SaveTruckEngineState();
			
			TruckManager.pullClass = ShopMenu.instance.GetSubCategoryForCurrentTruck();
			// The base limit is 13, plus one for each of the two extras checked, so at most 15.
			TruckManager.maxEgt = 13;
			
			if (ShopMenu.instance.isInstalledItemInCategory(3, 0))		// Cool It Temperature Meter
				TruckManager.maxEgt++;
			
			if (ShopMenu.instance.isInstalledItemInCategory(3, 1))
				TruckManager.maxEgt++;
			
			// The base is 60 psi. Each later turbo check overrides the last, so the highest
			// installed one wins; Turbo 2 plus Turbo 4 gives 115.
			TruckManager.maxPsi = 60;
			
			if (ShopMenu.instance.isInstalledItemInCategory(2, 0))		// Turbo 2
				TruckManager.maxPsi = 80;
			
			if (ShopMenu.instance.isInstalledItemInCategory(2, 1))		// Turbo 3
				TruckManager.maxPsi = 100;
			
			if (ShopMenu.instance.isInstalledItemInCategory(2, 2))		// Turbo 4
				TruckManager.maxPsi = 115;
			
			currentScoreboard = pullCategories[currentCategoryIndex].scoreboard;

			isQuickPull = (currentCategoryIndex == 0);
			// Random.Range with ints excludes the maximum, so the level is 1 or 2.
			FadeManager.instance.SwitchLevel(Random.Range(1, 3));
		}
	}
	
	public void ChangeCategory (PullMenuCategoryType newCategory)
	{
		// The enum value is used directly as the index into pullCategories.
		currentCategoryIndex = (int)newCategory;
		this.lastItemIndex = -1;
		
		UpdatePullMenu();
	}
	
	void UpdatePullMenu ()
	{
		// ClearItems sets the carousel back to item 0, so each category opens on its first event.
		itemCarousel.ClearItems();
		
		for (int i = 0; i < pullCategories[currentCategoryIndex].items.Length; i++)
		{
			itemCarousel.AddItem(pullCategories[currentCategoryIndex].items[i].spriteName);
		}

        itemCarousel.ApplyAddedCarouselItems();
		this.lastItemIndex = -1;
	}
	
	/// <summary>
	/// Passes when a truck exists, its subcategory name equals the category name (any class passes
	/// in category 0), and the event's required part is installed. Each part is found either by a
	/// word in an installed item's name or by a fixed shop category and item index.
	/// </summary>
	bool CurrentTruckQualifiesForCurrentRace ()
	{
		if (ShopMenu.instance.currentTruck == null)
			return false;
		
		PullMenuItem currentItem = pullCategories[currentCategoryIndex].items[itemCarousel.currentItem];
		string truckClass = ShopMenu.instance.GetSubCategoryForCurrentTruck();
		
		// Class check
		if (currentCategoryIndex != 0 && truckClass != pullCategories[currentCategoryIndex].name)
			return false;
		
		switch (currentItem.requiredItem)
		{
		case PullMenuRequiredItemType.None:
			return true;
		case PullMenuRequiredItemType.BatmowheelTurbo:
			return ShopMenu.instance.isInstalledItemContaining("Batmowheel");		// Turbo - Batmowheel
		case PullMenuRequiredItemType.BullseyePowerTruck:
			return ShopMenu.instance.isInstalledItemContaining("Bullseye Power");		// Truck - Bullseye Power
		case PullMenuRequiredItemType.FuelPump:			
			return ShopMenu.instance.isInstalledItemInCategory(3, 1);		// Extras - Cool It Fuel Pump
		case PullMenuRequiredItemType.Intercooler:
			return ShopMenu.instance.isInstalledItemInCategory(2, 3);		// Turbo - Intercooler
		case PullMenuRequiredItemType.Rods:			
			return ShopMenu.instance.isInstalledItemInCategory(1, 3);		// Engine - Extras
		case PullMenuRequiredItemType.StainlessDieselTruck:				
			return ShopMenu.instance.isInstalledItemContaining("Stainless Diesel");		// Truck - Stainless Diesel
		case PullMenuRequiredItemType.TripleTurbo:							
			return ShopMenu.instance.isInstalledItemInCategory(2, 2);		// Turbo - 115
		case PullMenuRequiredItemType.Hazy:								
			return ShopMenu.instance.isInstalledItemContaining("Hazy");		// Haze - Hazy
		case PullMenuRequiredItemType.VitaBuilt:							
			return ShopMenu.instance.isInstalledItemContaining("Vita Built");		// Haze - Vita-Built
		case PullMenuRequiredItemType.WaterInjection:							
			return ShopMenu.instance.isInstalledItemInCategory(3, 2);		// Extras - Haze - Water Injection Kit
		case PullMenuRequiredItemType.Graze:
			return ShopMenu.instance.isInstalledItemContaining("Graze");		// Graze - Graze
		}
		
		// Reached only by an enum value that has no case above.
		return false;
	}
}
