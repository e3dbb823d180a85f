/*
 * Runs the settlement, economy and world cheats against the example scene and checks the scene
 * managers or objects each one changes. Most results are read through managers fetched with Get.
 * The free camera test drives the camera's own input actions and moves time with Engine.RunFrame.
 * Things spawned ahead of a player who was not teleported land at (0, 0, 2).
 */
using ElleLia.Core.UI.Logic;
using ElleLia.VF.Achievements.Logic;
using ElleLia.VF.Agriculture.Logic;
using ElleLia.VF.Cheats.Logic;
using ElleLia.VF.Construction.Data;
using ElleLia.VF.Construction.Logic;
using ElleLia.VF.Construction.Presentation;
using ElleLia.VF.DateTime.Logic;
using ElleLia.VF.Extraction.Logic;
using ElleLia.VF.Gates.Logic;
using ElleLia.VF.Movement.Logic;
using ElleLia.VF.Raids.Logic;
using ElleLia.VF.Rune.Logic;
using ElleLia.VF.Settlement.Logic;
using ElleLia.VF.Technology.Logic;
using ElleLia.VF.Trade.Logic;
using ElleLia.Example;
using System.Linq;
using UnityEngine;
using Xunit;

namespace ElleLia.Tests
{
    public class SettlementAndWorldTests : SceneTest
    {
        /// <summary>
        /// Builds a new array from the alive settlers on each access, so every read reflects the
        /// spawns and kills made before it.
        /// </summary>
        private SettlerObjectManager[] Settlers => Get<ISettlersSceneManager>().AliveSettlers.ToArray();

        [Fact]
        public void Trade_DayLevelAndAssortments()
        {
            TradeSceneManager v_trade = Get<TradeSceneManager>();
            // Emptying the first trader's stock makes the count of 3 below come from
            // refresh_traders alone.
            v_trade.Traders[0].Assortment.Clear();
            Game.Enter("trade_day");
            Game.Enter("set_trading_lvl 3");
            Game.Enter("refresh_traders");
            Assert.True(v_trade.IsTradeDayToday);
            Assert.Equal(3, v_trade.TradeLevel);
            Assert.Equal(3, v_trade.Traders[0].Assortment.Count);
        }

        [Fact]
        public void UnlockAllTechnologies_UnlocksEveryTechnology()
        {
            Game.Enter("unlock_all_technologies");
            Assert.All(Get<ITechnologyManager>().TechnologiesContainer.TechnologiesLookup.Values, t => Assert.True(t.IsUnlocked));
        }

        [Fact]
        public void Settlers_SpawnAheadOfThePlayer_AlternatingSchemes_AndKillTheNearest()
        {
            Game.Enter("spawn_settler 130006");
            // Hex 130006 is scheme 1245190. With the player at the origin, the settler lands 2
            // units ahead at (0, 0, 2).
            Assert.Equal((1245190u, new Vector3(0, 0, 2)), (Settlers[0].Scheme.ElementID.Value, Settlers[0].transform.position));

            Game.Enter("tp Village");
            // The four new settlers follow the first one in the list and alternate between schemes
            // 1245184 and 1245190.
            Game.Enter("spawn_settlers 4");
            Assert.Equal(new[] { 1245190u, 1245184u, 1245190u, 1245184u, 1245190u }, Settlers.Select(s => s.Scheme.ElementID.Value));

            // The player is at the Village, so the nearest settler is one of the four just
            // spawned. The first settler, still at (0, 0, 2), survives.
            Game.Enter("kill_settler");
            Assert.Equal(4, Settlers.Length);
            Assert.Equal(new Vector3(0, 0, 2), Settlers[0].transform.position);
        }

        [Fact]
        public void KillSettler_WithNoSettlerLeft_DoesNothing()
        {
            // With no settler left the command prints nothing, and the hit that follows shows the
            // console still runs commands.
            Assert.Equal("", Log("kill_settler"));
            Game.Enter("hit");
            Assert.Equal(90, Hp.Value);
        }

        [Fact]
        public void ConsumeAndHappiness_SettlersEatFromTheStore_HappinessFromTheFedShare()
        {
            Game.Enter("spawn_settlers 2");
            Game.Enter("consume");
            Game.Enter("happiness");
            Assert.Equal(2, Get<ConsumptionSceneManager>().Food);
            Assert.Equal(50, Get<HappinessSceneManager>().Happiness);
        }

