using UnityEngine;

/// <summary>
/// Each value is its category's index in ShopMenu.shopCategories.
/// </summary>
public enum ShopMenuCategoryType {
    Trucks,
    Engine,
    Turbo,
    Extras,
    Points,
}

[System.Serializable]
public class ShopMenuItem {
    public string name;
    public string spriteName;
    public GameObject gameObjectReference;
    /// <summary>
    /// Stored as text like the service items, and parsed as an integer where it is used.
    /// </summary>
    public string cost;
    /// <summary>
    /// Deltas are raw values that HPGraph divides by its bar range.
    /// </summary>
    public int deltaLowValue;
    public int deltaMedValue;
    public int deltaHighValue;
    public bool isIap;
    public string iapIdentifier;
    public bool isPointsIap;
    public int pointsIapAmount;
    public bool isPurchased;
    public bool isInstalled;
    public bool isAdItem;
}

[System.Serializable]
public class ShopMenuCategory {
    public string name;
    public ShopMenuCategoryType categoryType;
    public ShopMenuSubCategory[] subCategories;
}

[System.Serializable]
public class ShopMenuSubCategory {
    public string name;
    public ShopMenuItem[] items;
}

/// <summary>
/// Garage shop: lists trucks (category 0) and parts (categories 1 and up), handles buying with
/// points, real money or a rewarded video, and saves purchase and install flags per truck in
/// PlayerPrefs.
/// </summary>
public class ShopMenu : MonoBehaviour {
		
	const char SEPARATOR_A = '?';							//Separator A is used in the save string to divide bool data on the current item
	const char SEPARATOR_B = '>';							//Separator B is used in the save string to divide each item from its neigbours
	const char SEPARATOR_C = '<';							//Separator C is used in the save string to divide each subcategory from its neigbours
	const char SEPARATOR_D = '=';							//Separator D is used in the save string to divide each main category from its neigbours
		
	public static ShopMenu instance;
	public UIAtlas shopItemsAtlas;
	public ItemCarousel itemCarousel;
	public ButtonCarousel buttonCarousel;
	public HPGraph itemGraph;
	public UILabel itemNameLabel;
	public UILabel itemCostLabel;
	public UILabel shopActionButtonLabel;
	public UILabel creditsLabel;
	public UILabel currentTruckLabel;
	public GameObject iapNotificationWindowObject;
	public GameObject selectionPanelObject;
	public ShopMenuCategory[] shopCategories;
	[HideInInspector]
	public int lastItemIndex = -1;
	
	bool lastAdvertReady;
	int currentCategoryIndex = -1;
	int currentSubCategoryIndex = 0;
	
	private ShopMenuItem _currentTruck;
	public ShopMenuItem currentTruck {
		
			get {
					return _currentTruck;
			}
			// Order matters: the outgoing truck's parts and engine values are saved under its own
			// name before the new truck's are loaded, so they never mix.
			set {
					//Save the current truck's item and engine state before switching
					if(_currentTruck != null) {
							SaveItemStatesForCurrentTruck();
							SaveEngineStateForCurrentTruck();
							_currentTruck.isInstalled = false;
					}
					_currentTruck = value;
					if(_currentTruck != null) {
							_currentTruck.isInstalled = true;
							LoadItemStatesForCurrentTruck();
							LoadEngineStateForCurrentTruck();
					}
					// Truck flags are written on every switch, including switching to null, so the
					// saved selection always matches the shown one.
					SaveTruckStates();
			}
	}
	
	int _credits;
	public int credits {
			
			// Always re-read from PlayerPrefs, so changes made through AdvertsManager.credits show
			// up here too; a new player starts with 500.
			get {
					_credits = PlayerPrefs.GetInt("Credits", 500);
					return _credits;	
			}
			set {
					_credits = value;
					// Credits are clamped at zero; a spend larger than the balance leaves 0 rather
					// than a negative count.
					if(_credits < 0) {
							_credits = 0;
					}
					creditsLabel.text = _credits.ToString();
					PlayerPrefs.SetInt("Credits", _credits);
					PlayerPrefs.Save();
			}	
	}
	
	/*
	 * Unity Functions
	 */
	
	void Awake() {
		
		instance = this;
		
		Initialise ();
	}
	
	void OnEnable() {

		itemCarousel.carouselItemsAtlas = shopItemsAtlas;
		Initialise ();
		UpdateShopMenu();
	}
	
