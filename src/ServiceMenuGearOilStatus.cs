/*
 * Sets a status light from the gear oil level: red below 10, yellow below 66, green otherwise, so
 * 9 is red and 10 yellow.
 */
using UnityEngine;

public class ServiceMenuGearOilStatus : MonoBehaviour {

    public UISprite lightSprite;
    /// <summary>
    /// Starts at -1 so the first Update sets the light for any non-negative level.
    /// </summary>
    private int lastValue = -1;
    
    private void Update() {
        // only update when quantity changed
        if (TruckManager.gearOil != lastValue) {
            // update light display
            if (TruckManager.gearOil < 10) {
                lightSprite.spriteName = "RedLight";
            } else if (TruckManager.gearOil < 66) {
                lightSprite.spriteName = "YellowLight";
            } else {
                lightSprite.spriteName = "GreenLight";
            }
            
            // update last value
            lastValue = TruckManager.gearOil;
        }
    }
}
