using UnityEngine;

// The character lightmap's source: the level's locators and the lightmap texture that the projections listen for.
public class ShaderLightMapData : MonoBehaviour {
	public string locatorStartName;
	public string locatorEndName;
	public string texturePath;
}
