/*
 * Shows banner and full-screen ads through the singleton RRAmazonAd wrapper and reacts to
 * RRAmazonAdManager events. ShowAd and ShowFullScreenAd record the requested size in m_currentAd
 * before creating the ad, so the load callbacks can tell which request they answer. A failed
 * banner request is retried once at a smaller size, and a loaded full-screen ad gets a backdrop
 * prefab. HideAd marks the controller paused, and Update destroys any banner that reports loading
 * while paused.
 */
using UnityEngine;

public class RRAmazonAdController : MonoBehaviour
{
    private bool m_isPaused;
    private bool m_isLarge;
    private bool m_isXLarge;
    private eAmazonAdSize m_currentAd = eAmazonAdSize.NONE;
    private bool m_anyBannerShowing = false;
    public static RRAmazonAdController Instance;
    #region API Keys

    public static string APP_KEY = "YOUR_AMAZON_APP_KEY";
    #endregion

    /// <summary>
    /// Keeps only the first instance alive across scene loads and destroys later copies.
    /// </summary>
    void Awake(){

        if (Instance == null) {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }

    }

    void Start ()
    {
        RRAmazonAdManager.adCollapsedEvent += adCollapsed;
        RRAmazonAdManager.adExpandedEvent += adExpanded;
        RRAmazonAdManager.adFailedEvent += adFailed;
        RRAmazonAdManager.adLoadSucceededEvent += adLoadSucceeded;
        RRAmazonAd.init( APP_KEY, false );

        // Read after init and cached, so ShowAd picks the 728x90 size for large or extra-large
        // devices and 320x50 otherwise.
        m_isLarge = RRAmazonAd.isLargeDevice();
        m_isXLarge = RRAmazonAd.isXLargeDevice();


    }
    /// <summary>
    /// Counts frames in which a banner is showing while paused. It is never reset when that state
    /// clears, so leftover counts carry over.
    /// </summary>
    private int resetCounter = 0;

    void adCollapsed()
    {
        Debug.Log( "adClicked" );
    }


    void adExpanded()
    {
        Debug.Log( "adClosed" );
    }


    void adFailed( string error )
    {
        Debug.Log( error );
        // Only one fallback happens per failure: 320x50 becomes 300x50, and the second check then
        // no longer matches. A failure of 300x50 or of the fallback size is not retried.
        if (m_currentAd == eAmazonAdSize.BANNER_320x50) {
            m_currentAd = eAmazonAdSize.BANNER_300x50;
            RRAmazonAd.createBanner (m_currentAd, eAmazonAdPlacement.ABOVE_GUI, false, string.Empty);

        }
        if(m_currentAd == eAmazonAdSize.BANNER_728x90)
        {
            m_currentAd = eAmazonAdSize.SIZE_600x90;
            RRAmazonAd.createBanner (m_currentAd, eAmazonAdPlacement.ABOVE_GUI, false, string.Empty);
        }
    }


    void adLoadSucceeded( string info )
    {
        Debug.Log( info );
        m_anyBannerShowing = true;
        // The backdrop is shown only for the full-screen size. It is stretched horizontally by
        // CONST.DELTA_RATIO.
        if (!m_isPaused && m_currentAd == eAmazonAdSize.INTERSTITIAL_480x320)
        {
            GameObject backdropGO = Instantiate (Resources.Load ("Prefabs/UI/AMAZON_AD_BG")) as GameObject;
            backdropGO.transform.localScale = new Vector3 (CONST.DELTA_RATIO, 1, 1);
        }
    }

    public void ShowAd()
    {
        m_isPaused = false;
        if (m_isLarge||m_isXLarge) {
            m_currentAd = eAmazonAdSize.BANNER_728x90;
            RRAmazonAd.createBanner (m_currentAd, eAmazonAdPlacement.ABOVE_GUI, false, string.Empty);
        } else {
            m_currentAd = eAmazonAdSize.BANNER_320x50;
            RRAmazonAd.createBanner (m_currentAd, eAmazonAdPlacement.ABOVE_GUI, false, string.Empty);
        }
    }

    public void HideAd()
    {
        m_isPaused = true;
        m_currentAd = eAmazonAdSize.NONE;
        RRAmazonAd.destroyBanner ();
        m_anyBannerShowing = false;


    }

    public void ShowFullScreenAd()
    {
        m_isPaused = false;
        m_currentAd = eAmazonAdSize.INTERSTITIAL_480x320;
        RRAmazonAd.createBanner (m_currentAd, eAmazonAdPlacement.INTERSTITIAL, false, string.Empty);
    }
    void Update()
    {
        // A load that completes after HideAd sets the flag again. It is destroyed on the second
        // such frame.
        if (m_isPaused&&m_anyBannerShowing)
        {
            resetCounter++;
            if (resetCounter == 2)
            {
                resetCounter = 0;
                Debug.Log("Update Force Cleanup!");

                HideAd();


            }
        }
    }
}
