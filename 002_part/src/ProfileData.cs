/*
 * Serializable profile record holding four integer equipment fields and four float stat
 * percentages.
 */
using System;

[Serializable]
public struct ProfileData
{
    public int outFit;
    public int board;
    public int trucks;
    public int wheels;
    public float speedPercent;
    public float olliePercent;
    public float balancePercent;
    public float spinPercent;
}
