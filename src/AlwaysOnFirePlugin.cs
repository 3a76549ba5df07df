/*
 * Every frame, keeps each living player burning with a fire meter of at least 0.25, and swaps any
 * passive named Ring of Fire Resistance for 21 currency. Players are also shielded from all damage
 * while a level loads, input is restricted or overridden, or they are falling. Update runs these
 * steps per player in a fixed order: ring conversion, then protection, then fire. The
 * madeInvulnerable set persists between frames so the plugin only lifts protection it set itself.
 */
using System.Collections.Generic;
using BepInEx;
using BepInEx.Configuration;
using Gungeon;
using UnityEngine;
namespace AlwaysOnFire
{
    [BepInPlugin("com.yourname.alwaysonfire", "Always On Fire", "1.0.0")]
    [BepInDependency("etgmodding.etg.mtgapi", BepInDependency.DependencyFlags.HardDependency)]
    public class AlwaysOnFirePlugin : BaseUnityPlugin
    {
        private const float MinFire = 0.25f;
        private const string BannedRing = "Ring of Fire Resistance";
        private const int RefundShells = 21;
        private readonly HashSet<PlayerController> madeInvulnerable = new HashSet<PlayerController>();
        public void Start()
        {
            // GMStart is deferred until the game manager has started; it only logs.
            ETGModMainBehaviour.WaitForGameManagerStart(GMStart);
        }
        private void GMStart(GameManager gm)
        {
            Log("Always On Fire loaded");
        }
        public void Update()
        {
            GameManager gm = GameManager.Instance;
            if (gm == null || gm.AllPlayers == null)
                return;
            foreach (PlayerController player in gm.AllPlayers)
            {
                if (player == null || player.healthHaver == null || player.healthHaver.IsDead)
                    continue;
                ConvertBannedRing(player);
                HandleSafeState(player);
                if (!player.IsOnFire)
                {
                    player.IsOnFire = true;
                }
                // A floor only; higher meter values are left alone.
                if (player.CurrentFireMeterValue < MinFire)
                {
                    player.CurrentFireMeterValue = MinFire;
                }
            }
        }
        private void ConvertBannedRing(PlayerController player)
        {
            // Walks backwards so removing an item does not shift the indexes still to visit.
            for (int i = player.passiveItems.Count - 1; i >= 0; i--)
            {
                PassiveItem item = player.passiveItems[i];
                if (item == null) continue;
                if (item.EncounterNameOrDisplayName == BannedRing)
                {
                    player.RemovePassiveItem(item.PickupObjectId);
                    // Each matching ring pays separately, so two rings add 42.
                    player.carriedConsumables.Currency += RefundShells;
                    Log($"Ring of Fire Resistance turned into {RefundShells} shells");
                }
            }
        }
        private bool IsInSafeState(PlayerController player)
        {
            // Any one condition is enough; the game manager is not null-checked here because
            // Update has already done so.
            if (GameManager.Instance.IsLoadingLevel) return true;
            if (player.CurrentInputState != PlayerInputState.AllInput) return true;
            if (player.IsFalling) return true;
            if (player.IsInputOverridden) return true;
            return false;
        }
        private void HandleSafeState(PlayerController player)
        {
            if (IsInSafeState(player))
            {
                // A player is remembered only when this plugin turns protection on, so protection
                // the game granted itself is never lifted below.
                if (!player.healthHaver.PreventAllDamage)
                {
                    player.healthHaver.PreventAllDamage = true;
                    madeInvulnerable.Add(player);
                }
            }
            else if (madeInvulnerable.Remove(player))
            {
                // Removal succeeds only for players this plugin protected, so immunity granted
                // elsewhere is left on.
                player.healthHaver.PreventAllDamage = false;
            }
        }
        private void Log(string s) {
            ETGModConsole.Log(s);
        }
    }
}
