/*
 * Checks how the key map survives on disk: each case deletes, corrupts or edits the mapping file,
 * or rebinds keys, then reloads and compares GameInputManager's answers with what was written
 * back. Bindings are reachable both by name and by index, and indices 0–10 cover the 11 saved
 * entries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class KeyBindingTests : GameTest
{
    [Fact]
    public void DefaultsAreWrittenWhenTheFileIsMissing()
    {
        // Removing the file forces the missing-file path, so every default must be created and
        // saved.
        File.Delete(KeyMappingFile);

        ReloadBindings();

        Dictionary<string, KeyCode> saved = Data.LoadFile<Dictionary<string, KeyCode>>("KeyMapping");
        // Eleven entries matches the index range, since index 11 is refused in
        // AnUnknownBindingNameIsRefusedAndNothingIsSaved.
        Assert.Equal(11, saved.Count);
        Assert.Equal(KeyCode.Space, saved["Player1Jump"]);
        Assert.Equal(KeyCode.W, saved["Player2Up"]);
        Assert.Equal(KeyCode.Escape, saved["Pause"]);
    }

    [Fact]
    public void AnUnreadableFileGivesTheDefaultsAndIsRewritten()
    {
        // Saving J first shows that reloading a garbage file discards the earlier saved binding
        // rather than keeping it.
        GameInputManager.SetKeyMap("Player1Jump", KeyCode.J);
        File.WriteAllText(KeyMappingFile, "not a key mapping");

        ReloadBindings();

        Assert.Equal("Space", GameInputManager.GetKeyAsString(4));
        Assert.Equal(KeyCode.Space, Data.LoadFile<Dictionary<string, KeyCode>>("KeyMapping")["Player1Jump"]);
    }

    [Fact]
    public void AFileWithoutAnActionKeepsItsBindingsAndGetsThatActionsDefault()
    {
        // Dropping Pause and changing one binding mimics a file written before Pause existed, so
        // the reload must merge: keep J, add Escape.
        Dictionary<string, KeyCode> older = Data.LoadFile<Dictionary<string, KeyCode>>("KeyMapping");
        older.Remove("Pause");
        older["Player1Jump"] = KeyCode.J;
        Data.SaveFile("KeyMapping", older);

        ReloadBindings();

        Assert.False(GameInputManager.GetKeyDown("Pause"));
        // Index 10 is Pause and index 4 is Player1Jump, so both the merged default and the kept
        // binding are checked.
        Assert.Equal("Escape", GameInputManager.GetKeyAsString(10));
        Assert.Equal("J", GameInputManager.GetKeyAsString(4));
        Assert.Equal(KeyCode.Escape, Data.LoadFile<Dictionary<string, KeyCode>>("KeyMapping")["Pause"]);
    }

    [Fact]
    public void ABindingIsSavedAndReadBack()
    {
        GameInputManager.SetKeyMap(5, KeyCode.I);
        GameInputManager.SetKeyMap("Player1Jump", KeyCode.J);

        ReloadBindings();

        Assert.Equal("I", GameInputManager.GetKeyAsString(5));
        Assert.Equal("J", GameInputManager.GetKeyAsString(4));
        // The saved file stores each key by its name inside a Value element.
        Assert.Contains("<Value>J</Value>", File.ReadAllText(KeyMappingFile));
    }

    [Fact]
    public void AnUnknownBindingNameIsRefusedAndNothingIsSaved()
    {
        // The name-based setter and the index-based setter fail with different exception types.
        Assert.Throws<ArgumentException>(() => GameInputManager.SetKeyMap("Player3Jump", KeyCode.J));
        Assert.Throws<IndexOutOfRangeException>(() => GameInputManager.SetKeyMap(11, KeyCode.J));

        // Both refusals must leave the file unchanged, so neither the bad name nor the J key
        // appears.
        Assert.DoesNotContain("Player3Jump", File.ReadAllText(KeyMappingFile));
        Assert.DoesNotContain(">J<", File.ReadAllText(KeyMappingFile));
    }

    [Fact]
    public void ArrowKeysAreShownAsArrowsAndOtherKeysByName()
    {
        // Indices 0–3 are shown as arrow glyphs, while 4 and 5 fall back to the key's name.
        Assert.Equal("↑ ↓ ← → Space W", string.Join(" ", GameInputManager.GetKeyAsString(0), GameInputManager.GetKeyAsString(1),
            GameInputManager.GetKeyAsString(2), GameInputManager.GetKeyAsString(3), GameInputManager.GetKeyAsString(4), GameInputManager.GetKeyAsString(5)));
    }
}
