/*
 * Checks the app's store licence through the Android activity and caches the answer in
 * PlayerPrefsExt. CheckLicense acts only when the cache has expired and no query is pending. It
 * asks the activity to check, and liceseResponse records the reply and runs CheckLicense again. A
 * LICENSED reply is cached for VALID_DAYS. A NOT_LICENSED reply, or a cache state that cannot be
 * renewed, shows a popup whose action opens the store page and kills the process.
 */
using UnityEngine;
using System;

public class LicenseChecker : MonoBehaviour {
	public static LicenseChecker INSTANCE;
    /// <summary>
    /// Set in Start; startChecking calls checkLicense on it, so Start must run before any check.
    /// </summary>
    private static AndroidJavaObject mActivity;
    
    private static string KEY_VALID_TIME = "UNITY_KEY_VALID_TIME";
    private static string KEY_RESPONSE = "UNITY_KEY_CACHE_RESPONSE";
    
    private static int VALID_DAYS = 10;
	/// <summary>
	/// Snapshot filled by SaveLicenseInfo and written back by RestoreLicenseInfo.
	/// </summary>
	private static string timeString = string.Empty;
	private static string licenseInfo = string.Empty;
	
	/// <summary>
	/// Blocks a second query while one is pending; cleared when a response arrives.
	/// </summary>
	private bool isChecking = false;
	private eLicenseState responseCode = eLicenseState.NOT_CHECKED;
	
	void Awake () {
		INSTANCE = this;
	}
	
	public void Start () {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
			mActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		}
    }
	   
	public void liceseResponse(string response) {
		Debug.Log("Licesne Response: " + response);
		isChecking = false;
		// Any string other than the two known states becomes UNDEFINE.
		if (response == eLicenseState.LICENSED.ToString()) {
			responseCode = eLicenseState.LICENSED;
		} else if (response ==  eLicenseState.NOT_LICENSED.ToString()) {
			responseCode = eLicenseState.NOT_LICENSED;
		} else {
			responseCode = eLicenseState.UNDEFINE;	
		}
		CheckLicense();
	}
	
	private void startChecking () {
		isChecking = true;
		mActivity.Call("checkLicense");
	}
	
	/// <summary>
	/// Trace: on first launch the cache is UNDEFINE and responseCode is NOT_CHECKED, so a query
	/// starts. A LICENSED reply marks the cache and sets the expiry ten days ahead. Until that time
	/// passes, IsCacheExpire is false and this method does nothing.
	/// </summary>
	public void CheckLicense () {
		if (IsCacheExpire() && !isChecking) {
			Debug.Log("Cache Exipre Looking for license! Current: " + CacheLicense());
			if (responseCode == eLicenseState.LICENSED) {
				Debug.Log("It's a Licensed Version!");
				MarkGreen();
				UpdateCache();
			} else if (responseCode ==  eLicenseState.NOT_LICENSED && iPhoneSettings.internetReachability != iPhoneNetworkReachability.NotReachable) {
				Debug.Log("It's NOT_LICENSED Version!");
				MarkLocked();
				PopUpController.GetInstance().ShowLargeInfoPopup(EN_LANG.INVALID_APP, EN_LANG.WARNING_TEXT, this, "OnGotoMarket");
			} else if (responseCode == eLicenseState.NOT_CHECKED) {
				Debug.Log("Starting License checking!");
				startChecking();
			} else if (CacheLicense() == eLicenseState.NOT_LICENSED) {
				PopUpController.GetInstance().ShowLargeInfoPopup(EN_LANG.INVALID_APP, EN_LANG.WARNING_TEXT, this, "OnGotoMarket");
			} else if (CacheLicense() ==  eLicenseState.LICENSED) {
				Debug.Log("User was licensed before, go for renew!");
				startChecking();
			} else {
				Debug.Log("You have to check your license for one time!");
				PopUpController.GetInstance().ShowLargeInfoPopup(EN_LANG.INVALID_APP, EN_LANG.WARNING_TEXT, this, "OnGotoMarket");
			}
			// Persists whatever the chosen branch wrote.
			PlayerPrefsExt.Save();
		}
	}
	
	private void OnGotoMarket () {
		Application.OpenURL("https://market.android.com/details?id=com.example.skategame");
		OnExit();
	}
	
	private void OnExit () {
		PopUpController.GetInstance().HidePopup();
		System.Diagnostics.Process.GetCurrentProcess().Kill();
	}
	
	/// <summary>
	/// Anything but a cached LICENSED counts as expired; otherwise the stored ToBinary value is
	/// compared with the current time.
	/// </summary>
	public static bool IsCacheExpire () {
		if (CacheLicense() != eLicenseState.LICENSED)
			return true;
		
        string timeString = PlayerPrefsExt.GetString(KEY_VALID_TIME, string.Empty);
		long temp = Convert.ToInt64(timeString);
		DateTime validTime = DateTime.FromBinary(temp);
		
		if (DateTime.Now.CompareTo(validTime) > 0) {
            return true;
        }
        return false;
	}
	
	/// <summary>
	/// Only a cached NOT_LICENSED locks; UNDEFINE does not.
	/// </summary>
	public static bool IsLocked () {
		string license = PlayerPrefsExt.GetString(KEY_RESPONSE, eLicenseState.UNDEFINE.ToString());
		
		if (license == eLicenseState.NOT_LICENSED.ToString())
			return true;
		
		return false;
	}
	
	public static void SaveLicenseInfo () {
		timeString = PlayerPrefsExt.GetString(KEY_VALID_TIME, string.Empty);
		licenseInfo = PlayerPrefsExt.GetString(KEY_RESPONSE, eLicenseState.UNDEFINE.ToString());
	}
	
	/// <summary>
	/// If called before SaveLicenseInfo, this writes empty strings, and CacheLicense then reads
	/// UNDEFINE.
	/// </summary>
	public static void RestoreLicenseInfo () {
		PlayerPrefsExt.SetString(KEY_VALID_TIME, timeString);
		PlayerPrefsExt.SetString(KEY_RESPONSE, licenseInfo);
	}
	
	public static eLicenseState CacheLicense () {
		string response = PlayerPrefsExt.GetString(KEY_RESPONSE, eLicenseState.UNDEFINE.ToString());
		if (response == eLicenseState.LICENSED.ToString())
			return eLicenseState.LICENSED;
		if (response == eLicenseState.NOT_LICENSED.ToString())
			return eLicenseState.NOT_LICENSED;
		else
			return eLicenseState.UNDEFINE;
	}
	
	public static void UpdateCache () {
		// Only the expiry is written, as a ToBinary long in string form; the response key is set
		// separately by MarkGreen.
		DateTime validTime = DateTime.Now.AddDays(VALID_DAYS);
		long temp = validTime.ToBinary();
        PlayerPrefsExt.SetString(KEY_VALID_TIME, temp.ToString());
	}
	
	public static void MarkGreen () {
		PlayerPrefsExt.SetString(KEY_RESPONSE, eLicenseState.LICENSED.ToString());
	}
	
	public static void MarkLocked () {
    	PlayerPrefsExt.SetString(KEY_RESPONSE, eLicenseState.NOT_LICENSED.ToString());
	}
}
