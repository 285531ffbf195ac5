/*
 * Maps action names to keys and stores them in the "KeyMapping" file through Data. The static
 * constructor loads the saved mapping, fills any missing action from its default, and saves if
 * anything was added; later changes are saved at once.
 */
using System.Collections.Generic;
using UnityEngine;
public static class GameInputManager
{
    static Dictionary<string, KeyCode> keyMapping;

    /// <summary>
    /// keyMaps and defaults are parallel arrays: indices 0-4 are Player 1, 5-9 are Player 2 and 10
    /// is Pause, and the int overloads below use these same indices.
    /// </summary>
    static string[] keyMaps = { "Player1Up", "Player1Down", "Player1Left", "Player1Right", "Player1Jump", "Player2Up", "Player2Down", "Player2Left", "Player2Right", "Player2Jump", "Pause" };
    static KeyCode[] defaults = { KeyCode.UpArrow, KeyCode.DownArrow, KeyCode.LeftArrow, KeyCode.RightArrow, KeyCode.Space, KeyCode.W, KeyCode.S, KeyCode.A, KeyCode.D, KeyCode.C, KeyCode.Escape };


    /// <summary>
    /// Static field initializers run before this body, so both arrays are filled when
    /// InitializeDictionary reads them.
    /// </summary>
    static GameInputManager()
    {
        InitializeDictionary();
    }

    static void InitializeDictionary()
    {
        // A missing or unreadable file gives null; every action the mapping lacks gets its default,
        // and then the mapping is written back to disk.
        keyMapping = Data.LoadFile<Dictionary<string, KeyCode>>("KeyMapping");
        if (keyMapping == null)
        {
            keyMapping = new Dictionary<string, KeyCode>();
        }
        bool defaultsAdded = false;
        for (int i = 0; i < keyMaps.Length; i++)
        {
            defaultsAdded |= keyMapping.TryAdd(keyMaps[i], defaults[i]);
        }
        if (defaultsAdded)
        {
            Data.SaveFile<Dictionary<string, KeyCode>>("KeyMapping", keyMapping);
        }

    }

    public static void SetKeyMap(string keyMap, KeyCode key)
    {
        if (!keyMapping.ContainsKey(keyMap))
        {
            throw new System.ArgumentException("Invalid KeyMap in SetKeyMap: " + keyMap);
        }
        keyMapping[keyMap] = key;
        Data.SaveFile<Dictionary<string, KeyCode>>("KeyMapping", keyMapping);

    }
    /// <summary>
    /// An index outside 0-10 throws from the array lookup; unlike the string overload, this one
    /// makes no explicit check.
    /// </summary>
    public static void SetKeyMap(int index, KeyCode key)
    {
        keyMapping[keyMaps[index]] = key;
        Data.SaveFile<Dictionary<string, KeyCode>>("KeyMapping", keyMapping);
    }

    /// <summary>
    /// An unknown action name throws KeyNotFoundException from the dictionary indexer.
    /// </summary>
    public static bool GetKeyDown(string keyMap) { return Input.GetKeyDown(keyMapping[keyMap]); }
    public static bool GetKey(string keyMap) { return Input.GetKey(keyMapping[keyMap]); }

    /// <summary>
    /// Arrow keys become arrow glyphs; other keys use the KeyCode name, e.g. "Space" or "W".
    /// </summary>
    public static string GetKeyAsString(int index)
    {
        string s = keyMapping[keyMaps[index]].ToString();
        if (s == "UpArrow")
        {
            s = "↑";
        }
        else if (s == "DownArrow")
        {
            s = "↓";
        }
        else if (s == "LeftArrow")
        {
            s = "←";
        }
        else if (s == "RightArrow")
        {
            s = "→";
        }
        return s;
    }
}
