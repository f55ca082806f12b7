using System.Collections;
using UnityEngine;

/// <summary>
/// Base of every menu screen: instantiates the screen's prefab for the UI size in Awake, loads the next
/// scene through the dummy loading scene, plays UI sounds and keeps the pad navigation table.
/// </summary>
public class UIController : MonoBehaviour
{
	/// <summary>The same values as the controls' CONTROL_STATE: they travel through SetControlState.</summary>
	public enum ControlState
	{
		NORMAL,
		OVER,
		ACTIVE,
		DISABLED,
	}
	
	protected string prefab480;
	protected string prefab960;
	protected string prefab1024;
	
	protected GameObject prefabGO;
	
	/// <summary>Set while a scene load is on its way; cleared by the next screen.</summary>
	public static bool isLoading = false;
	
	protected ArrayList navButtonList = new ArrayList();
	protected int navIndex = 0;
	protected UIButtonNavigation currentNav;
	
	public virtual void Awake()
	{
		isLoading = false;
		CreateInstance();
	}
	
	public virtual void Start()
	{
		isLoading = false;
		
		// the loading screen was kept over the load; the new screen is up now
		LoadingScreenHandler[] toDestroy = (LoadingScreenHandler[])FindObjectsOfType(typeof(LoadingScreenHandler));
		foreach (LoadingScreenHandler child in toDestroy)
		{
			Destroy(child.gameObject);
		}
	}
	
	public virtual void Update()
	{
	}
	
	protected void CreateInstance()
	{
		string prefabName = prefab960;
		if (CONST.GAME_UI == UIType.UIIphone)
		{
			prefabName = prefab480;
		}
		else if (CONST.GAME_UI == UIType.UIIpad)
		{
			prefabName = prefab1024;
		}
		
		prefabGO = (GameObject)Instantiate(Resources.Load("Prefabs/UI/" + prefabName));
		prefabGO.transform.localScale = new Vector3(CONST.DELTA_RATIO, 1, 1);
	}
	
	protected IEnumerator LoadLevelByName(string levelName)
	{
		isLoading = true;
		PlayerPrefs.SetString(CONST.KEY_PREV_SCENE, Application.loadedLevelName);
		PlayerPrefs.SetString(CONST.KEY_CURRENT_SCENE, levelName);
		yield return null;
		
		Application.LoadLevel(CONST.DUMMY_SCENE);
	}
	
	protected void PlaySoundById(UISound id)
	{
		UISoundController.GetInstance().PlaySoundById(id);
	}
	
	protected void AddNavButton(GameObject owner, GameObject left, GameObject right, GameObject up, GameObject down, string callBack)
	{
		navButtonList.Add(new UIButtonNavigation(owner, left, right, up, down, callBack));
	}
	
	/// <summary>
	/// The entry of the neighbour in that direction. An owner may have several entries with other
	/// neighbours: the first neighbour that is shown wins.
	/// </summary>
	protected UIButtonNavigation GetNavigationObject(GameObject owner, XperiaNavDirection direction)
	{
		foreach (UIButtonNavigation nav in navButtonList)
		{
			if (nav.owner != owner)
			{
				continue;
			}
			
			GameObject next = nav.leftNav;
			if (direction == XperiaNavDirection.Right)
			{
				next = nav.rigthNav;
			}
			else if (direction == XperiaNavDirection.Up)
			{
				next = nav.upNav;
			}
			else if (direction == XperiaNavDirection.Down)
			{
				next = nav.downNav;
			}
			
			if (next == null)
			{
				continue;
			}
			
			SpriteRoot sprite = next.GetComponent<SpriteRoot>();
			if (sprite != null && sprite.IsHidden())
			{
				continue;
			}
			
			UIButtonNavigation found = GetNavigationObject(next);
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}
	
	protected UIButtonNavigation GetNavigationObject(GameObject owner)
	{
		foreach (UIButtonNavigation nav in navButtonList)
		{
			if (nav.owner == owner)
			{
				return nav;
			}
		}
		return null;
	}
}
