/*
 * Keeps the player on this scene until the Android expansion files exist, then opens the intro
 * scene. Start checks once and starts the fetch when the main file is missing. Update then polls
 * the same path every frame until it appears, and the flag stops a second scene load. After the
 * app has been paused once, each return shows the downloader texture full-screen.
 */
using UnityEngine;

public class DownloadObbExample : MonoBehaviour
{
    public GameObject downloader;

    private bool inistantiated = false;

    private bool wasPaused = false;

    void Awake()
    {
        downloader.SetActive(false);
    }

    void Start()
    {
        if (GooglePlayDownloader.RunningOnAndroid())
        {
            string expPath = GooglePlayDownloader.GetExpansionFilePath();
		
			if (expPath != null)
			{
				string mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
				string patchPath = GooglePlayDownloader.GetPatchOBBPath(expPath); 

				if (mainPath != null) {
					// OBBs have been downloaded.
					inistantiated = true;
			     	Application.LoadLevel("RR_Intro"); 
				}				
				else
					GooglePlayDownloader.FetchOBB();
        	}
        }
	}

    void Update()
    {
        if (!inistantiated)
        {
            string expPath = GooglePlayDownloader.GetExpansionFilePath();
            string mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);

            if (mainPath != null)
            {
                inistantiated = true;
                Application.LoadLevel("RR_Intro");
            }
        }
    }

    void OnApplicationPause(bool pauseStatus)
    {
        Debug.Log("OnApplicationPause --->>>>>>: " + pauseStatus);
        if (wasPaused)
        {
            downloader.SetActive(true);

            int screenWidth = Screen.width;
            int screenHeight = Screen.height;

            // For an 800x480 screen the inset is (-400, -240, 800, 480), which centres the texture
            // on its position.
            downloader.guiTexture.pixelInset = new Rect(-screenWidth / 2, -screenHeight / 2, screenWidth, screenHeight);
        }

        if (pauseStatus)
            wasPaused = true;
    }

	
}
