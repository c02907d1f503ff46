using UnityEngine;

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
