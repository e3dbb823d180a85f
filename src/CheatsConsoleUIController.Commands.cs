/*
 * Runs an in-game cheat console. A toggle input slides the console panel in or out with a tween.
 * The enter input splits the typed line on spaces, matches the first token against the Id of each
 * entry in CommandList, parses the remaining tokens to fit that command's parameter types, and
 * invokes the first command whose parsing succeeds. InitializeCheatCommands builds the commands
 * and binds each to one of the action methods at the end, most of which fetch a scene or project
 * service from SceneContainer and call into it. While the console is open, only the cheats input
 * layout is enabled; the layout saved on opening is restored on closing. _isSettingConsole,
 * _prevEnabledInputLayout and the toggle commands' IsActive flags are shared between the
 * lifecycle, dispatch and action methods.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Statistics.Logic;
using ElleLia.Core.UI.Logic;
using ElleLia.VF.Achievements.Data;
using ElleLia.VF.Achievements.Logic;
using ElleLia.VF.Abilities.Logic;
using ElleLia.VF.Agriculture.Logic;
using ElleLia.VF.Combat.Data;
using ElleLia.VF.Combat.Logic;
using ElleLia.VF.Construction.Data;
using ElleLia.VF.Construction.Logic;
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

using ElleLia.Core.Input.Logic;
using ElleLia.Core.Quests.Logic;
using ElleLia.VF.Abilities.Data;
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
using UnityEngine.AI;
using Object = UnityEngine.Object;

namespace ElleLia.VF.Cheats.Logic
{
    public partial class CheatsConsoleUIController : PanelController
    {
        #region PanelControllerLifecycle

        /// <summary>
        /// Wires the three cheat inputs to their handlers and caches two exhaustible statistics of
        /// the player for GodMode, looked up by fixed ids. _uiSceneManager is resolved here because
        /// SetCheatsConsole needs it to count active panels when the console closes.
        /// </summary>
        public override void OnStart()
        {
            _uiSceneManager = SceneContainer.GetElement<IUiSceneManager>();
            // These subscriptions are removed one for one in OnDispose. Without that, the handlers
            // would keep firing after the panel is disposed, and a second OnStart would make each
            // input run its handler twice.
            _inputSceneManager.CheatInputLayout.ToggleConsole.OnPerformed += SetCheatsConsole;
            _inputSceneManager.CheatInputLayout.ConsoleEnter.OnPerformed += EnterCheat;
            _inputSceneManager.CheatInputLayout.ToggleUiVisibility.OnPerformed += SwitchUiVisibility;
            _playerHp = _playerStats.GetExhaustibleStatistic(new UintID(196619u));
            _playerSp = _playerStats.GetExhaustibleStatistic(new UintID(196610u));
        }

        /// <summary>
        /// Mirrors OnStart with the same method groups, which is what lets the -= operator find and
        /// remove each handler.
        /// </summary>
        public override void OnDispose()
        {
            _inputSceneManager.CheatInputLayout.ToggleConsole.OnPerformed -= SetCheatsConsole;
            _inputSceneManager.CheatInputLayout.ConsoleEnter.OnPerformed -= EnterCheat;
            _inputSceneManager.CheatInputLayout.ToggleUiVisibility.OnPerformed -= SwitchUiVisibility;
        }

        /// <summary>
        /// On opening, every input layout but the cheats one is switched off, so typing into the
        /// console does not also drive gameplay. The field is then focused so the user can type at
        /// once.
        /// </summary>
        public override void ActivationLogic()
        {
            base.ActivationLogic();
            // The enabled layout must be saved before the disable below. Saved afterwards, it
            // would hold nothing, and DeactivationLogic and KillPLayer would restore an empty
            // layout.
            _prevEnabledInputLayout = _inputSceneManager.GetEnabledLayout();
            _inputSceneManager.DisableLayout(InputLayout.EVERYTHING);
            _inputSceneManager.EnableLayout(InputLayout.CHEATS);
            _commandInputField.Select();
            _commandInputField.OnControlClick();
            _commandInputField.ActivateInputField();
        }

        public override void DeactivationLogic()
        {
            base.DeactivationLogic();
            // Restores whatever layout was enabled when the console opened. This undoes the
            // EVERYTHING/CHEATS switch made in ActivationLogic.
            _inputSceneManager.EnableLayout(_prevEnabledInputLayout);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Opens or closes the console. The panel's vertical anchored position is tweened to 0
        /// (open) or _offY (closed) over 0.5 seconds, and ShowHidePanel is called at the end.
        /// IsActive is read before ShowHidePanel runs, so the branch reflects the state from before
        /// the switch: inactive means the console is opening.
        /// </summary>
        private void SetCheatsConsole()
        {
            // While a slide is running, further toggles are ignored. The same flag also makes
            // EnterCheat ignore input, so a command cannot run mid-animation.
            if (_isSettingConsole)
                return;

            Vector2 current = _commandInputFieldTransform.anchoredPosition;
            float end;

            if (!IsActive)
            {
                // Opening: the field is cleared so a half-typed line from last time is gone, the
                // cursor is shown for typing, and player movement is reset.
                end = 0;
                _commandInputField.text = "";
                SetCursorAvailability(true);
                _playerMovement.Reset();
            }
            else
            {
                end = _offY;

                // Closing: the cursor is hidden only when a HUDPanelController is among the active
                // panels and no more than two panels are active in total. If a third panel is
                // open, the cursor stays available for it.
                List<PanelController> activePanels = _uiSceneManager.GetActivePanels();
                if (activePanels.Any(panel => panel is HUDPanelController) && activePanels.Count <= 2)
                {
                    // turn off cursor, this happens if only HUDPanelController is available
                    SetCursorAvailability(false);
                }
            }

            // Set before the tween starts and cleared only by its onComplete callback, so the lock
            // lasts exactly as long as the slide.
            _isSettingConsole = true;
            
            // Only y is animated. x is fixed to the value captured in current before the tween, so
            // the panel moves straight up or down.
            DOTween
                .To(() => PanelReferences.PanelTransform.anchoredPosition.y,
                    y => PanelReferences.PanelTransform.anchoredPosition = new Vector2(current.x, y), end, 0.5f)
                .SetEase(Ease.Linear).onComplete += () => _isSettingConsole = false;

            ShowHidePanel();
        }

        /// <summary>
        /// Ignored when the console is closed, when it is still sliding, or when the field is
        /// empty. Otherwise the text is split on single spaces into tokens. For example, "add_item
        /// 0x10 5" gives ["add_item", "0x10", "5"]. Two spaces in a row produce an empty token, so
        /// "add_item  5" puts an empty string in slot 1, that parse fails, and nothing runs.
        /// </summary>
        private void EnterCheat()
        {
            if (!IsActive || _isSettingConsole || string.IsNullOrEmpty(_commandInputField.text))
                return;

            string[] input = _commandInputField.text.Split(' ');
            bool aCommandHasBeenInvoked = false;

            // Several commands can share an Id, as the two add_item commands do. The loop keeps
            // checking later entries with the same Id until one of them both matches by type and
            // parses its arguments. The break at the top then stops the search after the first
            // successful invoke.
            for (int i = 0; i < CommandList.Count; i++)
            {
                if (aCommandHasBeenInvoked)
                    break;

                // Ids are compared exactly and case-sensitively, so "Add_Item" matches nothing.
                if (input[0] == CommandList[i].Id)
                {
                    // The case is chosen by the command's runtime parameter types. Most cases also
                    // require a minimum token count in their when clause, so a command typed
                    // without its required argument does not reach its parser.
                    switch (CommandList[i])
                    {
                        // Byte arguments are decimal and limited to 0..255. For example,
                        // "set_scene 300" fails TryParse, so nothing is invoked.
                        case CheatCommandParam<byte> cmd1 when input.Length >= 2:
                            if (byte.TryParse(input[1], out byte param1))
                            {
                                cmd1.Invoke(param1);
                                aCommandHasBeenInvoked = true;
                            }

                            break;

                        case CheatCommandParam<ulong> cmd2 when input.Length >= 2:
                            if (ulong.TryParse(input[1], out ulong param2))
                            {
                                cmd2.Invoke(param2);
                                aCommandHasBeenInvoked = true;
                            }

                            break;

                        // An id plus an optional signed amount that defaults to "0" when omitted.
                        // For example, "add_item 0x10" parses to id 16 and amount 0, which AddItem
                        // then clamps up to 1.
                        case CheatCommandParam<uint, int> cmd3 when input.Length >= 2:
                            string hexOrDecStr3 = input[1];
                            string param4 = input.Length > 2 ? input[2] : "0";

                            // NumberStyles.HexNumber rejects a "0x" or "&H" prefix, so a prefix is
                            // cut off before parsing. Either way the digits are read as
                            // hexadecimal, so "add_item 10" means id 16, not 10.
                            if (hexOrDecStr3.StartsWith("0x", StringComparison.CurrentCultureIgnoreCase) || hexOrDecStr3.StartsWith("&H", StringComparison.CurrentCultureIgnoreCase))
                                hexOrDecStr3 = hexOrDecStr3.Substring(2, hexOrDecStr3.Length - 2);

                            // Fails for non-hex characters or values above 0xFFFFFFFF. In that
                            // case this add_item variant does nothing, and the loop goes on to the
                            // string-named add_item that follows it in CommandList.
                            if (uint.TryParse(hexOrDecStr3, NumberStyles.HexNumber | NumberStyles.AllowLeadingWhite,
                                    CultureInfo.CurrentCulture, out uint param3) 
                                && int.TryParse(param4, out int param5))
                            {
                                cmd3.Invoke(param3, param5);
                                aCommandHasBeenInvoked = true;
                            }

                            break;

                        // Takes the name token as given, and the amount defaults to 0 when
                        // missing. With the same Id as the hex variant above, this case runs
                        // whenever the second token is not valid hex.
                        case CheatCommandParam<string, int> cmd4 when input.Length >= 2:
                            if (int.TryParse(input.Length > 2 ? input[2] : "0", out int param6))
                            {
                                cmd4.Invoke(input[1], param6);
                                aCommandHasBeenInvoked = true;
                            }

                            break;
                        
                        // Requires three tokens, because the float value has no default.
                        // float.TryParse without a culture uses the current culture, so the
                        // decimal separator accepted depends on the machine's locale.
                        case CheatCommandParam<uint, float> cmd5 when input.Length >= 3:
                            string hexOrDecStr5 = input[1];

                            if (hexOrDecStr5.StartsWith("0x", StringComparison.CurrentCultureIgnoreCase) || hexOrDecStr5.StartsWith("&H", StringComparison.CurrentCultureIgnoreCase))
                                hexOrDecStr5 = hexOrDecStr5.Substring(2, hexOrDecStr5.Length - 2);

                            if (uint.TryParse(hexOrDecStr5, NumberStyles.HexNumber | NumberStyles.AllowLeadingWhite,
                                    CultureInfo.CurrentCulture, out uint param7) 
                                && float.TryParse(input[2], out float param8))
                            {
                                cmd5.Invoke(param7, param8);
                                aCommandHasBeenInvoked = true;
                            }

                            break;
                        // The second byte defaults to 0, so "set_time 7" asks for 07:00. Values up
                        // to 255 pass the parse and are clamped later in SetTime.
                        case CheatCommandParam<byte, byte> cmd6 when input.Length >= 2:
                            if (byte.TryParse(input[1], out byte param9) 
                                && byte.TryParse(input.Length > 2 ? input[2] : "0", out byte param10))
                            {
                                cmd6.Invoke(param9, param10);
                                aCommandHasBeenInvoked = true;
                            }

                            break;

                        // A command with no parameters runs whatever extra tokens follow its Id,
                        // and those tokens are ignored.
                        case CheatCommand cmd7:
                            cmd7.Invoke();
                            aCommandHasBeenInvoked = true;
                            break;

                        // Only the single token after the Id is passed, so a waypoint name or
                        // achievement key cannot contain spaces.
                        case CheatCommandParam<string> cmd8 when input.Length >= 2:
                            cmd8.Invoke(input[1]);
                            aCommandHasBeenInvoked = true;
                            break;

                        // Same hex handling as the other uint cases. For example, "spawn_settlers
                        // 10" spawns 16 settlers, and "unlock_sector 3" is 3 in either base.
                        case CheatCommandParam<uint> cmd9 when input.Length >= 2:
                            string hexOrDecStr9 = input[1];

                            if (hexOrDecStr9.StartsWith("0x", StringComparison.CurrentCultureIgnoreCase) || hexOrDecStr9.StartsWith("&H", StringComparison.CurrentCultureIgnoreCase))
                                hexOrDecStr9 = hexOrDecStr9.Substring(2, hexOrDecStr9.Length - 2);

                            if (uint.TryParse(hexOrDecStr9, NumberStyles.HexNumber | NumberStyles.AllowLeadingWhite,
                                    CultureInfo.CurrentCulture, out uint param11))
                            {
                                cmd9.Invoke(param11);
                                aCommandHasBeenInvoked = true;
                            }

                            break;
                    }
                }
            }

            // Runs whether or not anything was invoked. The field is cleared and refocused so the
            // next command can be typed without clicking.
            _commandInputField.text = "";
            _commandInputField.Select();
            _commandInputField.OnControlClick();
            _commandInputField.ActivateInputField();
        }

        /// <summary>
        /// Subscribe commands to specific cheat command by specific lambdas and events
        /// </summary>
        private void InitializeCheatCommands()
        {
            #region CommandInitialization

            // Toggle commands
            FAST_CONSTRUCTION = new CheatCommandToggle("fc", 
                "A construction element is constructed with a single hit, elements do not require resources, tools are not loosing durability",
                "fc",
                FastConstructionCheat);

            // The first constructor argument is the Id that EnterCheat matches against the first
            // typed token. The last argument is the action invoked with the parsed parameters.
            SUPER_FAST_CONSTRUCTION = new CheatCommandToggle("sfc",
                "A construction stage is constructed with a single hit, stages do not require resources, tools are not loosing durability",
                "sfc",
                SuperConstructionCheat);

            // The three construction toggles are independent. Each mirrors its own IsActive into a
            // separate flag on _constructionScene.
            SUPER_SUPER_FAST_CONSTRUCTIONS = new CheatCommandToggle("ssfc", "Toggles instant build constructions mode", "ssfc",
                SuperSuperConstructionCheat);

            GOD_MODE = new CheatCommandToggle("god", "Immortal mode", "god", GodMode);

            // RunCheatCommands
            SET_TRADE_DAY_TODAY = new CheatCommand("trade_day",
                "set todays day as trade day. Trader will come in normal hours",
                "trade_day", SetTradeDayToday);

            SET_EX_STAT = new CheatCommandParam<uint, float>("set_ex_stat",
                "Set exhaustible stat like health or stamina to certain value, clamped by min and max",
                "set_ex_stat <ex stat id> <value>", SetExStat);

            MODIFY_STAT = new CheatCommandParam<uint, float>("modify_stat",
                "Modify (add or remove) statistic value like damage or move speed",
                "modify_stat <stat id> <modification>", ModifyStat);

            ADD_ITEM = new CheatCommandParam<uint, int>("add_item", "Add item with given ID and amount",
                "add_item <item id> <amount>", AddItem);

            // Shares the Id "add_item" with ADD_ITEM. Which one runs is decided in EnterCheat by
            // whether the second token parses as hex.
            ADD_ITEM_NAME = new CheatCommandParam<string, int>("add_item", "Add item with given ID and amount",
                "add_item <item id> <amount>", AddItem);

            ADD_ALL_ITEMS = new CheatCommand("add_all_items",
                $"Add all items to inventory. Stacked - {STACKED_ITEM_ADDED_AMOUNT}x, Unstacked - 1x", "add_all_items",
                AddAllItems);

            ADD_EXP = new CheatCommandParam<uint, float>("add_exp", "Add experience to the specified ability.",
                "add_exp <ability> <amount>", AddExp);

            ADD_RITUAL_EFFECT = new CheatCommandParam<uint, int>("add_ritual_effect", "Apply ritual effect for define god for 2 hours",
                "add_ritual_effect <ritual ID> <hours>", AddRitualEffect);

            CLEAR_RITUAL_EFFECTS = new CheatCommand("clear_rituals_effects", "Clears all rituals effects",
                "clear_rituals_effects", ClearRitualEffects);

            SET_TIME = new CheatCommandParam<byte, byte>("set_time", "Set Hour and Minute in 24 hour clock",
                "set_time <hour> <minute>", SetTime);

            // Invoked by typing "hit". The empty description and the usage string are only text
            // attached to the command, not used in matching.
            HIT = new CheatCommand("hit", "", "hit", Hit);

            KILL_PLAYER = new CheatCommand("kill_player", "", "Killing player", KillPLayer);

            UNLOCK_ALL_ITEMS = new CheatCommand("unlock_all_items", "", "unlock_all_items",
                UnlockAllItems);

            SPAWN_TAX = new CheatCommand("spawn_tax", "Spawning 1000 coins to tax chest", "spawn_tax", SpawnTax);

            SET_SCENE = new CheatCommandParam<byte>("set_scene", "Change scene",
                "set_scene <scene_build_id>", SetScene);

            // Typed as a byte count, so "skip_quest_node 3" processes active nodes three times.
            // Without the number, the byte case in EnterCheat does not match.
            SKIP_QUEST_NODE = new CheatCommandParam<byte>("skip_quest_node", "Skips current quest node",
                "skip_quest_node", SkipQuestNode);

            START_QUEST = new CheatCommandParam<uint>("start_quest", "", "start_quest <quest_id>", StartQuest);

            FINISH_QUEST = new CheatCommandParam<uint>("finish_quest", "", "finish_quest <quest_id>", FinishQuest);

            TELEPORT = new CheatCommandParam<string>("tp", "Teleport to waypoint", "tp <waypoint_name>",
                TeleportToWaypoint);

            TOGGLE_ATERNATIVE_AIM = new CheatCommand("alternative_aim",
                "Toggles alternative aim arms position for shoot testing",
                "alternative_arms", ToggleAlternativeArms);

            ENABLE_EVENTS = new CheatCommand("enable_events", "Enables event randomizing and triggering",
                "enable_events", EnableEvents);

            DISABLE_EVENTS = new CheatCommand("disable_events", "Disables event randomizing and triggering",
                "disable_events", DisableEvents);

            UNLOCK_RADIAL = new CheatCommand("unlock_radial", "Unlocks all elements in radial menu. ONLY IN EDITOR!",
                "unlock_radial", UnlockAllRadialElements);

            SPAWN_SMALL_STONE = new CheatCommand("spawn_small_stone", "Spawn small stone",
                "spawn_small_stone", SpawnSmallStone);

            SET_TRADING_LEVEL = new CheatCommandParam<byte>("set_trading_lvl", "set_trading_lvl",
                "set_trading_lvl <level>", SetTradingLevel);

            UNLOCK_ALL_TECHNOLOGIES = new CheatCommand("unlock_all_technologies", "unlock_all_technology",
                "unlock_all_technology",
                UnlockAllTechnologies);

            REFRESH_TRADERS_ASSORTMENTS = new CheatCommand("refresh_traders", "refresh_traders", "refresh_traders",
                RefreshTradersAssortment);

            SPAWN_SETTLER = new CheatCommandParam<uint>("spawn_settler", "spawn_settler", "spawn_settler",
                SpawnSettler);

            SPAWN_SETTLERS = new CheatCommandParam<uint>("spawn_settlers", "spawn_settlers", "spawn_settlers",
                SpawnSettlers);

            KILL_SETTLER = new CheatCommand("kill_settler", "Kill settler nearest player", "kill_settler",
                KillSettler);

            SETTLER_CONSUMPTION = new CheatCommand("consume", "settlers consumption", "consume",
                SettlerConsumption);

            SETTLER_HAPPINESS = new CheatCommand("happiness", "settlers happiness calculation", "happiness",
                SettlerHappinessCalculation);

            TEST_CONSTRUCTIONS =
                new CheatCommand("test_constructions", "", "test_constructions", TestConstructions);

            SKIP_TIME_FOR_AGRICULTURE = new CheatCommandParam<ulong>("skip_time_for_agriculture", "",
                "skip_time_for_agriculture <time in minutes>", SkipTimeForAgriculture);

            UNLOCK_SECTOR = new CheatCommandParam<uint>("unlock_sector", "", "unlock_sector <secotor number>",
                UnlockSector);

            UNLOCK_RAIDS_SECTOR = new CheatCommandParam<uint>("unlock_raids_sector", "", "unlock_raids_sector <secotor number>", UnlockRaidsSector);

            ENABLE_UPGRADES = new CheatCommand("enable_upgrades", "Enable all upgrades in placed constructions",
                "enable_upgrades", EnableConstructionUpgrades);

            SPAWN_LOGS = new CheatCommandParam<uint>("spawn_logs", "Spawn large resource logs",
                "spawn_logs <count>", SpawnLogs);

            SET_WEATHER = new CheatCommandParam<uint>("set_weather", "Changes weather",
                "set_weather <weather>", SetWeather);
            
            FILL_RUNES_AETT = new CheatCommandParam<uint>("fill_runes_aett", "fill_runes_aett", "fill_runes_aett <index>", FillRunesAett);
            
            UNLOCK_ACHIEVEMENT = new CheatCommandParam<string>("unlock_achievement", "Unlock achievement", "unlock_achievement <steam key>", UnlockAchievement);
            UNLOCK_ALL_ACHIEVEMENT = new CheatCommand("unlock_all_achievements", "Unlocks all achievements", "unlock_all_achievements", UnlockAllAchievement);
            RESET_ACHIEVEMENT = new CheatCommandParam<string>("reset_achievement", "Reset achievement", "reset_achievement <steam key>", ResetAchievement);
            RESET_ALL_ACHIEVEMENT = new CheatCommand("reset_all_achievements", "Reset all achievements", "reset_all_achievements", ResetAllAchievement);
            FREE_CAMERA = new CheatCommand("free_camera", "", "", FreeCamera);
            
            DEPOSIT_DESTROYER = new CheatCommand("deposit_destroyer", "", "", DepositDestroyer);

            #endregion

            // Order here is the order EnterCheat searches in. It matters for shared Ids: ADD_ITEM
            // comes before ADD_ITEM_NAME, so the hex-id form is tried first. A command that is
            // built but left out of this list can never be typed.
            CommandList = new List<CheatCommandBase>
            {
                FAST_CONSTRUCTION,
                SUPER_FAST_CONSTRUCTION,
                SUPER_SUPER_FAST_CONSTRUCTIONS,
                GOD_MODE,

                SET_TRADE_DAY_TODAY,
                SET_EX_STAT,
                MODIFY_STAT,
                ADD_ITEM,
                ADD_ITEM_NAME,
                ADD_ALL_ITEMS,
                ADD_EXP,
                SET_TIME,

                HIT,
                KILL_PLAYER,
                UNLOCK_ALL_ITEMS,

                SPAWN_TAX,
                SET_SCENE,
                SKIP_QUEST_NODE,
                START_QUEST,
                FINISH_QUEST,
                TELEPORT,
                TOGGLE_ATERNATIVE_AIM,
                ENABLE_EVENTS,
                DISABLE_EVENTS,
                UNLOCK_RADIAL,
                SPAWN_SMALL_STONE,
                SET_TRADING_LEVEL,

                UNLOCK_ALL_TECHNOLOGIES,
                REFRESH_TRADERS_ASSORTMENTS,

                SPAWN_SETTLER,
                SPAWN_SETTLERS,
                KILL_SETTLER,
                SETTLER_CONSUMPTION,
                SETTLER_HAPPINESS,
                TEST_CONSTRUCTIONS,

                SKIP_TIME_FOR_AGRICULTURE,
                UNLOCK_SECTOR,
                UNLOCK_RAIDS_SECTOR,
                ENABLE_UPGRADES,
                SPAWN_LOGS,
                ADD_RITUAL_EFFECT,
                CLEAR_RITUAL_EFFECTS,
                SET_WEATHER,
                FILL_RUNES_AETT,
                UNLOCK_ACHIEVEMENT,
                UNLOCK_ALL_ACHIEVEMENT,
                RESET_ACHIEVEMENT,
                RESET_ALL_ACHIEVEMENT,
                FREE_CAMERA,
                
                DEPOSIT_DESTROYER
            };
        }

        #endregion

        #region Actions( Cheats )

        #region CheatsActions

        /// <summary>
        /// Hides or shows the UI by setting the canvas group's alpha to 0 or 1. It does nothing
        /// while the console is open, so the console itself cannot be made invisible.
        /// </summary>
        private void SwitchUiVisibility()
        {
            if (IsActive)
                return;

            _isUiVisible = !_isUiVisible;
            _uiCanvasGroup.alpha = _isUiVisible ? 1 : 0;
        }

        /// <summary>
        /// Flips the command's own IsActive and copies it into the construction scene. Because it
        /// flips rather than sets, calling it twice (for example via test_constructions) switches
        /// the flag back off.
        /// </summary>
        private void FastConstructionCheat()
        {
            FAST_CONSTRUCTION.IsActive = !FAST_CONSTRUCTION.IsActive;
            _constructionScene.Cheat_FastConstruction = FAST_CONSTRUCTION.IsActive;
        }

        private void SuperConstructionCheat()
        {
            SUPER_FAST_CONSTRUCTION.IsActive = !SUPER_FAST_CONSTRUCTION.IsActive;
            _constructionScene.Cheat_SuperFastConstruction = SUPER_FAST_CONSTRUCTION.IsActive;
        }

        private void SuperSuperConstructionCheat()
        {
            SUPER_SUPER_FAST_CONSTRUCTIONS.IsActive = !SUPER_SUPER_FAST_CONSTRUCTIONS.IsActive;
            _constructionScene.Cheat_SuperSuperFastConstruction = SUPER_SUPER_FAST_CONSTRUCTIONS.IsActive;
        }

        /// <summary>
        /// On enabling, health and stamina are filled to max before being locked, so they stay
        /// full. On disabling, they are only unlocked and keep whatever value they had.
        /// </summary>
        private void GodMode()
        {
            GOD_MODE.IsActive = !GOD_MODE.IsActive;

            if (GOD_MODE.IsActive)
            {
                _playerHp.SetValueToMax();
                _playerSp.SetValueToMax();
                _playerHp.SetIsUnchangeable(true);
                _playerSp.SetIsUnchangeable(true);
            }
            else
            {
                _playerHp.SetIsUnchangeable(false);
                _playerSp.SetIsUnchangeable(false);
            }
        }

        private void SetTradeDayToday()
        {
            SceneContainer.GetElement<TradeSceneManager>().SetTraderDayTodayCheat();
        }
        
        private void SetTradingLevel(byte p_level)
        {
            SceneContainer.GetElement<TradeSceneManager>().SetTradeLevel(p_level);
        }

        private void RefreshTradersAssortment()
        {
            // Every trader registered with the trade manager is refreshed. With no traders,
            // nothing happens.
            foreach (TraderObjectManager trader in SceneContainer.GetElement<TradeSceneManager>().Traders)
            {
                trader.RefreshAssortment();
            }
        }

        /// <summary>
        /// An id with no exhaustible statistic returns null, and the ?. operator makes the cheat do
        /// nothing.
        /// </summary>
        private void SetExStat(uint p_exStatId, float p_value)
        {
            SceneContainer.Project.Player.GetElement<IStatisticsObjectManager>()
                .GetExhaustibleStatistic(new UintID(p_exStatId))?.SetValue(p_value);
        }

        /// <summary>
        /// Only stats with an entry in _cheatStatsModifiers can be changed. The value is added to
        /// the running modifier, so "modify_stat &lt;id&gt; 2" twice gives +4, and a negative value
        /// subtracts. A stat that exists but has no modifier entry is left unchanged.
        /// </summary>
        private void ModifyStat(uint p_statId, float p_value)
        {
            if (SceneContainer.Project.Player.GetElement<IStatisticsObjectManager>().GetStatistic(new UintID(p_statId)) == null)
                return;

            if (_cheatStatsModifiers.TryGetValue(new UintID(p_statId), out var modifier))
                modifier.Value += p_value;
        }

        private void AddExp(uint p_ability, float p_amount)
        {
            // Searches only the first AbilitiesDatabaseSO for a scheme whose id equals the parsed
            // value, and stops at the first match. An unmatched id adds no experience.
            AbilitySchemeSO[] elements = SceneContainer.Project.Databases.GetDatabasesOfType<AbilitiesDatabaseSO>()[0].Elements;

            foreach (AbilitySchemeSO scheme in elements)
            {
                if (scheme.ElementID.Value == p_ability)
                {
                    _abilityManager.GetAbility(scheme).AddExperience(p_amount);
                    break;
                }
            }
        }

        /// <summary>
        /// The amount is clamped to 1..1000, so the default 0 becomes 1 and 5000 becomes 1000. A
        /// single instance is created and added with that count.
        /// </summary>
        private void AddItem(uint p_schemeId, int p_amount)
        {
            p_amount = Mathf.Clamp(p_amount, 1, 1000);
            Item itemInstance = SceneContainer.Project.Databases.GetElement<ItemsDatabaseSO>()
                .CreateEntityInstance(SceneContainer, new UintID(p_schemeId));

            // CreateEntityInstance can give back default for an id it does not know, and then
            // nothing is added.
            if (itemInstance != default)
                _playerInventory.Add(itemInstance, p_amount);
        }

        /// <summary>
        /// Underscores in the typed name become spaces, so "first_second" looks up "first second".
        /// That is how multi-word names pass the space-split input. The clamp here is 1..10000,
        /// wider than the id variant.
        /// </summary>
        private void AddItem(string p_schemeName, int p_amount)
        {
            p_schemeName = p_schemeName.Replace("_", " ");
            p_amount = Mathf.Clamp(p_amount, 1, 10000);
            ItemSchemeSO scheme = SceneContainer.Project.Databases.GetElement<ItemsDatabaseSO>()
                .GetElementByName(p_schemeName);

            if (scheme != null)
            {
                Item itemInstance = scheme.CreateEntityInstance(SceneContainer);
                _playerInventory.Add(itemInstance, p_amount);
            }
        }

        private void AddAllItems()
        {
            ItemsDatabaseSO itemsDatabase = SceneContainer.Project.Databases.GetElement<ItemsDatabaseSO>();
            // Notifications are muted around the bulk add and restored after the loop. Stackable
            // schemes are added STACKED_ITEM_ADDED_AMOUNT at a time, all others once.
            _playerInventory.MuteNotifications();

            for (int i = 0; i < itemsDatabase.Elements.Length; i++)
            {
                int amount = itemsDatabase.Elements[i].Data.CanBeStacked ? STACKED_ITEM_ADDED_AMOUNT : 1;
                Item itemInstance = itemsDatabase.Elements[i].CreateEntityInstance(SceneContainer);
                
                if (itemInstance != default)
                    _playerInventory.Add(itemInstance, amount);
            }

            _playerInventory.UnmuteNotifications();
        }

        /// <summary>
        /// Converts a target clock time into a forward lapse from the current time. Hour is clamped
        /// to 0..23 and minute to 0..59.
        /// </summary>
        private void SetTime(byte p_hour, byte p_minute)
        {
            byte hours;
            byte min;

            p_hour = (byte)Mathf.Clamp(p_hour, 0, 23);
            p_minute = (byte)Mathf.Clamp(p_minute, 0, 59);
            
            // The time is reached by moving forward, never back. For example, at 10:30 a target of
            // 12:15 gives 2 hours. The minute 15 is not past 30, so the minutes become 60 - 30 +
            // 15 = 45 and the hours drop to 1. That is a lapse of 1:45. A later minute in the
            // current hour stays within the hour, so 10:30 to 10:45 is a lapse of 0:15.
            if (p_hour > _dateTimeManager.Day.Time.Hour
                || (p_hour == _dateTimeManager.Day.Time.Hour && p_minute > _dateTimeManager.Day.Time.Minute))
                hours = (byte)(p_hour - _dateTimeManager.Day.Time.Hour);
            else
                hours = (byte)(24 - _dateTimeManager.Day.Time.Hour + p_hour);

            // Going backwards within the hour wraps a full day. At 10:30, a target of 10:15 gives
            // hours = 24 - 10 + 10 = 24, then min = 60 - 30 + 15 = 45 and hours drop to 23, a
            // lapse of 23:45. Asking for the current time exactly, 10:30, gives 23 hours and 60
            // minutes, one full day.
            if (p_minute > _dateTimeManager.Day.Time.Minute)
                min = (byte)(p_minute - _dateTimeManager.Day.Time.Minute);
            else
            {
                min = (byte)(60 - _dateTimeManager.Day.Time.Minute + p_minute);
                hours -= 1;
            }
            
            _dateTimeManager.TimeLapse(0,  hours, min);
        }

        private void FillRunesAett(uint p_index)
        {
            SceneContainer.GetElement<IRunesSceneManager>().FillAett(p_index);
        }

        private void Hit()
        {
            // Applies a fixed hit of 10f to the player, with the player passed as the HitArgs
            // source.
            HitArgs args = new HitArgs(SceneContainer.Project.Player, 10f);
            SceneContainer.Project.Player.GetElement<ITarget>().Hit(args);
        }

        /// <summary>
        /// The panel is hidden first and the saved input layout restored afterwards. This way the
        /// player is not left with only cheat input after the lethal hit of 9999999f.
        /// </summary>
        private void KillPLayer()
        {
            ShowHidePanel(false);
            HitArgs args = new HitArgs(SceneContainer.Project.Player, 9999999f);
            SceneContainer.Project.Player.GetElement<ITarget>().Hit(args);
            _inputSceneManager.EnableLayout(_prevEnabledInputLayout);
        }

        private void UnlockAllItems()
        {
            // Every item scheme in the items database is removed from the workstation locks.
            IWorkStationsSceneManager workstationsSceneManager = SceneContainer.GetElement<IWorkStationsSceneManager>();

            foreach (ItemSchemeSO item in SceneContainer.Project.Databases.GetElement<ItemsDatabaseSO>().Elements)
            {
                workstationsSceneManager.RemoveItemsFromLocked(item);
            }
        }

        private void SpawnTax()
        {
            SceneContainer.GetElement<ITaxesSceneManager>().Collect();
        }

        /// <summary>
        /// Each pass runs PublishOnProcess on every node that is active at that moment. A node
        /// activated by one pass is handled in the next. With a count of 0, nothing happens.
        /// </summary>
        private void SkipQuestNode(byte p_iterations = 1)
        {
            IQuestSceneManager questsSceneManager = SceneContainer.GetElement<IQuestSceneManager>();

            for (int i = 0; i < p_iterations; i++)
            {
                // ToList takes copies, so the foreach loops run over stable snapshots even if
                // processing a node adds or removes quests or nodes.
                foreach (var quest in questsSceneManager.ActiveQuests.ToList())
                {
                    foreach (var node in quest.ActiveNodes.ToList())
                    {
                        node.PublishOnProcess();
                    }
                }
            }
        }
        
        private void StartQuest(uint p_questID)
        {
            IQuestSceneManager questsSceneManager = SceneContainer.GetElement<IQuestSceneManager>();
            // The parsed id (hex, as in the uint case of EnterCheat) is looked up in the quest
            // database, and the result is passed straight on.
            questsSceneManager.StartQuest(questsSceneManager.Database.GetElementByID(p_questID));
        }
        
        private void FinishQuest(uint p_questID)
        {
            IQuestSceneManager questsSceneManager = SceneContainer.GetElement<IQuestSceneManager>();
            questsSceneManager.FinishQuest(questsSceneManager.Database.GetElementByID(p_questID));
        }

        private void TeleportToWaypoint(string p_waypointName)
        {
            // A zero vector is treated as no waypoint found. A waypoint placed exactly at the
            // world origin is also skipped.
            Vector3 point = SceneContainer.GetElement<IWaypointsSceneManager>().GetWaypointPosition(p_waypointName);

            if (point == default)
                return;
            
            _playerMovement.AdjustFootPosition(point);
        }

        private void ToggleAlternativeArms()
        {
            SceneContainer.Project.Player.GetElement<IAttackerPlayer>().ToggleAlternativeBowArms();
        }

        private void EnableEvents()
        {
            _eventsSceneManager.SetEventsActivityState(true);
        }

        private void DisableEvents()
        {
            _eventsSceneManager.SetEventsActivityState(false);
        }

        private void UnlockAllRadialElements()
        {
            // The construction panel is fetched with an empty key, and every blocker in the first
            // ConstructionMenuBlockerDatabaseSO is unlocked on it.
            ConstructionUIController controller = SceneContainer.GetElement<UiSceneManager>().GetPanel<ConstructionUIController>(string.Empty);
            
            var blockerDefinitions = SceneContainer.Project.Databases.GetDatabasesOfType<ConstructionMenuBlockerDatabaseSO>()[0].Elements;
            
            foreach (var blockerDefinition in blockerDefinitions)
            {
                controller.UnlockBlocker(blockerDefinition);
            }
        }

        private void SpawnSmallStone()
        {
            // Looks up a fixed item scheme, creates a pickable from it, and moves the pickable to
            // the player's position.
            ItemSchemeSO scheme = SceneContainer.Project.Databases.GetDatabaseElement<ItemSchemeSO>(393219u);
            var pickable = SceneContainer.GetElement<IPickableSceneManager>().CreatePickable(scheme);
            pickable.Container.GameObject.transform.position = SceneContainer.Project.Player.GameObject.transform.position;
        }

        private void UnlockAllTechnologies()
        {
            // Unlocks every entry in the technology lookup, whatever its prerequisites.
            var dictionary = SceneContainer.GetElement<ITechnologyManager>().TechnologiesContainer.TechnologiesLookup;

            foreach (var tech in dictionary.Values)
            {
                tech.Unlock();
            }
        }

        /// <summary>
        /// The spawn target is 2 units in front of the player. If a NavMesh point lies within 5
        /// units of it, the settler is snapped there; otherwise the unsnapped point is used.
        /// </summary>
        private void SpawnSettler(uint p_schemeId)
        {
            ISettlersSceneManager settlersManager = SceneContainer.GetElement<ISettlersSceneManager>();
            SettlerSchemeSO settlerScheme = SceneContainer.Project.Databases.GetElement<SettlerSchemesDatabaseSO>().GetElementByID(p_schemeId);
            Vector3 playerPosition = SceneContainer.Project.Player.GameObject.transform.position;
            Vector3 playerLookDirection = SceneContainer.Project.Player.GameObject.transform.forward;
            Vector3 spawnPoint = playerPosition + playerLookDirection * 2;
            if (NavMesh.SamplePosition(spawnPoint, out NavMeshHit hit, 5, NavMesh.AllAreas))
                spawnPoint = hit.position;
            settlersManager.CreateSettler(settlerScheme, true, spawnPoint);
        }

        private void SpawnSettlers(uint p_count)
        {
            ISettlersSceneManager settlersManager = SceneContainer.GetElement<ISettlersSceneManager>();
            SettlerSchemesDatabaseSO settlersSchemesDatabase = SceneContainer.Project.Databases.GetElement<SettlerSchemesDatabaseSO>();
            // Alternates between two fixed schemes. first starts false, so a count of 3 spawns
            // settlerScheme2, settlerScheme, settlerScheme2.
            bool first = false;

            SettlerSchemeSO settlerScheme = settlersSchemesDatabase.GetElementByID(1245190u);
            SettlerSchemeSO settlerScheme2 = settlersSchemesDatabase.GetElementByID(1245184u);
            
            for (int i = 0; i < p_count; i++)
            {
                Vector3 playerPosition = SceneContainer.Project.Player.GameObject.transform.position;
                Vector3 playerLookDirection = SceneContainer.Project.Player.GameObject.transform.forward;
                Vector3 spawnPoint = playerPosition + playerLookDirection * 2;
                // A random offset of up to 1 unit on x and z keeps settlers from spawning on top
                // of each other before the NavMesh snap.
                spawnPoint += new Vector3(UnityEngine.Random.Range(-1f, 1f), 0, UnityEngine.Random.Range(-1f, 1f));
                
                if (NavMesh.SamplePosition(spawnPoint, out NavMeshHit hit, 5, NavMesh.AllAreas))
                    spawnPoint = hit.position;

                SettlerSchemeSO scheme = first ? settlerScheme : settlerScheme2;
                settlersManager.CreateSettler(scheme, true, spawnPoint, true);
                first = !first;
            }
        }

        private void KillSettler()
        {
            ISettlersSceneManager settlersManager = SceneContainer.GetElement<ISettlersSceneManager>();
            Vector3 playerPosition = SceneContainer.Project.Player.GameObject.transform.position;
            
            // The settler closest to the player, measured in straight-line distance, is the one
            // removed; with none alive, nothing is.
            SettlerObjectManager nearestSettler = settlersManager.AliveSettlers
                .OrderBy(settler => Vector3.Distance(settler.Container.GameObject.transform.position, playerPosition))
                .FirstOrDefault();
            // Object.Destroy removes the GameObject at the end of the current frame, not
            // immediately.
            if (nearestSettler != null)
                Object.Destroy(nearestSettler.Container.GameObject);
        }

        private void SettlerConsumption()
        {
            _consumptionManager.Consume();
        }
        
        private void SettlerHappinessCalculation()
        {
            _happinessSceneManager.ForceHappinessCalculation(true);
        }

        /// <summary>
        /// Combines other cheats for construction tests: it unlocks technologies and radial
        /// entries, flips fast construction, and adds one of each of two fixed items through the id
        /// form of AddItem.
        /// </summary>
        private void TestConstructions()
        {
            UnlockAllTechnologies();
            UnlockAllRadialElements();
            FastConstructionCheat();
            
            AddItem(393380u, 1);
            AddItem(393361u, 1);
        }

        private void SkipTimeForAgriculture(ulong p_minutes)
        {
            // Advances agriculture fields by the given minutes without moving the world clock. The
            // minutes come through the decimal ulong parser.
            SceneContainer.GetElement<IAgricultureSceneManager>().TickFields(p_minutes);
        }

        /// <summary>
        /// Only sectors 3 and 4 have unlock steps; any other number does nothing. Sector 3 removes
        /// one blueprint from the locked set and force-unlocks the first scene object that has a
        /// Sector3BlockerObjectManager, if such an object exists. Sector 4 removes two blueprints.
        /// </summary>
        private void UnlockSector(uint p_sectorNumber)
        {
            IConstructionSceneManager constructionsSceneManager = SceneContainer.GetElement<IConstructionSceneManager>();

            if (p_sectorNumber == 3)
            {
                Debug.Log("Unlocking sector 3: remove weather effect & unlock bridge construction");
                ConstructionBlueprintSO blueprintToUnlock = SceneContainer.Project.Databases.GetDatabaseElement<ConstructionBlueprintSO>(720943);
                constructionsSceneManager.RemoveBlueprintFromLocked(blueprintToUnlock);

                IObjectContainer sector3Blocker = SceneContainer.Objects.FirstOrDefault(container =>
                    container.GetElement<Sector3BlockerObjectManager>(false) != null);
                
                sector3Blocker?.GetElement<Sector3BlockerObjectManager>().ForceUnlocked();
                
                return;
            }

            if (p_sectorNumber == 4)
            {
                Debug.Log("Unlocking sector 4: unlock elevator constructions");
                ConstructionBlueprintSO topSide = SceneContainer.Project.Databases.GetDatabaseElement<ConstructionBlueprintSO>(720944);
                constructionsSceneManager.RemoveBlueprintFromLocked(topSide);
                
                ConstructionBlueprintSO bottomSide = SceneContainer.Project.Databases.GetDatabaseElement<ConstructionBlueprintSO>(720945);
                constructionsSceneManager.RemoveBlueprintFromLocked(bottomSide);
                
                return;
            }
        }

        private void UnlockRaidsSector(uint p_sector)
        {
            IRaidsSceneManager raidsManager = SceneContainer.GetElement<IRaidsSceneManager>();
            // The number is used directly as an index into Sectors, so it must be below the sector
            // count.
            raidsManager.Sectors[(int)p_sector].Unlock();
        }

        /// <summary>
        /// Walks every placed construction's site, stage and element, and makes only the upgrade
        /// elements available. Constructions without a site are skipped.
        /// </summary>
        private void EnableConstructionUpgrades()
        {
            foreach (var constructions in _constructionScene.ConstructionsLookup.Values)
            {
                foreach (var con in constructions)
                {
                    if (con.Site != null)
                    {
                        foreach (var stage in con.Site.Stages)
                        {
                            foreach (var element in stage.Elements)
                            {
                                if (element.IsUpgrade)
                                    element.SetAvailability(true);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// All logs spawn at the same point, 2 units ahead of the player, rotated to face the
        /// player's look direction. A count of 0 spawns none.
        /// </summary>
        private void SpawnLogs(uint p_count)
        {
            Vector3 playerPosition = SceneContainer.Project.Player.GameObject.transform.position;
            Vector3 playerLookDirection = SceneContainer.Project.Player.GameObject.transform.forward;
            Vector3 spawnPoint = playerPosition + playerLookDirection * 2;

            for (int i = 0; i < p_count; i++)
            {
                SceneContainer.InstantiatePrefab(_logLargeResourcePrefab, spawnPoint, Quaternion.LookRotation(playerLookDirection));
            }
        }
        
        private void SetWeather(uint p_weatherId)
        {
            IWeatherSceneManager weatherSceneManager = SceneContainer.GetElement<IWeatherSceneManager>();
            // The id wraps modulo the number of configured weathers. With 4 weathers, id 6 selects
            // index 2. The config must hold at least one weather.
            WeatherDefinitionSO weather = weatherSceneManager.Config.Weathers[p_weatherId % weatherSceneManager.Config.Weathers.Length];
            weatherSceneManager.SetWeather(weather);
        }

        /// <summary>
        /// The ritual id is hex and the hours are decimal, defaulting to 0 when omitted. A ritual
        /// with no god is rejected with an error log before the rituals manager is called.
        /// </summary>
        private void AddRitualEffect(uint p_ritualID, int p_hours)
        {
            RituralConfigSO ritual = SceneContainer.Project.Databases.GetDatabaseElement<RituralConfigSO>(p_ritualID);

            if (ritual.God == null)
            {
                Debug.LogError("Cannot use cheat on ritual without specify god!");
                return;
            }
            
            IRitualsSceneManager ritualsSceneManager = SceneContainer.GetElement<IRitualsSceneManager>();
            ritualsSceneManager.ProcessRitual(ritual.God, ritual, p_hours);
        }

        private void ClearRitualEffects()
        {
            IRitualsSceneManager ritualsSceneManager = SceneContainer.GetElement<IRitualsSceneManager>();
            ritualsSceneManager.ClearRitualsEffects();
        }

        /// <summary>
        /// Passes the typed key straight through to the achievements manager. The all-achievement
        /// variants below instead pass each scheme from the achievements database.
        /// </summary>
        private void UnlockAchievement(string p_achievementKey)
        {
            SceneContainer.GetElement<IAchievementsSceneManager>().UnlockAchievement(p_achievementKey);
        }

        private void UnlockAllAchievement()
        {
            IAchievementsSceneManager manager = SceneContainer.GetElement<IAchievementsSceneManager>();
            AchievementSchemeSO[] achievements = SceneContainer.Project.Databases.GetElement<AchievementsDatabaseSO>().Elements;

            foreach (AchievementSchemeSO achievementSchemeSO in achievements)
            {
                manager.UnlockAchievement(achievementSchemeSO);
            }
        }
        
        private void ResetAchievement(string p_achievementKey)
        {
            SceneContainer.GetElement<IAchievementsSceneManager>().ResetAchievement(p_achievementKey);
        }

        private void ResetAllAchievement()
        {
            IAchievementsSceneManager manager = SceneContainer.GetElement<IAchievementsSceneManager>();
            AchievementSchemeSO[] achievements = SceneContainer.Project.Databases.GetElement<AchievementsDatabaseSO>().Elements;

            foreach (AchievementSchemeSO achievementSchemeSO in achievements)
            {
                manager.ResetAchievement(achievementSchemeSO);
            }
        }

        /// <summary>
        /// Places the free camera at the player's position, rotation and field of view. If the
        /// camera was not already active, the player is frozen, the console and UI are hidden,
        /// input is disabled, and the camera is enabled. A handler added to OnDisabled undoes these
        /// steps when the camera is turned off.
        /// </summary>
        private void FreeCamera()
        {
            var inputManager = SceneContainer.GetElement<IInputSceneManager>();
            var movementManager = SceneContainer.Project.Player.GetElement<IMovementPlayerManager>() as MovementPlayerManager;
            FreeCameraObjectManager cam = GameObject.FindFirstObjectByType<FreeCameraObjectManager>();
            cam.VirtualCamera.m_Lens.FieldOfView = movementManager.VirtualCamera.m_Lens.FieldOfView;
            cam.transform.position = movementManager.Container.GameObject.transform.position;
            cam.transform.rotation = movementManager.Container.GameObject.transform.rotation;
            if (!cam.IsActive)
            {
                movementManager.ToggleFreeze(true);
                // SwitchUiVisibility returns early while IsActive is set, so it is called only
                // after SetCheatsConsole has begun closing the console. On exit, the UI is
                // restored first and the console reopened last, the reverse order.
                SetCheatsConsole();
                SwitchUiVisibility();
                inputManager.DisableInput();

                cam.Enable();
                cam.OnDisabled += () =>
                {
                    movementManager.ToggleFreeze(false);
                    SwitchUiVisibility();
                    SetCheatsConsole();
                    inputManager.EnableInput();
                };
            }
        }
        
        private void DepositDestroyer()
        {
            // The flag is static, so flipping it affects every ExtractionInteractableManager at
            // once.
            ExtractionInteractableManager.CHEAT_DEPOSIT_DESTROYER = !ExtractionInteractableManager.CHEAT_DEPOSIT_DESTROYER;
        }
        #endregion

        #endregion
    }
}
