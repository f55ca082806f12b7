/*
 * Shows the congratulations screen and sends the player on to the session result scene. Awake
 * names the three resolution prefabs before the base class runs, and Start wires the single
 * continue button, starts UI music and logs an analytics event. The Xperia pad events move an OVER
 * highlight through the registered navigation buttons, and select invokes the highlighted button's
 * callback, but only while no popup is open.
 */
using UnityEngine;

public class CongratsHandler : UIController
{
	public override void Awake(){
		prefab480 = "CONGRATS_480";
		prefab960 = "CONGRATS_960";
		prefab1024 = "CONGRATS_1024";
		
		base.Awake();
	}
	
	public override void Start(){
		base.Start();
		RRUIButton buttonCode = null;
		
		GameObject btnGO = Utils.FindChildByName(prefabGO,"BTN_CONTINUE");
		buttonCode = btnGO.GetComponent<RRUIButton>();
		buttonCode.scriptWithMethodToInvoke = this;
		buttonCode.methodToInvoke = "OnContinue";
		
		UISoundController.GetInstance().PlayUIMusic();
		
		LocalyticsAndroid.tagEvent("Congrats_Screen");
		
		AddNavButton(btnGO,null,null,null,null,"OnContinue");
	}
	
	private void OnContinue(){
		// A scene load already under way makes repeated presses do nothing.
		if(isLoading) return;
		PlaySoundById(UISound.BACK_SOUND);
		
		StartCoroutine(LoadLevelByName(CONST.SESSION_RESULT));
	}
	
	/// <summary>
	/// The handlers subscribed here must match the ones OnDisable removes, so a disabled screen
	/// never gets static pad events.
	/// </summary>
	private void OnEnable(){
		RRXperiaController.xperiaNavigationChanged += OnChangeNavigation;
		RRXperiaController.xperiaPadOpened += OnGamePadOpen;
		RRXperiaController.xperiaPadClosed += OnGamePadClose;
		RRXperiaController.xperiaSelect += OnItemSelect;
		
		if(RRXperiaController.KeypadVisible)
		{
			// The short delay presumably lets Start finish filling navButtonList before the first
			// button is highlighted.
			Invoke("OnGamePadOpen",0.5f);
		}
	}
	
	private void OnDisable(){
		RRXperiaController.xperiaNavigationChanged -= OnChangeNavigation;
		RRXperiaController.xperiaPadOpened -= OnGamePadOpen;
		RRXperiaController.xperiaPadClosed -= OnGamePadClose;
		RRXperiaController.xperiaSelect -= OnItemSelect;
	}
	
	private void OnGamePadOpen()
	{
		if(navButtonList.Count > 0 && !PopUpController.GetInstance().IsPopupActive())
		{
			// navIndex picks the starting button, and every later handler reads the currentNav set
			// here.
			currentNav = navButtonList[navIndex] as UIButtonNavigation;
			currentNav.owner.SendMessage("SetControlState",UIController.ControlState.OVER);
		}
	}
	
	private void OnGamePadClose()
	{
		if(navButtonList.Count > 0 && !PopUpController.GetInstance().IsPopupActive())
		{
			currentNav.owner.SendMessage("SetControlState",UIController.ControlState.NORMAL);
		}
	}
	
	private void OnItemSelect()
	{
		MonoBehaviour.print("OnItemSelect -> currentNav.callBack");
		
		if(!PopUpController.GetInstance().IsPopupActive())
			SendMessage(currentNav.callBack);
	}
	
	private void OnChangeNavigation(XperiaNavDirection direction){
		if(navButtonList.Count > 0 && !PopUpController.GetInstance().IsPopupActive())
		{
			UIButtonNavigation temp = GetNavigationObject(currentNav.owner,direction);
			if(temp != null)
			{
				currentNav.owner.SendMessage("SetControlState",UIController.ControlState.NORMAL);
				currentNav = temp;
				currentNav.owner.SendMessage("SetControlState",UIController.ControlState.OVER);
			}
			else
			{
				MonoBehaviour.print("OnChangeNavigation -> " + direction+ " no Nav!");
			}
		}
	}
}
