/*
 * Serializable UI layout targets: iPhone, Retina, iPad or other.
 */
using System;

[Serializable]
public enum UIType
{
	UIIphone,
	UIRetina,
	UIIpad,
    UIOther
}
