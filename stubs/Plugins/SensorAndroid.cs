// Stand-in for the Android sensor plug-in: the device reports none of the sensors, so there is
// nothing to stop.
public static class SensorAndroid
{
	public static bool hasGyro() { return false; }
	public static bool hasLightSensor() { return false; }
	public static bool hasMagneticSensor() { return false; }
	public static bool hasProximitySensor() { return false; }
	public static void stopGyro() { }
	public static void stopLightSensor() { }
	public static void stopMagneticSensor() { }
	public static void stopProximitySensor() { }
}
