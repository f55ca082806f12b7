// Stand-in for the Android expansion-file (OBB) downloader plug-in. The expansion-file path is a folder on
// this machine (setting OBB_PATH, default ./obb); FetchOBB creates the main file there after a short time
// (setting OBB_FETCH_SECONDS, default 2 s of game time).
using System.IO;
using UnityEngine;

public static class GooglePlayDownloader
{
	public const string MainFileName = "main.1.obb";

	public static bool RunningOnAndroid() { return Application.platform == RuntimePlatform.Android; }

	public static string GetExpansionFilePath()
	{
		string path = Path.GetFullPath(Settings.Get("OBB_PATH", "obb"));
		Directory.CreateDirectory(path);
		return path;
	}

	public static string GetMainOBBPath(string expansionFilePath) { return Existing(expansionFilePath, MainFileName); }
	public static string GetPatchOBBPath(string expansionFilePath) { return Existing(expansionFilePath, "patch.1.obb"); }

	static string Existing(string folder, string name)
	{
		if (folder == null) return null;
		string file = Path.Combine(folder, name);
		return File.Exists(file) ? file : null;
	}

	public static void FetchOBB()
	{
		string folder = GetExpansionFilePath();
		float seconds = float.Parse(Settings.Get("OBB_FETCH_SECONDS", "2"), System.Globalization.CultureInfo.InvariantCulture);
		Debug.Log("GooglePlayDownloader: fetching the expansion file into " + folder);
		GameObject fetcher = new GameObject("GooglePlayDownloaderFetch");
		Object.DontDestroyOnLoad(fetcher);
		fetcher.AddComponent<Fetch>().Begin(Path.Combine(folder, MainFileName), seconds);
	}

	class Fetch : MonoBehaviour
	{
		public void Begin(string file, float seconds) { StartCoroutine(Download(file, seconds)); }

		System.Collections.IEnumerator Download(string file, float seconds)
		{
			yield return new WaitForSeconds(seconds);
			File.WriteAllText(file, "expansion file stand-in\n");
			Debug.Log("GooglePlayDownloader: expansion file ready");
			Destroy(gameObject);
		}
	}
}
