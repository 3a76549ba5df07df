// Plain stand-ins for the host (Unity, BepInEx, the Mod the Gungeon API and the game), with
// only what the plugin calls. Standard output is the game's console.
using System;
using System.Collections.Generic;

namespace UnityEngine { public class MonoBehaviour { } }
namespace BepInEx
{
    public abstract class BaseUnityPlugin : UnityEngine.MonoBehaviour { }
    /// <summary>
    /// The arguments are dropped here, unlike BepInEx, whose attribute keeps the GUID, name and
    /// version for its chainloader to read.
    /// </summary>
    public class BepInPlugin : Attribute { public BepInPlugin(string guid, string name, string version) { } }
    public class BepInDependency : Attribute
    {
        public enum DependencyFlags { HardDependency }
        /// <summary>
        /// Both arguments are ignored here, whereas BepInEx stores the dependency GUID and flags.
        /// </summary>
        public BepInDependency(string guid, DependencyFlags flags) { }
    }
}
namespace BepInEx.Configuration { public class ConfigFile { } }
namespace Gungeon { public class Game { } }

public static class ETGModMainBehaviour
{
    public static void WaitForGameManagerStart(Action<GameManager> callback)
    {
        if (GameManager.Instance != null) callback(GameManager.Instance);
        else GameManager.Waiting += callback;
    }
}
public static class ETGModConsole { public static void Log(string text) { Console.WriteLine(text); } }
public class GameManager
{
    public static GameManager Instance;
    internal static Action<GameManager> Waiting;
    public PlayerController[] AllPlayers;
    public bool IsLoadingLevel;
    // The host calls this.
    public void Start()
    {
        Instance = this;
        Waiting?.Invoke(this);
        Waiting = null;
    }
}
public class PlayerController
{
    public HealthHaver healthHaver = new HealthHaver();
    public List<PassiveItem> passiveItems = new List<PassiveItem>();
    public CarriedConsumables carriedConsumables = new CarriedConsumables();
    public PlayerInputState CurrentInputState;
    public bool IsOnFire, IsFalling, IsInputOverridden;
    public float CurrentFireMeterValue;
    public void RemovePassiveItem(int pickupId)
    {
        int i = passiveItems.FindIndex(item => item != null && item.PickupObjectId == pickupId);
        if (i >= 0) passiveItems.RemoveAt(i);
    }
}
public class HealthHaver { public bool IsDead, PreventAllDamage; }
public class PassiveItem { public int PickupObjectId; public string EncounterNameOrDisplayName; }
public class CarriedConsumables { public int Currency; }
public enum PlayerInputState { AllInput, NoInput }