	void Update() {
		
		if(currentCategoryIndex == -1) {
			itemCostLabel.text = string.Empty;
			itemNameLabel.text = string.Empty;
			return;	
		}
		
		// Labels and graph are only rebuilt when the carousel index or the advert's readiness
		// changes; setting lastItemIndex to -1 forces a refresh after a purchase or install.
		if(itemCarousel.currentItem != lastItemIndex || AdvertsManager.instance.fullScreenAdvertReady != lastAdvertReady) 
		{
			
			ShopMenuItem selectedItem = shopCategories[currentCategoryIndex].subCategories[currentSubCategoryIndex].items[itemCarousel.currentItem];
			itemNameLabel.text = selectedItem.name;
			
			if(selectedItem.isIap) {
				itemCostLabel.text = "Cost: $" + selectedItem.cost;
			}
			else if(selectedItem.isAdItem) {
				itemCostLabel.text = "FREE";
			} else {
				itemCostLabel.text = "Cost: " + selectedItem.cost + " Pts";
			}
			
			if(selectedItem.isPurchased) {
					if(selectedItem.isInstalled) {
							if(currentCategoryIndex == 0) {
									shopActionButtonLabel.text = "Selected";	
							} else {
									shopActionButtonLabel.text = "Installed";		
							}
					}
					else {
							if(currentCategoryIndex == 0)
									shopActionButtonLabel.text = "Select";
							else
									shopActionButtonLabel.text = "Install";
					}
			}
			else {
					if(currentTruck == null && currentCategoryIndex != 0) {
							shopActionButtonLabel.text = "Select Truck";	
					}
					else if(selectedItem.isIap) {
							shopActionButtonLabel.text = "Buy";
					}
					else if(selectedItem.isAdItem) {
							//If no ad ready, grey out the 'Cash In' button and say unavailable!
							if(AdvertsManager.instance.fullScreenAdvertReady) {
									shopActionButtonLabel.text = "Cash In";	
							} else {
									shopActionButtonLabel.text = "Unavailable";
							}
					}
					else {
							// cost is stored as text and must parse as an integer for points
							// items, or int.Parse throws.
							int cost = int.Parse(selectedItem.cost);
							if(cost > credits) {
									// Shows the shortfall as a negative number, e.g. cost 300 with
									// 120 credits shows "-180".
									shopActionButtonLabel.text = (credits - cost).ToString();
							} else {
									shopActionButtonLabel.text = "Buy";	
							}
					}
			}
			
			ShopMenuItem installedPart = GetInstalledPartInCurrentSubCategory();
			// The graph shows the difference from what is fitted now: trucks compare against the
			// current truck on a scale of 70, parts against the installed part in the subcategory
			// on a scale of 17.
			if(currentCategoryIndex == 0) {
				
				if(currentTruck == null) {
					itemGraph.SetGraphValues(selectedItem.deltaLowValue, selectedItem.deltaMedValue, selectedItem.deltaHighValue, 70);
				} else {
					itemGraph.SetGraphValues(selectedItem.deltaLowValue - currentTruck.deltaLowValue, 
					                         selectedItem.deltaMedValue - currentTruck.deltaMedValue, 
					                         selectedItem.deltaHighValue - currentTruck.deltaHighValue, 70);
				}
			}
			else {
				if(installedPart == null)
					itemGraph.SetGraphValues(selectedItem.deltaLowValue, selectedItem.deltaMedValue, selectedItem.deltaHighValue, 17);
				else 
						itemGraph.SetGraphValues(selectedItem.deltaLowValue - installedPart.deltaLowValue, 
						                         selectedItem.deltaMedValue - installedPart.deltaMedValue, 
						                         selectedItem.deltaHighValue - installedPart.deltaHighValue, 17);
			}
			
			lastItemIndex = itemCarousel.currentItem;	
			lastAdvertReady = AdvertsManager.instance.fullScreenAdvertReady;
		}	
	}
	
	//*************************************************** PUBLIC METHODS *************************************************//
	
