/*
 * Input gating: InputSceneManager holds a flag set of enabled layouts and a master switch, and its
 * constructor wraps the three cheat actions in InputActionEvents that share one predicate. The
 * predicate reads both fields each time an action performs, so enabling or disabling a layout or
 * the input takes effect on the next perform without resubscribing.
 */
using System;
using UnityEngine.InputSystem;

namespace ElleLia.Core.Input.Logic
{
    [Flags]
    public enum InputLayout
    {
        NONE = 0,
        GAMEPLAY = 1,
        CHEATS = 2,
        /// <summary>
        /// All bits set, so it includes every layout present or added later.
        /// </summary>
        EVERYTHING = ~0
    }

    public interface IInputSceneManager
    {
        CheatInputLayout CheatInputLayout { get; }

        InputLayout GetEnabledLayout();

        void EnableLayout(InputLayout p_layout);

        void DisableLayout(InputLayout p_layout);

        void DisableInput();

        void EnableInput();
    }

    /// <summary>
    /// Raises OnPerformed when its action performs while its layout and the input are enabled.
    /// </summary>
    public class InputActionEvent
    {
        public event Action OnPerformed;

        public InputActionEvent(InputAction p_action, Func<bool> p_isEnabled)
        {
            p_action.performed += _ =>
            {
                // Checked on each perform, not at construction.
                if (p_isEnabled())
                    OnPerformed?.Invoke();
            };
            p_action.Enable();
        }
    }

    public class CheatInputLayout
    {
        public InputActionEvent ToggleConsole { get; }

        public InputActionEvent ConsoleEnter { get; }

        public InputActionEvent ToggleUiVisibility { get; }

        public CheatInputLayout(InputActionEvent p_toggleConsole, InputActionEvent p_consoleEnter, InputActionEvent p_toggleUiVisibility)
        {
            ToggleConsole = p_toggleConsole;
            ConsoleEnter = p_consoleEnter;
            ToggleUiVisibility = p_toggleUiVisibility;
        }
    }

    public class InputSceneManager : IInputSceneManager
    {
        /// <summary>
        /// GAMEPLAY | CHEATS, value 3.
        /// </summary>
        private InputLayout _enabledLayout = InputLayout.GAMEPLAY | InputLayout.CHEATS;
        private bool _isInputEnabled = true;

        public CheatInputLayout CheatInputLayout { get; }

        public InputSceneManager(InputAction p_toggleConsole, InputAction p_consoleEnter, InputAction p_toggleUiVisibility)
        {
            // Shared by all three events; it captures this manager, so later field changes are
            // seen.
            Func<bool> v_isCheatsEnabled = () => _isInputEnabled && (_enabledLayout & InputLayout.CHEATS) != 0;
            CheatInputLayout = new CheatInputLayout(new InputActionEvent(p_toggleConsole, v_isCheatsEnabled),
                new InputActionEvent(p_consoleEnter, v_isCheatsEnabled), new InputActionEvent(p_toggleUiVisibility, v_isCheatsEnabled));
        }

        public InputLayout GetEnabledLayout() => _enabledLayout;

        public void EnableLayout(InputLayout p_layout) => _enabledLayout |= p_layout;

        /// <summary>
        /// Clears only the given bits: from 3, disabling CHEATS leaves 3 &amp; ~2 = 1, GAMEPLAY.
        /// </summary>
        public void DisableLayout(InputLayout p_layout) => _enabledLayout &= ~p_layout;

        /// <summary>
        /// Separate from the layout bits, so EnableInput restores the previous layouts unchanged.
        /// </summary>
        public void DisableInput() => _isInputEnabled = false;

        public void EnableInput() => _isInputEnabled = true;
    }
}
