/*
 * Shows one of seven tutorial pages under the PAGES child, paged by the arrow buttons, each page's
 * own toggle button, a horizontal swipe or an Xperia gamepad. Paging goes through OnLeft or
 * OnRight, which wrap pageIndex and call SyncPage. SyncPage also records which pages have been
 * shown and closes the screen once all seven have been. Gamepad input arrives through static
 * RRXperiaController events attached only while enabled.
 */
using UnityEngine;

public class TutorialHandler : UIController
{
    private int pageIndex = 0;
	private int pageCount = 0;
	/// <summary>
	/// One flag per page; pageCount counts distinct pages shown, each at most once.
	/// </summary>
	private bool[] seenPages = new bool[7];
    private GameObject pagesGO;
    private bool startedTouch = false;
    private Rect swipeArea = new Rect(0f, 0f, 827f, 480f);
    private Vector2 touchStartPoint;
    private Vector2 touchEndPoint;
	
    void Awake()
    {
        GameObject btn;
		UIButton button;
		GameObject closeBtn;
		GameObject prevBtn;
		GameObject nextBtn;
        
        btn = Utils.FindChildByName(gameObject, "BTN_CLOSE");
		closeBtn = btn;
		button = btn.GetComponent<UIButton>();
		button.scriptWithMethodToInvoke = this;
		button.methodToInvoke = "OnClose";
		
        btn = Utils.FindChildByName(gameObject, "BTN_PREV_ARROW");
		prevBtn = btn;
		button = btn.GetComponent<UIButton>();
		button.scriptWithMethodToInvoke = this;
		button.methodToInvoke = "OnLeft";
		
        btn = Utils.FindChildByName(gameObject, "BTN_NEXT_ARROW");
		nextBtn = btn;
		button = btn.GetComponent<UIButton>();
		button.scriptWithMethodToInvoke = this;
		button.methodToInvoke = "OnRight";
		
        pagesGO = Utils.FindChildByName(gameObject, "PAGES");
        
        swipeArea.x *= CONST.WIDTH_RATIO;
		swipeArea.y *= CONST.HEIGHT_RATIO;
		
		swipeArea.width *= CONST.WIDTH_RATIO;
		swipeArea.height *= CONST.HEIGHT_RATIO;
		
		// Registers each button with its neighbour buttons and the message name OnItemSelect sends
		// for it.
		AddNavButton(nextBtn, prevBtn, null, closeBtn, null, "OnRight");
		AddNavButton(prevBtn, null, nextBtn, closeBtn, null, "OnLeft");
		AddNavButton(closeBtn, null, null, null, nextBtn, "OnClose");
    }

    void Start()
    {
        // Shows the first page and marks it seen, so pageCount starts at 1; no button is
        // highlighted until OnGamePadOpen runs.
        SyncPage();
    }
	
	void OnEnable()
	{
		// Attached here and detached in OnDisable, so a disabled or destroyed screen stops
		// receiving these static events.
		RRXperiaController.xperiaNavigationChanged += OnChangeNavigation;
		RRXperiaController.xperiaPadOpened += OnGamePadOpen;
		RRXperiaController.xperiaPadClosed += OnGamePadClose;
		RRXperiaController.xperiaSelect += OnItemSelect;
		RRXperiaController.xperiaReturn += OnClose;
		RRXperiaController.xperiaDeviceBack += OnClose;
		
		if (RRXperiaController.KeypadVisible)
		{
			Invoke("OnGamePadOpen", 0.5f);
		}
	}
	
	void OnDisable()
	{
		RRXperiaController.xperiaNavigationChanged -= OnChangeNavigation;
		RRXperiaController.xperiaPadOpened -= OnGamePadOpen;
		RRXperiaController.xperiaPadClosed -= OnGamePadClose;
		RRXperiaController.xperiaSelect -= OnItemSelect;
		RRXperiaController.xperiaReturn -= OnClose;
		RRXperiaController.xperiaDeviceBack -= OnClose;
	}
	
	private void FindNextNav()
	{
		// Picks the first button in list order whose SpriteRoot exists and is not hidden; if none
		// does, currentNav is unchanged.
		foreach (UIButtonNavigation btnNav in navButtonList)
		{
			SpriteRoot sprite = btnNav.owner.GetComponent<SpriteRoot>();
		
			if (sprite != null && ! sprite.IsHidden())
			{
				currentNav = btnNav;
				currentNav.owner.SendMessage("SetControlState", ControlState.OVER);
				break;
			}
		}
	}
	
