using UnityEngine;

public class ServiceMenuFuelStatus : MonoBehaviour {

    public UISprite fillSprite;
    private int lastValue = -1;

    private void Update() {
        // only update when quantity changed
        if (TruckManager.fuel != lastValue) {
            // Levels run 0 to 100, so 50 fuel gives a half-filled bar.
            fillSprite.fillAmount = TruckManager.fuel / 100f;

            // update last value
            lastValue = TruckManager.fuel;
        }
    }

}
