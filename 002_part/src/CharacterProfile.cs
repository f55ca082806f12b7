/*
 * Holds one playable character's fixed stats and texture names, and builds that character's 3D
 * model wearing the chosen gear. GenerateProfile fills the shared ALL_PROFILES table, and each
 * constructor gets its data from PLAYER_CONST.InitCharacterProfile. GetCharacterModel instantiates
 * the prefab, records the chosen indices and finds the five gear materials by name, then
 * ApplySettings loads their textures. The texture getters reuse the indices recorded by the most
 * recent GetCharacterModel call.
 */
using UnityEngine;


public class CharacterProfile {

	public static CharacterProfile[] ALL_PROFILES = new CharacterProfile[PLAYER_CONST.TOTAL_CHAR];

	public GameObject GetCharacterModel(int outfitIndex,int boardIndex,int truckIndex,int wheelIndex,int shoeIndex,StanceType stanceType,string lmPath,bool diffFast){
		// The prefab is loaded only on the first call and then cached, so later calls re-skin the
		// same instance instead of creating another.
		if (characterGO == null){
			characterGO = Object.Instantiate (Resources.Load (PLAYER_CONST.PREFAB_PATH + PREFAB_NAME)) as GameObject;
		}


		this.stanceType = stanceType;
		this.outfitIndex = outfitIndex;
		this.boardIndex = boardIndex;
		this.truckIndex = truckIndex;
		this.wheelIndex = wheelIndex;
		this.shoeIndex = shoeIndex;
		this.lmPath = lmPath;

		// Each renderer's material is matched by a substring of its name. The prefab needs a match
		// for each of outfit_mat, board_mat, wheel_mat, truck_mat and shoe_mat, because
		// ApplySettings writes to all five. When two renderers match the same substring, the later
		// one in the list wins.
		RENDERER_LIST = characterGO.GetComponentsInChildren<Renderer> ();
		foreach (Renderer r in RENDERER_LIST){
			// Reading Renderer.material gives each renderer its own material instance, so the
			// shader swap here and the textures set later change this model only, not the shared
			// asset.
			if(diffFast){
				r.material.shader = Shader.Find ("Legacy Shaders/Diffuse Fast");
			}
			if(r.material.name.IndexOf("outfit_mat") > -1){
				outfitMat = r.material;
			}
			else if(r.material.name.IndexOf("board_mat") > -1 ){
				boardMat = r.material;
			}
			else if(r.material.name.IndexOf("wheel_mat") > -1 ){
				wheelMat = r.material;
			}
			else if(r.material.name.IndexOf("truck_mat") > -1 ){
				truckMat = r.material;
			}
			else if(r.material.name.IndexOf("shoe_mat") > -1 ){
				shoeMat = r.material;
			}
		}
	
		ApplySettings (diffFast);

		return characterGO;
	}

	/// <summary>
	/// Uses the outfitIndex stored by the last GetCharacterModel call; before any such call it is
	/// 0.
	/// </summary>
	public Texture GetOFTexture(){
		string picPath = PLAYER_CONST.TEXTURE_PATH + CONST.CHARACTER_BODY + "/outfits/" + OUT_FIT_TEXTURE [outfitIndex];
		return Utils.LoadTexture (picPath);
	}

	public Texture GetOFGoofyVersion(){
		string picPath = PLAYER_CONST.TEXTURE_PATH + CONST.CHARACTER_BODY + "/outfits/" + OUT_FIT_TEXTURE [outfitIndex];
		picPath += "_GOOFY";
		return Utils.LoadTexture (picPath);
	}

	public Texture GetBoardTexture(){
		// Board files are numbered from 1, so boardIndex 0 loads BOARD_1.
		string picPath = PLAYER_CONST.TEXTURE_PATH + CONST.SKATE_BOARD + "/boards/BOARD_"+(boardIndex+1);
		return Utils.LoadTexture (picPath);
	}

