using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Registers itself in a static list so any button can grey out the others; each new button drops
/// the destroyed, null entries from it.
/// </summary>
public class PullMenuCategoryButton : MonoBehaviour {
    public PullMenuCategoryType category;
    public bool isDefault;

    public static List<PullMenuCategoryButton> pullMenuButtons = new List<PullMenuCategoryButton>();

    private void Awake() {
        pullMenuButtons.RemoveAll(button => button == null);
        pullMenuButtons.Add(this);
    }

    private void Start() {
        if (isDefault) {
            HighlightSelf();
        }
    }

    /// <summary>
    /// Switches the pull menu first, then marks this button as the only white one.
    /// </summary>
    private void OnClick() {
        PullMenu.instance.ChangeCategory(category);
        HighlightSelf();
    }

    private void HighlightSelf() {
        for (int i = 0; i < pullMenuButtons.Count; i++) {
            // prevent fail when object(s) destroyed
            if (pullMenuButtons[i] == null) {
                continue;
            }

            if (pullMenuButtons[i] == this) {
                pullMenuButtons[i].GetComponentInChildren<UISprite>().color = Color.white;
            } else {
                pullMenuButtons[i].GetComponentInChildren<UISprite>().color = Color.gray;
            }
        }
    }
}
