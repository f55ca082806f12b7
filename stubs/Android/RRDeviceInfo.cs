// Stand-in for the device-info plug-in's Java side (com.obrito.nativeimei.RRDeviceInfo): the device's
// IMEI is the setting DEVICE_IMEI (default 358240051111110).
using UnityEngine;

namespace Android
{
	[JavaClass("com.obrito.nativeimei.RRDeviceInfo")]
	public class RRDeviceInfo
	{
		static readonly RRDeviceInfo current = new RRDeviceInfo();

		public static RRDeviceInfo instance() { return current; }

		public string getDeviceIMEI() { return Settings.Get("DEVICE_IMEI", "358240051111110"); }
	}
}
