// The data a lightmap source hands to its listeners (LightMapShaderEventHandler).
public class ShaderLMDataStructure {
}
