// The game's catalogue in its plainest form: what the shop, pull and service menus offer. Made
// anew for each menu scene, as Unity loads a scene's data; an unset string is "", as in Unity.
public static class Catalogue
{
	/// <summary>
	/// Builds a plain shop item whose sprite name is its display name. The cost is kept as text,
	/// and low, med and high go into the three delta values. Every item starts with an empty IAP
	/// identifier, which InApp overwrites.
	/// </summary>
	static ShopMenuItem Item(string name, string cost, int low, int med, int high)
	{
		return new ShopMenuItem { name = name, spriteName = name, cost = cost, deltaLowValue = low, deltaMedValue = med, deltaHighValue = high, iapIdentifier = "" };
	}

	/// <summary>
	/// Takes the truck prefab by class index from Prefabs.trucks, which holds five entries: Work
	/// Stock, 2.6" Turbo, 3.0" Turbo, Pro Modified, RWD. For example, class 2 gives the 3.0" Turbo
	/// Truck prefab. Prefabs.Create must have run first, or the array is still null. Items of one
	/// class share one prefab object.
	/// </summary>
	static ShopMenuItem Truck(int truckClass, string name, string cost, int low, int med, int high)
	{
		ShopMenuItem truck = Item(name, cost, low, med, high);
		truck.gameObjectReference = Prefabs.trucks[truckClass];
		return truck;
	}

	/// <summary>
	/// An in-app item puts its price text into cost, and all three deltas are zero. It counts as a
	/// points purchase only when points is positive. So "5000 Points" sets isPointsIap with 5000,
	/// while "Compound Turbo Kit", passing 0, stays a non-points IAP.
	/// </summary>
	static ShopMenuItem InApp(string name, string price, string productId, int points)
	{
		ShopMenuItem item = Item(name, price, 0, 0, 0);
		item.isIap = true;
		item.iapIdentifier = productId;
		item.isPointsIap = points > 0;
		item.pointsIapAmount = points;
		return item;
	}

	static ShopMenuSubCategory Sub(string name, params ShopMenuItem[] items)
	{
		return new ShopMenuSubCategory { name = name, items = items };
	}

	/// <summary>
	/// The category name is the enum member's name, so the Trucks type is named "Trucks".
	/// </summary>
	static ShopMenuCategory Category(ShopMenuCategoryType type, params ShopMenuSubCategory[] subCategories)
	{
		return new ShopMenuCategory { name = type.ToString(), categoryType = type, subCategories = subCategories };
	}

	public static ShopMenuCategory[] Shop()
	{
		// Free Points is made before the array so that its ad flag can be set. It costs "0" and
		// sits in the Points subcategory beside the paid 5000-point IAP.
		ShopMenuItem freePoints = Item("Free Points", "0", 0, 0, 0);
		freePoints.isAdItem = true;
		// Categories come in the order Trucks, Engine, Turbo, Extras, Points. This is the same
		// order as the category buttons Scenes.BuildShop makes and numbers from 0.
		return new ShopMenuCategory[] {
			Category(ShopMenuCategoryType.Trucks,
				Sub("Work Stock", Truck(0, "Work Stock Truck", "400", 60, 65, 70), Truck(0, "Farm Hauler", "900", 62, 67, 72)),
				Sub("2.6\" Turbo", Truck(1, "Bullseye Power 2.6", "1500", 64, 68, 70), Truck(1, "Ranch Runner 2.6", "1800", 65, 69, 70)),
				Sub("3.0\" Turbo", Truck(2, "Stainless Diesel 3.0", "2500", 66, 69, 70)),
				Sub("Pro Modified", Truck(3, "Pro Mod Puller", "4000", 68, 70, 70)),
				Sub("RWD", Truck(4, "RWD Dragster", "6000", 70, 70, 70))),
			Category(ShopMenuCategoryType.Engine,
				Sub("Injectors", Item("Stage 1 Injectors", "200", 2, 3, 4), Item("Stage 2 Injectors", "450", 3, 5, 7)),
				Sub("Chips", Item("Tuner Chip", "300", 1, 4, 6)),
				Sub("Head Studs", Item("Head Studs", "250", 1, 2, 2)),
				Sub("Rods", Item("Billet Rods", "600", 2, 3, 5))),
			Category(ShopMenuCategoryType.Turbo,
				Sub("Turbo 2", Item("Turbo 2 Charger", "400", 1, 3, 5)),
				Sub("Turbo 3", Item("Turbo 3 Charger", "800", 2, 5, 8), Item("Batmowheel Turbo", "1000", 2, 6, 9)),
				Sub("Turbo 4", Item("Triple Turbo", "1500", 3, 8, 12), InApp("Compound Turbo Kit", "0.99", "compound_turbo_kit", 0)),
				Sub("Intercooler", Item("Intercooler", "350", 1, 2, 3))),
			Category(ShopMenuCategoryType.Extras,
				Sub("Cool It Temperature Meter", Item("Cool It Temperature Meter", "150", 0, 1, 1), Item("Hazy Gauge Pod", "200", 0, 1, 2)),
				Sub("Cool It Fuel Pump", Item("Cool It Fuel Pump", "300", 1, 2, 2), Item("Vita Built Lift Pump", "350", 1, 2, 3)),
				Sub("Water Injection Kit", Item("Water Injection Kit", "400", 1, 2, 4), Item("Graze Water Kit", "450", 2, 3, 4))),
			Category(ShopMenuCategoryType.Points,
				Sub("Points", InApp("5000 Points", "1.99", "points_5000", 5000), freePoints)),
		};
	}

