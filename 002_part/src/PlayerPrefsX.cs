/*
 * Stores vectors and arrays of bools, ints, floats and strings in Unity's PlayerPrefs by turning
 * each array into one string under one key and splitting it back on read. Flags and numbers are
 * joined with '|' and parsed back with Convert. Strings use a separator chosen by the caller, '\n'
 * by default. Vector3 reuses the float path. Each getter has an overload that builds an array
 * filled with a default value, used only when the key has never been set.
 */
using UnityEngine;
using System;
using System.Text;
public static class PlayerPrefsX
{
    /// <summary>
    /// The vector is stored as the three-element float list "x|y|z", so GetFloatArray on the same
    /// key reads it too.
    /// </summary>
    public static bool SetVector3(string key, Vector3 vector)
    {
        return SetFloatArray(key, new float[]
        {
            vector.x,
            vector.y,
            vector.z
        });
    }
    
    public static Vector3 GetVector3(string key)
    {
        float[] arr = GetFloatArray(key);
        // A missing key yields an empty array and falls back to Vector3.zero; any values past the
        // third are ignored.
        if (arr.Length < 3)
            return Vector3.zero;
        return new Vector3(arr[0], arr[1], arr[2]);
    }
    
   public static bool SetBoolArray(string key, params bool[] boolArray)
    {
        // An empty array writes nothing and returns false, so the previous value under the key
        // stays. A null array throws here, before the try.
        if (boolArray.Length == 0) return false;

        StringBuilder stringarr = new StringBuilder();
        // The loop puts a '|' after every element except the last, so {true, false} becomes
        // "True|False" with no trailing separator that would split into an empty token.
        for (int i = 0; i < boolArray.Length - 1; i++)
        {
            stringarr.Append(boolArray[i]).Append("|");
        }
        stringarr.Append(boolArray[boolArray.Length - 1]);

        // Any exception from the store becomes a false return instead of propagating to the
        // caller.
        try
        {
            PlayerPrefs.SetString(key, stringarr.ToString());
        }
        catch (Exception)
        {
            return false;
        }

        return true;
    }
    public static bool[] GetBoolArray(string key)
    {
        if (PlayerPrefs.HasKey(key))
        {
            string[] stringarr = PlayerPrefs.GetString(key).Split('|');
            bool[] boolarr = new bool[stringarr.Length];

            // Convert.ToBoolean accepts "True" or "False" in any letter case. Any other token,
            // such as an empty string, throws a FormatException here.
            for (int i = 0; i < stringarr.Length; i++)
                boolarr[i] = Convert.ToBoolean(stringarr[i]);

            return boolarr;
        }
        return new bool[0];
    }
    public static bool[] GetBoolArray(string key, bool defaultValue, int defaultSize)
    {
        // The defaults apply only when the key is absent. A stored array comes back at its own
        // length, so defaultSize neither pads nor trims it.
        if (PlayerPrefs.HasKey(key))
        {
            return GetBoolArray(key);
        }
        bool[] boolarr = new bool[defaultSize];
        for (int i = 0; i < defaultSize; i++)
        {
            boolarr[i] = defaultValue;
        }
        return boolarr;
    }

    public static bool SetIntArray(string key, params int[] intArray)
    {
        if (intArray.Length == 0) return false;
        StringBuilder stringarr = new StringBuilder();
        for (int i = 0; i < intArray.Length - 1; i++)
        {
            stringarr.Append(intArray[i]).Append("|");
        }
        stringarr.Append(intArray[intArray.Length - 1]);
        try
        {
            PlayerPrefs.SetString(key, stringarr.ToString());
        }   
        catch (Exception)
        {
            return false;
        }
        return true;
    }
    public static int[] GetIntArray(string key)
    {
        if (PlayerPrefs.HasKey(key))
        {
            string[] stringarr = PlayerPrefs.GetString(key).Split('|');
            int[] intarr = new int[stringarr.Length];
            for (int i = 0; i < stringarr.Length; i++)
                intarr[i] = Convert.ToInt32(stringarr[i]);
            return intarr;
        }
        return new int[0];
    }
    public static int[] GetIntArray(string key, int defaultValue, int defaultSize)
    {
        if (PlayerPrefs.HasKey(key))
        {
            return GetIntArray(key);
        }
        int[] intarr = new int[defaultSize];
        for (int i = 0; i < defaultSize; i++)
        {
            intarr[i] = defaultValue;
        }
        return intarr;
    }

