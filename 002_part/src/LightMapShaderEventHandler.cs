/*
 * Delegate for callbacks that receive a sender GameObject and its ShaderLMDataStructure data.
 */
using UnityEngine;

public delegate void LightMapShaderEventHandler(GameObject sender, ShaderLMDataStructure shaderData);
