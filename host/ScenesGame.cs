// The six level scenes: one blank placeholder level they share. It holds the objects the in-game scripts
// find by name (the proxies the engine moves, the start and respawn nodes, one rail's nodes, the pick-ups
// and the areas as boxes, one flat floor box under `collision`), the main camera, the scene's components
// (GameController, SkatingGUIHandler, SkatingScoreHandler, the level's UI manager, the voice-over handler
// when none is kept from before), the cinematic bars (they slide in as the level opens) and the
// touch-to-skip object, which starts the run on the first touch or key, slides the bars out and goes,
// as the level's cinematic does.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>Where the run starts (the spawn is 5 units below it, on the floor).</summary>
	public static readonly Vector3 LevelStart = new Vector3(0, 5, -200);

	static partial void RegisterGame()
	{
		foreach (string level in new[] { CONST.LEVEL_1, CONST.LEVEL_2, CONST.LEVEL_3, CONST.LEVEL_4, CONST.LEVEL_5, CONST.LEVEL_6 })
			Engine.Scenes[level] = BuildLevel;
	}

	static GameObject Node(string name, Transform parent, Vector3 position, params System.Type[] components)
	{
		GameObject go = new GameObject(name, components);
		go.transform.parent = parent;
		go.transform.position = position;
		return go;
	}

	static void BuildLevel()
	{
		new GameObject("UIManager", typeof(RRUIManager));
		if (SkatingVoiceOverHandler.Instance == null) new GameObject("SkatingVoiceOverHandler", typeof(AudioSource), typeof(SkatingVoiceOverHandler));
		GameObject camera = new GameObject("Main Camera", typeof(Camera));
		camera.tag = "MainCamera";
		new GameObject("Char_Lmap_controller");
		Node("stopfallbox_box", null, new Vector3(0, -50, 0));

		Transform main = new GameObject("proxy_main").transform;
		Node("proxy_terrainmapper", main, new Vector3(0, 6, 0)).transform.localEulerAngles = new Vector3(90, 0, 0);
		Node("proxy_colbox_f", main, Vector3.zero);
		Node("proxy_colbox_b", main, Vector3.zero).transform.localEulerAngles = new Vector3(0, 180, 0);
		Node("proxy_colbox_l", main, Vector3.zero);
		Node("proxy_colbox_r", main, Vector3.zero);
		Node("proxy_campos_end", main, new Vector3(0, 3, 6));
		Transform cambox = new GameObject("proxy_cambox_root").transform;
		Node("proxy_cambox_tail", cambox, new Vector3(0, 4, -8));
		for (int i = 1; i <= 3; i++) Node("proxy_campos_" + i, cambox, new Vector3(0, 4, -8 * i));
		foreach (string name in new[] { "proxy_surface_rot", "proxy_surface_rotation", "proxy_switch_pointer", "proxy_balance", "proxy_r360", "proxy_node_follow" })
			new GameObject(name);

		Node("startPosition01", null, LevelStart);
		Transform respawn = new GameObject("restart").transform;
		Node("respawn01", respawn, LevelStart);
		Node("floor", new GameObject("collision").transform, new Vector3(0, -0.5f, 0)).transform.localScale = new Vector3(20000, 1, 20000);
		// one straight rail, to the right of the start, running forward
		Transform rail = new GameObject("raildata").transform;
		for (int i = 0; i < 8; i++) Node("node" + (i + 1), rail, new Vector3(3, 0.5f, LevelStart.z + 100 + 30 * i));

		// the pick-ups and areas lie ahead on the skater's way; raycasts pass through them
		Transform environment = new GameObject("environment").transform;
		for (int i = 1; i <= 4; i++) Area("pickup_000" + i + "_mesh", environment, new Vector3(0, 1, LevelStart.z + 300 + 40 * i));
		Area("secret_area", environment, new Vector3(0, 1, LevelStart.z + 500));
		Area("special_trick_area", environment, new Vector3(0, 1, LevelStart.z + 540));
		// the levels track selection marks for two areas hold a second one just after the first
		if (CONST.TRICK_TYPE == SpecialTrickType.DoubleArea) Area("special_trick_area2", environment, new Vector3(0, 1, LevelStart.z + 570));

		new GameObject("GameController", typeof(GameController));
		new GameObject("SkatingGUIHandler", typeof(SkatingGUIHandler));
		new GameObject("SkatingScoreHandler", typeof(SkatingScoreHandler));
		GameObject bars = new GameObject("CINEMATIC_BARS");
		Node("CINEMATIC_TOP", bars.transform, Vector3.zero);
		Node("CINEMATIC_BOTTOM", bars.transform, Vector3.zero);
		bars.AddComponent<ShowCinematic>();
		GameObject skip = new GameObject("TouchToSkip", typeof(LevelStarter));
		skip.GetComponent<LevelStarter>().bars = bars;
		TouchToSkip touch = skip.AddComponent<TouchToSkip>();
		touch.targetListener = skip;
		touch.targetMessage = "StartGame";
	}

	static void Area(string name, Transform parent, Vector3 position)
	{
		GameObject go = Node(name, parent, position, typeof(MeshRenderer));
		go.layer = 2;
		go.transform.localScale = new Vector3(4, 2, 4);
	}
}

/// <summary>The level's cinematic: the touch-to-skip object's target, which starts the run once, hides the
/// bars and goes.</summary>
public class LevelStarter : MonoBehaviour
{
	public GameObject bars;

	void StartGame()
	{
		GameController.INSTANCE.StartGame();
		bars.AddComponent<HideCinematic>();
		Destroy(gameObject);
	}
}
