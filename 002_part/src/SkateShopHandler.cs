/*
 * Runs a shop screen: Start finds the panels of the loaded prefab, fills the profile labels, wires
 * each button to a handler on this component by method name, and builds a game-pad navigation
 * graph with AddNavButton. Each buy handler records a product id in lastSelectedBundel and an
 * index into bundleNames, then hands off to Google Play or Amazon billing.
 * PluginController.purchaseDone later calls purchaseSucceededEvent, which reports
 * bundleNames[bundleIndex] to Localytics and refreshes the EXP label. A two-item carousel cycles
 * currentItemIndex and shows a short or detail view. While the detail view is open, the back and
 * return events are moved from OnBack to HideDetailView.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This script attaches with SkateShop prefab
/// </summary>
public class SkateShopHandler : UIController
{
    /// <summary>
    /// Group roots found under prefabGO in Start; the later child lookups begin from one of these,
    /// so they must be resolved before the Config methods run.
    /// </summary>
    private GameObject profileGO = null;
    private GameObject buttonsGO = null;
    private GameObject overlayGO = null;

    /// <summary>
    /// Sub-panels. panelItemGO also holds the carousel arrows and ITEM_LIST, so ConfigButtons and
    /// ConfigPurchaseItem both depend on it.
    /// </summary>
    private GameObject panelBuyExpGO = null;
    private GameObject panelItemGO = null;

    /// <summary>
    /// Fetched once in Start. ConfigProfile reads Name and ExpPoint from this same object on every
    /// refresh.
    /// </summary>
    private PlayerProfile currentProfile = null;

    private SpriteText expText = null;
    private SpriteText buyNoteText = null;

    /// <summary>
    /// Index into bundleNames, set by each buy handler before the store is called and read back in
    /// purchaseSucceededEvent. The success report therefore names the most recently clicked bundle,
    /// not the product id the callback receives.
    /// </summary>
    private int bundleIndex = 0;
    /// <summary>
    /// Number of packages in the carousel. currentItemIndex stays in 0..MAX_PACK_ITEM-1, and the
    /// children of ITEM_LIST are looked up by the names "1" to "MAX_PACK_ITEM".
    /// </summary>
    private int MAX_PACK_ITEM = 2;
    private int currentItemIndex = 0;

    private GameObject itemListGo = null;

    /// <summary>
    /// True between OnViewDetail and HideDetailView. While set, pad navigation is ignored and a pad
    /// select closes the detail view instead of running a button callback.
    /// </summary>
    private bool detailViewOn = false;
    private GameObject overLayGO = null;

    bool startedTouch = false;
    Vector2 touchStartPoint = Vector2.zero;
    Vector2 touchEndPoint = Vector2.zero;

    /// <summary>
    /// Base rectangle that Start scales by the screen ratios. For example, with CONST.WIDTH_RATIO
    /// 2, x goes from 313 to 626 and width from 144 to 288.
    /// </summary>
    Rect swipeArea = new Rect(313, 145, 144, 100);

    /// <summary>
    /// Labels indexed by bundleIndex and sent as the "In-App_Sales" attribute. The order matters:
    /// the handlers use 0 to 3 for the EXP packs, 4 for unlimited, 5 and 6 for the two packages and
    /// 7 for unlock all.
    /// </summary>
    string[] bundleNames = new string[] { "Buy 200 EXP", "Buy 500 EXP", "Buy 800 EXP", "Buy 1150 EXP", "Buy Unlimited", "Buy Package 1", "Buy Package 2", "Buy Unlock all" };
    /// <summary>
    /// Product id passed to the billing plugins. For non-consumables it is also the PlayerPrefsExt
    /// key checked before calling the store.
    /// </summary>
    private string lastSelectedBundel = string.Empty;
    /// <summary>
    /// The carousel child currently shown. It is set by ShowShortview and must be non-null before
    /// OnViewDetail or HideDetailView run.
    /// </summary>
    private GameObject currentItem = null;

    public override void Awake()
    {
        // The three prefab names are assigned before base.Awake() so they are already in place
        // when the base class runs.
        prefab480 = "SKATE_SHOP_480";
        prefab960 = "SKATE_SHOP_960";
        prefab1024 = "SKATE_SHOP_1024";
        base.Awake();
    }

    // Use this for initialization
    public override void Start()
    {
        // base.Start() runs first; every lookup below starts from prefabGO.
        base.Start();
        currentProfile = PlayerProfileManager.GetInstance().GetCurrentProfile();

        //Get Ref to groupGO
        profileGO = Utils.FindChildByName(prefabGO, "PROFILE_INFO");
        buttonsGO = Utils.FindChildByName(prefabGO, "BUTTONS");
        overlayGO = Utils.FindChildByName(prefabGO, "OVERLAY");

        //New Sub-panel
        panelBuyExpGO = Utils.FindChildByName(prefabGO, "PANEL_BUY_EXP");
        // Both panels must be found before ConfigButtons, which takes the arrow buttons from
        // panelItemGO to build navigation.
        panelItemGO = Utils.FindChildByName(prefabGO, "PANEL_PURCHASE");


        //Set Label
        ConfigProfile();

        // ConfigPurchaseItem ends with ShowShortview, so currentItem is set before any detail view
        // can open.
        ConfigButtons();
        ConfigBuyExp();
        ConfigPurchaseItem();

        // Scales the swipe rectangle in place. Start runs once, so the scaling is applied only
        // once.
        swipeArea.x *= CONST.WIDTH_RATIO;
        swipeArea.y *= CONST.HEIGHT_RATIO;
        swipeArea.width *= CONST.WIDTH_RATIO;
        swipeArea.height *= CONST.HEIGHT_RATIO;

        // Across this file, a "Hide" message with true hides the receivers and with false shows
        // them. The purchase overlay starts hidden.
        overlayGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);

        PluginController.ActivatePopup = true;
    }//end start


    /// <summary>
    /// Called from Start and again after each successful purchase. It rewrites the name label and
    /// keeps expText so the EXP total can be refreshed.
    /// </summary>
    void ConfigProfile()
    {
        GameObject go;
        SpriteText spriteText;
        //Set Label
        go = Utils.FindChildByName(profileGO, "NAME");
        spriteText = go.GetComponent<SpriteText>();
        spriteText.Text = "NAME: " + currentProfile.Name;

        go = Utils.FindChildByName(profileGO, "PTS");
        expText = go.GetComponent<SpriteText>();
        expText.Text = currentProfile.ExpPoint.ToString() + " EXP";
    }

    // configure buttons
    void ConfigButtons()
    {
        GameObject go;
        RRUIButton button;
        UIStateToggleBtn toggle;

        //back button
        go = Utils.FindChildByName(buttonsGO, "BTN_BACK");
        // Each button's GameObject is kept for the navigation graph below. RRUIButton calls
        // methodToInvoke by name on this component, so each string must match a handler name
        // exactly.
        GameObject buttonBack = go;
        button = go.GetComponent<RRUIButton>();
        button.scriptWithMethodToInvoke = this;
        button.methodToInvoke = "OnBack";

        go = Utils.FindChildByName(buttonsGO, "BTN_100_EXP");
        GameObject button100Exp = go;
        button = go.GetComponent<RRUIButton>();
        button.scriptWithMethodToInvoke = this;
        button.methodToInvoke = "OnBuy100";

        go = Utils.FindChildByName(buttonsGO, "BTN_250_EXP");
        GameObject button250Exp = go;
        button = go.GetComponent<RRUIButton>();
        button.scriptWithMethodToInvoke = this;
        button.methodToInvoke = "OnBuy250";

        go = Utils.FindChildByName(buttonsGO, "BTN_500_EXP");
        GameObject button500Exp = go;
        button = go.GetComponent<RRUIButton>();
        button.scriptWithMethodToInvoke = this;
        button.methodToInvoke = "OnBuy500";

        go = Utils.FindChildByName(buttonsGO, "BTN_700_EXP");
        GameObject button700Exp = go;
        button = go.GetComponent<RRUIButton>();
        button.scriptWithMethodToInvoke = this;
        button.methodToInvoke = "OnBuy700";

        go = Utils.FindChildByName(buttonsGO, "BTN_UNLIM_EXP");
        GameObject buttonUnLimitExp = go;
        button = go.GetComponent<RRUIButton>();
        button.scriptWithMethodToInvoke = this;
        button.methodToInvoke = "OnBuyUnLim";

        go = Utils.FindChildByName(buttonsGO, "BTN_UNLOCK_ALL");
        GameObject buttonUnlockAll = go;
        button = go.GetComponent<RRUIButton>();
        button.scriptWithMethodToInvoke = this;
        button.methodToInvoke = "OnBuyUnlockAll";

        //Visibility Controller
        if (CONST.AppTypeLite == AppType.Lite)
        {
            // At this point go is still BTN_UNLOCK_ALL, so Lite builds hide only the unlock-all
            // button.
            go.SendMessage("Hide", true);
        }

        go = Utils.FindChildByName(buttonsGO, "BTN_PURCHASE");
        GameObject buttonPurchaseItem = go;
        button = go.GetComponent<RRUIButton>();
        button.scriptWithMethodToInvoke = this;
        button.methodToInvoke = "OnPurchase";

        go = Utils.FindChildByName(buttonsGO, "BTN_VIEW_DETAILS");
        GameObject buttonViewDetail = go;
        button = go.GetComponent<RRUIButton>();
        button.scriptWithMethodToInvoke = this;
        button.methodToInvoke = "OnViewDetail";


        //Navigation
        GameObject buttonLeftArrow = Utils.FindChildByName(panelItemGO, "BTN_LEFT_ARROW");
        GameObject buttonRightArrow = Utils.FindChildByName(panelItemGO, "BTN_RIGHT_ARROW");

        // Each call registers the owner button with four neighbour slots and the handler name that
        // OnItemSelect sends when the button is selected by pad. The links are paired: 100 EXP
        // lists 250 EXP in its second slot, and 250 EXP lists 100 EXP in its first.
        AddNavButton(button100Exp, null, button250Exp, null, button500Exp, "OnBuy100");
        AddNavButton(button250Exp, button100Exp, buttonLeftArrow, null, button700Exp, "OnBuy250");
        AddNavButton(button500Exp, null, button700Exp, button100Exp, buttonUnLimitExp, "OnBuy500");

        AddNavButton(button700Exp, button500Exp, buttonLeftArrow, button250Exp, buttonUnLimitExp, "OnBuy700");
        AddNavButton(buttonUnLimitExp, null, buttonLeftArrow, button500Exp, buttonUnlockAll, "OnBuyUnLim");

        //cross-over UnLimit -> back
        AddNavButton(buttonUnLimitExp, null, buttonLeftArrow, button500Exp, buttonBack, "OnBuyUnLim");

        // cross-over unlock all -> back
        AddNavButton(buttonUnlockAll, null, buttonViewDetail, buttonUnLimitExp, buttonBack, "OnBuyUnlockAll");

        //Item Purchase
        AddNavButton(buttonViewDetail, buttonUnlockAll, buttonPurchaseItem, buttonLeftArrow, buttonBack, "OnViewDetail");
        AddNavButton(buttonPurchaseItem, buttonViewDetail, null, buttonRightArrow, buttonBack, "OnPurchase");

        AddNavButton(buttonBack, null, null, buttonUnlockAll, null, "OnBack");
        AddNavButton(buttonBack, null, null, buttonUnLimitExp, null, "OnBack");

        // The arrows connect the EXP column to the item panel. Their callbacks are OnLeftItem and
        // OnRightItem, so a pad select cycles the carousel just like a tap.
        AddNavButton(buttonLeftArrow, button700Exp, buttonRightArrow, null, buttonViewDetail, "OnLeftItem");
        AddNavButton(buttonRightArrow, buttonLeftArrow, null, null, buttonPurchaseItem, "OnRightItem");

    }//end configButtons

    //SubPanel Buy Exp
    void ConfigBuyExp()
    {
        GameObject go;
        RRUIButton button;
        UIStateToggleBtn toggle;
        SpriteText spriteText;

        //Set Label
        go = Utils.FindChildByName(panelBuyExpGO, "TEXT_EXP_ADD");
        // Kept as a field but hidden at setup; nothing in this component shows it again.
        buyNoteText = go.GetComponent<SpriteText>();
        buyNoteText.SendMessage("Hide", true);

        //Set Title
        go = Utils.FindChildByName(panelBuyExpGO, "TEXT_TITLE");
        spriteText = go.GetComponent<SpriteText>();
        spriteText.Text = EN_LANG.BUY_EXP_TITLE;
    }

    void ConfigPurchaseItem()
    {
        GameObject go;
        RRUIButton button;
        UIStateToggleBtn toggle;
        SpriteText spriteText;

        //new item purchase
        go = Utils.FindChildByName(panelItemGO, "BTN_LEFT_ARROW");
        // These bindings make the arrows respond to taps; ConfigButtons only used them as
        // navigation targets.
        button = go.GetComponent<RRUIButton>();
        button.scriptWithMethodToInvoke = this;
        button.methodToInvoke = "OnLeftItem";

        go = Utils.FindChildByName(panelItemGO, "BTN_RIGHT_ARROW");
        button = go.GetComponent<RRUIButton>();
        button.scriptWithMethodToInvoke = this;
        button.methodToInvoke = "OnRightItem";

        //Set Title
        go = Utils.FindChildByName(panelItemGO, "TEXT_TITLE");
        spriteText = go.GetComponent<SpriteText>();
        spriteText.Text = EN_LANG.ITEM_PURCHASE_TITLE;

        itemListGo = Utils.FindChildByName(panelItemGO, "ITEM_LIST");
        // Shows the first package (currentItemIndex 0, child "1") and sets currentItem.
        ShowShortview();
    }


    #region OnBackAction

    /// <summary>
    /// Reached from BTN_BACK and from the xperiaReturn and xperiaDeviceBack events. It does nothing
    /// while a level is loading. With a popup open, only an InfoPopup is closed; any other popup
    /// plays the locked sound and stays open.
    /// </summary>
    public void OnBack()
    {
        //Just ignore back key
        if (UIController.isLoading)
        {
            return;
        }

        if (PopUpController.GetInstance().IsPopupActive())
        {
            if (PopUpController.GetInstance().currentPopUp == PopupType.InfoPopup)
            {
                //go back to skate park
                PopUpController.GetInstance().OnDone();    //close popup
            }
            else
            {
                PlaySoundById(UISound.LOCKED_SOUND);
            }
        }
        else
        {
            PlaySoundById(UISound.BACK_SOUND);
            // Make it easy to load level
            string prevScene = PlayerPrefs.GetString(CONST.KEY_PREV_SCENE, CONST.MAIN_MENU);
            StartCoroutine(LoadLevelByName(prevScene));
        }

    }//end OnBack

    #endregion

    #region Buy Bundle Handler

    /// <summary>
    /// Each buy handler follows the same order: click sound, product id, bundleIndex, Localytics
    /// click event, then the purchase route. Both fields must be set before the purchase call,
    /// because the success callback reads them.
    /// </summary>
    void OnBuy100()
    {
        PlaySoundById(UISound.CLICK_SOUND);
        lastSelectedBundel = CONST.BUNDLE1;

        #region Localytics
        bundleIndex = 0;
        Dictionary<string, string> values = new Dictionary<string, string>();
        values.Add("In-App_Clicked", "In-App_1_Clicked");
        LocalyticsAndroid.tagEventWithAttributes("SkateshopIn-AppClicked", values);
        #endregion

        // The EXP packs go to the store on every press.
        PurchaseConsumable();
    }

    void OnBuy250()
    {
        PlaySoundById(UISound.CLICK_SOUND);
        lastSelectedBundel = CONST.BUNDLE2;

        #region Localytics
        bundleIndex = 1;
        Dictionary<string, string> values = new Dictionary<string, string>();
        values.Add("In-App_Clicked", "In-App_2_Clicked");
        LocalyticsAndroid.tagEventWithAttributes("SkateshopIn-AppClicked", values);
        #endregion

        PurchaseConsumable();
    }

    //500 EXP
    void OnBuy500()
    {
        PlaySoundById(UISound.CLICK_SOUND);
        lastSelectedBundel = CONST.BUNDLE3;

        #region Localytics
        bundleIndex = 2;
        Dictionary<string, string> values = new Dictionary<string, string>();
        values.Add("In-App_Clicked", "In-App_3_Clicked");
        LocalyticsAndroid.tagEventWithAttributes("SkateshopIn-AppClicked", values);
        #endregion

        PurchaseConsumable();
    }

    void OnBuy700()
    {
        PlaySoundById(UISound.CLICK_SOUND);
        lastSelectedBundel = CONST.BUNDLE4;

        #region Localytics
        bundleIndex = 3;
        Dictionary<string, string> values = new Dictionary<string, string>();
        values.Add("In-App_Clicked", "In-App_4_Clicked");
        LocalyticsAndroid.tagEventWithAttributes("SkateshopIn-AppClicked", values);
        #endregion

        PurchaseConsumable();
    }

    void OnBuyUnLim()
    {
        PlaySoundById(UISound.CLICK_SOUND);
        lastSelectedBundel = CONST.BUNDLE7;

        #region Localytics
        bundleIndex = 4;
        Dictionary<string, string> values = new Dictionary<string, string>();
        values.Add("In-App_Clicked", "In-App_5_Clicked");
        LocalyticsAndroid.tagEventWithAttributes("SkateshopIn-AppClicked", values);
        #endregion

        // Unlimited, unlock-all and the two packages go through PurchaseNonConsumable, which can
        // grant a purchase without contacting the store.
        PurchaseNonConsumable();
    }

    void OnBuyUnlockAll()
    {
        PlaySoundById(UISound.CLICK_SOUND);
        lastSelectedBundel = CONST.BUNDLE8;

        #region Localytics
        bundleIndex = 7;
        Dictionary<string, string> values = new Dictionary<string, string>();
        values.Add("In-App_Clicked", "In-App_5_Clicked");
        LocalyticsAndroid.tagEventWithAttributes("SkateshopIn-AppClicked", values);
        #endregion

        PurchaseNonConsumable();
    }

    /// <summary>
    /// The product follows the visible carousel item. Index 0 selects BUNDLE5 with bundleIndex 5;
    /// any other index selects BUNDLE6 with bundleIndex 6. With MAX_PACK_ITEM at 2, the index is
    /// only ever 0 or 1.
    /// </summary>
    void OnPurchase()
    {
        PlaySoundById(UISound.CLICK_SOUND);
        if (currentItemIndex == 0)
        {
            #region Localytics
            bundleIndex = 5;
            Dictionary<string, string> values = new Dictionary<string, string>();
            values.Add("In-App_Clicked", "In-App_IndoorPark_Clicked");
            LocalyticsAndroid.tagEventWithAttributes("SkateshopIn-AppClicked", values);
            #endregion

            lastSelectedBundel = CONST.BUNDLE5;
        }
        else
        {
            #region Localytics
            bundleIndex = 6;
            Dictionary<string, string> values = new Dictionary<string, string>();
            values.Add("In-App_Clicked", "In-App_VertRamp_Clicked");
            LocalyticsAndroid.tagEventWithAttributes("SkateshopIn-AppClicked", values);
            #endregion

            lastSelectedBundel = CONST.BUNDLE6;
        }

        PurchaseNonConsumable();
    }

    /// <summary>
    /// When billing is unsupported, no purchase is attempted; IAP is re-initialised and the user
    /// must press the button again.
    /// </summary>
    void PurchaseConsumable()
    {
        if (CONST.IS_BILLING_SUPPORTED)
        {
            // Any market other than GooglePlay is sent to Amazon.
            if (CONST.ANDROID_MKT == AndroidMarket.GooglePlay)
            {
                GoogleIAB.purchaseProduct(lastSelectedBundel);
            }
            else
            {
                AmazonIAP.initiatePurchaseRequest(lastSelectedBundel);
            }
        }
        else
        {
            //Billing not available, initialize again
            PluginController.INSTANCE.ReInitializeIAP();
        }
    }

    void PurchaseNonConsumable()
    {
        if (CONST.IS_BILLING_SUPPORTED)
        {
            if (CONST.ANDROID_MKT == AndroidMarket.GooglePlay)
            {
                // A stored TRUE flag under the product id raises the success event locally, with
                // an empty second argument and no store call. This check exists only in the Google
                // Play branch; the Amazon branch always sends a request.
                int isPurchased = PlayerPrefsExt.GetInt(lastSelectedBundel, 0);
                if (isPurchased == (int)PlayerPrefsExt.BOOL_EXT.TRUE)
                {
                    //Play dump purchase
                    PluginController.INSTANCE.purchaseSucceededEvent(lastSelectedBundel, string.Empty);
                }
                else
                {
                    GoogleIAB.purchaseProduct(lastSelectedBundel);
                }
            }
            else
            {
                AmazonIAP.initiatePurchaseRequest(lastSelectedBundel);
            }
        }
        else
        {
            //Billing not available, initialize again
            PluginController.INSTANCE.ReInitializeIAP();
        }
    }
    #endregion

    #region View Detail Handler

    /// <summary>
    /// Needs currentItem from ShowShortview. It points the SNAP_SHOT button at HideDetailView and
    /// shows every child of the current item, including its detail view.
    /// </summary>
    void OnViewDetail()
    {
        RRUIButton button;
        GameObject detailPanelGO = Utils.FindChildByName(currentItem, "DETAIL_VIEW");

        GameObject snapShotGO = Utils.FindChildByName(detailPanelGO, "SNAP_SHOT");
        //Set toggle to close
        button = snapShotGO.GetComponent<RRUIButton>();
        button.scriptWithMethodToInvoke = this;
        button.methodToInvoke = "HideDetailView";

        currentItem.BroadcastMessage("Hide", false, SendMessageOptions.DontRequireReceiver);
        PlaySoundById(UISound.CLICK_SOUND);
        detailViewOn = true;

        // OnBack is removed before HideDetailView is added, so a back press while the detail view
        // is open only closes it instead of also leaving the scene.
        RRXperiaController.xperiaReturn -= OnBack;
        RRXperiaController.xperiaDeviceBack -= OnBack;
        RRXperiaController.xperiaReturn += HideDetailView;
        RRXperiaController.xperiaDeviceBack += HideDetailView;

    }//end OnViewDetail

    /// <summary>
    /// Shows the overlay, locks input and schedules CleanUpShop after CONST.IAP_TIME_OUT seconds,
    /// so input is unlocked even if nothing else ends the wait.
    /// </summary>
    void ShowBuyOverLay()
    {
        overlayGO.BroadcastMessage("Hide", false, SendMessageOptions.DontRequireReceiver);
        RRUIManager.instance.LockInput();
        Invoke("CleanUpShop", CONST.IAP_TIME_OUT);
    }

    void CleanUpShop()
    {
        // Cancels the pending timeout so that an early call does not trigger a second cleanup
        // later.
        CancelInvoke("CleanUpShop");
        overlayGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
        RRUIManager.instance.UnlockInput();
    }


    #endregion

    //Show short view
    #region New Item-Purchase Handler

    void OnLeftItem()
    {
        PlaySoundById(UISound.CLICK_SOUND);
        // Adding MAX_PACK_ITEM keeps the operand non-negative, because C# % can return negative
        // values. For example, from index 0: (0 - 1 + 2) % 2 = 1.
        currentItemIndex = (currentItemIndex - 1 + MAX_PACK_ITEM) % MAX_PACK_ITEM;
        ShowShortview();
    }

    void OnRightItem()
    {
        PlaySoundById(UISound.CLICK_SOUND);
        // Wraps forward, for example from index 1: (1 + 1) % 2 = 0.
        currentItemIndex = (currentItemIndex + 1) % MAX_PACK_ITEM;
        ShowShortview();
    }

    /// <summary>
    /// Tracks only the first touch. deltaPosition is the movement since the previous frame, not
    /// since touchStartPoint, so the swipe test measures the last frame's motion of a touch that
    /// ends inside the scaled swipeArea.
    /// </summary>
    public override void Update()
    {
        if (Input.touchCount > 0)
        {
            Touch touch = Input.touches[0];

            if (touch.phase == TouchPhase.Began)
            {
                startedTouch = true;
                touchStartPoint = touch.position;
            }
            if (touch.phase == TouchPhase.Canceled)
            {
                startedTouch = false;
            }
            if (touch.phase == TouchPhase.Ended && swipeArea.Contains(touch.position))
            {
                if (Mathf.Abs(touch.deltaPosition.x) > CONST.LONG_SWIPE_DX && !PopUpController.GetInstance().IsPopupActive())
                {
                    if (touch.deltaPosition.x > 0)
                    {
                    }
                }
            }
        }
    }//end update

    void ShowShortview()
    {
        //Config again
        //Show short view only
        RRUIButton button;
        // Hides every item in the list first, then shows only the SHORT_VIEW subtree of the chosen
        // child. This keeps any detail view hidden. Index 0 maps to the child named "1".
        itemListGo.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
        currentItem = Utils.FindChildByName(itemListGo, (currentItemIndex + 1).ToString());
        GameObject shortViewGO = Utils.FindChildByName(currentItem, "SHORT_VIEW");
        shortViewGO.BroadcastMessage("Hide", false, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Mirror of OnViewDetail: it hides the whole item, reshows its short view, clears the flag and
    /// hands the back events back to OnBack.
    /// </summary>
    void HideDetailView()
    {
        PlaySoundById(UISound.CLICK_SOUND);
        currentItem.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
        ShowShortview();
        detailViewOn = false;

        RRXperiaController.xperiaDeviceBack -= HideDetailView;
        RRXperiaController.xperiaReturn -= HideDetailView;
        RRXperiaController.xperiaReturn += OnBack;
        RRXperiaController.xperiaDeviceBack += OnBack;
    }
    #endregion

    /// <summary>
    /// Unity runs OnEnable before Start. The 0.5 s Invoke means the highlight is applied after
    /// Start has had a chance to build the navigation list.
    /// </summary>
    void OnEnable()
    {
        #region Sony

        PluginController.purchaseDone += purchaseSucceededEvent;

        RRXperiaController.xperiaNavigationChanged += OnChangeNavigation;
        RRXperiaController.xperiaPadOpened += OnGamePadOpen;
        RRXperiaController.xperiaPadClosed += OnGamePadClose;

        RRXperiaController.xperiaSelect += OnItemSelect;
        RRXperiaController.xperiaReturn += OnBack;
        RRXperiaController.xperiaDeviceBack += OnBack;

        if (RRXperiaController.KeypadVisible)
        {
            Invoke("OnGamePadOpen", 0.5f);
        }
        #endregion
    }

    /// <summary>
    /// Mirrors OnEnable. The HideDetailView handlers are removed in OnDestroy instead, since they
    /// are only attached while a detail view is open.
    /// </summary>
    void OnDisable()
    {
        #region Sony

        PluginController.purchaseDone -= purchaseSucceededEvent;

        RRXperiaController.xperiaNavigationChanged -= OnChangeNavigation;
        RRXperiaController.xperiaPadOpened -= OnGamePadOpen;
        RRXperiaController.xperiaPadClosed -= OnGamePadClose;

        RRXperiaController.xperiaSelect -= OnItemSelect;
        RRXperiaController.xperiaReturn -= OnBack;
        RRXperiaController.xperiaDeviceBack -= OnBack;
        #endregion
    }

    void OnDestroy()
    {
        RRXperiaController.xperiaReturn -= HideDetailView;
        RRXperiaController.xperiaDeviceBack -= HideDetailView;
    }

    #region Sony
    //handle game pad
    void OnGamePadOpen()
    {
        // Highlights the button at navIndex and sets currentNav, which OnGamePadClose,
        // OnItemSelect and OnChangeNavigation all depend on.
        if (navButtonList.Count > 0 && !PopUpController.GetInstance().IsPopupActive())
        {
            currentNav = (UIButtonNavigation)navButtonList[navIndex];
            currentNav.owner.SendMessage("SetControlState", UIButton.CONTROL_STATE.OVER);
        }
    }//end OnGamePadOpen

    /// <summary>
    /// Uses currentNav, so it assumes OnGamePadOpen or a navigation change has already set it.
    /// </summary>
    void OnGamePadClose()
    {
        if (navButtonList.Count > 0 && !PopUpController.GetInstance().IsPopupActive())
        {
            currentNav.owner.SendMessage("SetControlState", UIButton.CONTROL_STATE.NORMAL);
        }
    }//end OnGamePadClose

    /// <summary>
    /// Blocked while a popup is open. Otherwise it either closes the detail view or sends the
    /// highlighted button's callback name to this GameObject, so each callback passed to
    /// AddNavButton must name a method here.
    /// </summary>
    void OnItemSelect()
    {
        print("OnItemSelect -> currentNav.callBack");

        if (!PopUpController.GetInstance().IsPopupActive())
        {
            if (detailViewOn)
            {
                SendMessage("HideDetailView");
            }
            else
            {
                SendMessage(currentNav.callBack);
            }
        }
    }//end OnItemSelect

    void OnChangeNavigation(XperiaNavDirection direction)
    {
        if (navButtonList.Count > 0 && !PopUpController.GetInstance().IsPopupActive() && !detailViewOn)
        {
            // A null neighbour leaves the highlight where it is; only a found neighbour moves the
            // OVER state.
            UIButtonNavigation nav = GetNavigationObject(currentNav.owner, direction);

            if (nav != null)
            {
                //Apply visual state changes
                currentNav.owner.SendMessage("SetControlState", UIButton.CONTROL_STATE.NORMAL);
                currentNav = nav;
                currentNav.owner.SendMessage("SetControlState", UIButton.CONTROL_STATE.OVER);
            }
            else
            {
                print("OnChangeNavigation -> " + direction + " no Nav!");
            }
        }
    }

    #endregion

    #region IAP
    void SyncWithResponse(bool response)
    {
    }


    /// <summary>
    /// Subscribed to PluginController.purchaseDone in OnEnable. The analytics label comes from
    /// bundleIndex, not productId, and ConfigProfile then redraws the EXP total from
    /// currentProfile.
    /// </summary>
    void purchaseSucceededEvent(string productId)
    {
        Debug.Log("purchaseSucceededEvent: " + productId);

        #region Localytics
        Dictionary<string, string> values = new Dictionary<string, string>();
        values.Add("In-App_Sales", bundleNames[bundleIndex]);
        LocalyticsAndroid.tagEventWithAttributes("SkateshopIn-AppSuccessful", values);
        #endregion

        ConfigProfile();
    }
    #endregion
}
