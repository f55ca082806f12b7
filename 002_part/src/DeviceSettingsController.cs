/*
 * Loads, binds and releases level textures on the level's material assets, and records a device
 * class in the shared CONST.DEVICE_CLASS field. LoadLevelData loads every Material in
 * Materials/levels/ plus the level's folder name, loads that level's textures through
 * Utils.LoadTexture, and attaches them to materials picked by substring matches on their names.
 * UnloadLevelData loads the same material set, clears those texture slots and then asks Unity to
 * free unused assets. Calling it with the same index after LoadLevelData removes the material
 * references that loading added. DefineDeviceClass stands apart and writes only
 * CONST.DEVICE_CLASS.
 */
using System;
using UnityEngine;

/**
 * DeviceSettingsController
 *
 * This class applies device specific behaviour of the app.
 */

public class DeviceSettingsController :  MonoBehaviour
{


	// Constructor
	public DeviceSettingsController(  )
	{
		
	}

	// Unity monobehaviour entry function
	private void Awake(  )
	{
		// Renames the host GameObject to the runtime type name, "DeviceSettingsController" for
		// this class. GetType() returns the actual type, so a subclass would give the object its
		// own name. A name lookup such as GameObject.Find would then use this name.
		gameObject.name = GetType(  ).ToString();
	}

	// Classify device
	public static void DefineDeviceClass(  )
	{
		// The chain maps iPhoneSettings.generation to a DeviceClass. The first iPhone and first
		// iPod touch are slowest, the 3G and second iPod are slow, and the 3GS and third iPod are
		// medium. iPhone 4, fourth iPod and first iPad share the fast branch through ||. Every
		// generation not listed, including later ones, falls to the final else as ultra.
		if( iPhoneSettings.generation == iPhoneGeneration.iPhone )
		{
			CONST.DEVICE_CLASS = DeviceClass.SlowestDevice;
		}
		else if( iPhoneSettings.generation == iPhoneGeneration.iPodTouch1Gen )
		{
			CONST.DEVICE_CLASS = DeviceClass.SlowestDevice;
		}
		else if( iPhoneSettings.generation == iPhoneGeneration.iPhone3G )
		{
			CONST.DEVICE_CLASS = DeviceClass.SlowDevice;
		}
		else if( iPhoneSettings.generation == iPhoneGeneration.iPodTouch2Gen )
		{
			CONST.DEVICE_CLASS = DeviceClass.SlowDevice;
		}
		else if( iPhoneSettings.generation == iPhoneGeneration.iPhone3GS )
		{
			CONST.DEVICE_CLASS = DeviceClass.MediumDevice;
		}
		else if( iPhoneSettings.generation == iPhoneGeneration.iPodTouch3Gen )
		{
			CONST.DEVICE_CLASS = DeviceClass.MediumDevice;
		}
		else if( 
			iPhoneSettings.generation == iPhoneGeneration.iPhone4 || 
			iPhoneSettings.generation == iPhoneGeneration.iPodTouch4Gen ||
			iPhoneSettings.generation == iPhoneGeneration.iPad1Gen  )
		{
			CONST.DEVICE_CLASS = DeviceClass.FastDevice;
		}
		else
		{
			CONST.DEVICE_CLASS = DeviceClass.UltraDevice;
		}
		
		CONST.DEVICE_CLASS = DeviceClass.FastDevice;
	}


