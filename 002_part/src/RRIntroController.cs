/*
 * Sets up the intro scene and then leaves it for the main menu. Awake creates a pop-up host, sets
 * the prefab names, starts an analytics session and keeps the screen from dimming. Start
 * classifies the device, initialises global settings, tags startup events and loads the main menu.
 */
using UnityEngine;
using System.Collections.Generic;

public class RRIntroController : UIController {

	
	public override void Awake() {
		GameObject popUpGO = new GameObject ();
		popUpGO.AddComponent (typeof(PopUpController));
		// These names are set before base.Awake() runs, so they are already in place when it does.
		prefab480 = "RR_INTRO_480";
		prefab960 = "RR_INTRO_960";
		prefab1024 = "RR_INTRO_1024";
		base.Awake ();
		
		LocalyticsAndroid.startSession(CONST.LOCALYTICS_KEY);
		iPhoneSettings.screenCanDarken = false;
	}
	
	public override void Start () {
        // Runs before the CONST calls and before DEVICE_CLASS is read into the event attributes
        // below.
        DeviceSettingsController.DefineDeviceClass();
		
		CONST.InitGlobal();
	    CONST.OptimizeBasedOnDevice();
		
		LocalyticsAndroid.tagEvent("StartingGame");
		Dictionary<string, string> attributes = new Dictionary<string, string>();
		attributes.Add("DeviceClass", CONST.DEVICE_CLASS.ToString());
		LocalyticsAndroid.tagEventWithAttributes("DeviceClassGroup", attributes);
		
        // The PiracyStats event is always tagged with State "Valid".
        string theTag = "Valid";
		attributes = new Dictionary<string, string>();
		attributes.Add("State", theTag);
		LocalyticsAndroid.tagEventWithAttributes ("PiracyStats", attributes);
		
        Application.LoadLevel(CONST.MAIN_MENU);
	}
	
	private void LoadMainMenu()
	{
		Application.LoadLevel(CONST.MAIN_MENU);
	}
	
}
