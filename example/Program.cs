// Plays the host: starts the plugin and the game manager, then runs two frames.
var plugin = new AlwaysOnFire.AlwaysOnFirePlugin();
plugin.Start();
var ring = new PassiveItem { PickupObjectId = 1, EncounterNameOrDisplayName = "Ring of Fire Resistance" };
var player = new PlayerController();
// The same ring object is added twice, next to an item with id 2, so the list starts with three
// entries and one of them is a duplicate.
player.passiveItems.AddRange(new[] { ring, ring, new PassiveItem { PickupObjectId = 2 } });
var gm = new GameManager { AllPlayers = new[] { player } };
gm.Start();
// Two passes, first while a level is loading and then after, so each Update call sees a different
// loading state.
foreach (var loading in new[] { true, false })
{
    gm.IsLoadingLevel = loading;
    plugin.Update();
    // Prints the player's state after each Update.
    System.Console.WriteLine($"onFire={player.IsOnFire} fire={player.CurrentFireMeterValue} shells=" +
        $"{player.carriedConsumables.Currency} items={player.passiveItems.Count} noDamage={player.healthHaver.PreventAllDamage}");
}