	// Load level related data into graphic memory
	public static void LoadLevelData( int levelIndex )
	{
		// The log and the load below build the same path, relative to a Resources folder. An index
		// outside CONST.LEVEL_DIR_NAME fails here, before anything is loaded.
		RRDebug.Log("Materials/levels/" + CONST.LEVEL_DIR_NAME[levelIndex]);
		// Only Material assets are returned, which is what lets the foreach loops below cast each
		// element to Material. If the folder holds none, the array is empty and the loops do
		// nothing. These are shared material assets, so setting a texture on one changes every
		// renderer that uses it.
		UnityEngine.Object[] allLevelMaterials = Resources.LoadAll( "Materials/levels/" + CONST.LEVEL_DIR_NAME[ levelIndex ], typeof( Material ) );
		RRDebug.Log("Total Loaded Material count: " + allLevelMaterials.Length);
		
		// Each index selects its own texture set and name rules: 0 uses the L1_ constants, 1 uses
		// L2_, and so on up to 4 with L5_. Any other index the folder lookup accepts, such as 5,
		// lands in the final else with the L6_ constants.
		if( levelIndex == 0 )
		{
			// A texture path is root, then level folder name, then "/", then a per-texture
			// subpath, then "/" and a file name. The alpha texture, for example, joins
			// LEVEL_TEX_ROOT, LEVEL_DIR_NAME[0], L1_ALPHA_PATH and Alpha. Every texture is loaded
			// before the loop, whether or not any material name matches it.
			string levelImageFolder = CONST.LEVEL_TEX_ROOT + CONST.LEVEL_DIR_NAME[ levelIndex ] + "/";
			Texture alphaTex = Utils.LoadTexture( levelImageFolder + CONST.L1_ALPHA_PATH + "/Alpha" );
			Texture courtTex = Utils.LoadTexture( levelImageFolder + CONST.L1_COURT_PATH + "/BasketballCourt" );
			Texture charLMTex = Utils.LoadTexture( levelImageFolder + CONST.L1_CHAR_LM_PATH + "/Char_Lightmap" );
			Texture groundTex = Utils.LoadTexture( levelImageFolder + CONST.L1_GROUND_PATH + "/Ground" );
			Texture coverTex = Utils.LoadTexture( levelImageFolder + CONST.L1_COVER_GROUND + "/Cover_ground" );
			Texture lmAlphaTex = Utils.LoadTexture( levelImageFolder + CONST.L1_LM_ALPHA + "/lightmap_alpha" );
			Texture lmGroundTex = Utils.LoadTexture( levelImageFolder + CONST.L1_LM_GROUND + "/lightmap_ground" );
			Texture propsTex = Utils.LoadTexture( levelImageFolder + CONST.L1_PROPS_PATH + "/Props" );
			Texture rampsTex = Utils.LoadTexture( levelImageFolder + CONST.L1_RAMPS_PATH + "/Ramps" );
			Texture skyboxTex = Utils.LoadTexture( levelImageFolder + CONST.L1_SKYBOX_PATH + "/Skybox" );
			
			// Each material takes at most one branch, and the first test that matches wins, so the
			// order of the tests matters. A branch matches if the name contains either of its
			// strings, and both tests are case-sensitive. A name holding both Props and Ground
			// would take the Ground branch, which comes first. Materials matching nothing keep
			// their current textures.
			foreach( Material mt in allLevelMaterials )
			{
					
				if( mt.name.IndexOf( "Alpha_material" ) > -1 || mt.name.Contains("Alpha") )
				{
					mt.SetTexture( "_MainTex", alphaTex );
					// Level 0 pairs lightmaps by surface. Alpha, props and ramps use
					// lightmap_alpha, while court, ground, cover and skybox use lightmap_ground.
					mt.SetTexture( "_LightMap", lmAlphaTex );
				}
				else if( mt.name.IndexOf( "BasketballCourt_material" ) > -1 || mt.name.Contains("BasketballCourt") )
				{
					mt.SetTexture( "_MainTex", courtTex );
					mt.SetTexture( "_LightMap", lmGroundTex );
				}
				else if( mt.name.IndexOf( "CharLightmap_material" ) > -1 || mt.name.Contains("Char_Lightmap") )
				{
					// Character lightmap materials get only the _LightTex slot, not _MainTex or
					// _LightMap. UnloadLevelData clears _LightTex only on materials whose shader
					// lacks _LightMap.
					mt.SetTexture( "_LightTex", charLMTex );
				}
				else if( mt.name.IndexOf( "Ground_material" ) > -1 || mt.name.Contains("Ground") )
				{
					// The test is case-sensitive, so a name containing Cover_ground, with its
					// lower-case g, does not match Ground. Such a name falls through to the cover
					// branch below.
					mt.SetTexture( "_MainTex", groundTex );
					mt.SetTexture( "_LightMap", lmGroundTex );
				}
				else if( mt.name.IndexOf( "cover_material" ) > -1 || mt.name.Contains("Cover_ground") )
				{
					mt.SetTexture( "_MainTex", coverTex );
					mt.SetTexture( "_LightMap", lmGroundTex );
				}
				else if( mt.name.IndexOf( "Props_material" ) > -1 || mt.name.Contains("Props") )
				{
					mt.SetTexture( "_MainTex", propsTex ); 
					mt.SetTexture( "_LightMap", lmAlphaTex );
				}
				else if( mt.name.IndexOf( "Ramps_material" ) > -1 || mt.name.Contains("Ramps") )
				{
					mt.SetTexture( "_MainTex", rampsTex );
					mt.SetTexture( "_LightMap", lmAlphaTex );
				}
				else if( mt.name.Contains("Skybox") )
				{
					mt.SetTexture( "_MainTex", skyboxTex );
					mt.SetTexture( "_LightMap", lmGroundTex );
				}
			}
		}
		else if( levelIndex == 1 )
		{
			string levelImageFolder = CONST.LEVEL_TEX_ROOT + CONST.LEVEL_DIR_NAME[ levelIndex ] + "/";
			
			// Level index 1 has a single lightmap texture, level2_lightmaps.
			Texture buildingsTex = Utils.LoadTexture( levelImageFolder + CONST.L2_BUILDING_PATH + "/buildings_texture" );
			Texture charLMTex = Utils.LoadTexture( levelImageFolder + CONST.L2_CHAR_LM_PATH + "/Char_Lightmap" );
			Texture groundTex = Utils.LoadTexture( levelImageFolder + CONST.L2_GROUND_PATH + "/ground_texture" );
			Texture lm2Tex = Utils.LoadTexture( levelImageFolder + CONST.L2_LM_PATH + "/level2_lightmaps" );
			Texture lightBeamTex = Utils.LoadTexture( levelImageFolder + CONST.L2_LIGHTBEAM_PATH + "/lightbeams_texture" );
			Texture motelTex = Utils.LoadTexture( levelImageFolder + CONST.L2_MOTEL_PATH + "/motel_texture" );
			Texture poolTex = Utils.LoadTexture( levelImageFolder + CONST.L2_POOL_PATH + "/pool_texture" );
			Texture propsTex = Utils.LoadTexture( levelImageFolder + CONST.L2_PROPS_PATH + "/props_texture" );
			Texture rampsTex = Utils.LoadTexture( levelImageFolder + CONST.L2_RAMPS_PATH + "/ramps_texture" );
			Texture skyboxTex = Utils.LoadTexture( levelImageFolder + CONST.L2_SKYBOX_PATH + "/Skybox" );
			
			foreach( Material mt in allLevelMaterials )
			{
				if( mt.name.IndexOf( "buildings_texture_material" ) > -1 || mt.name.Contains("buildings_texture") )
				{
					mt.SetTexture( "_MainTex", buildingsTex );
					// level2_lightmaps is the _LightMap for every branch except light beams and
					// the character lightmap.
					mt.SetTexture( "_LightMap", lm2Tex );
				}
				else if( mt.name.IndexOf( "Char_Lightmap_material" ) > -1 || mt.name.Contains("Char_Lightmap") )
				{
					mt.SetTexture( "_LightTex", charLMTex );
				}
				else if( mt.name.IndexOf( "ground_texture_material" ) > -1 || mt.name.Contains("ground_texture") )
				{
					mt.SetTexture( "_MainTex", groundTex );
					mt.SetTexture( "_LightMap", lm2Tex );
				}
				else if( mt.name.IndexOf( "lightbeams_texture_material" ) > -1 || mt.name.Contains("lightbeams_texture") )
				{
					// Only _MainTex is set here, so any _LightMap on these materials keeps what it
					// held before this call.
					mt.SetTexture( "_MainTex", lightBeamTex );
				}
				else if( mt.name.IndexOf( "motel_texture_material" ) > -1 || mt.name.Contains("motel_texture") )
				{
					mt.SetTexture( "_MainTex", motelTex ); 
					mt.SetTexture( "_LightMap", lm2Tex );
				}
				else if( mt.name.IndexOf( "pool_texture_material" ) > -1 || mt.name.Contains("pool_texture") )
				{
					mt.SetTexture( "_MainTex", poolTex ); 
					mt.SetTexture( "_LightMap", lm2Tex );
				}
				else if( mt.name.IndexOf( "props_texture_material" ) > -1 || mt.name.Contains("props_texture") )
				{
					mt.SetTexture( "_MainTex", propsTex ); 
					mt.SetTexture( "_LightMap", lm2Tex );
				}
				else if( mt.name.IndexOf( "ramps_texture_material" ) > -1 || mt.name.Contains("ramps_texture") )
				{
					mt.SetTexture( "_MainTex", rampsTex );
					mt.SetTexture( "_LightMap", lm2Tex );
				}
				else if( mt.name.Contains("Skybox") )
				{
					mt.SetTexture( "_MainTex", skyboxTex );
					mt.SetTexture( "_LightMap", lm2Tex );
				}
			}
		}
		else if( levelIndex == 2 )
		{
			string levelImageFolder = CONST.LEVEL_TEX_ROOT + CONST.LEVEL_DIR_NAME[ levelIndex ] + "/";
			
			// Level index 2 loads two lightmaps and splits them between surfaces in the loop
			// below.
			Texture alphaTex = Utils.LoadTexture( levelImageFolder + CONST.L3_ALPHA_PATH + "/alpha_texture" );
			Texture buildingsTex = Utils.LoadTexture( levelImageFolder + CONST.L3_BUILDING_PATH + "/buildings_texture" );
			Texture charLMTex = Utils.LoadTexture( levelImageFolder + CONST.L3_CHAR_LM_PATH + "/Char_Lightmap" );
			Texture coverTex = Utils.LoadTexture( levelImageFolder + CONST.L3_COVER_GROUND + "/Cover_ground" );
			Texture groundTex = Utils.LoadTexture( levelImageFolder + CONST.L3_GROUND_PATH + "/ground_texture" );
			Texture lm1Tex = Utils.LoadTexture( levelImageFolder + CONST.L3_LM1_PATH + "/lightmap1_texture" );
			Texture lm2Tex = Utils.LoadTexture( levelImageFolder + CONST.L3_LM2_PATH + "/lightmap2_texture" );
			Texture propsTex = Utils.LoadTexture( levelImageFolder + CONST.L3_PROPS_PATH + "/props_texture" );
			Texture sidewalkTex = Utils.LoadTexture( levelImageFolder + CONST.L3_SIDEWALK_PATH + "/sidewalk_texture" );
			Texture skyboxTex = Utils.LoadTexture( levelImageFolder + CONST.L3_SKYBOX_PATH + "/skybox_texture" );
			
			foreach( Material mt in allLevelMaterials )
			{
				if( mt.name.IndexOf( "alpha_texture_material" ) > -1 || mt.name.Contains("alpha_texture") )
				{
					mt.SetTexture( "_MainTex", alphaTex );
					// Alpha, buildings, props and skybox take lightmap2, while cover, ground and
					// sidewalk take lightmap1.
					mt.SetTexture( "_LightMap", lm2Tex );
				}
				else if( mt.name.IndexOf( "buildings_texture_material" ) > -1 || mt.name.Contains("buildings_texture") )
				{
					mt.SetTexture( "_MainTex", buildingsTex );
					mt.SetTexture( "_LightMap", lm2Tex );
				}
				else if( mt.name.IndexOf( "CharLightmap_material" ) > -1 || mt.name.Contains("Char_Lightmap") )
				{
					mt.SetTexture( "_LightTex", charLMTex );
				}
				else if( mt.name.IndexOf( "cover_material" ) > -1 || mt.name.Contains("Cover_ground") )
				{
					mt.SetTexture( "_MainTex", coverTex );
					// Cover materials share lightmap1 with ground and sidewalk.
					mt.SetTexture( "_LightMap", lm1Tex );
				}
				else if( mt.name.IndexOf( "ground_texture_material" ) > -1 || mt.name.Contains("ground_texture") )
				{
					mt.SetTexture( "_MainTex", groundTex );
					mt.SetTexture( "_LightMap", lm1Tex );
				}
				else if( mt.name.IndexOf( "props_texture_material" ) > -1 || mt.name.Contains("props_texture") )
				{
					mt.SetTexture( "_MainTex", propsTex ); 
					mt.SetTexture( "_LightMap", lm2Tex );
				}
				else if( mt.name.IndexOf( "sidewalk_texture_material" ) > -1 || mt.name.Contains("sidewalk_texture") )
				{
					mt.SetTexture( "_MainTex", sidewalkTex );
					mt.SetTexture( "_LightMap", lm1Tex );
				}
				else if( mt.name.Contains("skybox_texture") )
				{
					mt.SetTexture( "_MainTex", skyboxTex );
					mt.SetTexture( "_LightMap", lm2Tex );
				}
			}
		}
		else if( levelIndex == 3 )
		{
			string levelImageFolder = CONST.LEVEL_TEX_ROOT + CONST.LEVEL_DIR_NAME[ levelIndex ] + "/";
			
			// Level index 3 loads separate lightmaps for ground and for props.
			Texture alphaTex = Utils.LoadTexture( levelImageFolder + CONST.L4_ALPHA_PATH + "/Alpha" );
			Texture buildingsTex = Utils.LoadTexture( levelImageFolder + CONST.L4_BUILDING_PATH + "/Buildings" );
			Texture charLMTex = Utils.LoadTexture( levelImageFolder + CONST.L4_CHAR_LM_PATH + "/Char_Lightmap" );
			Texture groundTex = Utils.LoadTexture( levelImageFolder + CONST.L4_GROUND_PATH + "/Ground" );
			Texture junkTex = Utils.LoadTexture( levelImageFolder + CONST.L4_JUNK + "/Junk" );
			Texture lmGroundTex = Utils.LoadTexture( levelImageFolder + CONST.L4_LM_GROUND + "/LightMap_ground" );
			Texture lmPropsTex = Utils.LoadTexture( levelImageFolder + CONST.L4_LM_PROPS + "/LightMap_props" );
			Texture propsTex = Utils.LoadTexture( levelImageFolder + CONST.L4_PROPS_PATH + "/Props" );
			Texture vehiclesTex = Utils.LoadTexture( levelImageFolder + CONST.L4_VEHICLE_PATH + "/Vehicles" );
			Texture skyboxTex = Utils.LoadTexture( levelImageFolder + CONST.L4_SKYBOX_PATH + "/Skybox" );
			
			foreach( Material mt in allLevelMaterials )
			{
				if( mt.name.IndexOf( "Alpha_material" ) > -1 || mt.name.Contains("Alpha") )
				{
					mt.SetTexture( "_MainTex", alphaTex );
					// Every material here except ground and the character lightmap takes
					// LightMap_props. Ground alone uses LightMap_ground.
					mt.SetTexture( "_LightMap", lmPropsTex );
				}
				else if( mt.name.IndexOf( "Buildings_material") > -1 || mt.name.Contains("Buildings") )
				{
					mt.SetTexture( "_MainTex", buildingsTex );
					mt.SetTexture( "_LightMap", lmPropsTex );
				}
				else if( mt.name.IndexOf( "CharLightmap_material" ) > -1 || mt.name.Contains("Char_Lightmap") )
				{
					mt.SetTexture( "_LightTex", charLMTex );
				}
				else if( mt.name.IndexOf( "Ground_material" ) > -1 || mt.name.Contains("Ground") )
				{
					mt.SetTexture( "_MainTex", groundTex );
					mt.SetTexture( "_LightMap", lmGroundTex );
				}
				else if( mt.name.IndexOf( "Junk_material" ) > -1 || mt.name.Contains("Junk") )
				{
					mt.SetTexture( "_MainTex", junkTex );
					mt.SetTexture( "_LightMap", lmPropsTex );
				}
				else if( mt.name.IndexOf( "Props_material" ) > -1 || mt.name.Contains("Props") )
				{
					mt.SetTexture( "_MainTex", propsTex ); 
					mt.SetTexture( "_LightMap", lmPropsTex );
				}
				else if( mt.name.IndexOf( "Skybox_material" ) > -1 || mt.name.Contains("Skybox") )
				{
					mt.SetTexture( "_MainTex", skyboxTex );
					mt.SetTexture( "_LightMap", lmPropsTex );
				}
				else if( mt.name.Contains("Vehicles") )
				{
					// Vehicles is tested last, so a vehicle material whose name also contains
					// Alpha, Buildings, Ground, Junk, Props or Skybox takes that earlier branch
					// instead.
					mt.SetTexture( "_MainTex", vehiclesTex );
					mt.SetTexture( "_LightMap", lmPropsTex );
				}
			}
		}
		else if( levelIndex == 4 )
		{
			string levelImageFolder = CONST.LEVEL_TEX_ROOT + CONST.LEVEL_DIR_NAME[ levelIndex ] + "/";
			
			// No skybox texture is loaded for level index 4, and no branch below names skybox
			// materials, so any in this folder keep their existing textures.
			Texture buildingsTex = Utils.LoadTexture( levelImageFolder + CONST.L5_BUILDING_PATH + "/buildings_texture" );
			Texture ceilingTex = Utils.LoadTexture( levelImageFolder + CONST.L5_CEILING_PATH + "/ceiling_texture" );
			Texture charLMTex = Utils.LoadTexture( levelImageFolder + CONST.L5_CHAR_LM_PATH + "/Char_Lightmap" );
			Texture groundTex = Utils.LoadTexture( levelImageFolder + CONST.L5_GROUND_PATH + "/ground_texture" );
			Texture lmGroundTex = Utils.LoadTexture( levelImageFolder + CONST.L5_LM_GROUND + "/lightmap_ground" );
			Texture lmPropsTex = Utils.LoadTexture( levelImageFolder + CONST.L5_LM_PROPS + "/lightmap_props" );
			Texture propsTex = Utils.LoadTexture( levelImageFolder + CONST.L5_PROPS_PATH + "/props_texture" );
			Texture rampsTex = Utils.LoadTexture( levelImageFolder + CONST.L5_RAMPS_PATH + "/ramps_texture" );
			
			foreach( Material mt in allLevelMaterials )
			{
				if( mt.name.IndexOf( "buildings_texture_material" ) > -1 || mt.name.Contains("buildings_texture") )
				{
					mt.SetTexture( "_MainTex", buildingsTex );
					// Buildings and ground share lightmap_ground, while ceiling, props and ramps
					// use lightmap_props.
					mt.SetTexture( "_LightMap", lmGroundTex );
				}
				else if( mt.name.IndexOf( "ceiling_material" ) > -1 || mt.name.Contains("ceiling_texture") )
				{
					mt.SetTexture( "_MainTex", ceilingTex );
					mt.SetTexture( "_LightMap", lmPropsTex );
				}
				else if( mt.name.IndexOf( "CharLightmap_material" ) > -1 || mt.name.Contains("Char_Lightmap") )
				{
					mt.SetTexture( "_LightTex", charLMTex );
				}
				else if( mt.name.IndexOf( "ground_texture_material" ) > -1 || mt.name.Contains("ground_texture") )
				{
					mt.SetTexture( "_MainTex", groundTex );
					mt.SetTexture( "_LightMap", lmGroundTex );
				}
				else if( mt.name.IndexOf( "props_texture_material" ) > -1 || mt.name.Contains("props_texture") )
				{
					mt.SetTexture( "_MainTex", propsTex ); 
					mt.SetTexture( "_LightMap", lmPropsTex );
				}
				else if( mt.name.Contains("ramps_texture") )
				{
					mt.SetTexture( "_MainTex", rampsTex );
					mt.SetTexture( "_LightMap", lmPropsTex );
				}
			}
		}
		else
		{
			// Reached for every index other than 0 to 4 that LEVEL_DIR_NAME accepts. The folder
			// name still comes from that index, while the subpaths come from the fixed L6_
			// constants.
			string levelImageFolder = CONST.LEVEL_TEX_ROOT + CONST.LEVEL_DIR_NAME[ levelIndex ] + "/";
			
			Texture alphaTex = Utils.LoadTexture( levelImageFolder + CONST.L6_ALPHA_PATH + "/alpha_texture" );
			Texture charLMTex = Utils.LoadTexture( levelImageFolder + CONST.L6_CHAR_LM_PATH + "/Char_Lightmap" );
			Texture groundTex = Utils.LoadTexture( levelImageFolder + CONST.L6_GROUND_PATH + "/ground_texture" );
			// One lightmap_all texture is the _LightMap for every branch except the character
			// lightmap.
			Texture lmAllTex = Utils.LoadTexture( levelImageFolder + CONST.L6_LM_ALL + "/lightmap_all" );
			Texture propsTex = Utils.LoadTexture( levelImageFolder + CONST.L6_PROPS_PATH + "/props_texture" );
			Texture rampsTex = Utils.LoadTexture( levelImageFolder + CONST.L6_RAMPS_PATH + "/ramps_texture" );
			Texture skyboxTex = Utils.LoadTexture( levelImageFolder + CONST.L6_SKYBOX_PATH + "/skybox_texture" );
			Texture terrainTex = Utils.LoadTexture( levelImageFolder + CONST.L6_TERRAIN_PATH + "/terrain_texture" );
			Texture variousTex = Utils.LoadTexture( levelImageFolder + CONST.L6_VARIOUS_PATH + "/various_texture" );
			
			foreach( Material mt in allLevelMaterials )
			{					
				if( mt.name.IndexOf( "alpha_material" ) > -1 || mt.name.Contains("alpha_texture") )
				{
					mt.SetTexture( "_MainTex", alphaTex );
					mt.SetTexture( "_LightMap", lmAllTex );
				}
				else if( mt.name.IndexOf( "char_Lightmap" ) > -1 || mt.name.Contains("char_lightmap") )
				{
					// The two tests differ only in the case of the L in Lightmap. Names containing
					// either char_Lightmap or char_lightmap therefore match.
					mt.SetTexture( "_LightTex", charLMTex );
				}
				else if( mt.name.IndexOf( "ground_material" ) > -1 || mt.name.Contains("ground_texture") )
				{
					mt.SetTexture( "_MainTex", groundTex );
					mt.SetTexture( "_LightMap", lmAllTex );
				}
				else if( mt.name.IndexOf( "props_material" ) > -1 || mt.name.Contains("props_texture") )
				{
					mt.SetTexture( "_MainTex", propsTex ); 
					mt.SetTexture( "_LightMap", lmAllTex );
				}
				else if( mt.name.IndexOf( "ramps_material" ) > -1 || mt.name.Contains("ramps_texture") )
				{
					mt.SetTexture( "_MainTex", rampsTex );
					mt.SetTexture( "_LightMap", lmAllTex );
				}
				else if( mt.name.IndexOf( "skybox_material" ) > -1 || mt.name.Contains("Skybox_texture") )
				{
					mt.SetTexture( "_MainTex", skyboxTex );
					mt.SetTexture( "_LightMap", lmAllTex );
				}
				else if( mt.name.IndexOf( "terrain_material" ) > -1 || mt.name.Contains("terrain_texture") )
				{
					mt.SetTexture( "_MainTex", terrainTex );
					mt.SetTexture( "_LightMap", lmAllTex );
				}
				else if( mt.name.Contains("various_texture") )
				{
					mt.SetTexture( "_MainTex", variousTex );
					mt.SetTexture( "_LightMap", lmAllTex );
				}
			}
		}
	}

