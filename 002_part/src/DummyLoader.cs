using System;
using System.Collections;

using UnityEngine;

public class DummyLoader : MonoBehaviour
{
	bool isLoading = false;
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(!isLoading)
		{	
			isLoading = true;
			string nextScene = PlayerPrefs.GetString(CONST.KEY_CURRENT_SCENE,CONST.MAIN_MENU);
			StartCoroutine(LoadLevelByName(nextScene));
		}
	}
	
	public IEnumerator LoadLevelByName(string levelName)
	{
		// Clear all unsed resources
		GC.Collect();
		AsyncOperation async = Resources.UnloadUnusedAssets();
		yield return async;
		
		Application.LoadLevel(levelName);
	}
}
