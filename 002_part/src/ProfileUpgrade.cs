/*
 * Serializable pairing of a PlayerProfile with an array of CharacterAddOn bonus values.
 */
using System;

[Serializable]
struct ProfileUpgrade
{
    public PlayerProfile profile;
    public CharacterAddOn[] charactersAddOn;
}
