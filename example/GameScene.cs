/*
 * Build assembles a playable scene entirely in code, in a fixed order. It creates asset databases
 * from the small factory helpers at the bottom, a player object carrying its managers, and scene
 * objects registered through Place. The scene managers are then handed to
 * SceneContainer.AddElements and a free camera is wired to fresh InputActions. The UI manager
 * comes last and is added to the scene before Initialize creates and starts its panels. Enter and
 * Perform trigger input actions and step frames until DOTween reports no playing tweens, and
 * Describe reads player and scene state back as three lines of text.
 */
using Cinemachine;
using DG.Tweening;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Input.Logic;
using ElleLia.Core.Quests.Logic;
using ElleLia.Core.Statistics.Logic;
using ElleLia.Core.UI.Logic;
using ElleLia.VF.Abilities.Data;
using ElleLia.VF.Abilities.Logic;
using ElleLia.VF.Achievements.Data;
using ElleLia.VF.Achievements.Logic;
using ElleLia.VF.Agriculture.Logic;
using ElleLia.VF.Cheats.Logic;
using ElleLia.VF.Combat.Logic;
using ElleLia.VF.Construction.Data;
using ElleLia.VF.Construction.Logic;
using ElleLia.VF.Construction.Presentation;
using ElleLia.VF.DateTime.Logic;
using ElleLia.VF.Events.Logic;
using ElleLia.VF.Extraction.Logic;
using ElleLia.VF.Gates.Logic;
using ElleLia.VF.Gods.Data;
using ElleLia.VF.Gods.Logic;
using ElleLia.VF.Items.Data;
using ElleLia.VF.Items.Inventory.Logic;
using ElleLia.VF.Items.Logic;
using ElleLia.VF.Movement.Logic;
using ElleLia.VF.Raids.Logic;
using ElleLia.VF.Rune.Logic;
using ElleLia.VF.Settlement.Data;
using ElleLia.VF.Settlement.Logic;
using ElleLia.VF.Technology.Logic;
using ElleLia.VF.Terrain.Waypoints.Logic;
using ElleLia.VF.Trade.Logic;
using ElleLia.VF.UI.Presentation;
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;

namespace ElleLia.Example
{
    /// <summary>
    /// The game's scene and assets as Unity would load them: the player, the databases, every scene
    /// manager and the UI with the cheats console, which starts closed.
    /// </summary>
    public class GameScene
    {
        /// <summary>
        /// The three actions below are wrapped by InputSceneManager in Build, so they reach their
        /// listeners only while input and the CHEATS layout are enabled; Perform is the way to
        /// trigger them.
        /// </summary>
        public InputAction ToggleConsole { get; } = new InputAction();

        public InputAction ConsoleEnter { get; } = new InputAction();

        public InputAction ToggleUiVisibility { get; } = new InputAction();

        /// <summary>
        /// The free camera's own actions, by name: forward, backward, right, left, up, down, mouse, scroll, shift, escape.
        /// </summary>
        public Dictionary<string, InputAction> CameraActions { get; } = new Dictionary<string, InputAction>();

        /// <summary>
        /// Set once in Build; Describe looks managers up on it by type, so the first registered
        /// manager of each type is the one read.
        /// </summary>
        public SceneContainer Scene { get; private set; }

        public IObjectContainer Player { get; private set; }

        public CheatsConsoleUIController CheatsConsole { get; private set; }

        public TMP_InputField CommandField { get; private set; }

        public CanvasGroup UiCanvas { get; private set; }

        /// <summary>
        /// The second of the two constructions listed under the house blueprint, with a site of two
        /// stages of two elements each.
        /// </summary>
        public Construction House { get; private set; }

        /// <summary>
        /// Starts with Amount 50 and is registered in the scene's Objects by Place.
        /// </summary>
        public ExtractionInteractableManager Deposit { get; private set; }

        /// <summary>
        /// Also handed to TaxesSceneManager together with the coin item.
        /// </summary>
        public InventoryObjectManager TaxChest { get; private set; }

        public FreeCameraObjectManager FreeCamera { get; private set; }

