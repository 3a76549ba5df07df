using System;
using System.IO;
using AlwaysOnFire;
using Xunit;

// One class: the stand-ins hold static state.
public class AlwaysOnFirePluginTests
{
    StringWriter console = new StringWriter();
    AlwaysOnFirePlugin plugin = new AlwaysOnFirePlugin();
    GameManager gm = new GameManager();
    PlayerController player = new PlayerController();

    /// <summary>
    /// Clearing Instance makes plugin.Start queue its callback in the static Waiting field instead
    /// of calling it at once with a manager left over from an earlier test. gm.Start then runs the
    /// callback and clears it.
    /// </summary>
    public AlwaysOnFirePluginTests()
    {
        Console.SetOut(console);
        GameManager.Instance = null;
        plugin.Start();
        gm.AllPlayers = new[] { player, null };
    }

    [Fact]
    public void LogsLoadedOnceTheGameManagerStartsAndUpdatesOnlyOnceThereArePlayers()
    {
        plugin.Update();
        Assert.Empty(console.ToString());
        // With no players after the start, the loaded line is the only output expected.
        gm.AllPlayers = null;
        gm.Start();
        plugin.Update();
        Assert.Equal("Always On Fire loaded", console.ToString().Trim());
    }

    [Fact]
    public void SetsLivingPlayersOnFireAndRaisesTheMeterToTheFloor()
    {
        var hot = new PlayerController { CurrentFireMeterValue = 0.6f };
        var dead = new PlayerController { healthHaver = { IsDead = true } };
        gm.AllPlayers = new[] { player, null, hot, dead };
        gm.Start();
        plugin.Update();
        Assert.True(player.IsOnFire);
        // 0.25 is the expected floor: the zero meter is raised to it, while 0.6 is already above
        // it and is kept.
        Assert.Equal(0.25f, player.CurrentFireMeterValue);
        Assert.Equal(0.6f, hot.CurrentFireMeterValue);
        Assert.False(dead.IsOnFire);
    }

    [Fact]
    public void TurnsEachRingIntoShells()
    {
        var ring = new PassiveItem { PickupObjectId = 1, EncounterNameOrDisplayName = "Ring of Fire Resistance" };
        var other = new PassiveItem { PickupObjectId = 2 };
        player.passiveItems.AddRange(new[] { ring, null, other, ring });
        gm.Start();
        plugin.Update();
        Assert.Equal(new[] { null, other }, player.passiveItems);
        Assert.Equal(42, player.carriedConsumables.Currency);
        // The ring is in the list twice, so both copies go and 2 × 21 makes 42 shells. The two
        // messages split the output into 3 pieces.
        Assert.Equal(3, console.ToString().Split("turned into 21 shells").Length);
    }

    [Fact]
    public void BlocksDamageWhileSafeAndLiftsOnlyItsOwnProtection()
    {
        var guarded = new PlayerController { healthHaver = { PreventAllDamage = true } };
        var second = new PlayerController();
        gm.AllPlayers = new[] { player, guarded, second };
        gm.IsLoadingLevel = true;
        gm.Start();
        plugin.Update();
        Assert.True(player.healthHaver.PreventAllDamage && second.healthHaver.PreventAllDamage);
        gm.IsLoadingLevel = false;
        plugin.Update();
        // Only the flags the plugin set itself are lifted. guarded had its flag beforehand, and
        // the last check expects it to still be set.
        Assert.False(player.healthHaver.PreventAllDamage || second.healthHaver.PreventAllDamage);
        player.IsFalling = true;
        plugin.Update();
        Assert.True(player.healthHaver.PreventAllDamage && guarded.healthHaver.PreventAllDamage);
    }
}
