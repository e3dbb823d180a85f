/*
 * Sends player-facing cheat commands through Game.Enter and reads the results back from the
 * player's managers, the scene managers and the project database. Ids in commands are typed in
 * hexadecimal, e.g. 3000B for 196619 and 20002 for 131074. Log captures console output for the
 * refused ritual.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Input.Logic;
using ElleLia.Core.Statistics.Logic;
using ElleLia.VF.Abilities.Data;
using ElleLia.VF.Abilities.Logic;
using ElleLia.VF.Combat.Logic;
using ElleLia.VF.DateTime.Logic;
using ElleLia.VF.Gods.Logic;
using ElleLia.VF.Items.Inventory.Logic;
using ElleLia.VF.Items.Logic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace ElleLia.Tests
{
    public class PlayerCommandTests : SceneTest
    {
        /// <summary>
        /// Looked up again on each access, so it reflects the current scene's player.
        /// </summary>
        private ExhaustibleStatistic Sp => Player<IStatisticsObjectManager>().GetExhaustibleStatistic(new UintID(196610));

        [Fact]
        public void God_FillsAndLocksHpAndSp_UntilToggledOff()
        {
            // Both bars start below full so that the refill is visible: god sets them to 100 and
            // 50, and the hit then leaves them there.
            Hp.SetValue(40);
            Sp.SetValue(5);
            Game.Enter("god");
            Game.Enter("hit");
            Assert.Equal((100f, 50f), (Hp.Value, Sp.Value));

            // The second god turns the mode off, so this hit takes 10 from the full 100.
            Game.Enter("god");
            Game.Enter("hit");
            Assert.Equal(90, Hp.Value);
        }

        [Fact]
        public void Stats_SetExhaustibleClamped_ModifyAddsUp_UnknownIdsIgnored()
        {
            Game.Enter("set_ex_stat 3000B 30");
            Assert.Equal(30, Hp.Value);
            // 250 is above the maximum and is clamped to 100.
            Game.Enter("set_ex_stat 3000B 250");
            Assert.Equal(100, Hp.Value);

            // Both modifications add to the statistic, so 17.5 - 5 - 2.5 leaves 10 as its starting
            // value. The lines with id 99 match no statistic and change nothing.
            Game.Enter("modify_stat 30001 5");
            Game.Enter("modify_stat 30001 2.5");
            Game.Enter("modify_stat 99 5");
            Game.Enter("set_ex_stat 99 5");
            Assert.Equal(17.5f, Player<IStatisticsObjectManager>().GetStatistic(new UintID(196609)).Value);
        }

        [Fact]
        public void AddItem_ByName_AndAddAllItems_StackedOnesTimesTheStackAmount_WithoutNotifications()
        {
            int v_notifications = 0;
            // Counts item-added notifications, to show that add_item raises one and add_all_items
            // raises none.
            Player<InventoryObjectManager>().OnItemAdded += (_, _) => v_notifications++;
            Game.Enter("add_item Stone_Axe 2");
            Assert.Equal((2, 1), (Amount(393361), v_notifications));

            // add_all_items adds one Stone_Axe (2 to 3) but a full stack of 100 Stones, and the
            // counter stays at 1.
            Game.Enter("add_all_items");
            Assert.Equal((3, 100, 1), (Amount(393361), Amount(393219), v_notifications));
            Game.Enter("add_item Stone");
            Assert.Equal(2, v_notifications);
        }

        [Fact]
        public void AddItem_ClampsAmounts_AndIgnoresUnknownItems()
        {
            // 5000 is cut to 1000 for this item.
            Game.Enter("add_item 60003 5000");
            Assert.Equal(1000, Amount(393219));
            // The two Log lines together leave 10001, so neither 20000 nor -3 is applied as typed.
            Game.Enter("add_item Log 20000");
            Game.Enter("add_item Log -3");
            Assert.Equal(10001, Amount(393218));

            // An id with no item and an unknown name add nothing, so only Stone and Log stay in
            // the inventory.
            Game.Enter("add_item 6FFFF 3");
            Game.Enter("add_item Gold_Bar 3");
            Assert.Equal(2, Player<InventoryObjectManager>().Items.Count);
        }

        [Fact]
        public void AddExp_RaisesThatAbilitysExperience()
        {
            Game.Enter("add_exp 20002 12.5");
            // Only ability 131074 (hex 20002) gains the experience; 131073 stays at 0.
            Assert.Equal(12.5f, Player<AbilitiesPlayerManager>().GetAbility(Asset<AbilitySchemeSO>(131074)).Experience);
            Assert.Equal(0, Player<AbilitiesPlayerManager>().GetAbility(Asset<AbilitySchemeSO>(131073)).Experience);
        }

        [Fact]
        public void Rituals_AddedForTheRitualsGod_RefusedWithoutOne_AndCleared()
        {
            RitualsSceneManager v_rituals = Get<RitualsSceneManager>();
            // The first line finds a ritual with a god and adds a 4-hour effect. The second is
            // refused and only prints the error that Log captures.
            string v_log = Log("add_ritual_effect 90001 4", "add_ritual_effect 90002 4");
            RitualEffect v_effect = Assert.Single(v_rituals.Effects);
            Assert.Equal(("Thunder God", 4), (v_effect.God.name, v_effect.Hours));
            Assert.Contains("Error: Cannot use cheat on ritual without specify god!", v_log);

            Game.Enter("clear_rituals_effects");
            Assert.Empty(v_rituals.Effects);
        }

        [Fact]
        public void SetTime_MovesTheClockForwardToTheGivenTime()
        {
            Game.Enter("set_time 12 15");
            Assert.Equal(new GameDay(0, new GameTime(12, 15)), Get<DateTimeSceneManager>().Day);
        }

        [Fact]
        public void SetTime_RollsOverToTheNextDay_BorrowsAnHourForEarlierMinutes_AndClamps()
        {
            // From 12:15, the earlier time 10:30 can only be reached on the next day, so the day
            // becomes 1. The later times set after it stay on day 1.
            Game.Enter("set_time 12 15");
            Game.Enter("set_time 10 30");
            Assert.Equal(new GameDay(1, new GameTime(10, 30)), Get<DateTimeSceneManager>().Day);
            Game.Enter("set_time 11 0");
            Assert.Equal(new GameDay(1, new GameTime(11, 0)), Get<DateTimeSceneManager>().Day);
            Game.Enter("set_time 11 20");
            Assert.Equal(new GameDay(1, new GameTime(11, 20)), Get<DateTimeSceneManager>().Day);
            // Both values are out of a clock's range and are clamped to 23:59.
            Game.Enter("set_time 30 70");
            Assert.Equal(new GameDay(1, new GameTime(23, 59)), Get<DateTimeSceneManager>().Day);
        }

        [Fact]
        public void HitAndKill_LowerHp_KillHidesTheConsoleAndRestoresLayouts()
        {
            Game.Enter("hit");
            Assert.Equal(90, Hp.Value);

            // Killing the player also closes the console and restores the gameplay and cheat
            // layouts.
            Game.Enter("kill_player");
            Assert.Equal(0, Hp.Value);
            Assert.False(Game.CheatsConsole.IsActive);
            Assert.Equal(InputLayout.GAMEPLAY | InputLayout.CHEATS, Get<IInputSceneManager>().GetEnabledLayout());
        }

        [Fact]
        public void Teleport_PutsTheFeetAtTheWaypoint_UnknownNameDoesNothing()
        {
            Game.Enter("tp Village");
            Assert.Equal(new Vector3(120, 4, -35), Game.Player.GameObject.transform.position);
            // An unknown waypoint leaves the player where the first teleport put it.
            Game.Enter("tp Nowhere");
            Assert.Equal(new Vector3(120, 4, -35), Game.Player.GameObject.transform.position);
        }

        [Fact]
        public void AlternativeAim_FlipsTheBowArms()
        {
            Game.Enter("alternative_aim");
            Assert.True(Player<CombatPlayerManager>().UsesAlternativeBowArms);
        }

        [Fact]
        public void SpawnSmallStone_PlacesAStonePickableAtThePlayer()
        {
            Game.Enter("tp Village");
            Game.Enter("spawn_small_stone");
            // Single also checks that the spawn created exactly one pickable in the scene.
            PickableObjectManager v_stone = Game.Scene.Objects.Select(o => o.GetElement<PickableObjectManager>(false)).Single(p => p != null);
            Assert.Equal(393219u, v_stone.Item.Scheme.ElementID.Value);
            Assert.Equal(new Vector3(120, 4, -35), v_stone.transform.position);
        }
    }
}
