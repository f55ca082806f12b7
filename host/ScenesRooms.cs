// The locker rooms. The character room (character_mod) holds its 3D camera and the eight character
// models the editor hands to CharacterRoomHandler.characterModel: blank placeholders, each with
// SKATER_ROOT (the ui-idle and ui-gesture clips), the skater's outfit and shoe renderers and the board
// with its deck, truck and wheel renderers, found by material name. The skateboard room
// (skateboard_mod) holds the voice-over handler with its audio source.
using UnityEngine;

public static partial class Scenes
{
	static partial void RegisterRooms()
	{
		Engine.Scenes["character_mod"] = BuildCharacterRoom;
		Engine.Scenes["skateboard_mod"] = BuildSkateboardRoom;
	}

	static void BuildCharacterRoom()
	{
		new GameObject("UIManager", typeof(RRUIManager));
		new GameObject("3DCamera", typeof(Camera));
		GameObject room = new GameObject("CharacterRoom");
		room.SetActive(false);
		CharacterRoomHandler handler = room.AddComponent<CharacterRoomHandler>();
		for (int i = 0; i < handler.characterModel.Length; i++)
			handler.characterModel[i] = BuildCharacterModel("CHARACTER_" + (i + 1));
		room.SetActive(true);
	}

	static GameObject BuildCharacterModel(string name)
	{
		GameObject model = new GameObject(name);
		GameObject root = RoomChild(model, "SKATER_ROOT");
		root.AddComponent<Animation>().clips = "ui-idle:1,ui-gesture:1";
		RoomPart<SkinnedMeshRenderer>(root, "BODY", "outfit_mat");
		RoomPart<SkinnedMeshRenderer>(root, "SHOES", "shoe_mat");
		GameObject board = RoomChild(root, "BOARD");
		RoomPart<MeshRenderer>(board, "DECK", "board_mat");
		RoomPart<MeshRenderer>(board, "TRUCKS", "truck_mat");
		RoomPart<MeshRenderer>(board, "WHEELS", "wheel_mat");
		return model;
	}

	static GameObject RoomChild(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}

	static void RoomPart<T>(GameObject parent, string name, string material) where T : Renderer
	{
		RoomChild(parent, name).AddComponent<T>().material = new Material { name = material };
	}

	static void BuildSkateboardRoom()
	{
		new GameObject("UIManager", typeof(RRUIManager));
		new GameObject("SkatingVoiceOverHandler", typeof(AudioSource), typeof(SkatingVoiceOverHandler));
		new GameObject("SkateboardRoom", typeof(SkateboardRoomHandler));
	}
}
