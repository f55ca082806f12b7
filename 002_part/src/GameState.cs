/*
 * Enumerates the eight states of the game flow, from PAUSED to UI.
 */
using UnityEngine;

public enum GameState
{
	PAUSED,
	STARTING,
	PLAYING,
	RESTARTING,
	ENDING,
	EDITING,
	ENDED,
    UI
}
