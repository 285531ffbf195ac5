/*
 * Runs the example program as its own dotnet process, feeds it commands on standard input and
 * checks the text it prints. One test checks that options chosen in one run are shown again in a
 * later run. The other checks that wrong commands are reported while the later commands still run.
 */
using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;

public class ExampleTests : GameTest
{
    /// <summary>
    /// Runs the example program on these command lines, with the tests' save folder, and gives what
    /// it printed.
    /// </summary>
    static string RunExample(string commands)
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true
        };
        // The child gets the folder this process uses as Application.persistentDataPath, so a
        // settings file written by one run is read by the next and is cleared by the GameTest
        // constructor before each test.
        start.Environment["PERSISTENT_DATA_PATH"] = Application.persistentDataPath;
        using (Process example = Process.Start(start))
        {
            example.StandardInput.Write(commands);
            example.StandardInput.Close();
            // Output is read to its end before WaitForExit, so a child that fills the output pipe
            // is not left blocked while this process waits for it to exit.
            string output = example.StandardOutput.ReadToEnd();
            example.WaitForExit();
            Assert.Equal(0, example.ExitCode);
            return output;
        }
    }

    [Fact]
    public void OptionsAreStillSetAfterARestart()
    {
        RunExample("wait 50\nclick buttonOptions\nclick button1\nclick button3\n");

        string output = RunExample("wait 50\nclick buttonOptions\n");

        // Only the last shown Game screen is checked; if no "[Game]" was printed, LastIndexOf
        // gives -1 and Substring throws, which fails the test.
        string lastScreen = output.Substring(output.LastIndexOf("[Game]"));
        Assert.Contains("  Music: OFF\n", lastScreen);
        Assert.Contains("  Sounds: ON\n", lastScreen);
        Assert.Contains("  Multiplayer: ON\n", lastScreen);
    }

    [Fact]
    public void MistakenCommandsAreToldAndTheGameGoesOn()
    {
        string output = RunExample("jump\nkey nokey\nclick buttonNone\nmove Nobody 0 0 0\nhit Logo Logo\nwait 50\nclick buttonQuit\nclick yesButton\nclick buttonOptions\n");

        Assert.Contains(Host.Usage, output);
        Assert.Contains("Input Key named: nokey is unknown", output);
        Assert.Contains("no button buttonNone on the screen", output);
        Assert.Contains("no Nobody in the scene", output);
        Assert.Contains("no collider: nothing touches", output);
        // The options screen is never shown, though buttonOptions is clicked after buttonQuit and
        // yesButton.
        Assert.DoesNotContain("Music: ", output);
    }
}