        [Fact]
        public void TestConstructions_UnlocksTechnologiesAndRadial_TogglesFastConstruction_AddsTools()
        {
            Game.Enter("test_constructions");
            Assert.All(Get<ITechnologyManager>().TechnologiesContainer.TechnologiesLookup.Values, t => Assert.True(t.IsUnlocked));
            Assert.Equal(2, Get<UiSceneManager>().GetPanel<ConstructionUIController>(string.Empty).UnlockedBlockers.Count);
            Assert.True(Get<IConstructionSceneManager>().Cheat_FastConstruction);
            Assert.Equal((1, 1), (Amount(393380), Amount(393361)));
        }

        [Fact]
        public void SkipTimeForAgriculture_GrowsTheFields()
        {
            // This argument is read as decimal minutes: the field reports 60, where hex 60 would
            // be 96.
            Game.Enter("skip_time_for_agriculture 60");
            Assert.Equal(60ul, Get<AgricultureSceneManager>().Fields[0].CropMinutes);
        }

        [Fact]
        public void UnlockSector_3And4UnlockTheirBlueprints_RaidSectorByIndex()
        {
            ConstructionSceneManager v_constructions = Get<ConstructionSceneManager>();
            // Sector 5 leaves the three locked blueprints as they are.
            Game.Enter("unlock_sector 5");
            Assert.Equal(3, v_constructions.LockedBlueprints.Count);
            // Sector 3 unlocks one blueprint, which leaves 720944 and 720945. It also unlocks the
            // scene's single Sector3 blocker object.
            Game.Enter("unlock_sector 3");
            Assert.Equal(new[] { 720944u, 720945u }, v_constructions.LockedBlueprints.Select(b => b.ElementID.Value));
            Assert.True(Game.Scene.Objects.Single(o => o.GetElement<Sector3BlockerObjectManager>(false) != null).GetElement<Sector3BlockerObjectManager>().IsUnlocked);
            Game.Enter("unlock_sector 4");
            Assert.Empty(v_constructions.LockedBlueprints);

            // Raid sector indices count from 0, so 1 unlocks only the second sector.
            Game.Enter("unlock_raids_sector 1");
            Assert.Equal(new[] { false, true }, Get<RaidsSceneManager>().Sectors.Select(s => s.IsUnlocked));
        }

        [Fact]
        public void EnableUpgrades_MakesUpgradesOfPlacedConstructionsAvailable()
        {
            Game.Enter("enable_upgrades");
            Assert.True(Game.House.Site.Stages[1].Elements[1].IsAvailable);
        }

        [Fact]
        public void SpawnLogs_PlacesThatManyLogsAheadOfThePlayer()
        {
            Game.Enter("spawn_logs 3");
            // Logs are picked out by name prefix and position, so only the three spawned ahead of
            // the player are counted.
            Assert.Equal(3, Game.Scene.Objects.Count(o => o.GameObject.name.StartsWith("Log") && o.GameObject.transform.position == new Vector3(0, 0, 2)));
        }

        [Fact]
        public void SetWeather_WrapsAroundTheConfiguredWeathers()
        {
            // The test expects index 5 to wrap around the configured weathers onto Snow.
            Game.Enter("set_weather 5");
            Assert.Equal("Snow", Get<WeatherSceneManager>().CurrentWeather.name);
        }

        [Fact]
        public void FillRunesAett_FillsEveryRuneOfThatAett()
        {
            Game.Enter("fill_runes_aett 1");
            // Aett indices count from 0, so 1 fills the 8 runes of the second aett, and the other
            // two aetts stay empty.
            Assert.Equal(new[] { 0, 8, 0 }, Get<RunesSceneManager>().Aetts.Select(a => a.Count(r => r.IsFilled)));
        }

        [Fact]
        public void Achievements_UnlockAndReset_OneOrAll()
        {
            AchievementsSceneManager v_achievements = Get<AchievementsSceneManager>();
            Game.Enter("unlock_achievement FIRST_HOUSE");
            Assert.Equal(new[] { "FIRST_HOUSE" }, v_achievements.UnlockedKeys);
            Game.Enter("reset_achievement FIRST_HOUSE");
            Assert.Empty(v_achievements.UnlockedKeys);
            Game.Enter("unlock_all_achievements");
            // unlock_all_achievements unlocks both configured keys.
            Assert.Equal(2, v_achievements.UnlockedKeys.Count);
            Game.Enter("reset_all_achievements");
            Assert.Empty(v_achievements.UnlockedKeys);
        }