	// unload level texture from graphic memory
	public static void UnloadLevelData( int levelIndex )
	{
		// Loads the same material set as LoadLevelData for this index, so it must be given the
		// index that was loaded. Otherwise another folder's materials are cleared and the loaded
		// level's textures stay referenced.
		UnityEngine.Object[] allLevelMaterials = Resources.LoadAll( "Materials/levels/" + CONST.LEVEL_DIR_NAME[ levelIndex ], typeof( Material ) );
		foreach( Material mt in allLevelMaterials )
		{
			// _MainTex is cleared on every material, including character lightmap materials that
			// LoadLevelData never set it on.
			mt.SetTexture( "_MainTex", null );
			
			// Only one lightmap slot is cleared per material: _LightMap when the shader has it,
			// otherwise _LightTex. A material with both properties keeps its _LightTex reference.
			if( mt.HasProperty( "_LightMap" ) )
			{
				mt.SetTexture( "_LightMap", null );
			}
			else if( mt.HasProperty( "_LightTex" ) )
			{
				mt.SetTexture( "_LightTex", null );
			}
		}
		
		// Runs after every reference from these materials is dropped, so Unity can free the
		// textures that no loaded object still uses. Textures still referenced elsewhere stay in
		// memory. The call starts an asynchronous operation and can take noticeable time in large
		// scenes.
		Resources.UnloadUnusedAssets();
	}
	
}