	public Texture GetBoardGoofyVersion(){
		string picPath = PLAYER_CONST.TEXTURE_PATH + CONST.SKATE_BOARD + "/boards/BOARD_"+(boardIndex+1);
		picPath += "_GOOFY";
		return Utils.LoadTexture (picPath);
	}

	private void ApplySettings(bool diffFast){
		string outfitPath = PLAYER_CONST.TEXTURE_PATH+CONST.CHARACTER_BODY+"/outfits/"+OUT_FIT_TEXTURE[outfitIndex];
		string shoesPath = PLAYER_CONST.TEXTURE_PATH+CONST.CHARACTER_SHOE+"/shoes/"+SHOES_TEXTURE[shoeIndex];
		string boardPath = PLAYER_CONST.TEXTURE_PATH+CONST.SKATE_BOARD+"/boards/BOARD_"+(boardIndex+1);
		string truckPath = PLAYER_CONST.TEXTURE_PATH+CONST.TRUCKS_BOARD+"/trucks/TRUCKS_"+(truckIndex+1);
		string wheelPath = PLAYER_CONST.TEXTURE_PATH+CONST.WHEELS_BOARD+"/wheels/WHEELS_"+(wheelIndex+1);

		// Only the outfit and board have a stance variant: for Goofy they get the _GOOFY suffix,
		// while trucks, wheels and shoes keep one texture.
		if (stanceType == StanceType.Goofy) {
			outfitPath += "_GOOFY";
			boardPath += "_GOOFY";
		}

		outfitMat.mainTexture = Utils.LoadTexture (outfitPath);
		boardMat.mainTexture = Utils.LoadTexture (boardPath);
		truckMat.mainTexture = Utils.LoadTexture (truckPath);
		wheelMat.mainTexture = Utils.LoadTexture (wheelPath);
		shoeMat.mainTexture = Utils.LoadTexture (shoesPath);

		// The light texture from lmPath is bound to each material's _LightTex only when the fast
		// diffuse shader was not swapped in.
		if (!diffFast) {
			Texture lmTexture = Utils.LoadTexture (lmPath);

			outfitMat.SetTexture ("_LightTex", lmTexture);
			boardMat.SetTexture ("_LightTex", lmTexture);
			truckMat.SetTexture ("_LightTex", lmTexture);
			wheelMat.SetTexture ("_LightTex", lmTexture);
			shoeMat.SetTexture ("_LightTex", lmTexture);
		}
	}

	#region parameters
	public int CHAR_ID;

	public float SPEED = 60;
	public float OLLIE = 60;
	public float BALANCE = 60;
	public float SPIN = 60;

	public string PREFAB_NAME = string.Empty;
	public int MAX_OUTFIT = 2;
	public int MAX_SHOE = 2;
	public string[] OUT_FIT_TEXTURE;
	public string[] SHOES_TEXTURE;
	public Renderer[] RENDERER_LIST;
	#endregion
	#region testing properties
	private GameObject characterGO;
	private Material outfitMat;
	private Material boardMat;
	private Material truckMat;
	private Material wheelMat;
	private Material shoeMat;

	private StanceType stanceType;

	private int outfitIndex;
	private int boardIndex;
	private int truckIndex;
	private int wheelIndex;
	private int shoeIndex;

	private string lmPath = string.Empty;
	#endregion

	public CharacterProfile (int profileId){
		// All field values come from PLAYER_CONST.InitCharacterProfile. An id outside 0 to 7 keeps
		// the defaults below and leaves both texture arrays null.
		PLAYER_CONST.InitCharacterProfile (profileId,this);	
	}

	/// <summary>
	/// Must run before ALL_PROFILES is read, because the array starts with TOTAL_CHAR null entries.
	/// Calling it again replaces every profile and drops each cached model.
	/// </summary>
	public static void GenerateProfile(){
		for (int idx = 0; idx < PLAYER_CONST.TOTAL_CHAR; idx++) {
			ALL_PROFILES[idx] = new CharacterProfile(idx);
		}
	}
}