        public static GameScene Build()
        {
            Engine.Reset();
            // Statics start anew with each play session.
            ExtractionInteractableManager.CHEAT_DEPOSIT_DESTROYER = false;
            GameScene v_game = new GameScene();

            // Kept in a variable because TaxesSceneManager needs the same coin asset further down.
            ItemSchemeSO v_coin = Item(393217, "Coin", true);
            // Only the first three items are stackable; this database is also given to the trader
            // and, through Elements, to WorkStationsSceneManager.
            ItemsDatabaseSO v_items = Database<ItemsDatabaseSO, ItemSchemeSO>(v_coin, Item(393218, "Log", true), Item(393219, "Stone", true),
                Item(393361, "Stone Axe", false), Item(393380, "Stone Hammer", false));
            // Held apart because it keys ConstructionsLookup and, as the first element, is the one
            // Skip(1) leaves out of ConstructionSceneManager's list.
            ConstructionBlueprintSO v_houseBlueprint = Asset<ConstructionBlueprintSO>(720897, "House");
            ConstructionBlueprintsDatabaseSO v_blueprints = Database<ConstructionBlueprintsDatabaseSO, ConstructionBlueprintSO>(v_houseBlueprint,
                Asset<ConstructionBlueprintSO>(720943, "Bridge"), Asset<ConstructionBlueprintSO>(720944, "Elevator Top"), Asset<ConstructionBlueprintSO>(720945, "Elevator Bottom"));
            // Reused as the god of the Offering ritual below.
            GodSchemeSO v_god = Asset<GodSchemeSO>(655361, "Thunder God");
            // With NodesCount 3 a started quest moves through nodes 0, 1 and 2 and is finished on
            // the third completion.
            QuestsDatabaseSO v_quests = Database<QuestsDatabaseSO, QuestSchemeSO>(Asset<QuestSchemeSO>(524289, "New Home", q => q.NodesCount = 3));
            // DatabasesContainer.GetElement returns the first database of a type, so each database
            // type is passed once here.
            DatabasesContainer v_databases = new DatabasesContainer(v_items, v_blueprints, v_quests,
                Database<SettlerSchemesDatabaseSO, SettlerSchemeSO>(Asset<SettlerSchemeSO>(1245184, "Farmer", s => s.DailyFood = 3), Asset<SettlerSchemeSO>(1245190, "Woodcutter", s => s.DailyFood = 3)),
                Database<RitualsDatabaseSO, RituralConfigSO>(Asset<RituralConfigSO>(589825, "Offering", r => r.God = v_god), Asset<RituralConfigSO>(589826, "Feast")),
                Database<AbilitiesDatabaseSO, AbilitySchemeSO>(Asset<AbilitySchemeSO>(131073, "Archery"), Asset<AbilitySchemeSO>(131074, "Building")),
                Database<AchievementsDatabaseSO, AchievementSchemeSO>(Asset<AchievementSchemeSO>(851969, "First House", a => a.Key = "FIRST_HOUSE"), Asset<AchievementSchemeSO>(851970, "First Raid", a => a.Key = "FIRST_RAID")),
                Database<ConstructionMenuBlockerDatabaseSO, ConstructionMenuBlockerSO>(Asset<ConstructionMenuBlockerSO>(786433, "Defences"), Asset<ConstructionMenuBlockerSO>(786434, "Boats")));

            GameObject v_playerObject = new GameObject("Player");
            v_game.Player = v_playerObject.AddComponent<ObjectContainer>();
            StatisticsObjectManager v_statistics = v_playerObject.AddComponent<StatisticsObjectManager>();
            // Both exhaustible statistics run from 0 to their maximum and start full, at 100 and
            // 50; Describe prints these two ids as HP and SP.
            v_statistics.ExhaustibleStatistics.AddRange(new[] { new ExhaustibleStatistic(new UintID(196619), 0, 100, 100), new ExhaustibleStatistic(new UintID(196610), 0, 50, 50) });
            // Plain statistics with base values 10 and 4 and no modifiers yet.
            v_statistics.Statistics.AddRange(new[] { new Statistic(new UintID(196609), 10), new Statistic(new UintID(196611), 4) });
            CinemachineVirtualCamera v_playerCamera = v_playerObject.AddComponent<CinemachineVirtualCamera>();
            v_playerCamera.m_Lens.FieldOfView = 60;
            // The movement manager is given the player's own virtual camera.
            v_playerObject.AddComponent<MovementPlayerManager>().VirtualCamera = v_playerCamera;
            // Program subscribes to this inventory's OnItemAdded and Describe lists its Items.
            v_playerObject.AddComponent<InventoryObjectManager>();
            v_playerObject.AddComponent<AbilitiesPlayerManager>();
            v_playerObject.AddComponent<CombatPlayerManager>();

            // Every later Place, every manager and the UI share this scene, whose project holds
            // the player and all databases.
            SceneContainer v_scene = v_game.Scene = new SceneContainer(new ProjectContainer(v_game.Player, v_databases));
            // Place registers each object's container in Scene.Objects, which is what Describe
            // lists under objects.
            Place<Sector3BlockerObjectManager>(v_scene, "Sector 3 Blocker");
            v_game.Deposit = Place<ExtractionInteractableManager>(v_scene, "Iron Deposit");
            v_game.Deposit.Amount = 50;
            v_game.TaxChest = Place<InventoryObjectManager>(v_scene, "Tax Chest");
            TraderObjectManager v_trader = Place<TraderObjectManager>(v_scene, "Trader");
            v_trader.Items = v_items;
            v_trader.AssortmentSize = 3;
            // Runs after Items and AssortmentSize are assigned.
            v_trader.RefreshAssortment();

            DateTimeSceneManager v_dateTime = new DateTimeSceneManager(8 * 60);
            SettlersSceneManager v_settlers = new SettlersSceneManager(v_scene, Prefab<SettlerObjectManager>("Settler"));
            // Skip(1) leaves Bridge, Elevator Top and Elevator Bottom.
            ConstructionSceneManager v_constructions = new ConstructionSceneManager(v_blueprints.Elements.Skip(1));
            v_game.House = new Construction { Site = new ConstructionSite(v_constructions, new ConstructionStage(new ConstructionElement(false), new ConstructionElement(false)),
                new ConstructionStage(new ConstructionElement(false), new ConstructionElement(true))) };
            // An empty Construction comes first, so House is the second entry for the house
            // blueprint.
            v_constructions.ConstructionsLookup.Add(v_houseBlueprint, new List<Construction> { new Construction(), v_game.House });
            TechnologyManager v_technologies = new TechnologyManager();
            v_technologies.TechnologiesContainer.TechnologiesLookup.Add(new UintID(917505), new Technology());
            v_technologies.TechnologiesContainer.TechnologiesLookup.Add(new UintID(917506), new Technology());
            WaypointsSceneManager v_waypoints = new WaypointsSceneManager();
            v_waypoints.Waypoints.Add("Village", new Vector3(120, 4, -35));
            TradeSceneManager v_trade = new TradeSceneManager(v_dateTime, 6);
            v_trade.Traders.Add(v_trader);
            AgricultureSceneManager v_agriculture = new AgricultureSceneManager();
            v_agriculture.Fields.Add(new Field(720));
            RunesSceneManager v_runes = new RunesSceneManager();
            // Three arrays of eight runes each, 24 runes in all.
            v_runes.Aetts.AddRange(Enumerable.Range(0, 3).Select(_ => Enumerable.Range(0, 8).Select(_ => new Rune()).ToArray()));
            RaidsSceneManager v_raids = new RaidsSceneManager();
            v_raids.Sectors.AddRange(new[] { new RaidSector(), new RaidSector() });
            WeatherConfigSO v_weatherConfig = Named<WeatherConfigSO>("Weather Config");
            // Method group conversion: each name becomes its own WeatherDefinitionSO, giving three
            // weathers.
            v_weatherConfig.Weathers = new[] { "Clear", "Rain", "Snow" }.Select(Named<WeatherDefinitionSO>).ToArray();

            // All gameplay managers are registered in one call, input first;
            // SceneContainer.GetElement returns the first match of a type, so adding a second
            // manager of the same type later would not replace these. The UI manager is added
            // afterwards, after all of these.
            v_scene.AddElements(new InputSceneManager(v_game.ToggleConsole, v_game.ConsoleEnter, v_game.ToggleUiVisibility), v_constructions, v_dateTime,
                new WeatherSceneManager(v_weatherConfig), v_agriculture, new EventsSceneManager(), new WorkStationsSceneManager(v_items.Elements),
                new PickableSceneManager(v_scene, Prefab<PickableObjectManager>("Pickable")), new RitualsSceneManager(), v_raids, v_runes, v_settlers,
                new TaxesSceneManager(v_scene, v_settlers, v_game.TaxChest, v_coin, 25), new ConsumptionSceneManager(v_settlers) { Food = 5 },
                new HappinessSceneManager(v_settlers), v_technologies, v_waypoints, v_trade, new QuestSceneManager(v_quests), new AchievementsSceneManager());

            GameObject v_cameraObject = new GameObject("Free Camera");
            // Each entry pairs a field name with its value; the list starts with the camera and
            // gains one action reference per name, for example forward gives
            // _forwardActionReference.
            List<(string, object)> v_cameraFields = new List<(string, object)> { ("_virtualCamera", v_cameraObject.AddComponent<CinemachineVirtualCamera>()) };
            foreach (string v_name in new[] { "forward", "backward", "right", "left", "up", "down", "mouse", "scroll", "shift", "escape" })
            {
                // A fresh action per name, stored so a driver can perform it by name.
                v_game.CameraActions[v_name] = new InputAction();
                v_cameraFields.Add(($"_{v_name}ActionReference", InputActionReference.Create(v_game.CameraActions[v_name])));
            }
            // The eleven name and value pairs are passed along with the component type.
            v_game.FreeCamera = v_cameraObject.AddComponent<FreeCameraObjectManager>(v_cameraFields.ToArray());

            GameObject v_consoleObject = new GameObject("Cheats Console");
            // Off screen until the console slides in.
            v_consoleObject.AddComponent<RectTransform>().anchoredPosition = new Vector2(0, -120);
            // Enter writes each command line into this field before performing ConsoleEnter.
            v_game.CommandField = v_consoleObject.AddComponent<TMP_InputField>();
            CheatsConsoleUIControllerSchemeSO v_consoleScheme = Named<CheatsConsoleUIControllerSchemeSO>("Cheats Console");
            Engine.Deserialize(v_consoleScheme, ("_logLargeResourcePrefab", Prefab<ObjectManager>("Log Large Resource")));
            HUDPanelControllerSchemeSO v_hudScheme = Named<HUDPanelControllerSchemeSO>("HUD");
            // Only the HUD scheme sets IsShownOnStart, so Initialize shows the HUD and leaves the
            // construction menu and the console hidden.
            v_hudScheme.IsShownOnStart = true;
            v_game.UiCanvas = new GameObject("UI").AddComponent<CanvasGroup>();
            // Panels are created in the order of these pairs, each identified by its scheme's
            // name: HUD, Construction Menu, Cheats Console.
            UiSceneManager v_ui = new UiSceneManager(v_scene, v_game.UiCanvas, (v_hudScheme, new GameObject("HUD").AddComponent<PanelReferences>()),
                (Named<ConstructionUIControllerSchemeSO>("Construction Menu"), new GameObject("Construction Menu").AddComponent<PanelReferences>()),
                (v_consoleScheme, v_consoleObject.AddComponent<PanelReferences>()));
            // Added to the scene before Initialize runs, and after every other manager.
            v_scene.AddElements(v_ui);
            v_ui.Initialize();
            // With an empty id the id test is skipped and the first panel that is a
            // CheatsConsoleUIController is returned.
            v_game.CheatsConsole = v_ui.GetPanel<CheatsConsoleUIController>(string.Empty);
            return v_game;
        }

