/*
 * Sets a status light from the engine oil level: red below 10, yellow below 66, green otherwise,
 * so 65 is yellow and 66 green.
 */
using UnityEngine;

public class ServiceMenuEngineOilStatus : MonoBehaviour {

    public UISprite lightSprite;
    /// <summary>
    /// Starts at -1 so the first Update sets the light for any non-negative level.
    /// </summary>
    private int lastValue = -1;

    private void Update() {
        // only update when quantity changed
        if (TruckManager.engineOil != lastValue) {
            // update light display
            if (TruckManager.engineOil < 10) {
                lightSprite.spriteName = "RedLight";
            } else if (TruckManager.engineOil < 66) {
                lightSprite.spriteName = "YellowLight";
            } else {
                lightSprite.spriteName = "GreenLight";
            }

            // update last value
            lastValue = TruckManager.engineOil;
        }
    }
}
