// Stand-in for the Unity packages the project uses (Input System, Cinemachine, DOTween, TextMesh Pro),
// written from this project's calls so that its code runs without them: not the real thing.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UnityEngine.InputSystem
{
    public class InputActionReference : ScriptableObject
    {
        public InputAction action { get; private set; }

        public static InputActionReference Create(InputAction p_action)
        {
            InputActionReference v_reference = CreateInstance<InputActionReference>();
            v_reference.action = p_action;
            return v_reference;
        }
    }

    public class InputAction
    {
        private bool _isPressed;
        private object _value;

        public event Action<CallbackContext> performed;

        public bool enabled { get; private set; }

        public void Enable() => enabled = true;

        public void Disable() => enabled = false;

        public bool IsPressed() => enabled && _isPressed;

        public T ReadValue<T>() where T : struct => enabled && _value is T v_value ? v_value : default;

        // The host's part: the device sets the control's state and performs the action.
        public void Press(bool p_isPressed) => _isPressed = p_isPressed;

        public void SetValue(object p_value) => _value = p_value;

        /// <summary>
        /// Fires performed only while enabled; as in Unity, what a callback throws is logged, not thrown on.
        /// </summary>
        public void Perform(object p_value = null)
        {
            if (!enabled || performed == null)
                return;

            foreach (Action<CallbackContext> v_callback in performed.GetInvocationList().Cast<Action<CallbackContext>>())
            {
                try
                {
                    v_callback(new CallbackContext(p_value));
                }
                catch (Exception v_exception)
                {
                    Debug.LogException(v_exception);
                }
            }
        }

        public struct CallbackContext
        {
            private readonly object _value;

            internal CallbackContext(object p_value) => _value = p_value;

            public T ReadValue<T>() where T : struct => _value is T v_value ? v_value : default;
        }
    }
}

namespace Cinemachine
{
    public struct LensSettings
    {
        public float FieldOfView;
    }

    public class CinemachineVirtualCamera : Behaviour
    {
        public LensSettings m_Lens;
    }
}

namespace DG.Tweening
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T p_value);

    public delegate void TweenCallback();

    public enum Ease { Linear }

    /// <summary>
    /// A linear float tween, advanced by the host's frames.
    /// </summary>
    public class Tween
    {
        public TweenCallback onComplete;

        internal DOGetter<float> _getter;
        internal DOSetter<float> _setter;
        internal float _start, _end, _duration, _elapsed = -1;

        /// <summary>
        /// Ignores its argument and returns the tween unchanged, so every tween in this stub stays
        /// linear, unlike DOTween, which applies the ease it is given.
        /// </summary>
        public Tween SetEase(Ease p_ease) => this;

        internal bool Step(float p_deltaTime)
        {
            if (_elapsed < 0)
            {
                _start = _getter();
                _elapsed = 0;
            }
            _elapsed += p_deltaTime;
            float v_progress = Math.Min(1, _elapsed / _duration);
            _setter(_start + (_end - _start) * v_progress);
            if (v_progress < 1)
                return false;
            onComplete?.Invoke();
            return true;
        }
    }

    public static class DOTween
    {
        private static readonly List<Tween> _tweens = new List<Tween>();

        public static Tween To(DOGetter<float> p_getter, DOSetter<float> p_setter, float p_endValue, float p_duration)
        {
            Tween v_tween = new Tween { _getter = p_getter, _setter = p_setter, _end = p_endValue, _duration = p_duration };
            _tweens.Add(v_tween);
            return v_tween;
        }

        public static int TotalPlayingTweens() => _tweens.Count;

        internal static void Update(float p_deltaTime)
        {
            foreach (Tween v_tween in _tweens.ToList().Where(t => t.Step(p_deltaTime)))
            {
                _tweens.Remove(v_tween);
            }
        }

        internal static void Clear() => _tweens.Clear();
    }
}

namespace TMPro
{
    public class TMP_InputField : MonoBehaviour
    {
        public string text { get; set; } = "";

        /// <summary>
        /// In this stub nothing sets isFocused back to false, unlike TextMesh Pro, where the field
        /// loses focus when it is deselected.
        /// </summary>
        public bool isFocused { get; private set; }

        public void Select() => isFocused = true;

        public void OnControlClick() => isFocused = true;

        public void ActivateInputField() => isFocused = true;
    }
}