        /// <summary>
        /// Types the line into the console's field, performs Enter and runs frames until the slide ends.
        /// </summary>
        public void Enter(string p_line)
        {
            // The text is in place before ConsoleEnter performs.
            CommandField.text = p_line;
            Perform(ConsoleEnter);
        }

        public void Perform(InputAction p_action)
        {
            // Performing reaches listeners only while InputSceneManager reports input and CHEATS
            // enabled; frames then run either way.
            p_action.Perform();
            RunUntilSlideEnds();
        }

        public static void RunUntilSlideEnds()
        {
            // The do-while runs at least one 1/60 second frame even when no tween was started,
            // then keeps stepping until DOTween counts zero playing tweens.
            do
            {
                Engine.RunFrame(1 / 60f);
            } while (DOTween.TotalPlayingTweens() > 0);
        }

        public string Describe()
        {
            // Reads the two exhaustible ids created in Build as HP and SP.
            IStatisticsObjectManager v_statistics = Player.GetElement<IStatisticsObjectManager>();
            GameDay v_day = Scene.GetElement<DateTimeSceneManager>().Day;
            // Hours and minutes are padded to two digits, so hour 8 minute 5 prints as 08:05;
            // objects whose GameObject Unity reports as null, such as destroyed ones, are left out
            // of the list.
            return $"HP {v_statistics.GetExhaustibleStatistic(new UintID(196619)).Value}, SP {v_statistics.GetExhaustibleStatistic(new UintID(196610)).Value}, "
                + $"position {Player.GameObject.transform.position}, day {v_day.Number} {v_day.Time.Hour:00}:{v_day.Time.Minute:00}, "
                + $"weather {Scene.GetElement<WeatherSceneManager>().CurrentWeather.name}, console {(CheatsConsole.IsActive ? "open" : "closed")}, UI alpha {UiCanvas.alpha}\n"
                + $"  inventory: {string.Join(", ", Player.GetElement<InventoryObjectManager>().Items.Select(i => $"{i.Value} x {i.Key.name} ({i.Key.ElementID.Value})"))}\n"
                + $"  objects: {string.Join(", ", Scene.Objects.Where(o => o.GameObject != null).Select(o => $"{o.GameObject.name} {o.GameObject.transform.position}"))}";
        }