	/// <summary>
	/// A pull event's sprite name is its display name. Entry fee and payout are text, and the
	/// distance target is a whole number. Events that pass no requirement get
	/// PullMenuRequiredItemType.None.
	/// </summary>
	static PullMenuItem Event(string name, string info, string entry, string payout, int target, PullMenuRequiredItemType required = PullMenuRequiredItemType.None)
	{
		return new PullMenuItem { name = name, raceInfo = info, raceEntry = entry, racePayout = payout, raceDistanceTarget = target, spriteName = name, requiredItem = required };
	}

	static PullMenuCategory Pulls(string name, PullMenuCategoryType type, ScoreCentralScoreboard scoreboard, params PullMenuItem[] items)
	{
		return new PullMenuCategory { name = name, categoryType = type, scoreboard = scoreboard, items = items };
	}

	public static PullMenuCategory[] Pull()
	{
		// There are six categories, each with its own scoreboard except Quick Pull, which shares
		// the Work Stock one. Scenes.BuildPullMenu makes one tab per entry and casts the entry's
		// index to PullMenuCategoryType, so this order sets each tab's category.
		return new PullMenuCategory[] {
			Pulls("Quick Pull", PullMenuCategoryType.QuickPull, ScoreCentralScoreboard.WorkStock,
				Event("Quick Pull", "Any truck: pull past 180", "50", "150", 180),
				Event("Long Quick Pull", "Any truck: pull past 230", "100", "300", 230)),
			Pulls("Work Stock", PullMenuCategoryType.WorkStock, ScoreCentralScoreboard.WorkStock,
				Event("County Fair", "Work Stock: pull past 170", "100", "300", 170),
				Event("Rods Cup", "Work Stock with rods: pull past 190", "150", "450", 190, PullMenuRequiredItemType.Rods)),
			Pulls("2.6\" Turbo", PullMenuCategoryType.Turbo26, ScoreCentralScoreboard.Turbo26,
				Event("Bullseye Challenge", "Bullseye Power trucks only", "200", "600", 200, PullMenuRequiredItemType.BullseyePowerTruck),
				Event("Batmowheel Cup", "Needs the Batmowheel turbo", "250", "750", 200, PullMenuRequiredItemType.BatmowheelTurbo)),
			Pulls("3.0\" Turbo", PullMenuCategoryType.Turbo30, ScoreCentralScoreboard.Turbo30,
				Event("Stainless Open", "Stainless Diesel trucks only", "300", "900", 200, PullMenuRequiredItemType.StainlessDieselTruck),
				Event("Triple Threat", "Needs a triple turbo", "350", "1000", 205, PullMenuRequiredItemType.TripleTurbo)),
			Pulls("Pro Modified", PullMenuCategoryType.ProModified, ScoreCentralScoreboard.ProModified,
				Event("Pro Mod Nationals", "Needs an intercooler", "400", "1200", 205, PullMenuRequiredItemType.Intercooler),
				Event("Hazy Shootout", "Needs a Hazy part", "400", "1200", 205, PullMenuRequiredItemType.Hazy),
				Event("Vita Built Classic", "Needs a Vita Built part", "400", "1200", 205, PullMenuRequiredItemType.VitaBuilt)),
			Pulls("RWD", PullMenuCategoryType.RWD, ScoreCentralScoreboard.RWD,
				Event("RWD Sprint", "Needs the Cool It fuel pump", "500", "1500", 205, PullMenuRequiredItemType.FuelPump),
				Event("Water Works", "Needs a water injection kit", "500", "1500", 205, PullMenuRequiredItemType.WaterInjection),
				Event("Graze Grand Prix", "Needs a Graze part", "500", "1500", 205, PullMenuRequiredItemType.Graze)),
		};
	}

	/// <summary>
	/// Every service item has an amount of 100; hpModifier is passed through, and isAdItem defaults
	/// to false.
	/// </summary>
	static ServiceMenuItem Fluid(string name, string cost, int hpModifier, bool isAdItem = false)
	{
		return new ServiceMenuItem { name = name, spriteName = name, cost = cost, amount = 100, hpModifier = hpModifier, isAdItem = isAdItem };
	}

	static ServiceMenuCategory Fluids(string name, ServiceMenuCategoryType type, params ServiceMenuItem[] items)
	{
		return new ServiceMenuCategory { name = name, categoryType = type, items = items };
	}

	public static ServiceMenuCategory[] Service()
	{
		// Each category lists a basic paid fluid and a dearer one with an HP modifier: 3 for race
		// fuel, 2 for the synthetic oils. The third entry is a free ad item costing "0". The order
		// Fuel, Engine Oil, Gear Oil matches the tabs Scenes.BuildService numbers from 0.
		return new ServiceMenuCategory[] {
			Fluids("Fuel", ServiceMenuCategoryType.Fuel, Fluid("Diesel", "30", 0), Fluid("Race Fuel", "80", 3), Fluid("Free Fuel", "0", 0, true)),
			Fluids("Engine Oil", ServiceMenuCategoryType.EngineOil, Fluid("Engine Oil", "20", 0), Fluid("Synthetic Engine Oil", "60", 2), Fluid("Free Engine Oil", "0", 0, true)),
			Fluids("Gear Oil", ServiceMenuCategoryType.GearOil, Fluid("Gear Oil", "20", 0), Fluid("Synthetic Gear Oil", "60", 2), Fluid("Free Gear Oil", "0", 0, true)),
		};
	}
}
