/*
 * Defines the cheat console's command types: a base that holds an id, description and format text,
 * a parameterless command that runs an action, a toggle variant that adds an on/off flag, and
 * commands that pass one or two typed arguments to their action. The controller gets scene-level
 * managers from the scene container and the player's managers from the player container at
 * construction. It then attaches one new modifier to every player statistic and keys it by
 * statistic ID. Only after that does it build its commands. Cursor and scene-loading helpers round
 * it out.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Input.Logic;
using ElleLia.Core.Statistics.Logic;
using ElleLia.Core.UI.Logic;
using ElleLia.VF.Abilities.Logic;
using ElleLia.VF.Construction.Logic;
using ElleLia.VF.DateTime.Logic;
using ElleLia.VF.Events.Logic;
using ElleLia.VF.Items.Inventory.Logic;
using ElleLia.VF.Movement.Logic;
using ElleLia.VF.Settlement.Logic;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace ElleLia.VF.Cheats.Logic
{
    /// <summary>
    /// Shared metadata for every console command; the three values are set once by the constructor
    /// and are read-only afterwards.
    /// </summary>
    public class CheatCommandBase
    {
        public string Id { get; }
        public string Description { get; }
        public string Format { get; }

        public CheatCommandBase(string p_id, string p_description, string p_format)
        {
            Id = p_id;
            Description = p_description;
            Format = p_format;
        }
    }

    public class CheatCommand : CheatCommandBase
    {
        private readonly Action _action;

        public CheatCommand(string p_id, string p_description, string p_format, Action p_action) : base(p_id, p_description, p_format)
        {
            _action = p_action;
        }

        /// <summary>
        /// If the command was built with a null action, this does nothing instead of throwing.
        /// </summary>
        public void Invoke()
        {
            _action?.Invoke();
        }
    }

    public class CheatCommandToggle : CheatCommand
    {
        /// <summary>
        /// Starts false and can be set from outside; setting it does not run the action, which only
        /// runs through Invoke.
        /// </summary>
        public bool IsActive { get; set; }

        public CheatCommandToggle(string p_id, string p_description, string p_format, Action p_action) : base(p_id, p_description, p_format, p_action)
        {
            IsActive = false;
        }
    }

    /// <summary>
    /// Command whose action takes one argument of type T, which Invoke passes through unchanged.
    /// </summary>
    public class CheatCommandParam<T> : CheatCommandBase
    {
        private readonly Action<T> _action;

        public CheatCommandParam(string p_id, string p_description, string p_format, Action<T> p_action) : base(p_id, p_description, p_format)
        {
            _action = p_action;
        }

        public void Invoke(T p_param)
        {
            _action?.Invoke(p_param);
        }
    }

    /// <summary>
    /// Two-argument form of the parameterised command; the arguments reach the action in the order
    /// given to Invoke.
    /// </summary>
    public class CheatCommandParam<T1, T2> : CheatCommandBase
    {
        private readonly Action<T1, T2> _action;

        public CheatCommandParam(string p_id, string p_description, string p_format, Action<T1, T2> p_action) : base(p_id, p_description, p_format)
        {
            _action = p_action;
        }

        public void Invoke(T1 p_param1, T2 p_param2)
        {
            _action?.Invoke(p_param1, p_param2);
        }
    }

    public partial class CheatsConsoleUIController
    {
        private const int STACKED_ITEM_ADDED_AMOUNT = 100;

        private readonly GameObject _logLargeResourcePrefab;
        private readonly TMP_InputField _commandInputField;
        private readonly RectTransform _commandInputFieldTransform;
        private readonly float _offY;
        private readonly IInputSceneManager _inputSceneManager;
        private readonly IConstructionSceneManager _constructionScene;
        private readonly DateTimeSceneManager _dateTimeManager;
        private readonly EventsSceneManager _eventsSceneManager;
        private readonly ConsumptionSceneManager _consumptionManager;
        private readonly HappinessSceneManager _happinessSceneManager;
        private readonly CanvasGroup _uiCanvasGroup;
        private readonly IStatisticsObjectManager _playerStats;
        private readonly IMovementPlayerManager _playerMovement;
        private readonly AbilitiesPlayerManager _abilityManager;
        private readonly InventoryObjectManager _playerInventory;
        /// <summary>
        /// Holds one modifier per player statistic, keyed by statistic ID and filled in the
        /// constructor.
        /// </summary>
        private readonly Dictionary<UintID, StatisticModifier> _cheatStatsModifiers = new Dictionary<UintID, StatisticModifier>();

        private IUiSceneManager _uiSceneManager;
        private ExhaustibleStatistic _playerHp;
        private ExhaustibleStatistic _playerSp;
        private InputLayout _prevEnabledInputLayout;
        private bool _isSettingConsole;
        /// <summary>
        /// Starts true, so the UI counts as shown until something changes it.
        /// </summary>
        private bool _isUiVisible = true;

        private List<CheatCommandBase> CommandList;

        private CheatCommandToggle FAST_CONSTRUCTION, SUPER_FAST_CONSTRUCTION, SUPER_SUPER_FAST_CONSTRUCTIONS, GOD_MODE;

        private CheatCommand SET_TRADE_DAY_TODAY, ADD_ALL_ITEMS, CLEAR_RITUAL_EFFECTS, HIT, KILL_PLAYER, UNLOCK_ALL_ITEMS, SPAWN_TAX,
            TOGGLE_ATERNATIVE_AIM, ENABLE_EVENTS, DISABLE_EVENTS, UNLOCK_RADIAL, SPAWN_SMALL_STONE, UNLOCK_ALL_TECHNOLOGIES,
            REFRESH_TRADERS_ASSORTMENTS, KILL_SETTLER, SETTLER_CONSUMPTION, SETTLER_HAPPINESS, TEST_CONSTRUCTIONS, ENABLE_UPGRADES,
            UNLOCK_ALL_ACHIEVEMENT, RESET_ALL_ACHIEVEMENT, FREE_CAMERA, DEPOSIT_DESTROYER;

        private CheatCommandParam<uint, float> SET_EX_STAT, MODIFY_STAT, ADD_EXP;

        private CheatCommandParam<uint, int> ADD_ITEM, ADD_RITUAL_EFFECT;

        private CheatCommandParam<string, int> ADD_ITEM_NAME;

        private CheatCommandParam<byte, byte> SET_TIME;

        private CheatCommandParam<byte> SET_SCENE, SKIP_QUEST_NODE, SET_TRADING_LEVEL;

        private CheatCommandParam<ulong> SKIP_TIME_FOR_AGRICULTURE;

        private CheatCommandParam<uint> START_QUEST, FINISH_QUEST, SPAWN_SETTLER, SPAWN_SETTLERS, UNLOCK_SECTOR, UNLOCK_RAIDS_SECTOR,
            SPAWN_LOGS, SET_WEATHER, FILL_RUNES_AETT;

        private CheatCommandParam<string> TELEPORT, UNLOCK_ACHIEVEMENT, RESET_ACHIEVEMENT;

        /// <summary>
        /// The panel references must carry a TMP_InputField, and its object a RectTransform, or the
        /// first lookups fail.
        /// </summary>
        public CheatsConsoleUIController(ref PanelControllerBaseData p_baseData, GameObject p_logLargeResourcePrefab) : base(ref p_baseData)
        {
            _logLargeResourcePrefab = p_logLargeResourcePrefab;
            _commandInputField = PanelReferences.GetComponent<TMP_InputField>();
            _commandInputFieldTransform = _commandInputField.GetComponent<RectTransform>();
            // The panel starts hidden, so its start position is where it slides back to.
            _offY = PanelReferences.PanelTransform.anchoredPosition.y;

            _inputSceneManager = SceneContainer.GetElement<IInputSceneManager>();
            _constructionScene = SceneContainer.GetElement<IConstructionSceneManager>();
            _dateTimeManager = SceneContainer.GetElement<DateTimeSceneManager>();
            _eventsSceneManager = SceneContainer.GetElement<EventsSceneManager>();
            _consumptionManager = SceneContainer.GetElement<ConsumptionSceneManager>();
            _happinessSceneManager = SceneContainer.GetElement<HappinessSceneManager>();
            _uiCanvasGroup = SceneContainer.GetElement<UiSceneManager>().CanvasGroup;

            IObjectContainer v_player = SceneContainer.Project.Player;
            _playerStats = v_player.GetElement<IStatisticsObjectManager>();
            _playerMovement = v_player.GetElement<IMovementPlayerManager>();
            _abilityManager = v_player.GetElement<AbilitiesPlayerManager>();
            _playerInventory = v_player.GetElement<InventoryObjectManager>();

            // Each statistic gets its own fresh modifier; two statistics with the same ID would
            // make Dictionary.Add throw.
            foreach (Statistic v_statistic in _playerStats.Statistics)
            {
                StatisticModifier v_modifier = new StatisticModifier();
                v_statistic.AddModifier(v_modifier);
                _cheatStatsModifiers.Add(v_statistic.ID, v_modifier);
            }

            // Runs last, so every manager field and stat modifier is already assigned when the
            // commands are built.
            InitializeCheatCommands();
        }

        /// <summary>
        /// True shows the cursor and frees it; false hides it and locks it to the centre of the
        /// game view.
        /// </summary>
        private void SetCursorAvailability(bool p_isAvailable)
        {
            Cursor.visible = p_isAvailable;
            Cursor.lockState = p_isAvailable ? CursorLockMode.None : CursorLockMode.Locked;
        }

        /// <summary>
        /// Loads by build index in the default single mode, which replaces the loaded scenes; the
        /// byte type limits the index to 0–255.
        /// </summary>
        private void SetScene(byte p_sceneBuildIndex)
        {
            SceneManager.LoadScene(p_sceneBuildIndex);
        }
    }
}