	private void OnGamePadOpen()
	{
		if (navButtonList.Count > 0 && ! PopUpController.GetInstance().IsPopupActive())
		{
			FindNextNav();
		}
	}
	
	private void OnGamePadClose()
	{
		if (navButtonList.Count > 0 && currentNav != null && ! PopUpController.GetInstance().IsPopupActive())
		{
			currentNav.owner.SendMessage("SetControlState", ControlState.NORMAL);
			currentNav = null;
        }
	}
	
	private void OnItemSelect()
	{
		if (currentNav != null && ! PopUpController.GetInstance().IsPopupActive())
		{
			print ("OnItemSelect -> " + currentNav.callBack);
			SendMessage(currentNav.callBack);
        }
	}

	private void OnChangeNavigation(XperiaNavDirection direction)
	{
		if (navButtonList.Count > 0 && currentNav != null && ! PopUpController.GetInstance().IsPopupActive())
		{
			// A null result means no neighbour that way; the highlight stays put.
			UIButtonNavigation nav = GetNavigationObject(currentNav.owner, direction);
		
			if (nav != null)
			{
				currentNav.owner.SendMessage("SetControlState", ControlState.NORMAL);
		    	currentNav = nav;
	 			currentNav.owner.SendMessage("SetControlState", ControlState.OVER);
			}
			else
			{
				print ("OnChangeNavigation -> " + direction + " no Nav!");
			}
        }
	}
	
    private void OnClose()
    {
        UISoundController.GetInstance().PlaySoundById(UISound.CLICK_SOUND);
        // DontRequireReceiver avoids an error when no parent handles OnViewTrickClose.
        SendMessageUpwards("OnViewTrickClose", SendMessageOptions.DontRequireReceiver);
        Destroy(gameObject);
    }
	
	private void OnLeft()
	{
		UISoundController.GetInstance().PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
		// Adding 7 before the modulo keeps the index non-negative: from index 0 this gives 6, the
		// seventh page.
		pageIndex = (pageIndex - 1 + 7) % 7;
		SyncPage();
	}
	
	private void OnRight()
	{
		UISoundController.GetInstance().PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
		pageIndex = (pageIndex + 1) % 7;
		SyncPage();
	}
	
	private void SyncPage()
	{
		// The check runs before the current page is marked, so the screen closes on the page
		// change after the seventh distinct page: paging right from index 0, the sixth press marks
		// index 6 and makes pageCount 7, and the seventh press calls OnClose.
		if(pageCount == 7)
		{
			OnClose();
		}
	    GameObject visiblePage;
		UIStateToggleBtn btn;
		
		visiblePage = Utils.FindChildByName(pagesGO, "" + (pageIndex + 1));
		// Hide every page first, then unhide only the chosen one; the reverse order would leave
		// all pages hidden.
		pagesGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
		visiblePage.BroadcastMessage("Hide", false, SendMessageOptions.DontRequireReceiver);
		
		btn = visiblePage.GetComponent<UIStateToggleBtn>();
		btn.scriptWithMethodToInvoke = this;
		btn.methodToInvoke = "OnRight";
		// Revisiting a page leaves pageCount unchanged, so it reaches 7 only once every page has
		// been shown.
		if(!seenPages[pageIndex])
		{
			seenPages[pageIndex] = true;
			pageCount++;
		}
	}
	
	public void Update()
	{
		if (Input.touchCount > 0) {
            // Only check first touch event.
            Touch touch = Input.touches[0];

            if (touch.phase == TouchPhase.Began) {
                startedTouch = true;
                touchStartPoint = touch.position;
            }

            if (touch.phase == TouchPhase.Canceled) {
                startedTouch = false;
            }

            if (touch.phase == TouchPhase.Ended) {
                Vector2 offset = touch.position - touchStartPoint;
                // Only the end point is tested against swipeArea; the horizontal distance must
                // exceed CONST.LONG_SWIPE_DX, and a rightward swipe goes back a page.
                if (swipeArea.Contains(touch.position) && Mathf.Abs(offset.x) > CONST.LONG_SWIPE_DX) {
                    if(offset.x > 0f) {
                        SendMessage ("OnLeft");
					} else {
						SendMessage ("OnRight");
					}
                }
            }
        }
	}
}
