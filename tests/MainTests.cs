/*
 * Drives Main through Host.Run with scripted input lines and compares the console lines it prints,
 * each prefixed with the game time in ms. Output and game time carry over between Run calls within
 * one test, so each assert lists everything printed so far in that test. Times come from 100 ms
 * frames plus time Main adds: J read at 100 blasts at 1100.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GTA;
using GTA.Ini;
using Xunit;

public class MainTests : IDisposable
{
    /// <summary>
    /// The leading space is there because Host.Show writes the game time, a space, then the text.
    /// </summary>
    private const string Blast = " explosion Train at 0 0 0, damage scale 50, camera shake 0";
    private const string Busy = " subtitle Wait for Allah's command before doing another Jihad. (2000 ms)";
    /// <summary>
    /// The message's line break appears as a literal \n because Host.Show escapes newlines.
    /// </summary>
    private const string Rearmed = " notification ~r~ALLAH\\n~s~You can jihad again, my brother!";
    private readonly StringWriter output = new StringWriter();

    /// <summary>
    /// Main's fields and Game and World are static and outlive each test instance, so all are reset
    /// here; the Guid gives every test its own settings file.
    /// </summary>
    public MainTests()
    {
        IniSettings.Path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".ini");
        Main.CanSuicideBomb = true;
        Main.SuicideBombed = false;
        Main.LoadedSound = false;
        Main.Notified = true;
        Main.IsFirstJihad = true;
        Game.GameTime = 0;
        Game.Player.Character.IsAlive = true;
        World.Peds.Clear();
        Console.SetOut(output);
    }

    public void Dispose()
    {
        File.Delete(IniSettings.Path);
    }

    private string[] Run(params string[] lines)
    {
        Host.Run(new List<Script> { new Main() }, new StringReader(string.Join("\n", lines)));
        return output.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
    }

    [Fact]
    public void SettingsAreWrittenOnceAndReadOnEveryTick()
    {
        Assert.Empty(Run());
        Assert.True(Main.LoadedSound);
        Assert.Equal(new[] { "[Controls]", "JihadPlayer = J", "JihadPed = K" }, File.ReadAllLines(IniSettings.Path));

        // Only JihadPlayer is changed by hand: J then does nothing, L read at 300 blasts at 1300,
        // and the file still holds L, so existing settings are not overwritten.
        File.WriteAllText(IniSettings.Path, "[Controls]\nJihadPlayer = L\nJihadPed = K\n");
        Assert.Equal(new[] { "1300" + Blast }, Run("J", "L"));
        Assert.Contains("JihadPlayer = L", File.ReadAllText(IniSettings.Path));

        // An unknown key name makes the next Run throw.
        File.WriteAllText(IniSettings.Path, "[Controls]\nJihadPlayer = Nope\nJihadPed = K\n");
        Assert.Throws<ArgumentException>(() => Run());
    }

    [Fact]
    public void PlayerBlastsOnlyWhileAlive()
    {
        Assert.Equal(new[] { "1100" + Blast }, Run("J"));
        Main.CanSuicideBomb = true;
        Game.Player.Character.IsAlive = false;
        Assert.Equal(new[] { "1100" + Blast }, Run("ped 1 0 0", "J", "K"));
    }

    [Fact]
    public void PedBlastHitsEveryPedWithinSevenUnits()
    {
        // Only the peds at distances 3 and 5 are hit, 2500 ms apart; the one at 9 is out of range.
        Assert.Equal(new[]
        {
            "2900 explosion Train at 3 0 0, damage scale 50, camera shake 0",
            "5400 explosion Train at 0 5 0, damage scale 50, camera shake 0",
        }, Run("ped 3 0 0", "ped 0 5 0", "ped 9 0 0", "K"));
    }

    [Fact]
    public void PedBlastWithNoPedNearShowsSubtitleAndStartsNoCooldown()
    {
        Assert.Equal(new[] { "200 subtitle No nearby ped found. (2000 ms)", "1300" + Blast }, Run("ped 9 0 0", "K", "J"));
    }

    [Fact]
    public void CooldownBlocksBothKeysUntilTheRearmNotice()
    {
        Assert.Equal(new[] { "1100" + Blast, "2700" + Busy, "2800" + Busy, "21200" + Rearmed, "25200 notification hidden", "29000" + Blast },
            Run("J", "K", "J", "wait 25000", "J"));
    }

    [Fact]
    public void EveryBlastGetsItsFullCooldownAfterAPause()
    {
        Assert.Equal(new[] { "1100" + Blast, "21200" + Rearmed, "25200 notification hidden", "58900" + Blast, "75600" + Busy },
            Run("J", "wait 25000", "wait 30000", "J", "wait 15000", "J"));
    }
}