        /// <summary>
        /// CreateInstance is used because ScriptableObjects are not constructed with new; the name
        /// set here is what Describe and GetElementByName see.
        /// </summary>
        private static T Named<T>(string p_name) where T : ScriptableObject, new()
        {
            T v_asset = ScriptableObject.CreateInstance<T>();
            v_asset.name = p_name;
            return v_asset;
        }

        /// <summary>
        /// The id is set before p_setup runs, so a setup action sees it already assigned.
        /// </summary>
        private static T Asset<T>(uint p_id, string p_name, Action<T> p_setup = null) where T : DatabaseElementSO, new()
        {
            T v_asset = Named<T>(p_name);
            v_asset.ElementID = new UintID(p_id);
            p_setup?.Invoke(v_asset);
            return v_asset;
        }

        /// <summary>
        /// Stackability is the only item data set here; everything else keeps its default.
        /// </summary>
        private static ItemSchemeSO Item(uint p_id, string p_name, bool p_canBeStacked) => Asset<ItemSchemeSO>(p_id, p_name, i => i.Data.CanBeStacked = p_canBeStacked);

        /// <summary>
        /// The array is stored as given, so element order decides which element FirstOrDefault
        /// lookups return on a duplicate id or name.
        /// </summary>
        private static T Database<T, TElement>(params TElement[] p_elements) where T : DatabaseSO<TElement>, new() where TElement : DatabaseElementSO
        {
            T v_database = ScriptableObject.CreateInstance<T>();
            v_database.Elements = p_elements;
            return v_database;
        }

        /// <summary>
        /// A template object: it is not added to Scene.Objects, but carries an ObjectContainer so
        /// that InstantiatePrefab finds an IObjectContainer on each copy.
        /// </summary>
        private static GameObject Prefab<T>(string p_name) where T : Component, new()
        {
            GameObject v_prefab = new GameObject(p_name);
            v_prefab.AddComponent<ObjectContainer>();
            v_prefab.AddComponent<T>();
            return v_prefab;
        }

        private static T Place<T>(SceneContainer p_scene, string p_name) where T : Component, new()
        {
            GameObject v_object = new GameObject(p_name);
            // The container is registered before T is added, and T is returned while the container
            // stays reachable through Scene.Objects.
            p_scene.Objects.Add(v_object.AddComponent<ObjectContainer>());
            return v_object.AddComponent<T>();
        }
    }
}