	/// <summary>
	/// Gets the installed part in current sub category.
	/// </summary>
	/// <returns>The installed part in current sub category, or null.</returns>
	ShopMenuItem GetInstalledPartInCurrentSubCategory() {
			ShopMenuItem installedPart = null;
			// If several items are flagged installed, the last one wins.
			for(int i = 0; i < shopCategories[currentCategoryIndex].subCategories[currentSubCategoryIndex].items.Length; i++) {
					if(shopCategories[currentCategoryIndex].subCategories[currentSubCategoryIndex].items[i].isInstalled) {
							installedPart = shopCategories[currentCategoryIndex].subCategories[currentSubCategoryIndex].items[i];
					}
			}
			return installedPart;
	}
	
	/// <summary>
	/// Uninstalls all items in current sub category.
	/// </summary>
	void UninstallAllItemsInCurrentSubCategory() {
			for(int i = 0; i < shopCategories[currentCategoryIndex].subCategories[currentSubCategoryIndex].items.Length; i++) {
					shopCategories[currentCategoryIndex].subCategories[currentSubCategoryIndex].items[i].isInstalled = false;
			}
	}

	/// <summary>
	/// Searches the truck category for the sub category that contains the current truck, returns "none" if not found
	/// </summary>
	/// <returns>The sub category name of the current truck.</returns>
	public string GetSubCategoryForCurrentTruck() {	

			if(currentTruck == null)
					return "none";
		
			// Only category 0 holds trucks, so the search stops there; the subcategory name
			// becomes the truck's pull class.
			for(int a = 0; a < 1; a++) {
					for(int b = 0; b < shopCategories[a].subCategories.Length; b++) {
							for(int c = 0; c < shopCategories[a].subCategories[b].items.Length; c++) {
									if(shopCategories[a].subCategories[b].items[c] == currentTruck) {
											return shopCategories[a].subCategories[b].name;	
									}
							}
					}
			}
			return "none";
	}

	/// <summary>
	/// Determines whether there is installed item in the specified category
	/// </summary>
	/// <returns><c>true</c> if there is installed item in the specified category and sub category; otherwise, <c>false</c>.</returns>
	/// <param name="categoryIndex">Category index.</param>
	/// <param name="subcategoryIndex">Subcategory index.</param>
	public bool isInstalledItemInCategory(int categoryIndex, int subcategoryIndex) {	
			
			if(currentTruck == null)
					return false;
			
			for(int i = 0; i < shopCategories[categoryIndex].subCategories[subcategoryIndex].items.Length; i++) {
					if(shopCategories[categoryIndex].subCategories[subcategoryIndex].items[i].isInstalled) {
							return true;
					}
			}
			return false;
	}

	/// <summary>
	/// Checks to see if one of the installed items contains the specified search string
	/// </summary>
	/// <returns>Returns true if an item containing the substring is installed, false if item is not available or not installed</returns>
	/// <param name="searchString">Search string, looked for in all items</param>
	public bool isInstalledItemContaining(string searchString) {	
			
			if(currentTruck == null)
					return false;
			
			// Matching ignores case and searches part names in every category, trucks included.
			searchString = searchString.ToLower();
			for(int a = 0; a < shopCategories.Length; a++) {
					for(int b = 0; b < shopCategories[a].subCategories.Length; b++) {
							for(int c = 0; c < shopCategories[a].subCategories[b].items.Length; c++) {
									if(shopCategories[a].subCategories[b].items[c].name.ToLower().Contains(searchString) 
									   && shopCategories[a].subCategories[b].items[c].isInstalled) {
											return true;
									}
							}
					}
			}
			return false;
	}
	
	/// <summary>
	/// Saves the truck engine state.
	/// </summary>
	public void SaveTruckEngineState() {
			SaveEngineStateForCurrentTruck();	
	}
	
	/// <summary>
	/// Changes the category.
	/// </summary>
	/// <param name="newCategory">New category.</param>
	/// <param name="subCategoryIndex">Sub category index.</param>
	public void ChangeCategory(ShopMenuCategoryType newCategory, int subCategoryIndex) {
		
		currentCategoryIndex = (int)newCategory;
		currentSubCategoryIndex = subCategoryIndex;
		lastItemIndex = -1;
		UpdateShopMenu();
	}
	
	/// <summary>
	/// Returns to the main menu.
	/// </summary>
	public void Back() {
		
		currentCategoryIndex = -1;
		UpdateShopMenu();
		buttonCarousel.MoveToMainMenu();
	}
	
