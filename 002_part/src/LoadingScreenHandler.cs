/*
 * Shows a loading screen that persists across scene loads, rotating through four prefab variants
 * for the current UI type and saving the last choice in PlayerPrefs, then writes a random
 * uppercase tip into its TIPS child.
 */
using UnityEngine;

public class LoadingScreenHandler : MonoBehaviour
{
	
	string IPHONE_PREFAB = "Prefabs/UI/_LoadingScreen/480/LOADING_0";
	string RETINA_PREFAB = "Prefabs/UI/_LoadingScreen/960/LOADING_0";
	string IPAD_PREFAB = "Prefabs/UI/_LoadingScreen/1024/LOADING_0";
	string OTHERS_PREFAB = "Prefabs/UI/_LoadingScreen/other/LOAING_0";
	
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		
		int index = PlayerPrefs.GetInt(CONST.KEY_LOADING_INDEX, 0) ;
		// A stored 3 becomes 0, which loads suffix 1, so the suffixes cycle 1 to 4.
		index = (index + 1) % 4;
		
		RRDebug.Log(index);
		GameObject obj = null;
		if (CONST.GAME_UI == UIType.UIIphone)
		{
			obj = Instantiate(Resources.Load(IPHONE_PREFAB + (index+1).ToString())) as GameObject;
		}
		else if (CONST.GAME_UI == UIType.UIRetina) {
			obj = Instantiate(Resources.Load(RETINA_PREFAB + (index+1).ToString())) as GameObject;
		}
		else if (CONST.GAME_UI == UIType.UIIpad) {
			obj = Instantiate(Resources.Load(IPAD_PREFAB + (index+1).ToString())) as GameObject;
		}
		else {
			obj = Instantiate(Resources.Load(OTHERS_PREFAB + (index+1).ToString())) as GameObject;
		}
		
		
		// Parenting lets the screen persist with this object.
		obj.transform.parent = transform;
		
		// Saving the index lets the next load show the following variant.
		PlayerPrefs.SetInt(CONST.KEY_LOADING_INDEX, index);
	}
	
	// Use this for initialization
	void Start ()
	{
		UnityEngine.Random.seed = Time.frameCount;
		GameObject tipsGO = Utils.FindChildByName(gameObject, "TIPS");
		SpriteText tipsText = tipsGO.GetComponent<SpriteText>();
		// Range's int upper bound is exclusive, so the index stays below the tip count.
		tipsText.Text = EN_LANG.TIPS_STRING[ UnityEngine.Random.Range(0, EN_LANG.TIPS_STRING.Length) ].ToUpper();
	}
}
