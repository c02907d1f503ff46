using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Same pattern as the pull menu buttons: a static registry, from which each new button drops the
/// destroyed, null entries.
/// </summary>
public class ServiceMenuCategoryButton : MonoBehaviour {
    public ServiceMenuCategoryType category;
    public bool isDefault;

    public static List<ServiceMenuCategoryButton> serviceMenuButtons = new List<ServiceMenuCategoryButton>();

    private void Awake() {
        serviceMenuButtons.RemoveAll(button => button == null);
        serviceMenuButtons.Add(this);
    }

    private void Start() {
        if (isDefault) {
            HighlightSelf();
        }
    }

    /// <summary>
    /// Changes the service category before the highlight, so the menu and tab stay in step.
    /// </summary>
    private void OnClick() {
        ServiceMenu.instance.ChangeCategory(category);
        HighlightSelf();
    }

    private void HighlightSelf() {
        for (int i = 0; i < serviceMenuButtons.Count; i++) {
            // prevent fail when object(s) destroyed
            if (serviceMenuButtons[i] == null) {
                continue;
            }

            if (serviceMenuButtons[i] == this) {
                serviceMenuButtons[i].GetComponentInChildren<UISprite>().color = Color.white;
            } else {
                serviceMenuButtons[i].GetComponentInChildren<UISprite>().color = Color.gray;
            } 
        }
    }
}
