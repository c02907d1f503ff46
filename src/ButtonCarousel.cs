using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ButtonCarousel : MonoBehaviour {

    public UIGrid buttonGrid;
    public GameObject buttonPrefab;
    public Transform movingTransform;
    [System.NonSerialized]
    public bool isInSubmenu;
    /// <summary>
    /// Tracks only the buttons created here so they can be destroyed and highlighted by index.
    /// </summary>
    private List<GameObject> subCategoryButtonList = new List<GameObject>();

    /// <summary>
    /// buttonSubCategoryIndex goes onto the spawned ShopMenuCategoryButton, and the list position
    /// becomes the highlight index.
    /// </summary>
    public void AddSubMenuButton(string buttonLabel, ShopMenuCategoryType buttonCategory, int buttonSubCategoryIndex) {
        // create button instance
        GameObject instance = Instantiate(buttonPrefab) as GameObject;
        UILabel instanceLabel = instance.GetComponentInChildren<UILabel>();
        ShopMenuCategoryButton instanceCategoryButton = instance.GetComponent<ShopMenuCategoryButton>();
        // Matches the grid's layer so the UI camera renders and hits the new button.
        instance.layer = buttonGrid.gameObject.layer;
        instance.transform.parent = buttonGrid.transform;
        instance.transform.localScale = Vector3.one;
        // Names carry the list count. The grid is not sorted, so buttons stay in the order they
        // were added; a name sort would put button 10 before button 2.
        instance.name = "Submenu Button " + subCategoryButtonList.Count.ToString();

        // configure instance
        instanceLabel.text = buttonLabel;
        instanceCategoryButton.category = buttonCategory;
        instanceCategoryButton.subCategoryIndex = buttonSubCategoryIndex;

        // track instance on submenu list
        subCategoryButtonList.Add(instance);
    }

    public void ApplyAddedButtons() {
        // reposition grid
        buttonGrid.sorted = false;
        buttonGrid.Reposition();
        buttonGrid.repositionNow = true;
    }

    public void ClearSubMenuButtons() {
        // first destroy game objects of all auto-added scene action buttons
        for (int i = 0; i < subCategoryButtonList.Count; i++) {
            // Destroy is deferred to the end of the frame, so the objects still exist until then.
            Destroy(subCategoryButtonList[i]);
        }

        // clear recorded button objects
        subCategoryButtonList.Clear();
    }

    /// <summary>
    /// An index outside the list leaves every button grey.
    /// </summary>
    public void HighlightButton(int buttonToHighlight) {
        for (int i = 0; i < subCategoryButtonList.Count; i++) {
            if (i == buttonToHighlight) { 
                subCategoryButtonList[i].GetComponentInChildren<UISprite>().color = Color.white;
            } else {
                subCategoryButtonList[i].GetComponentInChildren<UISprite>().color = Color.gray;
            }
        }
    }

    public void MoveToMainMenu() {
        // check if we are in a submenu before moving
        if (!isInSubmenu) {
            return;
        }

        // Stops a running slide so two coroutines don't fight over the position; the guard uses
        // isInSubmenu, which only changes when a slide completes.
        StopCoroutine("DoMoveMenu");
        StartCoroutine("DoMoveMenu", true);
    }

    public void MoveToSubMenu() {
        // check if we are not in a submenu before moving
        if (isInSubmenu) {
            return;
        }

        StopCoroutine("DoMoveMenu");
        StartCoroutine("DoMoveMenu", false);
    }

    /// <summary>
    /// Slides movingTransform on x to 152 for the main menu or -149 for the submenu, taking about a
    /// quarter of a second.
    /// </summary>
    private IEnumerator DoMoveMenu(bool movingToMainMenu) {
        float timeCount = 0f;
        Transform targetTransform = movingTransform;
        Vector3 startPosition = targetTransform.localPosition;
        Vector3 endPosition = startPosition;
        if (movingToMainMenu) {
            endPosition.x = 152f;
        } else {
            endPosition.x = -149f;
        }
        while (timeCount < 1f) {
            targetTransform.localPosition = Vector3.Lerp(startPosition, endPosition, timeCount);
            buttonGrid.repositionNow = true;
            // Speed 4 means timeCount reaches 1 after about 0.25 s, e.g. 15 frames at 60 fps.
            timeCount += (Time.deltaTime * 4f);
            yield return new WaitForEndOfFrame();
        }
        // Snaps to the end point because the loop exits before lerping at exactly 1.
        targetTransform.localPosition = endPosition;

        if (movingToMainMenu) {
            isInSubmenu = false;
        } else {
            isInSubmenu = true;
        }
    }
}
