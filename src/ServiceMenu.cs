/*
 * Runs the service shop: the chosen category's items fill an item carousel, and Update redraws the
 * name, cost and action labels only when the carousel index or advert readiness changes. The
 * action either shows a full-screen advert for an ad item or, when affordable, sets the matching
 * TruckManager level and HP modifier, deducts credits, saves the truck's engine state and plays a
 * sound. Setting lastItemIndex to -1 is how each change forces the next Update to redraw.
 */
using UnityEngine;

/// <summary>
/// Each value is its category's index in ServiceMenu.serviceCategories.
/// </summary>
public enum ServiceMenuCategoryType {
    /// <summary>
    /// The label and action code compares the category index with 0, 1 and 2 for fuel, engine oil
    /// and gear oil, so this order must match serviceCategories.
    /// </summary>
    Fuel,
    EngineOil,
    GearOil,
}

[System.Serializable]
public class ServiceMenuItem {
    public string name;
    public string spriteName;
    /// <summary>
    /// Held as text but parsed with int.Parse in Update and when buying, so it must be a plain
    /// integer even for ad items.
    /// </summary>
    public string cost;
    public int amount;
    public int hpModifier;
    public bool isAdItem;
}

[System.Serializable]
public class ServiceMenuCategory {
    public string name;
    public ServiceMenuCategoryType categoryType;
    public ServiceMenuItem[] items;
}

public class ServiceMenu : MonoBehaviour {

    public static ServiceMenu instance;
    public UIAtlas serviceItemsAtlas;
    public ItemCarousel itemCarousel;
    public UILabel itemNameLabel;
    public UILabel itemCostLabel;
    public UILabel serviceActionButtonLabel;
    public ServiceMenuCategory[] serviceCategories;
    private int currentCategoryIndex;
    /// <summary>
    /// -1 never equals a carousel index, so it forces a redraw on the next Update.
    /// </summary>
    private int lastItemIndex = -1;
    private bool lastAdvertReady;

	private void Awake(){
        // Category and action buttons reach this menu through this static reference; the last menu
        // to wake replaces it.
        instance = this;
    }

    private void OnEnable() {
        // The atlas is set before the rebuild so the carousel draws service sprites.
        itemCarousel.carouselItemsAtlas = serviceItemsAtlas;
        UpdateServiceMenu();
    }

    private void Update() {
        // update item details when the item or the advert's readiness changes
        if (itemCarousel.currentItem != lastItemIndex || AdvertsManager.instance.fullScreenAdvertReady != lastAdvertReady) {
            // The carousel index is used directly, so it must be in range for the current
            // category's items.
            ServiceMenuItem currentItem = serviceCategories[currentCategoryIndex].items[itemCarousel.currentItem];

            // set item name
            itemNameLabel.text = currentItem.name;
            
            // set item cost
            if (currentItem.isAdItem) {
                itemCostLabel.text = "FREE";
            } else {
                itemCostLabel.text = "Cost: " + currentItem.cost + " Pts";
            }
            
            // field status
            int costValue = int.Parse(currentItem.cost);
            
            // cannot afford?
            if (costValue > ShopMenu.instance.credits) {
                // An unaffordable item shows the shortfall as a negative number; credits 40 and
                // cost 100 give "-60".
                serviceActionButtonLabel.text = (ShopMenu.instance.credits - costValue).ToString();
            } else {
                // check if full to max value
                if (currentCategoryIndex == 0 && TruckManager.fuel >= 100) {
                    serviceActionButtonLabel.text = "Full";
                } else if (currentCategoryIndex == 1 && TruckManager.engineOil >= 100) {
                    serviceActionButtonLabel.text = "Full";
                } else if (currentCategoryIndex == 2 && TruckManager.gearOil >= 100) {
                    serviceActionButtonLabel.text = "Full";
                }
                else {
                    // ok to fill up
                    if (currentItem.isAdItem) {
                        if (AdvertsManager.instance.fullScreenAdvertReady) {
                            serviceActionButtonLabel.text = "Fill Up";
                        } else {
                            serviceActionButtonLabel.text = "Unavailable";
                        }
                    } else {
                        serviceActionButtonLabel.text = "Buy"; 
                    }
                }
            }

            // update current item index
            lastItemIndex = itemCarousel.currentItem;
            // Storing the advert state makes the label switch between "Fill Up" and "Unavailable"
            // once an advert loads or is used.
            lastAdvertReady = AdvertsManager.instance.fullScreenAdvertReady;
        }
    }

