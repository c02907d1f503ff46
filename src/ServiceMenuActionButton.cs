/*
 * Hides the button's widgets while the carousel holds no items and shows them again once it has
 * some; a click calls ServiceMenu.PerformButtonAction only while visible.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class ServiceMenuActionButton : MonoBehaviour {

    public ItemCarousel carousel;
    private UIWidget[] mWidgets;
    private bool isVisible = true;

    private void Awake() {
        mWidgets = GetComponentsInChildren<UIWidget>();
    }

    private void Update() {
        UpdateButton();
    }

    private void OnClick() {
        if (isVisible) {
            ServiceMenu.instance.PerformButtonAction();
        }
    }

    /// <summary>
    /// isVisible makes the widgets toggle only when the item count crosses zero, not every frame.
    /// </summary>
    private void UpdateButton() {
        if (isVisible && carousel.numberOfItems < 1) {
            for (int i = 0; i < mWidgets.Length; i++) {
                mWidgets[i].enabled = false;
            }
            isVisible = false;
        } else if (!isVisible && carousel.numberOfItems > 0) {
            for (int i = 0; i < mWidgets.Length; i++) {
                mWidgets[i].enabled = true;
            }
            isVisible = true;
        }
    }

}
