/*
 * Serializable popup kinds: info, input, query, or no popup at all.
 */
using UnityEngine;
using System;

[Serializable]
public enum PopupType
{
	InfoPopup,
	InputPopup,
	QueryPopUp,
	NoPopUp,
}