    /// <summary>
    /// With fromAdvert true the advert branch, the cost check and the credit deduction are all
    /// skipped, so the item fills for free.
    /// </summary>
    public void PerformButtonAction(bool fromAdvert = false) {
        // cannot action service without a truck
        if (ShopMenu.instance.currentTruck == null) {
            return;
        }

        ServiceMenuItem item = serviceCategories[currentCategoryIndex].items[itemCarousel.currentItem];

        // an advert service item?
        if (!fromAdvert && item.isAdItem) {
            // This reads the label that Update set, so a full level stops the advert from being
            // shown.
            if (serviceActionButtonLabel.text == "Full") {
                return;
            }

            // show advert after success load
            if (AdvertsManager.instance.fullScreenAdvertReady) {
                AdvertsManager.instance.ShowInterstitialAdvert(true);
            }
            return;
        }

        // performing purchase?
        if (fromAdvert || int.Parse(item.cost) <= ShopMenu.instance.credits) {
            // fuel
            if (currentCategoryIndex == 0) {
                // check if already full
                if (TruckManager.fuel >= 100) {
                    return;
                }

                // set fuel amount and deduct points
                TruckManager.fuel = item.amount;
                TruckManager.fuelHpModifier = item.hpModifier;
                if (!fromAdvert) {
                    ShopMenu.instance.credits -= int.Parse(item.cost);
                }
            } else if (currentCategoryIndex == 1) {

                // check if already full
                if (TruckManager.engineOil >= 100) {
                    return;
                }

                // deduct points and set engine oil amount
                TruckManager.engineOil = item.amount;
                TruckManager.engineOilHpModifier = item.hpModifier;
                if (!fromAdvert) {
                    ShopMenu.instance.credits -= int.Parse(item.cost);
                }
            } else if (currentCategoryIndex == 2) {

                // check if already full
                if (TruckManager.gearOil >= 100) {
                    return;
                }

                // deduct points and set gear oil amount
                TruckManager.gearOil = item.amount;
                TruckManager.gearOilHpModifier = item.hpModifier;
                if (!fromAdvert) {
                    ShopMenu.instance.credits -= int.Parse(item.cost);
                }
            }

            // save current truck
            ShopMenu.instance.SaveTruckEngineState();

            // update state
            lastItemIndex = -1;

            // play service buy sound effect
            SoundManager.instance.PlaySoundEffect(0);
        }
    }

    public void ChangeCategory(ServiceMenuCategoryType newCategory) {
        // The enum value is used directly as an index into serviceCategories.
        currentCategoryIndex = (int)newCategory;
        lastItemIndex = -1;
        UpdateServiceMenu();
    }

    /// <summary>
    /// Items are added in array order, so carousel index k matches items[k] in the label and action
    /// code.
    /// </summary>
    private void UpdateServiceMenu() {
        // clear display
        itemCarousel.ClearItems();

        // add items
        for (int i = 0; i < serviceCategories[currentCategoryIndex].items.Length; i++) {
            itemCarousel.AddItem(serviceCategories[currentCategoryIndex].items[i].spriteName);
        }

        // apply added items
        itemCarousel.ApplyAddedCarouselItems();

        // refresh bottom status/button for current item
        lastItemIndex = -1;
    }
}