    public static bool SetFloatArray(string key, params float[] floatArray)
    {
        if (floatArray.Length == 0) return false;
        StringBuilder stringarr = new StringBuilder();
        for (int i = 0; i < floatArray.Length - 1; i++)
        {
            // Floats are formatted with the current culture here and parsed back with
            // Convert.ToSingle in the current culture, so a saved list reads back only while that
            // culture stays the same.
            stringarr.Append(floatArray[i]).Append("|");
        }
        stringarr.Append(floatArray[floatArray.Length - 1]);
        try
        {
            PlayerPrefs.SetString(key, stringarr.ToString());
        }
        catch (Exception)
        {
            return false;
        }
        return true;
    }
    public static float[] GetFloatArray(string key)
    {
        if (PlayerPrefs.HasKey(key))
        {
            string[] stringarr = PlayerPrefs.GetString(key).Split('|');
            float[] floatarr = new float[stringarr.Length];
            for (int i = 0; i < stringarr.Length; i++)
                floatarr[i] = Convert.ToSingle(stringarr[i]);
            return floatarr;
        }
        return new float[0];
    }
    public static float[] GetFloatArray(string key, float defaultValue, int defaultSize)
    {
        if (PlayerPrefs.HasKey(key))
        {
            return GetFloatArray(key);
        }
        float[] floatarr = new float[defaultSize];
        for (int i = 0; i < defaultSize; i++)
        {
            floatarr[i] = defaultValue;
        }
        return floatarr;
    }

    public static bool SetStringArray(string key, char separator, params string[] stringArray)
    {
        if (stringArray.Length == 0) return false;
        try
        {
            // String.Join places the separator only between elements. An element that contains the
            // separator comes back as several entries; for example, {"a|b", "c"} joined with '|'
            // reads back as three.
            PlayerPrefs.SetString(key,
                                  String.Join(separator.ToString(),
                                              stringArray));
        }
        catch (Exception)
        {
            return false;
        }
        return true;
    }
    public static bool SetStringArray(string key, params string[] stringArray)
    {
        // This overload uses '\n', matching the GetStringArray overloads that take no separator.
        if (!SetStringArray(key, '\n', stringArray))
            return false;

        return true;
    }
    public static string[] GetStringArray(string key, char separator)
    {
        if (PlayerPrefs.HasKey(key))
            return (PlayerPrefs.GetString(key).Split(separator));

        return new string[0];
    }
    public static string[] GetStringArray(string key)
    {
        if (PlayerPrefs.HasKey(key))
            return (PlayerPrefs.GetString(key).Split('\n'));

        return new string[0];
    }

   
    public static string[] GetStringArray(string key, char separator, string defaultValue, int defaultSize)
    {
        if (PlayerPrefs.HasKey(key))
        {
            // No parsing happens here, and Split always returns at least one element, so a stored
            // empty string comes back as one empty entry.
            return (PlayerPrefs.GetString(key).Split(separator));
        }
        string[] stringarr = new string[defaultSize];
        for (int i = 0; i < defaultSize; i++)
        {
            stringarr[i] = defaultValue;
        }
        return stringarr;
    }
    public static string[] GetStringArray(string key, string defaultValue, int defaultSize)
    {
        // This passes '\n' as the separator, so it pairs with the SetStringArray overload that
        // takes no separator.
        return GetStringArray(key, '\n', defaultValue, defaultSize);
    }
}
