/*
 * Serializable license check states: licensed, not licensed, undefined or not yet checked.
 */
using System;

[Serializable]
public enum eLicenseState
{
	LICENSED,
	NOT_LICENSED,
	UNDEFINE,
	NOT_CHECKED,
};