	void UpdateShopMenu() {
		if(currentCategoryIndex == -1) {
			itemCarousel.ClearItems();
			return;
		}
		
		// An index of -1 means the subcategory buttons must be rebuilt before items are listed; it
		// is then reset to the first subcategory.
		if(currentSubCategoryIndex == -1) {
			buttonCarousel.ClearSubMenuButtons();
		
			for(int i = 0; i < shopCategories[currentCategoryIndex].subCategories.Length; i++) {
				buttonCarousel.AddSubMenuButton(shopCategories[currentCategoryIndex].subCategories[i].name, (ShopMenuCategoryType)currentCategoryIndex, i);
			}
			
			buttonCarousel.ApplyAddedButtons();
			buttonCarousel.MoveToSubMenu();	
			currentSubCategoryIndex = 0;
		}
		
		itemCarousel.ClearItems();
		for(int i = 0; i < shopCategories[currentCategoryIndex].subCategories[currentSubCategoryIndex].items.Length; i++) {
			if(shopCategories[currentCategoryIndex].subCategories[currentSubCategoryIndex].items[i].gameObjectReference == null) {
				itemCarousel.AddItem(shopCategories[currentCategoryIndex].subCategories[currentSubCategoryIndex].items[i].spriteName);
			} else {
				itemCarousel.AddItem(shopCategories[currentCategoryIndex].subCategories[currentSubCategoryIndex].items[i].gameObjectReference);
			}
		}
		
		itemCarousel.ApplyAddedCarouselItems();
		buttonCarousel.HighlightButton(currentSubCategoryIndex);
		lastItemIndex = -1;
	}
	
	public void PerformButtonAction() {
		
		ShopMenuItem selectedItem = shopCategories[currentCategoryIndex].subCategories[currentSubCategoryIndex].items[itemCarousel.currentItem];
		// Buying a truck also selects it, while buying a part does not install it; a second press
		// installs.
		if(selectedItem.isPurchased) {
				
				if(selectedItem.isInstalled) {
						
				}
				else {
						if(currentCategoryIndex == 0) {
								currentTruck = selectedItem;
						}
						else {
								// Only one part per subcategory can be installed, so the others
								// are cleared first.
								UninstallAllItemsInCurrentSubCategory();
								selectedItem.isInstalled = true;
								SaveItemStatesForCurrentTruck();
								SoundManager.instance.PlaySoundEffect(2);
						}
				}
		} 
		else if((currentTruck == null && currentCategoryIndex != 0)) {
				return;
		}
		else {
				if(selectedItem.isIap) {
						if(PurchaseManager.canPurchase) {
								PurchaseManager.instance.PurchaseItem(selectedItem.iapIdentifier);	
						} else {
								ShowIAPError("App Store connection failed, please restart the app and try again.");
						}
				}
				else if(selectedItem.isAdItem) {
						if(AdvertsManager.instance.fullScreenAdvertReady) {
								// Watching the video grants points in the ad callback, not the
								// item itself.
								AdvertsManager.instance.ShowInterstitialAdvert();	
						} else {
								return;
						}
						SoundManager.instance.PlaySoundEffect(0);
				}
				else {
					int cost = int.Parse(selectedItem.cost);
					if(cost <= credits) {
						credits -= cost;
						selectedItem.isPurchased = true;
						if(currentCategoryIndex == 0) {
								currentTruck = selectedItem;
						}
						SaveTruckStates();
						SaveItemStatesForCurrentTruck();
						SoundManager.instance.PlaySoundEffect(0);
					} 
				}
		}
		lastItemIndex = -1;
	}
	
	/// <summary>
	/// Shows the IAP error.
	/// </summary>
	/// <param name="errorMessage">Error message.</param>
	public void ShowIAPError(string errorMessage) {
		// Errors that arrive while the shop is hidden are dropped, not queued.
		if(!this.gameObject.activeSelf) {
			return;	
		}
		selectionPanelObject.SetActive(false);
		iapNotificationWindowObject.SetActive(true);
		iapNotificationWindowObject.GetComponentInChildren<UILabel>().text = errorMessage;
	}
	
