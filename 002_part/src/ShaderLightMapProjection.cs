using UnityEngine;

// Projects the lightmap of the object named listenForGameObjectNamed onto this mesh.
public class ShaderLightMapProjection : MonoBehaviour {
	public string listenForGameObjectNamed;
	public Vector2 lightmapProjectionSize;
	public float updateFrameRate;
}
