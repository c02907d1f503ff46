/*
 * Spawns a copy of the preview object at the preview point, parented to this transform, and spins
 * it about its local y axis each frame.
 */
using UnityEngine;

public class ShopItemPreview : MonoBehaviour {

    public Transform previewPointTransform;
    public GameObject previewObject;
    private bool initialised = false;
    /// <summary>
    /// Static, so all previews share one angle and a new copy starts at the current angle.
    /// </summary>
    private static Vector3 currentLocalRotation = Vector3.zero;
    private Transform previewTransform;
    public float rotationSpeed = 10f;

	private void Start(){
        if (!initialised) {
            InitialiseNow();
        }
    }

    /// <summary>
    /// Public so it can run before Start; the initialised flag keeps Start from creating a second
    /// copy.
    /// </summary>
    public void InitialiseNow() {
        // create the preview instance
        GameObject previewInstance = (GameObject)Instantiate(previewObject);
        previewInstance.transform.parent = transform;
        previewInstance.transform.position = previewPointTransform.position;
        previewInstance.transform.localEulerAngles = currentLocalRotation;
        previewInstance.transform.localScale = Vector3.one;
        previewTransform = previewInstance.transform;

        initialised = true;
    }

    private void Update() {
        // The shared angle follows the time, so several active previews spin together at
        // rotationSpeed.
        currentLocalRotation.y = rotationSpeed * Time.time;
        previewTransform.localEulerAngles = currentLocalRotation;
    }
}
