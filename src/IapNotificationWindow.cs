/*
 * Clicking hides the parent window and shows the selection panel again.
 */
using UnityEngine;

public class IapNotificationWindow : MonoBehaviour {

    public GameObject selectionPanelObject;

    private void OnClick() {
        transform.parent.gameObject.SetActive(false);
        selectionPanelObject.SetActive(true);
    }

}