	/// <summary>
	/// Marks the item with the given IAP identifier as purchased, or adds its points.
	/// </summary>
	/// <param name="purchasedIapIdentifier">Iap identifier.</param>
	public void SetIAPItemPurchased(string purchasedIapIdentifier) {
		for(int i = 0; i < shopCategories.Length; i++) {
			for(int j = 0; j < shopCategories[i].subCategories.Length; j++) {
				for(int k = 0; k < shopCategories[i].subCategories[j].items.Length; k++) {
					// Identifiers match regardless of case; only the first match is handled.
					if(shopCategories[i].subCategories[j].items[k].iapIdentifier.ToLower() == purchasedIapIdentifier.ToLower()) {
						if(shopCategories[i].subCategories[j].items[k].isPointsIap) {
							// Points packs add credits and are never marked as purchased, so they
							// can be bought again.
							credits += shopCategories[i].subCategories[j].items[k].pointsIapAmount;
						} else {
							shopCategories[i].subCategories[j].items[k].isPurchased = true;
							SaveItemStatesForCurrentTruck();
							lastItemIndex = -1;
						}
						return;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Updates the iap status for all items, called on load to update iap items from PurchaseManager
	/// </summary>
	public void UpdateIapStatus() {
		for(int i = 0; i < shopCategories.Length; i++) {
			for(int j = 0; j < shopCategories[i].subCategories.Length; j++) {
				for(int k = 0; k < shopCategories[i].subCategories[j].items.Length; k++) {
					
					ShopMenuItem item = shopCategories[i].subCategories[j].items[k];
					if(item.isIap && !item.isPointsIap) {
						if(PurchaseManager.instance.HasPurchasedItem(item.iapIdentifier)) {
							// Once bought with real money, an item becomes a 150-point item for
							// the other trucks rather than being free everywhere.
							item.cost = "150";	
							item.isIap = false;
						} else {
							item.isPurchased = false;	
						}	
					}
				}
			}
		}
	}
	
	void UpdateTruckManager() {
		
			if(currentTruck == null)
					return;
		
			// Horsepower totals are the sums of the deltas of every installed item, the current
			// truck included.
			int lowValue = 0;
			int medValue = 0;
			int highValue = 0;
			for(int i = 0; i < shopCategories.Length; i++) {
					for(int j = 0; j < shopCategories[i].subCategories.Length; j++) {
							for(int k = 0; k < shopCategories[i].subCategories[j].items.Length; k++) {
									if(shopCategories[i].subCategories[j].items[k].isInstalled) {
											lowValue += shopCategories[i].subCategories[j].items[k].deltaLowValue;
											medValue += shopCategories[i].subCategories[j].items[k].deltaMedValue;
											highValue += shopCategories[i].subCategories[j].items[k].deltaHighValue;
									}
								}
						}
				}
		
			TruckManager.lowHpValue = lowValue;
			TruckManager.medHpValue = medValue;
			TruckManager.highHpValue = highValue;
			TruckManager.truckPrefab = currentTruck.gameObjectReference;		//Set the new prefab
			currentTruckLabel.text = currentTruck.name;
	}
	
	/*
	 * PRIVATE METHODS
	 */
	
	void Initialise() {
		
		LoadTruckStates();
	
		bool hasFoundInstalledTruck = false;
		// Only the first installed truck is kept; any later truck flagged installed is cleared, so
		// at most one truck is active.
		for(int i = 0; i < shopCategories[0].subCategories.Length; i++) {
				for(int j = 0; j < shopCategories[0].subCategories[i].items.Length; j++) {
						if(hasFoundInstalledTruck) {
								shopCategories[0].subCategories[i].items[j].isInstalled = false;
						}
						else if(shopCategories[0].subCategories[i].items[j].isInstalled) {
								currentTruck = shopCategories[0].subCategories[i].items[j];
								hasFoundInstalledTruck = true;
						}
				}
		}
		if(!hasFoundInstalledTruck)
				currentTruck = null;
		
		// The credits getter comes from PlayerPrefs, so this only applies if a negative value was
		// stored directly.
		if(credits < 0)
				credits = 100;
		creditsLabel.text = credits.ToString();
		
		iapNotificationWindowObject.SetActive(false);
		Debug.Log("Initialised truck data");
	}
	
	/// <summary>
	/// Saves the engine state for the current truck.
	/// </summary>
	void SaveEngineStateForCurrentTruck() {
		// Keys are prefixed with the truck name, so two trucks with the same name share saved
		// engine state.
		PlayerPrefs.SetInt(currentTruck.name + " Fuel", TruckManager.fuel);
		PlayerPrefs.SetInt(currentTruck.name + " Engine Oil", TruckManager.engineOil);
		PlayerPrefs.SetInt(currentTruck.name + " Gear Oil", TruckManager.gearOil);
		PlayerPrefs.SetInt(currentTruck.name + " Fuel HP", TruckManager.fuelHpModifier);
		PlayerPrefs.SetInt(currentTruck.name + " Engine Oil HP", TruckManager.engineOilHpModifier);
		PlayerPrefs.SetInt(currentTruck.name + " Gear Oil HP", TruckManager.gearOilHpModifier);
		PlayerPrefs.SetFloat(currentTruck.name + " Height", TruckManager.height);
		PlayerPrefs.SetInt(currentTruck.name + " Wheel Number", TruckManager.wheelNumber);
		PlayerPrefs.SetInt(currentTruck.name + " Muffler Number", TruckManager.mufflerNumber);
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Loads the engine state for the current truck.
	/// </summary>
	void LoadEngineStateForCurrentTruck() {
		// Defaults for a truck with no save: full fluids (100), no horsepower modifiers, height 0,
		// wheel and muffler 1.
		TruckManager.fuel = PlayerPrefs.GetInt(currentTruck.name + " Fuel", 100);
		TruckManager.engineOil = PlayerPrefs.GetInt(currentTruck.name + " Engine Oil", 100);
		TruckManager.gearOil = PlayerPrefs.GetInt(currentTruck.name + " Gear Oil", 100);
		TruckManager.fuelHpModifier = PlayerPrefs.GetInt(currentTruck.name + " Fuel HP", 0);
		TruckManager.engineOilHpModifier = PlayerPrefs.GetInt(currentTruck.name + " Engine Oil HP", 0);
		TruckManager.gearOilHpModifier = PlayerPrefs.GetInt(currentTruck.name + " Gear Oil HP", 0);
		TruckManager.height = PlayerPrefs.GetFloat(currentTruck.name + " Height", 0.0f);
		TruckManager.wheelNumber = PlayerPrefs.GetInt(currentTruck.name + " Wheel Number", 1);
		TruckManager.mufflerNumber = PlayerPrefs.GetInt(currentTruck.name + " Muffler Number", 1);
		TruckManager.pullClass = ShopMenu.instance.GetSubCategoryForCurrentTruck();
	}
	
	/// <summary>
	/// Saves the item states for current truck.
	/// </summary>
	void SaveItemStatesForCurrentTruck() {
		if(currentTruck == null)
			return;
		
		PlayerPrefs.SetString(currentTruck.name + " Item States", SaveCurrentItemStatesToString());
		PlayerPrefs.Save();
		
		//Update the truck manager with the lo and high power values
		UpdateTruckManager();
	}
	
	void LoadItemStatesForCurrentTruck() {
		if(currentTruck == null)
			return;
		
		// Bought-with-money status is reapplied after loading, so the saved flags cannot override
		// what the store reports.
		LoadItemStatesFromString(PlayerPrefs.GetString(currentTruck.name + " Item States"));
		UpdateIapStatus();
		UpdateTruckManager();
	}
	
	/// <summary>
	/// Saves the truck states (isPurchased, isInstalled)
	/// </summary>
	void SaveTruckStates() {
		// Format: each item is "isPurchased?isInstalled>", each subcategory ends with "<", each
		// category with "=", e.g. "True?False>False?False><=".
		string itemStatesString = string.Empty;

		for(int i = 0; i < 1; i++) {			//Category 0 is TRUCKS DO NOT SAVE OTHERS
			for(int j = 0; j < shopCategories[i].subCategories.Length; j++) {
				for(int k = 0; k < shopCategories[i].subCategories[j].items.Length; k++) {
					itemStatesString += shopCategories[i].subCategories[j].items[k].isPurchased.ToString();
					itemStatesString += SEPARATOR_A;
					itemStatesString += shopCategories[i].subCategories[j].items[k].isInstalled.ToString();
					itemStatesString += SEPARATOR_B;
				}
				itemStatesString += SEPARATOR_C;
			}
			itemStatesString += SEPARATOR_D;
		}
		PlayerPrefs.SetString("Truck States", itemStatesString);
		PlayerPrefs.Save();
	}
	
	void LoadTruckStates() {
		
		string statesString = PlayerPrefs.GetString("Truck States");
		if(string.IsNullOrEmpty(statesString)) {
			for(int i = 0; i < 1; i++) {			//Category 0 is TRUCKS DO NOT LOAD OTHERS
				for(int j = 0; j < shopCategories[i].subCategories.Length; j++) {
					for(int k = 0; k < shopCategories[i].subCategories[j].items.Length; k++) {
						shopCategories[i].subCategories[j].items[k].isPurchased = false;
						shopCategories[i].subCategories[j].items[k].isInstalled = false;
					}
				}
			}	
		} else {
				
				// Positions in the string map straight to array indices, so adding or reordering
				// trucks shifts the saved flags onto other trucks.
				string[] mainCategories = statesString.Split(SEPARATOR_D);
				for(int i = 0; i < 1; i++) {																					//Category 0 is TRUCKS DO NOT LOAD OTHERS
						if(string.IsNullOrEmpty(mainCategories[i]))
								continue;
		
						string[] subCategories = mainCategories[i].Split(SEPARATOR_C);	
						for(int j = 0; j < subCategories.Length; j++) {
								// Empty segments are skipped, including the one after each
								// trailing separator.
								if(string.IsNullOrEmpty(subCategories[j]))
									continue;
			
								string[] items = subCategories[j].Split(SEPARATOR_B);
								for(int k = 0; k < items.Length; k++) {
										if(string.IsNullOrEmpty(items[k]))
												continue;
				
										string[] bools = items[k].Split(SEPARATOR_A);
										shopCategories[i].subCategories[j].items[k].isPurchased = bool.Parse(bools[0]);
										shopCategories[i].subCategories[j].items[k].isInstalled = bool.Parse(bools[1]);
								}
						}
				}
			
		}
	}
	
	/// <summary>
	/// Saves the current item states to string.
	/// </summary>
	/// <returns>The current item states to string.</returns>
	string SaveCurrentItemStatesToString() {
		string itemStatesString = string.Empty;

		// Only parts are saved per truck; truck flags have a single global key.
		for(int i = 1; i < shopCategories.Length; i++) {		//Trucks at 0 are indexed elsewhere
			for(int j = 0; j < shopCategories[i].subCategories.Length; j++) {
				for(int k = 0; k < shopCategories[i].subCategories[j].items.Length; k++) {
					itemStatesString += shopCategories[i].subCategories[j].items[k].isPurchased.ToString();
					itemStatesString += SEPARATOR_A;
					itemStatesString += shopCategories[i].subCategories[j].items[k].isInstalled.ToString();
					itemStatesString += SEPARATOR_B;
				}
				itemStatesString += SEPARATOR_C;
			}
			itemStatesString += SEPARATOR_D;
		}
		return itemStatesString;
	}
	
	void LoadItemStatesFromString(string savedItemData) {
		if(string.IsNullOrEmpty(savedItemData)) {
			for(int i = 1; i < shopCategories.Length; i++) {				//USE SUBSCRIPT 1, HANDLING CATEGORY 0 ELSEWHERE
				for(int j = 0; j < shopCategories[i].subCategories.Length; j++) {
					for(int k = 0; k < shopCategories[i].subCategories[j].items.Length; k++) {
						shopCategories[i].subCategories[j].items[k].isPurchased = false;
						shopCategories[i].subCategories[j].items[k].isInstalled = false;
					}
				}
			}	
		} else {
			
			string[] mainCategories = savedItemData.Split(SEPARATOR_D);
			// Index i in the string is category i+1 in the array, since the part string starts at
			// category 1.
			for(int i = 0; i < mainCategories.Length; i++) {								//Trucks are handled in another method - saved data starts at category 1
				if(string.IsNullOrEmpty(mainCategories[i]))
					continue;
				
				string[] subCategories = mainCategories[i].Split(SEPARATOR_C);	
				for(int j = 0; j < subCategories.Length; j++) {
					if(string.IsNullOrEmpty(subCategories[j]))
						continue;
					
					string[] items = subCategories[j].Split(SEPARATOR_B);
					for(int k = 0; k < items.Length; k++) {
						if(string.IsNullOrEmpty(items[k]))
							continue;
					
						string[] bools = items[k].Split(SEPARATOR_A);
						shopCategories[i+1].subCategories[j].items[k].isPurchased = bool.Parse(bools[0]);
						shopCategories[i+1].subCategories[j].items[k].isInstalled = bool.Parse(bools[1]);
					}
				}
			}
		}
	}
}
