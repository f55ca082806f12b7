/*
 * Declares serializable enums for difficulty, match mode and result, button input, steering,
 * truck, quality, opacity and audio levels, playing hand, language keys and game mode.
 */
using System;

[Serializable]
public enum DIFFICULTY_MODE
{
	EASY,
	HARD,
}

[Serializable]
public enum MMMode
{
    MMBlueTooth,
	MMWifi,
	MMOnline,
	NotDefine,
}

[Serializable]
public enum MMResult
{
	WON,
	LOST,
	DRAW,
	NoResult,
}

[Serializable]
public enum ButtonInput
{
	GrabButton,
	GrindButton,
	KickButton,
	OllieButton,
	NotActive
}

[Serializable]
public enum SteeringSystem
{
	STICK,
	TILT,
}


[Serializable]
public enum TruckLevel
{
	LOWEST,
	LOW,
	MEDIUM,
	HIGH,
	MAX, 
	/// <summary>
	/// Has value 5, one past MAX, which equals the number of real levels before it.
	/// </summary>
	MAX_LEVEL
}

[Serializable]
public enum ToggleValue
{
	OFF,
	ON,
}

[Serializable]
public enum QLevel
{
	LOW,
	LOWEST,
	MEDIUM,
	HIGH,
	HIGHEST,
	MAX_LEVEL,
}

[Serializable]
public enum OpacityLevel
{
	LOW,
	MED,
	HIGH,
	MAX,
	/// <summary>
	/// Has value 4, the number of opacity levels before it.
	/// </summary>
	TOTAL_OPACITY,
}

[Serializable]
public enum AudioLevel
{
	OFF,
	LOW,
	MEDIUM,
	HIGH,
	MAX,
	/// <summary>
	/// Has value 5, one past MAX, as in TruckLevel.
	/// </summary>
	MAX_LEVEL
}

[Serializable]
public enum PlayingHand
{
	RightHanded,
	LeftHanded,
}

[Serializable]
public enum LANG_KEY
{
	TITLE_RENRENOR,
	TITLE_UPGRADE,
	TITLE_OUTFIT,
	SHOES_TITLE_1,
}

[Serializable]
public enum GameMode
{
	Career,
	FreeSkate,
	MultiPlayer,
	Tutorial,
	UnDefine,
}
