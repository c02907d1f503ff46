/*
 * Runs the garage screen, where the current truck's ride height, rims and stacks are previewed and
 * bought. Each time the menu opens it builds a turntable preview of TruckManager.truckPrefab and
 * loads the stored height, wheel number and muffler number from TruckManager. The left/right
 * buttons change only the preview until a purchase writes the choice to TruckManager, takes 300
 * credits from ShopMenu and saves. The slider writes the height to TruckManager at once, with no
 * charge, and OnDisable saves it. The garage button scripts reach this menu through the static
 * instance and call SwitchMode, PerformLeftAction, PerformRightAction or PerformButtonAction.
 */
using UnityEngine;
using System.Collections;

public enum GarageMenuMode
{
	Height,
	Rims,
	Stacks,
}

public class GarageMenu : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so the garage button scripts call whichever GarageMenu woke last.
	/// </summary>
	public static GarageMenu instance;
	
	public GameObject itemPreviewPrefab;
	public Transform selectionPanelTransform;
	
	public UILabel itemDescriptionLabel;
	public UILabel actionButtonLabel;

	public GameObject[] navigationObjects;
	public GameObject heightSliderObject;
	
	/// <summary>
	/// Stored height, which is twice the slider position. It is loaded from TruckManager.height
	/// when the preview is built.
	/// </summary>
	float currentTruckHeight = 0;
	
	/// <summary>
	/// Container under the selection panel that holds the turntable. It is destroyed and rebuilt on
	/// every enable.
	/// </summary>
	GameObject previewObject;
	
	/// <summary>
	/// Found in the preview clone. It stays null until a preview has been built with a truck
	/// present.
	/// </summary>
	WheelManager previewWheelManager;
	
	MufflerManager previewMufflerManager;
	
	/// <summary>
	/// Rim number shown in the preview, kept between 1 and 15 by the left/right actions. It differs
	/// from TruckManager.wheelNumber until that rim is bought.
	/// </summary>
	int currentWheelNumber = 1;
	/// <summary>
	/// Stack number shown in the preview, kept between 1 and 9 by the left/right actions.
	/// </summary>
	int currentMufflerNumber = 1;
	
	GarageMenuMode currentMode;
	
	void Awake()
	{
		instance = this;
	}
	
	void OnEnable()
	{
		// The preview is built before SwitchMode so that the mode acts on the new wheel and
		// muffler managers. With no truck, this hides the controls and SwitchMode then returns
		// early.
		InitialiseTruckPreview();
		
		// On open, we want the height preview.
		SwitchMode(GarageMenuMode.Height);
		
		UISlider slider = heightSliderObject.GetComponent<UISlider>();
		// OnSliderChange doubles what the slider reports, so the slider gets half the stored
		// height: a stored 0.6 puts it at 0.3, which reports back 0.6.
		slider.sliderValue = this.currentTruckHeight / 2f;
	}
	
	void OnDisable ()
	{
		// Stores the height that OnSliderChange wrote to TruckManager without saving. It is
		// skipped when there is no shop instance or no truck.
		if (ShopMenu.instance != null && TruckManager.truckPrefab != null)
		{
			ShopMenu.instance.SaveTruckEngineState();
		}
	}
	
	/// <summary>
	/// With no truck this returns at once, so the "No truck" state set by InitialiseTruckPreview
	/// stays. Height mode shows the slider and sets its own title. Rims and Stacks show the arrows
	/// and get their labels from UpdateInterfaceText.
	/// </summary>
	public void SwitchMode(GarageMenuMode newMode)
	{
		if (TruckManager.truckPrefab == null)
			return;
		
		this.currentMode = newMode;
		
		if (currentMode == GarageMenuMode.Height)
		{
			// Force top items off.
			for (int i = 0; i < this.navigationObjects.Length; i++)
			{
				navigationObjects[i].SetActive(false);
			}
			
			heightSliderObject.SetActive(true);
		
			// Update the title.
			itemDescriptionLabel.text = "Adjust Truck Height";
		}
		else if (currentMode == GarageMenuMode.Rims)
		{
			heightSliderObject.SetActive(false);
			
			for (int i = 0; i < this.navigationObjects.Length; i++)
			{
				navigationObjects[i].SetActive(true);
			}
		}
		else if (currentMode == GarageMenuMode.Stacks)
		{
			heightSliderObject.SetActive(false);
			
			for (int i = 0; i < this.navigationObjects.Length; i++)
			{
				navigationObjects[i].SetActive(true);
			}
		}
		
		// Make sure labels and buttons are right.
		UpdateInterfaceText();
	}
	
	/// <summary>
	/// Steps the preview down by one, clamped at 1, without touching TruckManager. At rim 1 a press
	/// keeps 1 and applies it again. In Height mode nothing changes.
	/// </summary>
	public void PerformLeftAction()
	{
		if (currentMode == GarageMenuMode.Rims)
		{	
			currentWheelNumber--;
			
			if (currentWheelNumber < 1)
				currentWheelNumber = 1;
			
			this.previewWheelManager.ApplyWheels(currentWheelNumber);
		}
		else if (currentMode == GarageMenuMode.Stacks)
		{	
			currentMufflerNumber--;
			
			if (currentMufflerNumber < 1)
				currentMufflerNumber = 1;
			
			this.previewMufflerManager.ApplyMuffler(currentMufflerNumber);
		}
		
		// Make sure labels and buttons are right.
		UpdateInterfaceText();
	}
	
	/// <summary>
	/// Steps the preview up by one, clamped at 15 rims or 9 stacks. For example, stack 9 stays 9.
	/// </summary>
	public void PerformRightAction()
	{
		if (currentMode == GarageMenuMode.Rims)
		{	
			currentWheelNumber++;
			
			if (currentWheelNumber > 15)
				currentWheelNumber = 15;
			
			this.previewWheelManager.ApplyWheels(currentWheelNumber);
		}
		else if (currentMode == GarageMenuMode.Stacks)
		{	
			currentMufflerNumber++;
			
			if (currentMufflerNumber > 9)
				currentMufflerNumber = 9;
			
			this.previewMufflerManager.ApplyMuffler(currentMufflerNumber);
		}
		
		// Make sure labels and buttons are right.
		UpdateInterfaceText();
	}
	
	/// <summary>
	/// Sets the button label. It reads "Installed" when the previewed item matches TruckManager.
	/// Under the 300 price it shows the shortfall as a negative number, so 250 credits shows -50.
	/// Otherwise it reads "Buy". In Height mode it changes nothing.
	/// </summary>
	void UpdateInterfaceText()
	{
		if (currentMode == GarageMenuMode.Rims)
		{
			if (TruckManager.wheelNumber == currentWheelNumber)
			{
				itemDescriptionLabel.text = "Rims " + currentWheelNumber.ToString();
				actionButtonLabel.text = "Installed";
			}
			else if (ShopMenu.instance.credits < 300)
			{
				itemDescriptionLabel.text = "Rims " + currentWheelNumber.ToString();
				actionButtonLabel.text = (ShopMenu.instance.credits - 300).ToString();
			}
			else
			{
				itemDescriptionLabel.text = "Rims " + currentWheelNumber.ToString();
				actionButtonLabel.text = "Buy";
			}
			
		}
		else if (currentMode == GarageMenuMode.Stacks)
		{
			if (TruckManager.mufflerNumber == currentMufflerNumber)
			{
				itemDescriptionLabel.text = "Stack " + currentMufflerNumber.ToString();
				actionButtonLabel.text = "Installed";
			}
			else if (ShopMenu.instance.credits < 300)
			{
				itemDescriptionLabel.text = "Stack " + currentMufflerNumber.ToString();
				actionButtonLabel.text = (ShopMenu.instance.credits - 300).ToString();
			}
			else 
			{
				itemDescriptionLabel.text = "Stack " + currentMufflerNumber.ToString();
				actionButtonLabel.text = "Buy";
			}
			
		}
	}
	
	/// <summary>
	/// Buys the previewed rims or stack for 300 credits. With too few credits nothing happens. If
	/// the item is already installed, the method returns before refreshing the labels. After a
	/// purchase the label refresh shows "Installed".
	/// </summary>
	public void PerformButtonAction()
	{
		if (currentMode == GarageMenuMode.Rims)
		{
			if (ShopMenu.instance.credits >= 300)
			{
				if (TruckManager.wheelNumber == currentWheelNumber)
					return;
					
				TruckManager.wheelNumber = currentWheelNumber;
					
				// Save money
				ShopMenu.instance.credits -= 300;
				
				// Save changes.
				ShopMenu.instance.SaveTruckEngineState();
				
				SoundManager.instance.PlaySoundEffect(0);
			}
		}
		else if (currentMode == GarageMenuMode.Stacks)
		{
			if (ShopMenu.instance.credits >= 300)
			{
				if (TruckManager.mufflerNumber == currentMufflerNumber)
					return;
					
				TruckManager.mufflerNumber = currentMufflerNumber;
					
				// Save money
				ShopMenu.instance.credits -= 300;
				
				// Save changes.
				ShopMenu.instance.SaveTruckEngineState();
				
				SoundManager.instance.PlaySoundEffect(0);
			}
		}
		
		// Make sure labels and buttons are right.
		UpdateInterfaceText();
	}
	
	/// <summary>
	/// Stores twice the slider value as the height, so 0.25 becomes 0.5. The value goes to
	/// TruckManager and the preview straight away. Slider events outside Height mode are ignored.
	/// </summary>
	void OnSliderChange(float newValue)
	{
		if (TruckManager.truckPrefab == null)
			return;
		
		if (currentMode == GarageMenuMode.Height)
		{
			currentTruckHeight = newValue * 2f;
			
			TruckManager.height = currentTruckHeight;
			
			this.previewWheelManager.ApplyHeight(currentTruckHeight);
		}
	}
	
	/// <summary>
	/// Builds a turntable from itemPreviewPrefab that shows TruckManager.truckPrefab. It then finds
	/// the wheel and muffler managers inside the clone and applies the stored height, rims and
	/// stack, so the preview opens on what is installed.
	/// </summary>
	void InitialiseTruckPreview ()
	{
		// Handle no truck.
		if (TruckManager.truckPrefab == null)
		{
			this.heightSliderObject.SetActive(false);
			
			for (int i = 0; i < this.navigationObjects.Length; i++)
			{
				navigationObjects[i].SetActive(false);
			}
			
			this.itemDescriptionLabel.text = "No truck";
			
			return;
		}
		
		// Clear old preview
		if (previewObject != null)
			Destroy(previewObject);
			
		// Create a container for the preview.
		previewObject = new GameObject("3D Preview");
		previewObject.transform.parent = selectionPanelTransform;
		previewObject.transform.localPosition = Vector3.zero;
		// The container sits -0.2 on local z from the selection panel.
		previewObject.transform.localPosition += new Vector3(0, 0, -0.2f);
		previewObject.transform.localScale = Vector3.one;
		
		// Create a preview object.
		GameObject turntableObject = (GameObject)Instantiate(itemPreviewPrefab);
		
		// Get shop preview component on the turntable preview object.
		ShopItemPreview shopPreview = turntableObject.GetComponent<ShopItemPreview>();
		
		// Set preview object in shop preview component.
		shopPreview.previewObject = TruckManager.truckPrefab;
		
		// Parent the turntable object to our container.
		turntableObject.transform.parent = previewObject.transform;
		turntableObject.transform.localPosition = Vector3.zero;
		turntableObject.transform.localRotation = Quaternion.identity;
		
		// Force the turntable to instantiate its preview object.
		shopPreview.InitialiseNow();
		
		// Find wheel manager on preview;
		this.previewWheelManager = previewObject.GetComponentInChildren<WheelManager>();
		
		// Find muffler manager on preview
		this.previewMufflerManager = previewObject.GetComponentInChildren<MufflerManager>();
		
		// Set initial values
		this.currentTruckHeight = TruckManager.height;
		// The selections start from the installed values, which is what makes UpdateInterfaceText
		// show "Installed" before any arrow is pressed.
		this.currentWheelNumber = TruckManager.wheelNumber;
		this.currentMufflerNumber = TruckManager.mufflerNumber;
		
		this.previewWheelManager.ApplyHeight(currentTruckHeight);
		this.previewWheelManager.ApplyWheels(currentWheelNumber);
		this.previewMufflerManager.ApplyMuffler(currentMufflerNumber);
	}
}
