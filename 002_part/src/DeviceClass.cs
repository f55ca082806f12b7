/*
 * Serializable device speed tiers from slowest to ultra; MaxDeviceClass has value 5.
 */
using System;

[Serializable]
public enum DeviceClass
{
	SlowestDevice,
	SlowDevice,
	MediumDevice,
    FastDevice,
	UltraDevice,
	MaxDeviceClass
}
