/*
 * Runs the locker room screen. Here the player browses characters, buys and upgrades them, picks
 * outfits and shoes, and sets a stance, while a 3D model previews each choice. Start finds the UI
 * panels under prefabGO, wires every button to a handler by method name, and opens one of four
 * panels chosen by a PlayerPrefs key. Panels are swapped by paired slide-out and slide-in methods
 * that tween widgets off and on screen, with input locked in between. Shared fields such as
 * lockerState, characterIndex, characterOutFit, characterShoes and isLocked carry the current
 * selection between handlers, and SyncWithCharacter refreshes the model, texts and bars from them.
 * Stat upgrades build up as pending add-ons priced per step until they are confirmed or cancelled,
 * and a trip to the shop parks the selection and pending add-ons in PlayerPrefs so they come back
 * on return.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Builds on UIController. prefabGO, the navigation fields (navButtonList, navIndex, currentNav),
/// isLoading, AddNavButton, GetNavigationObject, PlaySoundById and LoadLevelByName are used here
/// but not declared in this class.
/// </summary>
public class CharacterRoomHandler : UIController
{
    /// <summary>
    /// One model per character, chosen by characterIndex. PreLoadAssets deactivates all of them,
    /// and SyncWithCharacter activates only the one being shown.
    /// </summary>
    public GameObject[] characterModel = new GameObject[PLAYER_CONST.TOTAL_CHAR];
    /// <summary>
    /// Panel currently showing. Each slide-in sets it, and arrows, swipes, gamepad moves and the
    /// category toggles read it to decide what a press means.
    /// </summary>
    private LockerRoomState lockerState;
    /// <summary>
    /// Panel that was showing before the latest slide-in. Each slide-in records it just before it
    /// overwrites lockerState.
    /// </summary>
    private LockerRoomState prevlockerState;
    /// <summary>
    /// Pairs the active player profile with a per-character array of pending stat add-ons. Add-ons
    /// live only here until SaveUpgrade writes them to the profile, CancelUpgrade clears them, or
    /// OnBuyPoint parks them in PlayerPrefs.
    /// </summary>
    private ProfileUpgrade currentProfile = new ProfileUpgrade();
    /// <summary>
    /// Region where a finished swipe counts, given in unscaled layout units. Start multiplies each
    /// component by the width or height ratio, so with a width ratio of 2, x 69 becomes 138 and
    /// width 357 becomes 714.
    /// </summary>
    private Rect swipeArea = new Rect(69,78,357,341);
    //GAME Object Reference [PROFILE]
    private GameObject profileGO;
    private GameObject buttonsGO;
    private GameObject charUpgrade;
    private GameObject charSelection;
    private GameObject upgradePanel;
    private GameObject outfitGO, shoesGO;
    /// <summary>
    /// Its meaning depends on the panel. In player selection it is the character lock, set by the
    /// slide-in, the character arrows and UnlockCharacter. In outfit selection it is the outfit
    /// lock, set by AdjustOutFit. While it is true, CanChangeState refuses panel changes and
    /// Continue.
    /// </summary>
    private bool isLocked = false;
    /// <summary>
    /// Field of view and camera x position that Start applies only when the app type is Lite.
    /// </summary>
    float LITE_CAM_X_OFFSET = 1.32f;
    int LITE_CAM_FOV = 66;
    /// <summary>
    /// Outfit unlock button. OutfitLockSync shows it only while the previewed outfit is locked and
    /// shows ownedGO in the other case.
    /// </summary>
    GameObject unlockGO;
    GameObject ownedGO;
    SpriteText outFitTitle;
    SpriteText outFitCost;
    /// <summary>
    /// Parent of the outfit previews. They are grouped under 1-based character numbers, and each
    /// child is named number plus outfit letter, such as "3B". AdjustOutFit hides them all and then
    /// shows the matching one.
    /// </summary>
    GameObject playerOutFitRoot;
    SpriteText shoesTitle;
    GameObject shoesDescGO;
    /// <summary>
    /// Shoe product images and descriptions use the same number-plus-letter naming as the outfit
    /// list. ChangeShoes relies on it.
    /// </summary>
    GameObject shoesProductGO;
    GameObject shoesUICompoGO;
    /// <summary>
    /// Temporary "-N EXP" label shown after a purchase. HidePTSDeduction, UpdateProfileExp or
    /// ConfigProfile hide it again.
    /// </summary>
    SpriteText expSubText;
    SpriteText expText;
    /// <summary>
    /// Title toggle whose state names the current panel: PLAYER, UPGRADE, OUTFIT or SHOES.
    /// </summary>
    GameObject titleGO;
    GameObject lockPadGO;
    UIStateToggleBtn titleBTN;
    GameObject backBTN;
    GameObject continueBTN;
    /// <summary>
    /// Category toggles. Every slide-in leaves exactly one of the three ON, and the upgrade panel
    /// shares the character toggle.
    /// </summary>
    UIStateToggleBtn charachterBTN;
    UIStateToggleBtn outfitBTN;
    UIStateToggleBtn shoesBTN;
    /// <summary>
    /// Only one of the two stance buttons is visible at a time. SyncStanceState picks it from the
    /// profile's stance.
    /// </summary>
    RRUIButton goofyStanceBTN;
    RRUIButton regularStanceBTN;
    /// <summary>
    /// Opens the shop through OnBuyPoint. It is hidden on player selection and shown on the
    /// upgrade, outfit and shoes panels.
    /// </summary>
    RRUIButton buyPtsBTN;

    RRUIButton leftArrowBTN;
    RRUIButton rightArrowBTN;

    /// <summary>
    /// GameObjects of the three toggles. They are used to build the navigation links and to look up
    /// navigation entries in OnChangeNavigation.
    /// </summary>
    GameObject _charGo;
    GameObject _outfitGo;
    GameObject _shoesGo;

    /// <summary>
    /// Outfit unlock, character upgrade and character unlock buttons. They are kept as targets for
    /// navigation links and for the special Down move from Continue.
    /// </summary>
    GameObject _btnUnlock;
    GameObject _btnUpgrade;
    GameObject _btnCharUnlock;

    /// <summary>
    /// PlayerPrefs keys that survive a trip to the shop: the panel to reopen, the four pending stat
    /// add-ons, and the character and outfit being browsed. Readers reset them after use, so only
    /// the next return restores them.
    /// </summary>
    const string LOCKER_ROOM_STATE = "LOCKER_ROOM_STATE";
    const string LOCKER_PREVIEW_SPEED = "LOCKER_PREVIEW_SPEED";
    const string LOCKER_PREVIEW_OLLIE = "LOCKER_PREVIEW_OLLIE";
    const string LOCKER_PREVIEW_BALANCE = "LOCKER_PREVIEW_BALANCE";
    const string LOCKER_PREVIEW_SPIN = "LOCKER_PREVIEW_SPIN";
    const string LOCKER_PREVIEW_CHAR = "LOCKER_PREVIEW_CHAR";
    const string LOCKER_PREVIEW_OUTFIT = "LOCKER_PREVIEW_OUTFIT";

    //Touch Area
    bool startedTouch = false;
    /// <summary>
    /// Update stores the position where the first touch began and measures the swipe against it
    /// when that touch ends.
    /// </summary>
    Vector2 touchStartPoint;
    Vector2 touchEndPoint;
    //Upgrade Controls
    SpriteText sTitleText;
    SpriteText sDescText;
    SpriteText sCostText;
    RRUIButton sUnlockBTN;
    RRUIButton sUpgradeBTN;
    /// <summary>
    /// True from PlayerUpgradeSlideIn until confirm or cancel. While it is set, CanChangeState
    /// blocks panel changes and Continue with a warning popup.
    /// </summary>
    bool isUpgrading = false;
    SpriteText upgradeTitle;
    /// <summary>
    /// Each stat bar holds three sprites, assigned in ConfigBARS: index 0 is the preview overlay, 1
    /// the filled part, and 2 the empty remainder.
    /// </summary>
    RRUIButton [] speedBar = new RRUIButton[3];
    RRUIButton [] balanceBar = new RRUIButton[3];
    RRUIButton [] ollieBar = new RRUIButton[3];
    RRUIButton [] spinBar = new RRUIButton[3];

    SpriteText balanceText;
    SpriteText speedText;
    SpriteText spinText;
    SpriteText ollieText;

    /// <summary>
    /// Values sent with SetControlState to highlight a button that has gamepad focus, or to clear
    /// that highlight.
    /// </summary>
    int BTN_ACTIVE = 1;
    int BTN_INACTIVE = 0;

    /// <summary>
    /// The current selection, shared by all handlers. characterIndex picks the model and texts;
    /// characterOutFit and characterShoes index that character's outfit and shoe lists.
    /// </summary>
    int characterShoes;
    int characterOutFit;
    int characterIndex;
    GameObject characterGO;

    /// <summary>
    /// Stays true until the first slide-in runs. The upgrade, outfit and shoes slide-ins use it for
    /// one-time setup when the scene opens straight onto them after a shop visit.
    /// </summary>
    bool isFirstViewing = true;
    /// <summary>
    /// xOffSet is the local distance widgets start from or move to when off screen. simulationTime
    /// is the tween length in seconds; it is also the delay before the next slide-in and before
    /// input unlocks.
    /// </summary>
    float xOffSet = 20f;
    float simulationTime = 0.35f;
    /// <summary>
    /// -1 matches no valid index, so the first SyncWithCharacter always activates a model and
    /// starts its animation.
    /// </summary>
    int prevCharacterIndex = -1;
    /// <summary>
    /// Drive the idle and gesture rotation in PlayCharacterAnimation.
    /// </summary>
    int idleAnimCount = 1;
    string playingAnim = "ui-idle";
    /// <summary>
    /// EXP charged by the latest SaveUpgrade.
    /// </summary>
    int totalPTSDeducted = 0;

    //SETUP
    public override void Awake() {
        // The three inherited prefab name fields are set before base.Awake is called.
        prefab480 = "CHAR_MOD_480";
        prefab960 = "CHAR_MOD_960";
        prefab1024 = "CHAR_MOD_1024";

        base.Awake();
    }

    // Use this for initialization
    public override void Start () {
        base.Start();
        
        // Lite builds widen the 3D camera's field of view and shift it along x. Other app types
        // keep the scene's camera settings.
        if(CONST.AppTypeLite == AppType.Lite)
        {
            GameObject cameraGO = GameObject.Find("3DCamera");
            cameraGO.camera.fieldOfView = LITE_CAM_FOV;    
            cameraGO.transform.position = new Vector3(LITE_CAM_X_OFFSET, cameraGO.transform.position.y, cameraGO.transform.position.z);
        }
        
        // The profile reference is taken once. Every read and write on this screen goes through
        // currentProfile.profile.
        currentProfile.profile = PlayerProfileManager.GetInstance().GetCurrentProfile();
        currentProfile.charactersAddOn = new CharacterAddOn[PLAYER_CONST.TOTAL_CHAR];

        //Profile Pane Setup
        profileGO = Utils.FindChildByName(prefabGO,"PROFILE_INFO");

        //Buttonst Setup
        buttonsGO = Utils.FindChildByName(prefabGO,"BUTTONS");
        //Upgrade Pane Setup
        charUpgrade = Utils.FindChildByName(prefabGO,"CHAR_UPGRADE");
        //Player Lock / Unlock Pane Setup
        charSelection = Utils.FindChildByName(prefabGO,"CHAR_SELECTION");
        //PlayerOutfit Unlocking / View Pane
        upgradePanel = Utils.FindChildByName(prefabGO, "UPGRADE_PANEL");
        outfitGO = Utils.FindChildByName(prefabGO,"OUTFIT");

        shoesGO = Utils.FindChildByName(prefabGO,"SHOES");


        // Order matters. Each Config method searches inside the roots found above. ConfigButtons
        // also reaches into outfitGO and charSelection and calls SyncStanceState, which reads the
        // profile set earlier. ConfigBARS needs upgradePanel.
        ConfigProfile();

        ConfigCommon();

        ConfigButtons();

        ConfigSelection();

        ConfigUpgrade();
        ConfigBARS();

        ConfigOutfit();

        ConfigShoes();

        // Deactivates every model before any slide-in activates the one to show.
        PreLoadAssets();

        // Scaled once here, so Update compares screen-space touch positions against a rectangle in
        // the same units.
        swipeArea.x *= CONST.WIDTH_RATIO;
        swipeArea.y *= CONST.HEIGHT_RATIO;
        swipeArea.width *= CONST.WIDTH_RATIO;
        swipeArea.height *= CONST.HEIGHT_RATIO;

        // Input stays locked until the chosen slide-in invokes UnLockInput after simulationTime.
        LockInput();

        // The panel to open defaults to player selection. OnBuyPoint stores the current panel
        // before leaving for the shop, so coming back reopens it. Any stored value other than the
        // first three opens the shoes panel.
        LockerRoomState temp = (LockerRoomState)PlayerPrefs.GetInt(LOCKER_ROOM_STATE,(int)LockerRoomState.PlayerSelection);

        // Invoke with zero delay schedules the slide-in instead of running it inside Start.
        if(temp == LockerRoomState.PlayerSelection)
            Invoke("PlayerSelectionSlideIn", 0f);
        else if(temp == LockerRoomState.PlayerUpgrade)
            Invoke("PlayerUpgradeSlideIn",0f);
        else if(temp == LockerRoomState.OutfitSelection)
            Invoke("PlayerOutfitSlideIn",0f);
        else 
            Invoke("PlayerShoesSlideIn",0f);

        // Reset right after reading, so a later entry from anywhere else starts on player
        // selection again.
        PlayerPrefs.SetInt(LOCKER_ROOM_STATE,(int)LockerRoomState.PlayerSelection);

        // The tutorial is marked as shown before the popup appears, so it is offered once per
        // profile whether or not the player accepts. Accepting calls OnGoToTutorial.
        if(!currentProfile.profile.HasShownTutorial())
        {
            currentProfile.profile.MarkTutorial();
            PopUpController.GetInstance().ShowLargeYesNoPopup(EN_LANG.TUTORIAL_INFO,EN_LANG.TUTORIAL_TITLE,this, "OnGoToTutorial", null );
        }


    }

    /// <summary>
    /// Collects the outfit panel's widgets and routes its unlock button to OnOutFitUnlock.
    /// </summary>
    void ConfigOutfit()
    {
        GameObject tempGO = null;
        RRUIButton tempBTN = null;
        ownedGO = Utils.FindChildByName(outfitGO, "OWNED");
        tempGO = Utils.FindChildByName(outfitGO, "BTN_UNLOCK");
        tempBTN = tempGO.GetComponent<RRUIButton>();
        tempBTN.scriptWithMethodToInvoke = this;
        tempBTN.methodToInvoke = "OnOutFitUnlock";
        unlockGO = tempGO;
        tempGO = Utils.FindChildByName(outfitGO,"COST_TEXT");
        outFitCost = tempGO.GetComponent<SpriteText>();
        tempGO = Utils.FindChildByName(outfitGO,"TITLE_TEXT");
        outFitTitle = tempGO.GetComponent<SpriteText>();
        playerOutFitRoot = Utils.FindChildByName(outfitGO, "PLAYER_OUTFIT_LIST");

    }
    /// <summary>
    /// Only checks affordability and asks for confirmation. EXP is deducted later in UnlockOutfit,
    /// the popup's yes callback. With too little EXP, the popup offers the shop through OnBuyPoint
    /// instead.
    /// </summary>
    void OnOutFitUnlock()
    {
        int OUTFIT_COST = PLAYER_CONST.GetOutfitCost(characterIndex,characterOutFit);

        if(currentProfile.profile.ExpPoint >= OUTFIT_COST)
        {
            PlaySoundById(UISound.CLICK_SOUND);
            PopUpController.GetInstance().ShowLargeYesNoPopup(EN_LANG.ONPURCHASE_ITEM,EN_LANG.CONFIRM_TITLE,this, "UnlockOutfit", null );
        }
        else
        {
            PlaySoundById(UISound.LOCKED_SOUND);
            PopUpController.GetInstance().ShowLargeYesNoPopup(EN_LANG.EMPTY_EXP,EN_LANG.HELP_TEXT,this, "OnBuyPoint", null );
        }
    }

    void UnlockOutfit()
    {
        // The cost is looked up again with the same indices. Example: 1000 EXP and a cost of 300
        // leave 700; "-300 EXP" shows for 1.5 s, and ConfigProfile rewrites the total as that
        // label hides.
        int OUTFIT_COST = PLAYER_CONST.GetOutfitCost(characterIndex,characterOutFit);

        currentProfile.profile.UnlockOutfit(characterIndex, characterOutFit);
        currentProfile.profile.ExpPoint -= OUTFIT_COST;
        // AdjustOutFit re-reads the lock, which is now open, so it also stores this outfit as the
        // character's current one and swaps the lock widgets.
        AdjustOutFit();
        ShowPTSDeduction(OUTFIT_COST);
        Invoke("ConfigProfile",1.5f);
    }
    /// <summary>
    /// Finds the shoes panel widgets. Slide-ins tween shoesProductGO and shoesUICompoGO separately,
    /// and ChangeShoes shows one entry in each list.
    /// </summary>
    void ConfigShoes()
    {
        GameObject tempGO = null;

        tempGO = Utils.FindChildByName(shoesGO, "TITLE_TEXT");
        shoesTitle = tempGO.GetComponent<SpriteText>();
        shoesProductGO = Utils.FindChildByName(shoesGO, "PRODUCT_LIST");
        shoesUICompoGO = Utils.FindChildByName(shoesGO, "UI_COMPO");
        shoesDescGO = Utils.FindChildByName(shoesUICompoGO, "DESC_LIST");

    }
    /// <summary>
    /// Every model starts inactive, so the only visible one is the model SyncWithCharacter
    /// activates.
    /// </summary>
    void PreLoadAssets()
    {
        GameObject charRootGO = null;
        foreach(GameObject charGO in characterModel)
        {
            charRootGO = Utils.FindChildByName(charGO,"SKATER_ROOT");
            charGO.SetActiveRecursively(false); 
        }
    }

    /// <summary>
    /// Rebuilds the name and EXP labels from the profile and hides the deduction label. It runs
    /// again by Invoke after purchases and from CancelUpgrade and UpdateProfileExp, so the total
    /// always reflects the saved profile, not pending previews.
    /// </summary>
    void ConfigProfile()
    {
        GameObject tempGO = null ;
        SpriteText tempText = null;
        tempGO = Utils.FindChildByName(profileGO,"NAME");
        tempText = tempGO.GetComponent<SpriteText>();
        tempText.Text = "NAME: " + currentProfile.profile.Name;
        tempGO = Utils.FindChildByName(profileGO,"PTS");
        expText = tempGO.GetComponent<SpriteText>();
        expText.Text = currentProfile.profile.ExpPoint.ToString() + " EXP";

        tempGO = Utils.FindChildByName(profileGO,"EXP_SUB");
        expSubText = tempGO.GetComponent<SpriteText>();
        expSubText.SendMessage("Hide",true);
    }
    /// <summary>
    /// The title toggle is display only: its control is disabled, and slide-ins change it with
    /// SetToggleState.
    /// </summary>
    void ConfigCommon()
    {
        lockPadGO = Utils.FindChildByName(prefabGO,"LOCK_PAD");
        titleGO = Utils.FindChildByName(prefabGO, "TITLES");
        titleBTN = titleGO.GetComponent<UIStateToggleBtn>();
        titleBTN.controlIsEnabled = false; 
    }
    /// <summary>
    /// Setup All Buttons in the screen
    /// </summary>
    void ConfigButtons()
    {
        // Each button gets its target script and handler name; the handler is later called by name
        // on this component.
        GameObject tempGO = null;
        RRUIButton tempBTN = null;

        tempGO = Utils.FindChildByName(buttonsGO, "BTN_BACK");
        GameObject b_backGO = tempGO;
        backBTN = tempGO;
        tempBTN = tempGO.GetComponent<RRUIButton>();
        tempBTN.scriptWithMethodToInvoke = this;
        tempBTN.methodToInvoke = "OnBack";

        tempGO = Utils.FindChildByName(buttonsGO, "BTN_CONTINUE");
        GameObject b_contGO = tempGO;
        continueBTN = tempGO;
        tempBTN = tempGO.GetComponent<RRUIButton>();
        tempBTN.scriptWithMethodToInvoke = this;
        tempBTN.methodToInvoke = "OnContinue";

        tempGO = Utils.FindChildByName(buttonsGO, "CHARACTER_BTN");
        _charGo = tempGO;
        charachterBTN = tempGO.GetComponent<UIStateToggleBtn>();
        charachterBTN.scriptWithMethodToInvoke = this;
        charachterBTN.methodToInvoke = "OnCharacter";

        tempGO = Utils.FindChildByName(buttonsGO, "OUTFIT_BTN");
        _outfitGo = tempGO;
        outfitBTN = tempGO.GetComponent<UIStateToggleBtn>();
        outfitBTN.scriptWithMethodToInvoke = this;
        outfitBTN.methodToInvoke = "OnOutfit";

        tempGO = Utils.FindChildByName(buttonsGO, "SHOES_BTN");
        _shoesGo = tempGO;
        shoesBTN = tempGO.GetComponent<UIStateToggleBtn>();
        shoesBTN.scriptWithMethodToInvoke = this;
        shoesBTN.methodToInvoke = "OnShoes";


        tempGO = Utils.FindChildByName(buttonsGO, "BTN_LEFT_ARROW");
        GameObject larrowGO = tempGO;
        leftArrowBTN = tempGO.GetComponent<RRUIButton>();
        leftArrowBTN.scriptWithMethodToInvoke = this;
        leftArrowBTN.methodToInvoke = "OnLeftArrow";

        tempGO = Utils.FindChildByName(buttonsGO, "BTN_RIGHT_ARROW");
        GameObject rarrowGO = tempGO;
        rightArrowBTN = tempGO.GetComponent<RRUIButton>();
        rightArrowBTN.scriptWithMethodToInvoke = this;
        rightArrowBTN.methodToInvoke = "OnRightArrow";


        tempGO = Utils.FindChildByName(buttonsGO, "BTN_STANCE_GOOFY");
        GameObject gooGO = tempGO;
        goofyStanceBTN = tempGO.GetComponent<RRUIButton>();
        goofyStanceBTN.scriptWithMethodToInvoke = this;
        goofyStanceBTN.methodToInvoke = "OnGoofyStance";

        tempGO = Utils.FindChildByName(buttonsGO, "BTN_STANCE_REGULAR");
        GameObject regGO = tempGO;
        regularStanceBTN = tempGO.GetComponent<RRUIButton>();
        regularStanceBTN.scriptWithMethodToInvoke = this;
        regularStanceBTN.methodToInvoke = "OnRegularStance";

        tempGO = Utils.FindChildByName(buttonsGO, "BTN_BUY_PTS");
        GameObject buyGO = tempGO;
        buyPtsBTN = tempGO.GetComponent<RRUIButton>();
        buyPtsBTN.scriptWithMethodToInvoke = this;
        buyPtsBTN.methodToInvoke = "OnBuyPoint";
        // Starts hidden; the upgrade, outfit and shoes slide-ins show it.
        buyPtsBTN.SendMessage("Hide",true);


        // These buttons are kept only as navigation targets; their click handlers are set in
        // ConfigOutfit and ConfigSelection.
        tempGO = Utils.FindChildByName(outfitGO, "BTN_UNLOCK");
        _btnUnlock = tempGO;
        tempGO = Utils.FindChildByName(charSelection, "BTN_UPGRADE");
        _btnUpgrade = tempGO;
        tempGO = Utils.FindChildByName(charSelection, "BTN_UNLOCK");
        _btnCharUnlock = tempGO;

        // Each AddNavButton call registers a button, its neighbour objects and the handler name
        // that OnItemSelect sends when the button is chosen. A button appears in several calls
        // when it has more than one possible neighbour in a slot. Continue, for example, links to
        // each of the three category toggles, and the right arrow links to whichever unlock or
        // upgrade button is visible.
        AddNavButton(b_contGO, b_backGO, null, this._charGo, null, "OnContinue");
        AddNavButton(b_contGO, b_backGO, null, this._outfitGo, null, "OnContinue");
        AddNavButton(b_contGO, b_backGO, null, this._shoesGo, null, "OnContinue");

        // The category toggles link to one another in the order character, outfit, shoes.
        AddNavButton(_charGo, larrowGO, _outfitGo, null, rarrowGO, "OnCharacter");
        AddNavButton(_outfitGo, _charGo, _shoesGo, null, rarrowGO, "OnOutfit");
        AddNavButton(_shoesGo, _outfitGo, null, null, rarrowGO, "OnShoes");


        AddNavButton(b_backGO, null, b_contGO, gooGO, null, "OnBack");
        AddNavButton(b_backGO, null, b_contGO, regGO, null, "OnBack");
        AddNavButton(b_backGO, null, b_contGO, buyGO, null, "OnBack");

        AddNavButton(gooGO, null,b_contGO, larrowGO, b_backGO, "OnGoofyStance");
        AddNavButton(regGO, null,b_contGO, larrowGO, b_backGO, "OnRegularStance");
        AddNavButton(buyGO, null,b_contGO, larrowGO, b_backGO, "OnBuyPoint");
        
        AddNavButton(larrowGO, null,rarrowGO, null, gooGO, "OnLeftArrow");
        AddNavButton(larrowGO, null,rarrowGO, null, regGO, "OnLeftArrow");
        AddNavButton(larrowGO, null,rarrowGO, null, buyGO, "OnLeftArrow");
        
        AddNavButton(rarrowGO, larrowGO,_btnUpgrade, null, b_contGO ,"OnRightArrow");
        AddNavButton(rarrowGO, larrowGO,_btnCharUnlock, null, b_contGO, "OnRightArrow");
        AddNavButton(rarrowGO, larrowGO,_btnUnlock, null, b_contGO , "OnRightArrow");
        
        
        AddNavButton(_btnUpgrade,rarrowGO, null,_charGo, b_contGO ,"OnUpgrade");
        AddNavButton(_btnCharUnlock,rarrowGO, null,_charGo, b_contGO , "OnUnlockCharacter");
        
        AddNavButton(_btnUnlock, rarrowGO, null, _outfitGo, b_contGO , "OnOutFitUnlock");

        // Shows the stance button that matches the profile straight away.
        SyncStanceState();

    }

    /// <summary>
    /// Every subscription here is mirrored in OnDisable, so no gamepad handler runs while the
    /// screen is disabled. If the keypad is already open, focus is placed after half a second.
    /// </summary>
    void OnEnable()
    {
        RRXperiaController.xperiaNavigationChanged += OnChangeNavigation;
        RRXperiaController.xperiaPadOpened += OnGamePadOpen;
        RRXperiaController.xperiaPadClosed += OnGamePadClose;
        RRXperiaController.xperiaSelect += OnItemSelect;
        RRXperiaController.xperiaReturn += OnBack;
        RRXperiaController.xperiaDeviceBack += OnBack;
        RRXperiaController.xperiaUpdate += OnXperiaUpdate;

        if(RRXperiaController.KeypadVisible)
            Invoke("OnGamePadOpen",0.5f);
    }

    void OnDisable()
    {
        RRXperiaController.xperiaNavigationChanged -= OnChangeNavigation;
        RRXperiaController.xperiaPadOpened -= OnGamePadOpen;
        RRXperiaController.xperiaPadClosed -= OnGamePadClose;
        RRXperiaController.xperiaSelect -= OnItemSelect;
        RRXperiaController.xperiaReturn -= OnBack;
        RRXperiaController.xperiaDeviceBack -= OnBack;
        RRXperiaController.xperiaUpdate -= OnXperiaUpdate;
    }

    /// <summary>
    /// Restores focus when there is none, or when the focused button's sprite is hidden, as happens
    /// after a panel slides away. OnGamePadOpen then focuses the entry at navIndex.
    /// </summary>
    void OnXperiaUpdate()
    {
        if(currentNav == null)
        {
            OnGamePadOpen();
        }
        else
        {
            SpriteRoot root = currentNav.owner.GetComponent<SpriteRoot>();

            if(root != null && root.IsHidden())
            {
                OnGamePadOpen();
            }
        }
    }

    /// <summary>
    /// Does nothing with an empty navigation list or while a popup is up, so the popup keeps input.
    /// </summary>
    void OnGamePadOpen()
    {
        if(navButtonList.Count > 0 && !PopUpController.GetInstance().IsPopupActive())
        {
            currentNav = (UIButtonNavigation)navButtonList[navIndex];
            currentNav.owner.SendMessage("SetControlState",BTN_ACTIVE);
        }
    }

    /// <summary>
    /// Clears the highlight of the focused button when the keypad closes, under the same list and
    /// popup conditions as opening.
    /// </summary>
    void OnGamePadClose()
    {
        if(navButtonList.Count > 0 && !PopUpController.GetInstance().IsPopupActive())
        {
            currentNav.owner.SendMessage("SetControlState",BTN_INACTIVE);
        }
    }

    /// <summary>
    /// Calls the focused entry's handler by name, so choosing with the pad runs the same method as
    /// tapping the button. Blocked while a popup is open.
    /// </summary>
    void OnItemSelect()
    {
        print ("OnItemSelect -> currentNav.callBack");
        if(!PopUpController.GetInstance().IsPopupActive())
            this.SendMessage(currentNav.callBack);
    }

    /// <summary>
    /// Moving Down from Continue is routed by panel rather than by the link table. Every other move
    /// follows the neighbour that GetNavigationObject finds for the direction.
    /// </summary>
    void OnChangeNavigation(XperiaNavDirection direction)
    {
        
        if(navButtonList.Count > 0 && !PopUpController.GetInstance().IsPopupActive())
        {
            if(currentNav.callBack == "OnContinue" && direction == XperiaNavDirection.Down)
            {
                bool shouldSelect = true;
                UIButtonNavigation nextNav = null;
      
                // On player selection, focus goes to the unlock button when the character is
                // locked and to the upgrade button otherwise, without pressing it.
                if(lockerState == LockerRoomState.PlayerSelection)
                {
                    if(isLocked)
                    {
                        nextNav = GetNavigationObject(_btnCharUnlock);
                    }
                    else
                    {
                        nextNav = GetNavigationObject(_btnUpgrade);
                    }

                    shouldSelect = false;
                }
                else if(lockerState == LockerRoomState.OutfitSelection)
                {
                    // On the outfit panel, a locked outfit sends focus to its unlock button. An
                    // owned outfit focuses the outfit toggle and presses it, and OnOutfit answers
                    // by keeping it ON.
                    if(isLocked)
                    {
                        shouldSelect = false;
                        nextNav = GetNavigationObject(_btnUnlock);
                    }
                    else
                    {
                        nextNav = GetNavigationObject(_outfitGo);
                    }
                }
                else
                {
                    // The shoes and upgrade panels press the shoes toggle, which runs OnShoes.
                    // From the upgrade panel, CanChangeState turns this down with the upgrading
                    // popup because isUpgrading is still set.
                    nextNav = GetNavigationObject(_shoesGo);
                }

                currentNav.owner.SendMessage("SetControlState",BTN_INACTIVE);
                currentNav = nextNav;
                
                if(shouldSelect)
                {
                    OnItemSelect();
                }
                else
                {
                    currentNav.owner.SendMessage("SetControlState",BTN_ACTIVE);
                }

            }
            else
            {
                // A null result means no link in that direction, and focus stays where it is.
                UIButtonNavigation tempNav = GetNavigationObject(currentNav.owner, direction);
                
                
                if(tempNav != null)
                {
                    // Category toggles keep their ON or OFF look instead of a focus highlight, so
                    // only non-toggle buttons have their highlight cleared when focus leaves.
                    UIStateToggleBtn toggleBTN = currentNav.owner.GetComponent<UIStateToggleBtn>();
                    if(toggleBTN) 
                    {}
                    else
                    {
                        currentNav.owner.SendMessage("SetControlState", BTN_INACTIVE);
                    }
                    
                    currentNav = tempNav;
                    
                    // Landing on a toggle presses it, which switches panels, unless the current
                    // item is locked and the move came from a non-toggle button. Moving from
                    // toggle to toggle always presses; on a locked item the press then gets
                    // CanChangeState's popup.
                    UIStateToggleBtn tBTN = currentNav.owner.GetComponent<UIStateToggleBtn>();
                    if(tBTN)
                    {
                        if(!isLocked || toggleBTN)
                            OnItemSelect();
                    }
                    else
                    {
                        currentNav.owner.SendMessage("SetControlState",BTN_ACTIVE);
                    }
                }
                else
                {
                    print ("OnChangeNavigation -> " + direction + " no Nav!");
                }
            }
        }
    }

    /// <summary>
    /// Regular stance shows regularStanceBTN; any other stance shows goofyStanceBTN.
    /// </summary>
    void SyncStanceState()
    {
        StanceType type = currentProfile.profile.StanceState;

        if(type == StanceType.Regular)
        {
            goofyStanceBTN.SendMessage("Hide",true);
            regularStanceBTN.SendMessage("Hide",false);
        }
        else
        {
            goofyStanceBTN.SendMessage("Hide",false);
            regularStanceBTN.SendMessage("Hide",true);
        }
    }

    /// <summary>
    /// Ignored while a level load is running. An open info popup is dismissed. With no popup, the
    /// screen returns to the main menu. Any other popup keeps the screen and plays the locked
    /// sound.
    /// </summary>
    void OnBack()
    {
        if(isLoading)
            return;

        if(PopUpController.GetInstance().IsPopupActive() && PopUpController.GetInstance().currentPopUp == PopupType.InfoPopup)
        {
            PopUpController.GetInstance().OnDone();
        }
        else if(!PopUpController.GetInstance().IsPopupActive())
        {
            PlaySoundById(UISound.BACK_SOUND);
            StartCoroutine(LoadLevelByName(CONST.MAIN_MENU));
        }
        else
        {
            PlaySoundById(UISound.LOCKED_SOUND);
        }
    }

    /// <summary>
    /// CanChangeState keeps the player from leaving with a locked character or outfit on show, or
    /// with an upgrade in progress.
    /// </summary>
    void OnContinue()
    {
        if(!CanChangeState() || isLoading)
            return;

        PlaySoundById(UISound.CONTINUE_SOUND);
        StartCoroutine(LoadLevelByName(CONST.SKATE_MOD));
    }
    /// <summary>
    /// When the change is refused, the toggle is reset to match the panel still showing: ON for
    /// selection or upgrade, OFF otherwise. Pressed while already on selection, it just stays ON.
    /// The upgrade panel needs no branch below, because isUpgrading makes CanChangeState refuse
    /// there.
    /// </summary>
    void OnCharacter()
    {
        if(!CanChangeState())
        {
            if(lockerState == LockerRoomState.PlayerSelection || lockerState == LockerRoomState.PlayerUpgrade)
                charachterBTN.SetToggleState("ON");
            else
                charachterBTN.SetToggleState("OFF");
            return;
        }

        if(lockerState == LockerRoomState.OutfitSelection)
        {
            PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
            PlayerOutfitSlideOut(LockerRoomState.PlayerSelection);
        }
        else if(lockerState == LockerRoomState.ShoesSelection)
        {
            PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
            PlayerShoesSlideOut(LockerRoomState.PlayerSelection);
        }
        else if(lockerState == LockerRoomState.PlayerSelection)
        {
            charachterBTN.SetToggleState("ON");
        }
        
    }

    /// <summary>
    /// Same pattern as OnCharacter. A refused press resets the toggle to the panel in view, and the
    /// current panel slides out toward the outfit panel.
    /// </summary>
    void OnOutfit()
    {
        if(!CanChangeState())
        {
            if(lockerState == LockerRoomState.OutfitSelection)
                outfitBTN.SetToggleState("ON");
            else
                outfitBTN.SetToggleState("OFF");
            return;
        }

        if(lockerState == LockerRoomState.PlayerSelection)
        {
            PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
            PlayerSelectionSlideOut(LockerRoomState.OutfitSelection);
        }
        else if(lockerState == LockerRoomState.ShoesSelection)
        {
            PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
            PlayerShoesSlideOut(LockerRoomState.OutfitSelection);
        }
        else if(lockerState == LockerRoomState.OutfitSelection)
        {
            outfitBTN.SetToggleState("ON");
        }
    }

    /// <summary>
    /// Same pattern for the shoes panel. It slides out the selection or outfit panel and re-asserts
    /// ON when shoes are already showing.
    /// </summary>
    void OnShoes()
    {
        if(!CanChangeState())
        {
            if(lockerState == LockerRoomState.ShoesSelection)
                shoesBTN.SetToggleState("ON");
            else
                shoesBTN.SetToggleState("OFF");
            return;
        }
          

        if(lockerState == LockerRoomState.PlayerSelection)
        {
            PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
            PlayerSelectionSlideOut(LockerRoomState.ShoesSelection);
        }
        else if(lockerState == LockerRoomState.OutfitSelection)
        {
            PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
            PlayerOutfitSlideOut(LockerRoomState.ShoesSelection);
        }
        else if(lockerState == LockerRoomState.ShoesSelection)
        {
            shoesBTN.SetToggleState("ON");
        }
        
    }

    /// <summary>
    /// Steps to the previous character, outfit or shoe, depending on the panel. The upgrade panel
    /// has no arrows and does nothing here.
    /// </summary>
    void OnLeftArrow()
    {
        PlaySoundById(UISound.CHANGE_SELECTION_SOUND);

        if(lockerState == LockerRoomState.PlayerSelection)
            PrevCharacter();
        else if(lockerState == LockerRoomState.OutfitSelection)
            PrevOutFit();
        else if(lockerState == LockerRoomState.ShoesSelection)
            PrevShoes();
    }

    /// <summary>
    /// Forward counterpart of OnLeftArrow, dispatched the same way.
    /// </summary>
    void OnRightArrow()
    {
        PlaySoundById(UISound.CHANGE_SELECTION_SOUND);

        if(lockerState == LockerRoomState.PlayerSelection)
            NextCharacter();
        else if(lockerState == LockerRoomState.OutfitSelection)
            NextOutFit();   
        else if(lockerState == LockerRoomState.ShoesSelection)
            NextShoes();
    }

    /// <summary>
    /// Reads only the first touch. When it ends, the swipe counts only if the end point lies in
    /// swipeArea (the start point is not checked), the horizontal distance exceeds LONG_SWIPE_DX,
    /// the upgrade panel is not showing and no popup is open. Example: start x 100 and end x 300
    /// give dx 200; past the threshold, that sends OnLeftArrow and shows the previous item.
    /// </summary>
    public override void Update()
    {
        if(Input.touchCount > 0)
        {
            Touch currentTouch = Input.touches[0];

            if(currentTouch.phase == TouchPhase.Began)
            {
                startedTouch = true;
                touchStartPoint = currentTouch.position;
                
            }

            // A cancelled touch clears startedTouch; the end check below runs only on
            // TouchPhase.Ended.
            if(currentTouch.phase == TouchPhase.Canceled)
            {   
                startedTouch = false;
            }

            if(currentTouch.phase == TouchPhase.Ended)
            {

                Vector2 swipeDelta = currentTouch.position - touchStartPoint;

                if(swipeArea.Contains(currentTouch.position) && Mathf.Abs(swipeDelta.x) > CONST.LONG_SWIPE_DX && lockerState != LockerRoomState.PlayerUpgrade && !PopUpController.GetInstance().IsPopupActive()){
                    if(swipeDelta.x > 0)
                        this.SendMessage("OnLeftArrow");
                    else
                        this.SendMessage("OnRightArrow");
                }
            }
          
        }
    }

    /// <summary>
    /// This button is visible while the stance is goofy. Pressing it sets regular, and
    /// SyncStanceState swaps in the other button, so the pair acts as one toggle that shows the
    /// current stance.
    /// </summary>
    void OnGoofyStance()
    {
        PlaySoundById(UISound.CLICK_SOUND);
        currentProfile.profile.StanceState = StanceType.Regular;
        SyncStanceState();
    }

    /// <summary>
    /// Mirror of OnGoofyStance: visible while the stance is regular, and pressing it sets goofy.
    /// </summary>
    void OnRegularStance()
    {
        PlaySoundById(UISound.CLICK_SOUND);
        currentProfile.profile.StanceState = StanceType.Goofy;
        SyncStanceState();
    }
    #region SELECTION
    /// <summary>
    /// Routes the selection panel's upgrade and unlock buttons and finds the title, bio and cost
    /// labels that SyncWithCharacter fills.
    /// </summary>
    void ConfigSelection()
    {
        GameObject tempGO = null;

        tempGO = Utils.FindChildByName(charSelection,"BTN_UPGRADE");
        sUpgradeBTN = tempGO.GetComponent<RRUIButton>();
        sUpgradeBTN.scriptWithMethodToInvoke = this;
        sUpgradeBTN.methodToInvoke = "OnUpgrade";
        
        tempGO = Utils.FindChildByName(charSelection,"BTN_UNLOCK");
        sUnlockBTN = tempGO.GetComponent<RRUIButton>();
        sUnlockBTN.scriptWithMethodToInvoke = this;
        sUnlockBTN.methodToInvoke = "OnUnlockCharacter";

        tempGO = Utils.FindChildByName(charSelection,"TITLE_TEXT");
        sTitleText = tempGO.GetComponent<SpriteText>();
        tempGO = Utils.FindChildByName(charSelection,"DESC_TEXT");
        sDescText = tempGO.GetComponent<SpriteText>();
        tempGO = Utils.FindChildByName(charSelection,"COST_TEXT");
        sCostText = tempGO.GetComponent<SpriteText>();
    }
    #endregion
    #region CHARSELECTION_HANDLERS
    /// <summary>
    /// Returns false, plays the locked sound and shows a small info popup when the item on show is
    /// locked or an upgrade is in progress. The upgrading message takes precedence when both apply.
    /// </summary>
    bool CanChangeState()
    {
        if(isLocked || isUpgrading)
        {
            PlaySoundById(UISound.LOCKED_SOUND);
            if(isUpgrading)
            {
                PopUpController.GetInstance().ShowSmallInfoPopup(EN_LANG.UPGRADING_INFO,EN_LANG.WARNING_TEXT,this, null, false);
            }
            else
            {
                PopUpController.GetInstance().ShowSmallInfoPopup(EN_LANG.LOCKED_INFO,EN_LANG.LOCK_TEXT,this, null, false);
            }
            return false;
        }
        return true;
    }

    /// <summary>
    /// Only checks EXP against the character's price and asks for confirmation. UnlockCharacter,
    /// the yes callback, does the charge. Too little EXP offers the shop instead.
    /// </summary>
    void OnUnlockCharacter()
    {
        int CHAR_UNLOCK_EXPENSE = PLAYER_CONST.GetCharacterCost(characterIndex);

        if(currentProfile.profile.ExpPoint >= CHAR_UNLOCK_EXPENSE)
        {
            PlaySoundById(UISound.CLICK_SOUND);
            PopUpController.GetInstance().ShowLargeYesNoPopup(EN_LANG.ONPURCHASE_ITEM,EN_LANG.CONFIRM_TITLE,this, "UnlockCharacter", null );
        }
        else
        {
            PlaySoundById(UISound.LOCKED_SOUND);
            PopUpController.GetInstance().ShowLargeYesNoPopup(EN_LANG.EMPTY_EXP,EN_LANG.HELP_TEXT,this, "OnBuyPoint", null );
        }
    }
    /// <summary>
    /// Charges the price and also makes the character the profile's active one. isLocked is re-read
    /// from the profile rather than set. The upgrade button then replaces the unlock button and
    /// cost, the padlock hides, and the EXP label is rebuilt after 1.5 s.
    /// </summary>
    void UnlockCharacter()
    {
        int  CHAR_UNLOCK_EXPENSE = PLAYER_CONST.GetCharacterCost(characterIndex);
        currentProfile.profile.UnlockCharacter(characterIndex);
        currentProfile.profile.ExpPoint -= CHAR_UNLOCK_EXPENSE;
        currentProfile.profile.CharacterProfileID = characterIndex;
        isLocked = currentProfile.profile.IsCharacterLocked(characterIndex); 
        characterOutFit = currentProfile.profile.GetOutFitByCharacter(characterIndex);
        characterShoes = currentProfile.profile.GetShoeByCharacter(characterIndex);
        sUpgradeBTN.Hide(false);
        sUnlockBTN.Hide(true);
        sCostText.Hide(true);
        lockPadGO.SendMessage("Hide",true);
        ShowPTSDeduction(CHAR_UNLOCK_EXPENSE);
        Invoke("ConfigProfile",1.5f);

    }
    /// <summary>
    /// Slides the Panel to Upgrade Panel
    /// </summary>
    void OnUpgrade()
    {
        PlaySoundById(UISound.CLICK_SOUND);
        // Slides selection out while leaving upgradePanel in place, and opens the upgrade panel
        // after simulationTime.
        PlayerSelectionSlideOut(LockerRoomState.PlayerUpgrade);
    }

    #endregion
    #region UPGRADE_HANDLERS
    /// <summary>
    /// Wires the four stat buttons and the confirm and cancel buttons inside charUpgrade, then
    /// links them for gamepad navigation.
    /// </summary>
    void ConfigUpgrade()
    {
        GameObject tempGO = null;
        RRUIButton tempBTN = null;

        tempGO = Utils.FindChildByName(charUpgrade,"BTN_BALANCE");
        GameObject balGO = tempGO;
        tempBTN = tempGO.GetComponent<RRUIButton>();
        tempBTN.scriptWithMethodToInvoke = this;
        tempBTN.methodToInvoke = "OnBalanceUpgrade";

        tempGO = Utils.FindChildByName(charUpgrade,"BTN_OLLIE");
        GameObject ollieGO = tempGO;
        tempBTN = tempGO.GetComponent<RRUIButton>();
        tempBTN.scriptWithMethodToInvoke = this;
        tempBTN.methodToInvoke = "OnOllieUpgrade";
        
        tempGO = Utils.FindChildByName(charUpgrade,"BTN_SPEED");
        GameObject speedGO = tempGO;
        tempBTN = tempGO.GetComponent<RRUIButton>();
        tempBTN.scriptWithMethodToInvoke = this;
        tempBTN.methodToInvoke = "OnSpeedUpgrade";
        
        tempGO = Utils.FindChildByName(charUpgrade,"BTN_SPIN");
        GameObject spinGO = tempGO;
        tempBTN = tempGO.GetComponent<RRUIButton>();
        tempBTN.scriptWithMethodToInvoke = this;
        tempBTN.methodToInvoke = "OnSpinUpgrade";
        
        tempGO = Utils.FindChildByName(charUpgrade,"CONFIRM");
        GameObject confGO = tempGO;
        tempBTN = tempGO.GetComponent<RRUIButton>();
        tempBTN.scriptWithMethodToInvoke = this;
        tempBTN.methodToInvoke = "OnUpgradeConfirm";
        
        tempGO = Utils.FindChildByName(charUpgrade,"CANCEL");
        GameObject canGO = tempGO;
        tempBTN = tempGO.GetComponent<RRUIButton>();
        tempBTN.scriptWithMethodToInvoke = this;
        tempBTN.methodToInvoke = "OnUpgradeCancel";

        tempGO = Utils.FindChildByName(charUpgrade,"TITLE_TEXT");
        upgradeTitle = tempGO.GetComponent<SpriteText>();

        // The links pair up symmetrically. Cancel and confirm point at each other, as do ollie and
        // spin, and speed and balance. The other slots chain speed to ollie to cancel, and balance
        // to spin to confirm.
        AddNavButton(canGO, null, confGO, ollieGO, null, "OnUpgradeCancel");     
        AddNavButton(confGO, canGO, null, spinGO, null, "OnUpgradeConfirm");        
        AddNavButton(ollieGO, null, spinGO, speedGO, canGO, "OnOllieUpgrade");       
        AddNavButton(spinGO, ollieGO, null, balGO, confGO, "OnSpinUpgrade");
        AddNavButton(speedGO, null, balGO, null, ollieGO, "OnSpeedUpgrade");
        AddNavButton(balGO, speedGO, null, null, spinGO, "OnBalanceUpgrade");
    }

    /// <summary>
    /// Each stat button previews one 5-point step. Nothing is charged or saved until confirm.
    /// </summary>
    void OnBalanceUpgrade()
    {
        PreviewBalanceAddOn(5);
    }

    void OnOllieUpgrade()
    {
        PreviewOllieAddOn(5);
    }

    void OnSpeedUpgrade()
    {
        PreviewSpeedAddOn(5);
    }

    void OnSpinUpgrade()
    {
        PreviewSpinAddOn(5);
    }
    /// <summary>
    /// Commits the Updated Attributes to Profile
    /// </summary>
    void OnUpgradeConfirm()
    {
        // isUpgrading is cleared first, so CanChangeState and the navigation checks stop treating
        // the panel as busy. SaveUpgrade commits the pending add-ons before the panel leaves.
        isUpgrading = false;
        PlaySoundById(UISound.CLICK_SOUND);
        SaveUpgrade();
        PlayerUpgradeSlideOut(LockerRoomState.PlayerSelection);
    }
    /// <summary>
    /// Reset Upgrade Settings and returns
    /// </summary>
    void OnUpgradeCancel()
    {
        // Drops the pending add-ons. ConfigProfile puts back the real EXP total, which previews
        // never changed.
        isUpgrading = false;
        PlaySoundById(UISound.CLICK_SOUND);
        CancelUpgrade();
        PlayerUpgradeSlideOut(LockerRoomState.PlayerSelection);
    }
    /// <summary>
    /// Each stat group under upgradePanel must have PREVIEW, FULL, EMPTY and TEXT children. Their
    /// sprites fill index 0, 1 and 2 of the bar arrays.
    /// </summary>
    void ConfigBARS()
    {
        GameObject tempGO = null;
        GameObject previewGO = null;
        GameObject fullGO = null;
        GameObject emptyGO = null;
        GameObject textGO = null;
        tempGO = Utils.FindChildByName(upgradePanel,"BALANCE");   
        previewGO = Utils.FindChildByName(tempGO,"PREVIEW");
        fullGO = Utils.FindChildByName(tempGO,"FULL");
        emptyGO = Utils.FindChildByName(tempGO,"EMPTY");
        textGO = Utils.FindChildByName(tempGO,"TEXT");
        balanceBar[0] =  previewGO.GetComponent<RRUIButton>();
        balanceBar[1] = fullGO.GetComponent<RRUIButton>();
        balanceBar[2] = emptyGO.GetComponent<RRUIButton>();
        balanceText = textGO.GetComponent<SpriteText>();

        tempGO = Utils.FindChildByName(upgradePanel,"SPEED");   
        previewGO = Utils.FindChildByName(tempGO,"PREVIEW");
        fullGO = Utils.FindChildByName(tempGO,"FULL");
        emptyGO = Utils.FindChildByName(tempGO,"EMPTY");
        textGO = Utils.FindChildByName(tempGO,"TEXT");
        speedBar[0] =  previewGO.GetComponent<RRUIButton>();
        speedBar[1] = fullGO.GetComponent<RRUIButton>();
        speedBar[2] = emptyGO.GetComponent<RRUIButton>();
        speedText = textGO.GetComponent<SpriteText>();

        tempGO = Utils.FindChildByName(upgradePanel,"SPIN");   
        previewGO = Utils.FindChildByName(tempGO,"PREVIEW");
        fullGO = Utils.FindChildByName(tempGO,"FULL");
        emptyGO = Utils.FindChildByName(tempGO,"EMPTY");
        textGO = Utils.FindChildByName(tempGO,"TEXT");
        spinBar[0] =  previewGO.GetComponent<RRUIButton>();
        spinBar[1] = fullGO.GetComponent<RRUIButton>();
        spinBar[2] = emptyGO.GetComponent<RRUIButton>();
        spinText = textGO.GetComponent<SpriteText>();

        tempGO = Utils.FindChildByName(upgradePanel,"OLLIE");   
        previewGO = Utils.FindChildByName(tempGO,"PREVIEW");
        fullGO = Utils.FindChildByName(tempGO,"FULL");
        emptyGO = Utils.FindChildByName(tempGO,"EMPTY");
        textGO = Utils.FindChildByName(tempGO,"TEXT");
        ollieBar[0] =  previewGO.GetComponent<RRUIButton>();
        ollieBar[1] = fullGO.GetComponent<RRUIButton>();
        ollieBar[2] = emptyGO.GetComponent<RRUIButton>();
        ollieText = textGO.GetComponent<SpriteText>();
        
    }

    /// <summary>
    /// amnt is a percentage. Example: 45 committed becomes 0.45, so the full sprite is truncated at
    /// 0.45, the empty sprite from the left at 0.55, and the text reads "45%". A preview of 100 is
    /// clamped to 0.999, so the empty part keeps 0.001 while the text still reads "100%".
    /// </summary>
    public void UpdateSpeedBar(float amnt, bool isPreview)
    {

        float drawAmnt = amnt;

        amnt /= 100f;

        if(isPreview)
        {
            amnt = Mathf.Clamp(amnt,0f,0.999f); //to avoid being empty during preview
            speedBar[0].SendMessage("Hide",false);
            speedBar[0].TruncateRight(amnt);
        }
        else
        {
            // Committed values hide the preview overlay and resize the full sprite. Previews leave
            // the full sprite at the committed level and draw the new total on top.
            speedBar[0].SendMessage("Hide",true);
            speedBar[1].TruncateRight(amnt);
        }

        speedText.Text = Mathf.RoundToInt(drawAmnt).ToString() + "%";
        speedBar[2].TruncateLeft(1f - amnt);
    }

    /// <summary>
    /// Same logic as UpdateSpeedBar, applied to the spin sprites and label.
    /// </summary>
    public void UpdateSpinBar(float amnt, bool isPreview)
    {
        float drawAmnt = amnt;

        amnt /= 100f;

        if(isPreview)
        {
            amnt = Mathf.Clamp(amnt,0f,0.999f); //to avoid being empty during preview
            spinBar[0].SendMessage("Hide",false);
            spinBar[0].TruncateRight(amnt);
        }
        else
        {
            spinBar[0].SendMessage("Hide",true);
            spinBar[1].TruncateRight(amnt);
        }

        spinText.Text = Mathf.RoundToInt(drawAmnt).ToString() + "%";
        spinBar[2].TruncateLeft(1f - amnt);
    }

    /// <summary>
    /// Same logic as UpdateSpeedBar, applied to the ollie sprites and label.
    /// </summary>
    public void UpdateOllieBar(float amnt, bool isPreview)
    {
        float drawAmnt = amnt;

        amnt /= 100f;

        if(isPreview)
        {
            amnt = Mathf.Clamp(amnt,0f,0.999f); //to avoid being empty during preview
            ollieBar[0].SendMessage("Hide",false);
            ollieBar[0].TruncateRight(amnt);
        }
        else
        {
            ollieBar[0].SendMessage("Hide",true);
            ollieBar[1].TruncateRight(amnt);
        }

        ollieText.Text = Mathf.RoundToInt(drawAmnt).ToString() + "%";
        ollieBar[2].TruncateLeft(1f - amnt);
    }

    /// <summary>
    /// Same logic as UpdateSpeedBar, applied to the balance sprites and label.
    /// </summary>
    public void UpdateBalanceBar(float amnt, bool isPreview)
    {
        float drawAmnt = amnt;

        amnt /= 100f;

        if(isPreview)
        {
            amnt = Mathf.Clamp(amnt,0f,0.999f); //to avoid being empty during preview
            balanceBar[0].SendMessage("Hide",false);
            balanceBar[0].TruncateRight(amnt);
        }
        else
        {
            balanceBar[0].SendMessage("Hide",true);
            balanceBar[1].TruncateRight(amnt);
        }

        balanceText.Text = Mathf.RoundToInt(drawAmnt).ToString() + "%";
        balanceBar[2].TruncateLeft(1f - amnt);
        
    }
    #endregion

    #region SLIDE_TOOLS
    void PlayerSelectionSlideIn()
    {

        // A character parked by OnBuyPoint is restored once and the key is cleared. A stored 0
        // reads as nothing stored, so index 0 falls back to the profile's character.
        if(PlayerPrefs.GetInt(LOCKER_PREVIEW_CHAR,0) != 0)
        {
            characterIndex = PlayerPrefs.GetInt(LOCKER_PREVIEW_CHAR,0);
            PlayerPrefs.SetInt(LOCKER_PREVIEW_CHAR,0);
        }
        else
        {
            characterIndex = currentProfile.profile.CharacterProfileID;
        }


        characterOutFit = currentProfile.profile.GetOutFitByCharacter(characterIndex);

        characterShoes = currentProfile.profile.GetShoeByCharacter(characterIndex);

        isLocked = currentProfile.profile.IsCharacterLocked(characterIndex);

        // BroadcastMessage reaches each panel and all its children; DontRequireReceiver lets
        // children without a Hide method pass silently.
        charUpgrade.BroadcastMessage("Hide",true,SendMessageOptions.DontRequireReceiver);
        charSelection.BroadcastMessage("Hide",false,SendMessageOptions.DontRequireReceiver);
        outfitGO.BroadcastMessage("Hide",true,SendMessageOptions.DontRequireReceiver);
        shoesGO.BroadcastMessage("Hide",true,SendMessageOptions.DontRequireReceiver);
        leftArrowBTN.SendMessage("Hide",false);
        rightArrowBTN.SendMessage("Hide",false);
        buyPtsBTN.SendMessage("Hide",true);
        SyncStanceState();

        charachterBTN.SetToggleState("ON");
        outfitBTN.SetToggleState("OFF");
        shoesBTN.SetToggleState("OFF");

        titleBTN.SetToggleState("PLAYER");
        
        // Each widget is parked xOffSet off screen, left for back and title and right for the
        // panels, then tweened to local x 0 over simulationTime.
        backBTN.transform.localPosition = new Vector3(-xOffSet,backBTN.transform.localPosition.y,backBTN.transform.localPosition.z);
        iTween.MoveTo(backBTN, iTween.Hash("x",0,"islocal",true,"time",simulationTime,"easeType","linear"));

        titleGO.transform.localPosition = new Vector3(-xOffSet, titleGO.transform.localPosition.y, titleGO.transform.localPosition.z);
        iTween.MoveTo(titleGO, iTween.Hash("x",0,"islocal",true,"time",simulationTime,"easeType","linear"));
        
        charSelection.transform.localPosition = new Vector3(xOffSet, charSelection.transform.localPosition.y, charSelection.transform.localPosition.z);
        iTween.MoveTo(charSelection, iTween.Hash("x",0,"islocal",true,"time",simulationTime,"easeType","linear"));

        // When coming from the upgrade panel, upgradePanel is already in place. Neither the
        // selection-to-upgrade slide-out nor the upgrade slide-out moves it.
        if(lockerState != LockerRoomState.PlayerUpgrade)
        {   upgradePanel.transform.localPosition = new Vector3(xOffSet, upgradePanel.transform.localPosition.y, upgradePanel.transform.localPosition.z);
            iTween.MoveTo(upgradePanel, iTween.Hash("x",0,"islocal",true,"time",simulationTime,"easeType","linear"));
        }

        continueBTN.transform.localPosition = new Vector3(xOffSet,continueBTN.transform.localPosition.y, continueBTN.transform.localPosition.z);
        iTween.MoveTo(continueBTN, iTween.Hash("x",0,"islocal",true,"time",simulationTime,"easeType","linear"));

        lockPadGO.transform.localPosition = new Vector3(xOffSet,lockPadGO.transform.localPosition.y, lockPadGO.transform.localPosition.z);
        iTween.MoveTo(lockPadGO, iTween.Hash("x",0,"islocal",true,"time",simulationTime,"easeType","linear"));

        isFirstViewing = false;
        prevlockerState = lockerState;
        // lockerState is set before SyncWithCharacter, whose upgrade and unlock button logic runs
        // only on player selection.
        lockerState = LockerRoomState.PlayerSelection;
        SyncWithCharacter();

        // Input unlocks when the tweens finish.
        Invoke("UnLockInput",simulationTime);
    }

    void PlayerSelectionSlideOut(LockerRoomState nextState)
    {
        // The next panel's slide-in is delayed by simulationTime so the outgoing tweens finish
        // first. Toggles are set now so they reflect the destination at once.
        if(nextState == LockerRoomState.PlayerUpgrade)
            Invoke("PlayerUpgradeSlideIn",simulationTime);
        else if(nextState == LockerRoomState.OutfitSelection)
        {
            charachterBTN.SetToggleState("OFF");
            outfitBTN.SetToggleState("ON");
            shoesBTN.SetToggleState("OFF");
            Invoke("PlayerOutfitSlideIn",simulationTime);
        }
        else if(nextState == LockerRoomState.ShoesSelection)
        {
            charachterBTN.SetToggleState("OFF");
            outfitBTN.SetToggleState("OFF");
            shoesBTN.SetToggleState("ON");
            Invoke("PlayerShoesSlideIn",simulationTime);
        }
        

        iTween.MoveTo(backBTN, iTween.Hash("x",-xOffSet,"islocal",true,"time",simulationTime,"easeType","linear"));
        iTween.MoveTo(titleGO, iTween.Hash("x",-xOffSet,"islocal",true,"time",simulationTime,"easeType","linear"));
        iTween.MoveTo(charSelection, iTween.Hash("x",xOffSet,"islocal",true,"time",simulationTime,"easeType","linear"));
        iTween.MoveTo(continueBTN, iTween.Hash("x",xOffSet,"islocal",true,"time",simulationTime,"easeType","linear"));
        iTween.MoveTo(lockPadGO, iTween.Hash("x",xOffSet,"islocal",true,"time",simulationTime,"easeType","linear"));

        // upgradePanel stays when heading to upgrade, which shows the same bars.
        if(nextState != LockerRoomState.PlayerUpgrade)
            iTween.MoveTo(upgradePanel, iTween.Hash("x",xOffSet,"islocal",true,"time",simulationTime,"easeType","linear"));

        // Locked until the next slide-in's UnLockInput.
        LockInput();
    }

    void PlayerUpgradeSlideIn()
    {
        // Set before anything else, so every handler treats the screen as mid-upgrade until
        // confirm or cancel.
        isUpgrading = true;
        charUpgrade.BroadcastMessage("Hide",false,SendMessageOptions.DontRequireReceiver);
        charSelection.BroadcastMessage("Hide",true,SendMessageOptions.DontRequireReceiver);
        outfitGO.BroadcastMessage("Hide",true,SendMessageOptions.DontRequireReceiver);
        shoesGO.BroadcastMessage("Hide",true,SendMessageOptions.DontRequireReceiver);
        leftArrowBTN.SendMessage("Hide",true);
        rightArrowBTN.SendMessage("Hide",true);
        buyPtsBTN.SendMessage("Hide",false);
        goofyStanceBTN.SendMessage("Hide",true);
        regularStanceBTN.SendMessage("Hide",true);
        charachterBTN.SetToggleState("ON");
        outfitBTN.SetToggleState("OFF");
        shoesBTN.SetToggleState("OFF");

        titleBTN.SetToggleState("UPGRADE");
        
        backBTN.transform.localPosition = new Vector3(-xOffSet,backBTN.transform.localPosition.y,backBTN.transform.localPosition.z);
        iTween.MoveTo(backBTN, iTween.Hash("x",0,"islocal",true,"time",simulationTime,"easeType","linear"));

        titleGO.transform.localPosition = new Vector3(-xOffSet, titleGO.transform.localPosition.y, titleGO.transform.localPosition.z);
        iTween.MoveTo(titleGO, iTween.Hash("x",0,"islocal",true,"time",simulationTime,"easeType","linear"));
        
        charUpgrade.transform.localPosition = new Vector3(xOffSet, charUpgrade.transform.localPosition.y, charUpgrade.transform.localPosition.z);
        iTween.MoveTo(charUpgrade, iTween.Hash("x",0,"islocal",true,"time",simulationTime,"easeType","linear"));

        continueBTN.transform.localPosition = new Vector3(xOffSet,continueBTN.transform.localPosition.y, continueBTN.transform.localPosition.z);
        iTween.MoveTo(continueBTN, iTween.Hash("x",0,"islocal",true,"time",simulationTime,"easeType","linear"));

        // Always works on the profile's active character. From selection, that is the last
        // unlocked character browsed, because SyncWithCharacter stores each unlocked one as
        // CharacterProfileID. LOCKER_PREVIEW_CHAR is not read here.
        characterIndex = currentProfile.profile.CharacterProfileID;
        upgradeTitle.Text = PLAYER_CONST.GetCharacterTitle(characterIndex);
        
        prevlockerState = lockerState;
        lockerState = LockerRoomState.PlayerUpgrade;
        SyncWithCharacter();

        // Only true when the scene opened straight onto upgrade after a shop trip. AdjustPreview
        // restores the parked add-ons, and upgradePanel slides in as the selection panel would
        // normally have done.
        if(isFirstViewing)
        {
            isFirstViewing = false;
            AdjustPreview();
            sUpgradeBTN.Hide(true);
            upgradePanel.transform.localPosition = new Vector3(xOffSet, upgradePanel.transform.localPosition.y, upgradePanel.transform.localPosition.z);
            iTween.MoveTo(upgradePanel, iTween.Hash("x",0,"islocal",true,"time",simulationTime,"easeType","linear"));
        }

        Invoke("UnLockInput",simulationTime);

        // With the keypad open, focus moves to the upgrade panel's CONFIRM button.
        if(RRXperiaController.KeypadVisible)
        {
            currentNav.owner.SendMessage("SetControlState", BTN_INACTIVE);

            GameObject tempGO = Utils.FindChildByName(charUpgrade, "CONFIRM");

            currentNav = GetNavigationObject(tempGO);
            currentNav.owner.SendMessage("SetControlState",BTN_ACTIVE);
        }
    }

    void PlayerUpgradeSlideOut(LockerRoomState nextState)
    {
    
        // Confirm and cancel both pass PlayerSelection. The other branches handle the outfit and
        // shoes panels the same way.
        if(nextState == LockerRoomState.PlayerSelection)
        {
            charachterBTN.SetToggleState("ON");
            outfitBTN.SetToggleState("OFF");
            shoesBTN.SetToggleState("OFF");
            Invoke("PlayerSelectionSlideIn",simulationTime);
        }
        else if(nextState == LockerRoomState.OutfitSelection)
        {
            charachterBTN.SetToggleState("OFF");
            outfitBTN.SetToggleState("ON");
            shoesBTN.SetToggleState("OFF");
            Invoke("PlayerOutfitSlideIn",simulationTime);
        }
        else if(nextState == LockerRoomState.ShoesSelection)
        {
            charachterBTN.SetToggleState("OFF");
            outfitBTN.SetToggleState("OFF");
            shoesBTN.SetToggleState("ON");
            Invoke("PlayerShoesSlideIn",simulationTime);
        }

        iTween.MoveTo(backBTN, iTween.Hash("x",-xOffSet,"islocal",true,"time",simulationTime,"easeType","linear"));
        iTween.MoveTo(titleGO, iTween.Hash("x",-xOffSet,"islocal",true,"time",simulationTime,"easeType","linear"));
        // upgradePanel is not moved; the selection slide-in reuses it in place.
        iTween.MoveTo(charUpgrade, iTween.Hash("x",xOffSet,"islocal",true,"time",simulationTime,"easeType","linear"));
        iTween.MoveTo(continueBTN, iTween.Hash("x",xOffSet,"islocal",true,"time",simulationTime,"easeType","linear"));

        LockInput();

        // With the keypad open, focus returns to Continue.
        if(RRXperiaController.KeypadVisible)
        {
            currentNav.owner.SendMessage("SetControlState", BTN_INACTIVE);

            GameObject tempGO = Utils.FindChildByName(buttonsGO, "BTN_CONTINUE");

            currentNav = GetNavigationObject(tempGO);
            currentNav.owner.SendMessage("SetControlState",BTN_ACTIVE);
        }
    }

    void PlayerOutfitSlideIn()
    {
        charUpgrade.BroadcastMessage("Hide",true,SendMessageOptions.DontRequireReceiver);
        charSelection.BroadcastMessage("Hide",true,SendMessageOptions.DontRequireReceiver);
        outfitGO.BroadcastMessage("Hide",false,SendMessageOptions.DontRequireReceiver);
        shoesGO.BroadcastMessage("Hide",true,SendMessageOptions.DontRequireReceiver);
        titleBTN.SetToggleState("OUTFIT");
        leftArrowBTN.SendMessage("Hide",false);
        rightArrowBTN.SendMessage("Hide",false);
        buyPtsBTN.SendMessage("Hide",false);
        goofyStanceBTN.SendMessage("Hide",true);
        regularStanceBTN.SendMessage("Hide",true);
        charachterBTN.SetToggleState("OFF");
        outfitBTN.SetToggleState("ON");
        shoesBTN.SetToggleState("OFF");

        // The outfit panel always shows the profile's active character.
        characterIndex = currentProfile.profile.CharacterProfileID;

        // An outfit parked by OnBuyPoint is restored once. Outfit 0 reads as nothing stored and
        // falls back to the saved outfit.
        if(PlayerPrefs.GetInt(LOCKER_PREVIEW_OUTFIT,0) != 0)
        {
            characterOutFit = PlayerPrefs.GetInt(LOCKER_PREVIEW_OUTFIT,0);
            PlayerPrefs.SetInt(LOCKER_PREVIEW_OUTFIT,0);
        }
        else
        {
            characterOutFit = currentProfile.profile.GetOutFitByCharacter(characterIndex);
        }

        characterShoes = currentProfile.profile.GetShoeByCharacter(characterIndex);

        isLocked = currentProfile.profile.IsOutfitLocked(characterIndex, characterOutFit);

        backBTN.transform.localPosition = new Vector3(-xOffSet,backBTN.transform.localPosition.y,backBTN.transform.localPosition.z);
        iTween.MoveTo(backBTN, iTween.Hash("x",0,"islocal",true,"time",simulationTime,"easeType","linear"));

        titleGO.transform.localPosition = new Vector3(-xOffSet, titleGO.transform.localPosition.y, titleGO.transform.localPosition.z);
        iTween.MoveTo(titleGO, iTween.Hash("x",0,"islocal",true,"time",simulationTime,"easeType","linear"));
        
        outfitGO.transform.localPosition = new Vector3(xOffSet, outfitGO.transform.localPosition.y, outfitGO.transform.localPosition.z);
        iTween.MoveTo(outfitGO, iTween.Hash("x",0,"islocal",true,"time",simulationTime,"easeType","linear"));

        continueBTN.transform.localPosition = new Vector3(xOffSet,continueBTN.transform.localPosition.y, continueBTN.transform.localPosition.z);
        iTween.MoveTo(continueBTN, iTween.Hash("x",0,"islocal",true,"time",simulationTime,"easeType","linear"));

        lockPadGO.transform.localPosition = new Vector3(xOffSet,lockPadGO.transform.localPosition.y, lockPadGO.transform.localPosition.z);
        iTween.MoveTo(lockPadGO, iTween.Hash("x",0,"islocal",true,"time",simulationTime,"easeType","linear"));
       
        prevlockerState = lockerState;
        lockerState = LockerRoomState.OutfitSelection;

        // On first viewing, upgradePanel is parked off screen without a tween, so it starts out of
        // view for a later selection slide-in.
        if(isFirstViewing)
        {
            isFirstViewing = false;
            upgradePanel.transform.localPosition = new Vector3(xOffSet, upgradePanel.transform.localPosition.y, upgradePanel.transform.localPosition.z);
        }

        // SyncWithCharacter runs first. AdjustOutFit then redoes the lock widgets and padlock for
        // the outfit and refreshes the preview.
        SyncWithCharacter();
        AdjustOutFit();

        Invoke("UnLockInput",simulationTime);
    }

    void PlayerOutfitSlideOut(LockerRoomState nextState)
    {


        // Same delayed hand-off as the other slide-outs. Each toggle is set to the destination
        // before its slide-in is invoked.
        if(nextState == LockerRoomState.PlayerSelection)
        {
            charachterBTN.SetToggleState("ON");
            outfitBTN.SetToggleState("OFF");
            shoesBTN.SetToggleState("OFF");
            Invoke("PlayerSelectionSlideIn",simulationTime);
        }  
        else if(nextState == LockerRoomState.ShoesSelection)
        {
            charachterBTN.SetToggleState("OFF");
            outfitBTN.SetToggleState("OFF");
            shoesBTN.SetToggleState("ON");
            Invoke("PlayerShoesSlideIn",simulationTime);
        }   

        iTween.MoveTo(backBTN, iTween.Hash("x",-xOffSet,"islocal",true,"time",simulationTime,"easeType","linear"));
        iTween.MoveTo(titleGO, iTween.Hash("x",-xOffSet,"islocal",true,"time",simulationTime,"easeType","linear"));
        iTween.MoveTo(outfitGO, iTween.Hash("x",xOffSet,"islocal",true,"time",simulationTime,"easeType","linear"));
        iTween.MoveTo(continueBTN, iTween.Hash("x",xOffSet,"islocal",true,"time",simulationTime,"easeType","linear"));
        // The padlock slides out with the outfit panel; the next slide-in decides whether to bring
        // it back.
        iTween.MoveTo(lockPadGO, iTween.Hash("x",xOffSet,"islocal",true,"time",simulationTime,"easeType","linear"));

        LockInput();
    }

    void PlayerShoesSlideIn()
    {
        charUpgrade.BroadcastMessage("Hide",true,SendMessageOptions.DontRequireReceiver);
        charSelection.BroadcastMessage("Hide",true,SendMessageOptions.DontRequireReceiver);
        outfitGO.BroadcastMessage("Hide",true,SendMessageOptions.DontRequireReceiver);
        shoesGO.BroadcastMessage("Hide",false,SendMessageOptions.DontRequireReceiver);
        titleBTN.SetToggleState("SHOES");
        leftArrowBTN.SendMessage("Hide",false);
        rightArrowBTN.SendMessage("Hide",false);
        buyPtsBTN.SendMessage("Hide",false);
        goofyStanceBTN.SendMessage("Hide",true);
        regularStanceBTN.SendMessage("Hide",true);
        charachterBTN.SetToggleState("OFF");
        outfitBTN.SetToggleState("OFF");
        shoesBTN.SetToggleState("ON");

        characterIndex = currentProfile.profile.CharacterProfileID;
        
        characterOutFit = currentProfile.profile.GetOutFitByCharacter(characterIndex);

        characterShoes = currentProfile.profile.GetShoeByCharacter(characterIndex);

        backBTN.transform.localPosition = new Vector3(-xOffSet,backBTN.transform.localPosition.y,backBTN.transform.localPosition.z);
        iTween.MoveTo(backBTN, iTween.Hash("x",0,"islocal",true,"time",simulationTime,"easeType","linear"));
        
        titleGO.transform.localPosition = new Vector3(-xOffSet, titleGO.transform.localPosition.y, titleGO.transform.localPosition.z);
        iTween.MoveTo(titleGO, iTween.Hash("x",0,"islocal",true,"time",simulationTime,"easeType","linear"));
        
        // The product list moves vertically: it starts xOffSet up and springs down to local y 0,
        // while the descriptions slide in from the right.
        shoesProductGO.transform.localPosition = new Vector3(shoesProductGO.transform.localPosition.x,xOffSet , shoesProductGO.transform.localPosition.z);
        iTween.MoveTo(shoesProductGO, iTween.Hash("y",0,"islocal",true,"time",simulationTime,"easeType","spring"));

        shoesUICompoGO.transform.localPosition = new Vector3(xOffSet, shoesUICompoGO.transform.localPosition.y, shoesUICompoGO.transform.localPosition.z);
        iTween.MoveTo(shoesUICompoGO, iTween.Hash("x",0,"islocal",true,"time",simulationTime,"easeType","linear"));

        continueBTN.transform.localPosition = new Vector3(xOffSet,continueBTN.transform.localPosition.y, continueBTN.transform.localPosition.z);
        iTween.MoveTo(continueBTN, iTween.Hash("x",0,"islocal",true,"time",simulationTime,"easeType","linear"));
       
        prevlockerState = lockerState;
        lockerState = LockerRoomState.ShoesSelection;

        // On first viewing no model has been activated yet, because PreLoadAssets left them all
        // inactive, so only the padlock needs hiding. Afterwards the shown model is deactivated,
        // since this panel shows product images.
        if(isFirstViewing)
        {
            isFirstViewing = false;
            lockPadGO.SendMessage("Hide",true);
            upgradePanel.transform.localPosition = new Vector3(xOffSet, upgradePanel.transform.localPosition.y, upgradePanel.transform.localPosition.z);
        }
        else
        {
            characterGO.SetActiveRecursively(false);
        }

        // Fills the shoe texts and images for the current character and shoe.
        ChangeShoes();

        Invoke("UnLockInput",simulationTime);
    }

    /// <summary>
    /// Slides the shoes widgets out, vertically for the product list, and invokes the destination
    /// slide-in after simulationTime.
    /// </summary>
    void PlayerShoesSlideOut(LockerRoomState nextState)
    {
        if(nextState == LockerRoomState.PlayerSelection)
        {
            charachterBTN.SetToggleState("ON");
            outfitBTN.SetToggleState("OFF");
            shoesBTN.SetToggleState("OFF");
            Invoke("PlayerSelectionSlideIn",simulationTime);
        }   
        else if(nextState == LockerRoomState.OutfitSelection)
        {
            charachterBTN.SetToggleState("OFF");
            outfitBTN.SetToggleState("ON");
            shoesBTN.SetToggleState("OFF");
            Invoke("PlayerOutfitSlideIn",simulationTime);
        }

        iTween.MoveTo(backBTN, iTween.Hash("x",-xOffSet,"islocal",true,"time",simulationTime,"easeType","linear"));
        iTween.MoveTo(titleGO, iTween.Hash("x",-xOffSet,"islocal",true,"time",simulationTime,"easeType","linear"));
        iTween.MoveTo(shoesProductGO, iTween.Hash("y",xOffSet,"islocal",true,"time",simulationTime,"easeType","spring"));
        iTween.MoveTo(shoesUICompoGO, iTween.Hash("x",xOffSet,"islocal",true,"time",simulationTime,"easeType","linear"));
        iTween.MoveTo(continueBTN, iTween.Hash("x",xOffSet,"islocal",true,"time",simulationTime,"easeType","linear"));
    }

    /// <summary>
    /// Thin wrappers so the slide methods can schedule locking and unlocking with Invoke by name.
    /// </summary>
    void LockInput()
    {
        RRUIManager.instance.LockInput();
    }

    void UnLockInput()
    {

        RRUIManager.instance.UnlockInput();
    }
    #endregion

    #region CHARACTER_HANDLERS
    /// <summary>
    /// Refreshes everything tied to characterIndex. The model is swapped and its animation
    /// restarted only when the index changed since the last call. Texts, padlock, outfit textures,
    /// bars and pose are redone every time.
    /// </summary>
    void SyncWithCharacter()
    {

        if(characterGO != null && prevCharacterIndex != characterIndex)
            characterGO.SetActiveRecursively(false);

        if(prevCharacterIndex != characterIndex)
        {
            characterGO = characterModel[characterIndex];
            characterGO.SetActiveRecursively(true);
            PlayCharacterAnimation();
        }
        
        // Skinned meshes keep updating even when their bounds are off camera.
        SkinnedMeshRenderer [] skinnedMeshes = characterGO.GetComponentsInChildren<SkinnedMeshRenderer>();
        foreach(SkinnedMeshRenderer smRenderer in skinnedMeshes)
        {
            smRenderer.updateWhenOffscreen = true;
        }

        sDescText.Text = PLAYER_CONST.GetCharacterBio(characterIndex);    

        sTitleText.Text = PLAYER_CONST.GetCharacterTitle(characterIndex);

        sCostText.Text = "COST: " + PLAYER_CONST.GetCharacterCost(characterIndex).ToString() + " EXP";

        // Reset after PlayCharacterAnimation has run, so the next scheduled call starts a fresh
        // idle count.
        playingAnim = "ui-idle";

        idleAnimCount = 1;

        // The padlock is shown only while the current item is locked.
        lockPadGO.SendMessage("Hide",!isLocked);

        ChangeOutFit();
        AdjustUpgradeBars();
        SyncPosition();

        prevCharacterIndex = characterIndex;

        // On selection, an unlocked character shows the upgrade button and becomes the profile's
        // active character, so browsing selects it. A locked character shows unlock and its cost
        // instead.
        if(lockerState == LockerRoomState.PlayerSelection)
        {
            if(!isLocked)
            {
                sUpgradeBTN.Hide(false);
                sUnlockBTN.Hide(true);
                sCostText.Hide(true);
                currentProfile.profile.CharacterProfileID = characterIndex;
            }
            else
            {
                sUpgradeBTN.Hide(true);
                sUnlockBTN.Hide(false);
                sCostText.Hide(false);
            }
        }

        

    }

    void NextCharacter()
    {
        PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
        // Wraps around. With 8 characters, index 7 goes to 0.
        characterIndex = (characterIndex + 1) % PLAYER_CONST.TOTAL_CHAR;

        isLocked = currentProfile.profile.IsCharacterLocked(characterIndex);

        characterOutFit = currentProfile.profile.GetOutFitByCharacter(characterIndex);

        characterShoes = currentProfile.profile.GetShoeByCharacter(characterIndex);

        SyncWithCharacter();
    }

    void PrevCharacter()
    {
        PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
        // TOTAL_CHAR is added before the modulo because C# % keeps the sign of the left operand.
        // With 8 characters, 0 gives (0-1+8)%8 = 7 instead of -1.
        characterIndex = (characterIndex - 1 + PLAYER_CONST.TOTAL_CHAR) % PLAYER_CONST.TOTAL_CHAR;

        isLocked = currentProfile.profile.IsCharacterLocked(characterIndex);
        
        characterOutFit = currentProfile.profile.GetOutFitByCharacter(characterIndex);

        characterShoes = currentProfile.profile.GetShoeByCharacter(characterIndex);

        SyncWithCharacter();
    }

    void NextOutFit()
    {
        PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
        CharacterProfile cProfile = CharacterProfile.ALL_PROFILES[characterIndex];
        // Wraps within the current character's own MAX_OUTFIT. AdjustOutFit then updates the lock
        // state and preview.
        characterOutFit = (characterOutFit + 1) % cProfile.MAX_OUTFIT;
        AdjustOutFit();
    }

    void PrevOutFit()
    {
        PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
        CharacterProfile cProfile = CharacterProfile.ALL_PROFILES[characterIndex];
        // Adds MAX_OUTFIT before the modulo so stepping back from 0 lands on the last outfit.
        characterOutFit = (characterOutFit - 1 + cProfile.MAX_OUTFIT) % cProfile.MAX_OUTFIT;
        AdjustOutFit();

    }

    void NextShoes()
    {
        PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
        CharacterProfile cProfile = CharacterProfile.ALL_PROFILES[characterIndex];
        // Wraps within the character's MAX_SHOE, with the same negative guard in PrevShoes.
        characterShoes = (characterShoes + 1) % cProfile.MAX_SHOE;
        ChangeShoes();
    }

    void PrevShoes()
    {
        PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
        CharacterProfile cProfile = CharacterProfile.ALL_PROFILES[characterIndex];
        characterShoes = (characterShoes - 1 + cProfile.MAX_SHOE) % cProfile.MAX_SHOE;
        ChangeShoes();

    }

    /// <summary>
    /// Re-reads the outfit lock, syncs the lock widgets, and shows the matching preview under
    /// playerOutFitRoot.
    /// </summary>
    void AdjustOutFit()
    {
        isLocked = currentProfile.profile.IsOutfitLocked(characterIndex,characterOutFit);
        OutfitLockSync();
        // 65 is 'A', so outfit 1 of character index 2 gives "3" plus "B", the child name "3B".
        char outfitChar = (char)(65 + characterOutFit);
        string outfitName = (characterIndex+1).ToString()  + outfitChar.ToString();

        playerOutFitRoot.BroadcastMessage("Hide",true,SendMessageOptions.DontRequireReceiver);
        GameObject charGO = Utils.FindChildByName(playerOutFitRoot,(characterIndex+1).ToString());
        // This local outfitGO hides the panel field of the same name. Inside this method it is the
        // found preview.
        GameObject outfitGO = Utils.FindChildByName(charGO,outfitName);
        outfitGO.BroadcastMessage("Hide",false,SendMessageOptions.DontRequireReceiver);
        // Only an unlocked outfit is saved as the character's current one. A locked outfit is
        // previewed only.
        if(!isLocked)
            currentProfile.profile.SetOutFitByCharacter(characterIndex, characterOutFit);

        ChangeOutFit();

    }

    void ChangeShoes()
    {
        GameObject tGO = null;
        GameObject shoeGO = null;
        //product - desc parent
        char shoeChar = (char)(65 + characterShoes);
        // Same name scheme as outfits: shoe 0 of character index 0 is "1A".
        string shoeName = (characterIndex + 1).ToString()  + shoeChar.ToString();
        
        shoesTitle.Text = PLAYER_CONST.GetShoeTitle(characterIndex, characterShoes);
        shoesDescGO.BroadcastMessage("Hide",true,SendMessageOptions.DontRequireReceiver);
        shoesProductGO.BroadcastMessage("Hide",true,SendMessageOptions.DontRequireReceiver);

        //DESC
        tGO = Utils.FindChildByName(shoesDescGO,(characterIndex + 1).ToString() );
        shoeGO = Utils.FindChildByName(tGO,shoeName);
        shoeGO.BroadcastMessage("Hide",false,SendMessageOptions.DontRequireReceiver);  

        //PRODUCT
        tGO = Utils.FindChildByName(shoesProductGO, (characterIndex + 1).ToString());
        shoeGO = Utils.FindChildByName(tGO,shoeName);
        shoeGO.BroadcastMessage("Hide",false,SendMessageOptions.DontRequireReceiver);

        // Shoes have no lock here, so every browsed shoe is saved straight away.
        currentProfile.profile.SetShoeByCharacter(characterIndex, characterShoes);
    }

    /// <summary>
    /// A locked outfit shows the unlock button, cost and padlock and hides the owned marker. An
    /// unlocked outfit does the reverse.
    /// </summary>
    void OutfitLockSync()
    {
        if(isLocked)
        {
            unlockGO.SendMessage("Hide",false);
            ownedGO.SendMessage("Hide",true);
            outFitCost.SendMessage("Hide",false);
            lockPadGO.SendMessage("Hide",false);
        }
        else
        {
            unlockGO.SendMessage("Hide",true);
            ownedGO.SendMessage("Hide",false);
            outFitCost.SendMessage("Hide",true);
            lockPadGO.SendMessage("Hide",true);
        }
    }
    void PlayCharacterAnimation()
    {
        // In the shoes panel it neither plays nor reschedules, so the cycle stops there.
        if(lockerState != LockerRoomState.ShoesSelection)
        {
            // Starting from a count of 0, calls go idle (1), idle (2), then gesture (reset to 0),
            // so a gesture plays after every two idle passes.
            if(playingAnim == "ui-idle" && idleAnimCount < 2 )
            {
                playingAnim = "ui-idle";
                ++ idleAnimCount;
            }
            else
            {
                idleAnimCount = 0;
                playingAnim = "ui-gesture";
            }

            GameObject charRoot = Utils.FindChildByName(characterGO, "SKATER_ROOT");
            
            charRoot.animation[playingAnim].wrapMode = WrapMode.Loop;
            charRoot.animation[playingAnim].speed = 1f;
            charRoot.animation[playingAnim].layer = 1;

            charRoot.animation.CrossFade(playingAnim);
            RRDebug.Log(playingAnim + " Count: " +idleAnimCount + " Time: " + charRoot.animation[playingAnim].length);

            // CancelInvoke drops any pending call first, so an extra call from SyncWithCharacter
            // does not leave two cycles running.
            CancelInvoke("PlayCharacterAnimation");
            Invoke("PlayCharacterAnimation",charRoot.animation[playingAnim].length);

            //SWITCH Back to IDLE anim
            playingAnim = "ui-idle";
        }
    }

    /// <summary>
    /// Poses the active model with a fixed local position and world rotation per character index.
    /// There is one table for the iPad UI type and one for all others. Indices 0 and 1 share
    /// values, and any index above 6 uses the last branch.
    /// </summary>
    void SyncPosition()
    {
        if(CONST.GAME_UI == UIType.UIIpad)
        {                             
            if(characterIndex == 0)
            {
                characterGO.transform.localPosition = new Vector3(4.084453f,1.557791f,0.03494979f);
                characterGO.transform.rotation = Quaternion.Euler(0,77.4608f,0);
            }
            else if(characterIndex == 1)
            {
                characterGO.transform.localPosition = new Vector3(4.084453f,1.557791f,0.03494979f);
                characterGO.transform.rotation = Quaternion.Euler(0,77.4608f,0);
            }
            else if(characterIndex == 2)
            {   
                characterGO.transform.localPosition = new Vector3(3.339517f,1.371672f,-0.06116016f);
                characterGO.transform.rotation = Quaternion.Euler(0,38.48f,0);
            }
            else if(characterIndex == 3)
            {   
                characterGO.transform.localPosition = new Vector3(4.250959f,1.394552f,-0.1352167f);
                characterGO.transform.rotation = Quaternion.Euler(0,47.21706f,0);
            }
            else if(characterIndex == 4)
            {   
                characterGO.transform.localPosition = new Vector3(4.84378f,1.998968f,0.6837278f);

                characterGO.transform.rotation = Quaternion.Euler(0,69.50202f,0);
            }
            else if(characterIndex == 5)
            {   
                characterGO.transform.localPosition = new Vector3(3.486082f,1.316189f,0.4640936f);

                characterGO.transform.rotation = Quaternion.Euler(0,59.39228f,0);
            }
            else if(characterIndex == 6)
            {
                characterGO.transform.localPosition = new Vector3(5.034052f,1.597198f,0.1285859f);
                characterGO.transform.rotation = Quaternion.Euler(0,43.12825f,0);
            }
            else
            {
                characterGO.transform.localPosition = new Vector3(4.809736f,1.619986f,1.464982f);
                characterGO.transform.rotation = Quaternion.Euler(0,25.55899f,0);
            }
        }
        else
        {
            if(characterIndex == 0)
            {
                characterGO.transform.localPosition = new Vector3(4.343164f,1.662846f,-2.035731f);
                characterGO.transform.rotation = Quaternion.Euler(0,77.4608f,0);
            }
            else if(characterIndex == 1)
            {
                characterGO.transform.localPosition = new Vector3(4.343164f,1.662846f,-2.035731f);
                characterGO.transform.rotation = Quaternion.Euler(0,77.4608f,0);
            }
            else if(characterIndex == 2)
            {   
                characterGO.transform.localPosition = new Vector3(4.330402f,1.905878f,-1.209111f);
                characterGO.transform.rotation = Quaternion.Euler(0,38.48f,0);
            }
            else if(characterIndex == 3)
            {   
                characterGO.transform.localPosition = new Vector3(4.130935f,1.609484f,-1.665355f);
                characterGO.transform.rotation = Quaternion.Euler(0,47.21706f,0);
            }
            else if(characterIndex == 4)
            {   
                characterGO.transform.localPosition = new Vector3(4.799886f,1.998968f,-0.9193285f);
                characterGO.transform.rotation = Quaternion.Euler(0,69.50202f,0);
            }
            else if(characterIndex == 5)
            {   
                characterGO.transform.localPosition  = new Vector3(4.642262f,1.584248f,-1.75862f);
                characterGO.transform.rotation = Quaternion.Euler(0,59.39228f,0);
            }
            else if(characterIndex == 6)
            {
                characterGO.transform.localPosition = new Vector3(5.317339f,1.976753f,-2.194258f);
                characterGO.transform.rotation = Quaternion.Euler(0,43.12825f,0);
            }
            else
            {
                characterGO.transform.localPosition = new Vector3(4.619898f,1.782179f,-0.5415634f);
                characterGO.transform.rotation = Quaternion.Euler(0,25.55899f,0);
            }
        }
    }
    /// <summary>
    /// Syncs Text Placement and Texture
    /// </summary>
    void ChangeOutFit()
    {
        // Labels come from the outfit's cost and title, so they follow the previewed outfit even
        // when it is locked.
        outFitCost.Text = "COST: " + PLAYER_CONST.GetOutfitCost(characterIndex,characterOutFit).ToString() + " EXP";
        outFitTitle.Text = PLAYER_CONST.GetOutfitTitle(characterIndex,characterOutFit);
        // Reactivates the model every time. This is what brings it back after the shoes panel hid
        // it, since SyncWithCharacter activates only when the index changes.
        characterGO.SetActiveRecursively(true);

        Material outfitMat = null,boardMat = null,wheelMat = null,truckMat = null, shoeMat = null; 
        // Renderer.material returns each renderer's own material instance, so the shader and
        // texture changes below touch only this model.
        Renderer [] allSkins = characterGO.GetComponentsInChildren<Renderer>();

        foreach(Renderer currentRenderer in allSkins)
        {
            // Each material is matched by the first name fragment it contains. The model must have
            // all five kinds, since each one found is assigned a texture below.
            currentRenderer.material.shader = Shader.Find("Legacy Shaders/Diffuse Fast");
            // Name should contain only one occurence of _mat
            if(currentRenderer.material.name.IndexOf("outfit_mat")>-1)
                outfitMat = currentRenderer.material;
            else if(currentRenderer.material.name.IndexOf("board_mat")>-1)
                boardMat = currentRenderer.material;
            else if(currentRenderer.material.name.IndexOf("wheel_mat")>-1)
                wheelMat = currentRenderer.material;
            else if(currentRenderer.material.name.IndexOf("truck_mat")>-1)
                truckMat = currentRenderer.material;
            else if(currentRenderer.material.name.IndexOf("shoe_mat")>-1)
                shoeMat = currentRenderer.material;

        }

        CharacterProfile cProfile = CharacterProfile.ALL_PROFILES[characterIndex];
        RRDebug.Log(cProfile.PREFAB_NAME);

        int boardIndex = currentProfile.profile.BoardIndex;
        int truckIndex = currentProfile.profile.TruckIndex;
        int wheelIndex = currentProfile.profile.WheelIndex;

        //Not Dependent 
        string outfitPath = PLAYER_CONST.TEXTURE_PATH + CONST.LOCKER_CHARACTER_BODY + "/outfits/" + cProfile.OUT_FIT_TEXTURE[characterOutFit];
        string shoePath = PLAYER_CONST.TEXTURE_PATH + CONST.LOCKER_CHARACTER_SHOE + "/shoes/" + cProfile.SHOES_TEXTURE[characterShoes];
        // Board, truck and wheel textures follow the profile's global indices, named from 1:
        // BoardIndex 0 loads "BOARD_1". Outfit and shoe textures come from the character's own
        // lists.
        string boardPath = PLAYER_CONST.TEXTURE_PATH + CONST.LOCKER_SKATE_BOARD + "/boards/" + "BOARD_" + (boardIndex+1).ToString();
        string truckPath = PLAYER_CONST.TEXTURE_PATH + CONST.LOCKER_TRUCKS_BOARD + "/trucks/" + "TRUCKS_" + (truckIndex+1).ToString();
        string wheelPath = PLAYER_CONST.TEXTURE_PATH + CONST.LOCKER_WHEELS_BOARD + "/wheels/" + "WHEELS_" + (wheelIndex+1).ToString();
        
        outfitMat.mainTexture = Utils.LoadTexture(outfitPath);
        boardMat.mainTexture = Utils.LoadTexture(boardPath);
        truckMat.mainTexture = Utils.LoadTexture(truckPath);
        wheelMat.mainTexture = Utils.LoadTexture(wheelPath);
        shoeMat.mainTexture = Utils.LoadTexture(shoePath);
        
    }
    #endregion

    /// <summary>
    /// Shows the EXP that will be left after the step being bought. Each pending add-on costs
    /// EXP_DEDUCTION per 5 points, using integer division. One more EXP_DEDUCTION is subtracted
    /// because the callers run this before adding the new step. Example: EXP_DEDUCTION 10, 100 EXP,
    /// pending spin 5 and speed 10 give 100 - 30 - 10 = 60.
    /// </summary>
    void PreviewTotalPTS()
    {
        int pts = 0;
        pts += currentProfile.charactersAddOn[characterIndex].spinAddOn / 5 * PLAYER_CONST.EXP_DEDUCTION;
        pts += currentProfile.charactersAddOn[characterIndex].speedAddOn / 5 * PLAYER_CONST.EXP_DEDUCTION;
        pts += currentProfile.charactersAddOn[characterIndex].ollieAddOn / 5 * PLAYER_CONST.EXP_DEDUCTION;
        pts += currentProfile.charactersAddOn[characterIndex].balanceAddOn / 5 * PLAYER_CONST.EXP_DEDUCTION;

        pts = currentProfile.profile.ExpPoint - pts;
        pts -= PLAYER_CONST.EXP_DEDUCTION;
        expText.Text = pts.ToString() + " EXP";
    }

    /// <summary>
    /// Uses the same cost formula as PreviewTotalPTS. It is true when the EXP covers every pending
    /// step plus one more.
    /// </summary>
    bool CanDoMorePurchase()
    {
        int pts = 0;
        pts += currentProfile.charactersAddOn[characterIndex].spinAddOn / 5 * PLAYER_CONST.EXP_DEDUCTION;
        pts += currentProfile.charactersAddOn[characterIndex].speedAddOn / 5 * PLAYER_CONST.EXP_DEDUCTION;
        pts += currentProfile.charactersAddOn[characterIndex].ollieAddOn / 5 * PLAYER_CONST.EXP_DEDUCTION;
        pts += currentProfile.charactersAddOn[characterIndex].balanceAddOn / 5 * PLAYER_CONST.EXP_DEDUCTION;

        pts = currentProfile.profile.ExpPoint - pts;
        pts -= PLAYER_CONST.EXP_DEDUCTION;

        return pts >= 0;
    }

    /// <summary>
    /// Draws committed bars: the character's base stat plus the profile's saved upgrades, with no
    /// pending add-ons.
    /// </summary>
    void AdjustUpgradeBars()
    {
        CharacterProfile charProfile = CharacterProfile.ALL_PROFILES[characterIndex];

        UpdateSpeedBar(charProfile.SPEED + currentProfile.profile.GetSpeedByCharacter(characterIndex), false);
        UpdateSpinBar(charProfile.SPIN + currentProfile.profile.GetSpinByCharacter(characterIndex), false);
        UpdateOllieBar(charProfile.OLLIE + currentProfile.profile.GetOllieByCharacter(characterIndex), false);
        UpdateBalanceBar(charProfile.BALANCE + currentProfile.profile.GetBalanceByCharacter(characterIndex), false);

        RRDebug.Log("Index: " + characterIndex + "Ch: Balance: " + charProfile.BALANCE + " Profile Balance: " + currentProfile.profile.GetBalanceByCharacter(characterIndex));
    }

    /// <summary>
    /// A step is refused when base + saved + pending + amnt would pass 100. Example: 60 + 30 + 10 +
    /// 5 = 105 plays the locked sound and changes nothing, while exactly 100 is allowed.
    /// </summary>
    public void PreviewSpinAddOn(int amnt)
    {
        CharacterProfile charProfile = CharacterProfile.ALL_PROFILES[characterIndex];
        float spin = charProfile.SPIN + currentProfile.profile.GetSpinByCharacter(characterIndex) + currentProfile.charactersAddOn[characterIndex].spinAddOn + amnt;
        if(spin > 100)
        {
            PlaySoundById(UISound.LOCKED_SOUND);
            return;
        }
        else if(!CanDoMorePurchase())
        {
            PlaySoundById(UISound.LOCKED_SOUND);
            PopUpController.GetInstance().ShowLargeYesNoPopup(EN_LANG.EMPTY_EXP,EN_LANG.HELP_TEXT,this, "OnBuyPoint", null );
        }
        else
        {
            // Records an analytics event naming the stat bought.
            Dictionary<string,string> flurryParams = new Dictionary<string, string>();
            flurryParams.Add( "CharacterUpgrade","BuySpin");
            LocalyticsAndroid.tagEventWithAttributes("FavoriteCharacterUpgrade", flurryParams);
            PlaySoundById(UISound.PURCHASE_CONFIRM);
            ShowPTSDeduction(PLAYER_CONST.EXP_DEDUCTION);
            // PreviewTotalPTS runs before the add-on grows, which is why it subtracts one extra
            // step. The profile's EXP stays untouched until SaveUpgrade.
            PreviewTotalPTS(); 
            currentProfile.charactersAddOn[characterIndex].spinAddOn += amnt;
            UpdateSpinBar(charProfile.SPIN + currentProfile.profile.GetSpinByCharacter(characterIndex) + currentProfile.charactersAddOn[characterIndex].spinAddOn, true);
        }
    }

    public void PreviewSpeedAddOn(int amnt)
    {
        CharacterProfile charProfile = CharacterProfile.ALL_PROFILES[characterIndex];
        // Same checks and preview steps as PreviewSpinAddOn, applied to speed.
        float speed = charProfile.SPEED + currentProfile.profile.GetSpeedByCharacter(characterIndex) + currentProfile.charactersAddOn[characterIndex].speedAddOn + amnt;
        if(speed > 100)
        {
            PlaySoundById(UISound.LOCKED_SOUND);
            return;
        }
        else if(!CanDoMorePurchase())
        {
            PlaySoundById(UISound.LOCKED_SOUND);
            PopUpController.GetInstance().ShowLargeYesNoPopup(EN_LANG.EMPTY_EXP,EN_LANG.HELP_TEXT,this, "OnBuyPoint", null );

        }
        else
        {
            Dictionary<string,string> flurryParams = new Dictionary<string, string>();
            flurryParams.Add( "CharacterUpgrade","BuySpeed");
            LocalyticsAndroid.tagEventWithAttributes("FavoriteCharacterUpgrade", flurryParams);
            PlaySoundById(UISound.PURCHASE_CONFIRM);
            ShowPTSDeduction(PLAYER_CONST.EXP_DEDUCTION);
            PreviewTotalPTS();
            currentProfile.charactersAddOn[characterIndex].speedAddOn += amnt;
            UpdateSpeedBar(charProfile.SPEED + currentProfile.profile.GetSpeedByCharacter(characterIndex) + currentProfile.charactersAddOn[characterIndex].speedAddOn, true);
        }
       
    }


    public void PreviewOllieAddOn(int amnt)
    {
        CharacterProfile charProfile = CharacterProfile.ALL_PROFILES[characterIndex];
        // Same checks and preview steps as PreviewSpinAddOn, applied to ollie.
        float ollie = charProfile.OLLIE + currentProfile.profile.GetOllieByCharacter(characterIndex) + currentProfile.charactersAddOn[characterIndex].ollieAddOn + amnt;
        if(ollie > 100)
        {
            PlaySoundById(UISound.LOCKED_SOUND);
            return;
        }
        else if(!CanDoMorePurchase())
        {
            PlaySoundById(UISound.LOCKED_SOUND);
            PopUpController.GetInstance().ShowLargeYesNoPopup(EN_LANG.EMPTY_EXP,EN_LANG.HELP_TEXT,this, "OnBuyPoint", null );

        }
        else
        {
            Dictionary<string,string> flurryParams = new Dictionary<string, string>();
            flurryParams.Add( "CharacterUpgrade","BuyOllie");
            LocalyticsAndroid.tagEventWithAttributes("FavoriteCharacterUpgrade", flurryParams);
            PlaySoundById(UISound.PURCHASE_CONFIRM);
            ShowPTSDeduction(PLAYER_CONST.EXP_DEDUCTION);
            PreviewTotalPTS();
            currentProfile.charactersAddOn[characterIndex].ollieAddOn += amnt;
            UpdateOllieBar(charProfile.OLLIE + currentProfile.profile.GetOllieByCharacter(characterIndex) + currentProfile.charactersAddOn[characterIndex].ollieAddOn, true);
        }
    }
    public void PreviewBalanceAddOn(int amnt)
    {
        CharacterProfile charProfile = CharacterProfile.ALL_PROFILES[characterIndex];

        // Same checks and preview steps as PreviewSpinAddOn, applied to balance.
        float balance = charProfile.BALANCE + currentProfile.profile.GetBalanceByCharacter(characterIndex) + currentProfile.charactersAddOn[characterIndex].balanceAddOn + amnt;
        if(balance > 100)
        {
            PlaySoundById(UISound.LOCKED_SOUND);
            return;
        }
        else if(!CanDoMorePurchase())
        {
            PlaySoundById(UISound.LOCKED_SOUND);
            PopUpController.GetInstance().ShowLargeYesNoPopup(EN_LANG.EMPTY_EXP,EN_LANG.HELP_TEXT,this, "OnBuyPoint", null );

        }
        else
        {
            Dictionary<string,string> flurryParams = new Dictionary<string, string>();
            flurryParams.Add( "CharacterUpgrade","BuyBalance");
            LocalyticsAndroid.tagEventWithAttributes("FavoriteCharacterUpgrade", flurryParams);
            PlaySoundById(UISound.PURCHASE_CONFIRM);
            ShowPTSDeduction(PLAYER_CONST.EXP_DEDUCTION);
            PreviewTotalPTS();
            currentProfile.charactersAddOn[characterIndex].balanceAddOn += amnt;
            UpdateBalanceBar(charProfile.BALANCE + currentProfile.profile.GetBalanceByCharacter(characterIndex) + currentProfile.charactersAddOn[characterIndex].balanceAddOn, true);
        }
    }

    /// <summary>
    /// Clears the parked add-ons and the panel key once they have been consumed, so a later visit
    /// does not restore them again.
    /// </summary>
    void ResetPrevRecord()
    {
        PlayerPrefs.SetInt(LOCKER_PREVIEW_SPEED,0);
        PlayerPrefs.SetInt(LOCKER_PREVIEW_OLLIE,0);
        PlayerPrefs.SetInt(LOCKER_PREVIEW_BALANCE,0);
        PlayerPrefs.SetInt(LOCKER_PREVIEW_SPIN,0);
        PlayerPrefs.SetInt(LOCKER_ROOM_STATE,(int)LockerRoomState.PlayerSelection);
    }
    /// <summary>
    /// Parks what is needed to resume after the shop. Pending add-ons are saved only from the
    /// upgrade panel; the browsed character, the outfit and the panel are saved every time. Start
    /// and the slide-ins read these back.
    /// </summary>
    void OnBuyPoint()
    {
        PlaySoundById(UISound.CLICK_SOUND);

        if(lockerState == LockerRoomState.PlayerUpgrade)
        {
            PlayerPrefs.SetInt(LOCKER_PREVIEW_SPEED,currentProfile.charactersAddOn[characterIndex].speedAddOn);
            PlayerPrefs.SetInt(LOCKER_PREVIEW_OLLIE,currentProfile.charactersAddOn[characterIndex].ollieAddOn);
            PlayerPrefs.SetInt(LOCKER_PREVIEW_BALANCE,currentProfile.charactersAddOn[characterIndex].balanceAddOn);
            PlayerPrefs.SetInt(LOCKER_PREVIEW_SPIN,currentProfile.charactersAddOn[characterIndex].spinAddOn);
            RRDebug.Log("Info: " + currentProfile.charactersAddOn[characterIndex].balanceAddOn);
        }

        PlayerPrefs.SetInt(LOCKER_PREVIEW_CHAR,characterIndex);
        PlayerPrefs.SetInt(LOCKER_PREVIEW_OUTFIT,characterOutFit);

        PlayerPrefs.SetInt(LOCKER_ROOM_STATE,(int)lockerState);
        
        StartCoroutine(LoadLevelByName(CONST.SKATE_SHOP));
        //save state and preview states
    }

    void AdjustPreview()
    {
        // Missing keys read as 0, so with nothing parked the add-ons reset to none.
        int speedAdd = PlayerPrefs.GetInt(LOCKER_PREVIEW_SPEED,0);
        int ollieAdd = PlayerPrefs.GetInt(LOCKER_PREVIEW_OLLIE,0);
        int balanceAdd = PlayerPrefs.GetInt(LOCKER_PREVIEW_BALANCE,0);
        int spinAdd = PlayerPrefs.GetInt(LOCKER_PREVIEW_SPIN,0);
        CharacterProfile charProfile = CharacterProfile.ALL_PROFILES[characterIndex];
        currentProfile.charactersAddOn[characterIndex].speedAddOn = speedAdd;
        currentProfile.charactersAddOn[characterIndex].ollieAddOn = ollieAdd;
        currentProfile.charactersAddOn[characterIndex].balanceAddOn = balanceAdd;
        currentProfile.charactersAddOn[characterIndex].spinAddOn = spinAdd;

        UpdateSpeedBar(charProfile.SPEED + currentProfile.profile.GetSpeedByCharacter(characterIndex) + currentProfile.charactersAddOn[characterIndex].speedAddOn, true);
        UpdateOllieBar(charProfile.OLLIE + currentProfile.profile.GetOllieByCharacter(characterIndex) + currentProfile.charactersAddOn[characterIndex].ollieAddOn, true);
        UpdateBalanceBar(charProfile.BALANCE + currentProfile.profile.GetBalanceByCharacter(characterIndex) + currentProfile.charactersAddOn[characterIndex].balanceAddOn, true);
        UpdateSpinBar(charProfile.SPIN + currentProfile.profile.GetSpinByCharacter(characterIndex) + currentProfile.charactersAddOn[characterIndex].spinAddOn, true);

        // Unlike PreviewTotalPTS, no extra step is subtracted, because nothing is being bought at
        // this point.
        int pts = 0;
        pts += currentProfile.charactersAddOn[characterIndex].spinAddOn / 5 * PLAYER_CONST.EXP_DEDUCTION;
        pts += currentProfile.charactersAddOn[characterIndex].speedAddOn / 5 * PLAYER_CONST.EXP_DEDUCTION;
        pts += currentProfile.charactersAddOn[characterIndex].ollieAddOn / 5 * PLAYER_CONST.EXP_DEDUCTION;
        pts += currentProfile.charactersAddOn[characterIndex].balanceAddOn / 5 * PLAYER_CONST.EXP_DEDUCTION;
        
        pts = currentProfile.profile.ExpPoint - pts;
        expText.Text = pts.ToString() + " EXP";
        ResetPrevRecord();
    }

    /// <summary>
    /// Clears the current character's pending add-ons and restores the EXP label from the profile.
    /// </summary>
    public void CancelUpgrade()
    {
        currentProfile.charactersAddOn[characterIndex].speedAddOn = 0;
        currentProfile.charactersAddOn[characterIndex].ollieAddOn = 0;
        currentProfile.charactersAddOn[characterIndex].balanceAddOn = 0;
        currentProfile.charactersAddOn[characterIndex].spinAddOn = 0;
        ConfigProfile();
    }

    /// <summary>
    /// CancelInvoke restarts the hide timer, so rapid purchases keep the label up until 1.5 s after
    /// the last one.
    /// </summary>
    void ShowPTSDeduction(int pts)
    {
        expSubText.SendMessage("Hide", false);
        expSubText.Text = "-" + pts.ToString() + " EXP";
        CancelInvoke("HidePTSDeduction");
        Invoke("HidePTSDeduction",1.5f);
    }

    void HidePTSDeduction()
    {
        expSubText.SendMessage("Hide", true);
    }

    /// <summary>
    /// Runs 2 s after SaveUpgrade to hide the deduction label and show the new total.
    /// </summary>
    void UpdateProfileExp()
    {
        expSubText.SendMessage("Hide",true);
        ConfigProfile();
    }

    /// <summary>
    /// Commits each pending add-on to the profile, charges EXP_DEDUCTION per 5 points of every
    /// stat, then zeroes the pending values. Example: EXP_DEDUCTION 10 with speed 10 and balance 5
    /// pending costs 20 + 10 = 30 EXP.
    /// </summary>
    public void SaveUpgrade()
    {
        currentProfile.profile.UpgradeCharacterSpeed(characterIndex,currentProfile.charactersAddOn[characterIndex].speedAddOn);
        currentProfile.profile.UpgradeCharacterOllie(characterIndex,currentProfile.charactersAddOn[characterIndex].ollieAddOn);
        currentProfile.profile.UpgradeCharacterBalance(characterIndex,currentProfile.charactersAddOn[characterIndex].balanceAddOn);
        currentProfile.profile.UpgradeCharacterSpin(characterIndex,currentProfile.charactersAddOn[characterIndex].spinAddOn);
        totalPTSDeducted = 0;
        totalPTSDeducted += currentProfile.charactersAddOn[characterIndex].spinAddOn / 5 * PLAYER_CONST.EXP_DEDUCTION;
        totalPTSDeducted += currentProfile.charactersAddOn[characterIndex].speedAddOn / 5 * PLAYER_CONST.EXP_DEDUCTION;
        totalPTSDeducted += currentProfile.charactersAddOn[characterIndex].ollieAddOn  / 5 * PLAYER_CONST.EXP_DEDUCTION;
        totalPTSDeducted += currentProfile.charactersAddOn[characterIndex].balanceAddOn / 5 * PLAYER_CONST.EXP_DEDUCTION;
        
        //RESET
        currentProfile.charactersAddOn[characterIndex].speedAddOn = 0;
        currentProfile.charactersAddOn[characterIndex].ollieAddOn = 0;
        currentProfile.charactersAddOn[characterIndex].balanceAddOn = 0;
        currentProfile.charactersAddOn[characterIndex].spinAddOn = 0;

        // The deduction label shows only when something was bought; UpdateProfileExp hides it.
        if(totalPTSDeducted > 0)
        {
            expSubText.SendMessage("Hide", false);
            expSubText.Text = "-" + totalPTSDeducted.ToString() + " EXP";
        }
        currentProfile.profile.ExpPoint -= totalPTSDeducted;
        Invoke("UpdateProfileExp",2f);
    }

    /// <summary>
    /// Shows the tutorial under this object and points the back events at OnTutorialClose, so back
    /// closes the tutorial instead of leaving the screen.
    /// </summary>
    void OnGoToTutorial()
    {
        PlaySoundById(UISound.CLICK_SOUND);
        GameObject tutorialsGO = CONST.ShowTutorial();
        tutorialsGO.transform.parent = this.transform;
        RRXperiaController.xperiaReturn -= OnBack;
        RRXperiaController.xperiaDeviceBack -= OnBack;
        RRXperiaController.xperiaReturn += OnTutorialClose;
        RRXperiaController.xperiaDeviceBack += OnTutorialClose;

    }

    /// <summary>
    /// Points the back events at OnBack again, so the next back press takes the normal route.
    /// </summary>
    void OnTutorialClose()
    {
        RRXperiaController.xperiaReturn -= OnTutorialClose;
        RRXperiaController.xperiaDeviceBack -= OnTutorialClose;
        RRXperiaController.xperiaReturn += OnBack;
        RRXperiaController.xperiaDeviceBack += OnBack;
    }
}
