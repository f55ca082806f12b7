/*
 * Serializable struct of four integer bonuses: speed, spin, ollie and balance.
 */
using System;

[Serializable]
struct CharacterAddOn
{
    public int speedAddOn;
    public int spinAddOn;
    public int ollieAddOn;
    public int balanceAddOn;
}
