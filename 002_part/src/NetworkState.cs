/*
 * Serializable network availability state: in progress, available or not available.
 */
using System;

[Serializable]
public enum NetworkState
{
	OnProgress,
	Available,
	NotAvailable,
}
