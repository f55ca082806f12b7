/*
 * Declares serializable enums for the app edition, Lite or Paid, and the Android store; qty has
 * value 2.
 */
using System;


[Serializable]
public enum AppType
{
    Lite,
	Paid,
}

[Serializable]
public enum AndroidMarket
{
    GooglePlay,
    Amazon,
    qty
}