        [Fact]
        public void DepositDestroyer_FlipsTheFlag_AndAnExtractionDestroysTheWholeDeposit()
        {
            // Without the cheat, an extraction takes exactly the 5 asked for.
            Assert.Equal(5, Game.Deposit.Extract(5));
            Game.Enter("deposit_destroyer");
            // With the cheat on, the same call takes everything left (45 of the 50 there before
            // the first extraction) and destroys the deposit.
            Assert.Equal(45, Game.Deposit.Extract(5));
            Assert.True(Game.Deposit == null);
            // The flag is static and shared by the tests, which run one at a time, so it is
            // switched back off here.
            Game.Enter("deposit_destroyer");
            Assert.False(ExtractionInteractableManager.CHEAT_DEPOSIT_DESTROYER);
        }

        [Fact]
        public void FreeCamera_FliesWithItsOwnActions_AndEscapeGivesEverythingBack()
        {
            MovementPlayerManager v_movement = Player<MovementPlayerManager>();
            FreeCameraObjectManager v_camera = Game.FreeCamera;
            Game.Enter("tp Village");
            Game.Enter("free_camera");
            Assert.True(v_camera.IsActive);
            Assert.False(Game.CheatsConsole.IsActive);
            Assert.Equal(0, Game.UiCanvas.alpha);
            Assert.Equal((new Vector3(120, 4, -35), 60f), (v_camera.transform.position, v_camera.VirtualCamera.m_Lens.FieldOfView));

            v_movement.Velocity = new Vector3(1, 0, 0);
            // While the camera flies, ToggleConsole does not open the console, and the player's
            // velocity does not move the player.
            Game.Perform(Game.ToggleConsole);
            Game.CameraActions["forward"].Press(true);
            Engine.RunFrame(1);
            // Forward for one second, then forward with shift for another, moves the camera 15
            // units along z, from -35 to -20.
            Game.CameraActions["shift"].Press(true);
            Engine.RunFrame(1);
            Game.CameraActions["forward"].Press(false);
            Assert.Equal(new Vector3(120, 4, -20), v_camera.transform.position);
            Assert.Equal(new Vector3(120, 4, -35), Game.Player.GameObject.transform.position);
            Assert.False(Game.CheatsConsole.IsActive);

            // A mouse delta of 45 over one second turns the camera 90°, so forward.x is 1.
            Game.CameraActions["mouse"].SetValue(new Vector2(45, 0));
            Engine.RunFrame(1);
            Assert.Equal(1, v_camera.transform.forward.x, 4);
            // After ten scroll steps, the next turn adds only 9° to the 90°, which gives forward.x
            // = sin 99°.
            for (int i = 0; i < 10; i++)
            {
                Game.CameraActions["scroll"].Perform(-1f);
            }
            Game.CameraActions["mouse"].SetValue(new Vector2(22.5f, 0));
            Engine.RunFrame(0.01f);
            Assert.Equal(System.MathF.Sin(99 * System.MathF.PI / 180), v_camera.transform.forward.x, 4);

            // Escape ends the flight, restores the UI and reopens the console. The player then
            // moves again, 1 unit in 1 s.
            Game.CameraActions["escape"].Perform();
            GameScene.RunUntilSlideEnds();
            Assert.False(v_camera.IsActive);
            Assert.Equal(1, Game.UiCanvas.alpha);
            Assert.True(Game.CheatsConsole.IsActive);
            v_movement.Velocity = new Vector3(1, 0, 0);
            Engine.RunFrame(1);
            Assert.Equal(new Vector3(121, 4, -35), Game.Player.GameObject.transform.position);
            Game.Perform(Game.ToggleConsole);
            Assert.False(Game.CheatsConsole.IsActive);

            // The player is turned 90° and there is no mouse input, so the camera facing +x shows
            // that the new flight starts from the player's heading.
            Game.Player.GameObject.transform.rotation = Quaternion.Euler(0, 90, 0);
            Game.CameraActions["mouse"].SetValue(new Vector2(0, 0));
            Game.Perform(Game.ToggleConsole);
            Game.Enter("free_camera");
            Engine.RunFrame(1);
            Assert.Equal(1, v_camera.transform.forward.x, 4);
            // Once the camera object is destroyed, escape leaves the UI hidden at alpha 0.
            Object.Destroy(v_camera.gameObject);
            Game.CameraActions["escape"].Perform();
            Assert.Equal(0, Game.UiCanvas.alpha);
        }
    }
}
