/*
 * Checks credits once per session. Below 50, it tops them up to exactly 50 and hides the main menu
 * and navigation bar until closed. Otherwise it destroys itself.
 */
using UnityEngine;

public class PointsDialog : MonoBehaviour 
{
	/// <summary>
	/// Static, so the check is not repeated when the scene loads again.
	/// </summary>
	public static bool hasChecked = false;
	public static PointsDialog instance = null;
	
	public GameObject mainMenuObject;	
	public GameObject navigationBarObject;
	
	void Awake ()
	{
		 instance = this;
	}

	void Start ()
	{
		// Show dialog if team has less than 50 points.
		if (!hasChecked)
		{
			if (ShopMenu.instance.credits < 50)
			{
				// For example, 20 credits gives 30 more, leaving 50.
				int howMany = 50 - ShopMenu.instance.credits;
				
				ShopMenu.instance.credits += howMany;
				
				mainMenuObject.SetActive(false);
				navigationBarObject.SetActive(false);
			}
			else
			{
				Destroy (this.gameObject);
			}
			
			hasChecked = true;
		}
		else
		{
			Destroy (this.gameObject);
		}
	}
	
	public void CloseDialog ()
	{
		this.mainMenuObject.SetActive(true);
		this.navigationBarObject.SetActive(true);
		NGUITools.Destroy(this.gameObject);
	}
}
