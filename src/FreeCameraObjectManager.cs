/*
 * Moves a free-flying camera with Input System actions while its Cinemachine virtual camera is
 * enabled. Awake turns the camera off and subscribes the escape and scroll handlers. Enable copies
 * the current rotation into the yaw and pitch targets, turns the camera on and enables the ten
 * actions. Update then moves the object in local space and eases its rotation toward the targets
 * each frame. Disable turns it all off and fires OnDisabled once, then clears it, so listeners
 * must subscribe again for each session.
 */
using Cinemachine;
using System;
using UnityEngine;
using UnityEngine.InputSystem;

namespace ElleLia.VF.Cheats.Logic
{
    public class FreeCameraObjectManager : MonoBehaviour
    {
        /// <summary>
        /// The virtual camera's enabled flag is the single on/off state that Update, Enable and
        /// Disable share.
        /// </summary>
        public bool IsActive => _virtualCamera.enabled;

        public CinemachineVirtualCamera VirtualCamera => _virtualCamera;

        /// <summary>
        /// Cleared after each Disable, so a handler fires at most once per session.
        /// </summary>
        public event Action OnDisabled;

        [Space]
        [SerializeField]
        private float _speed = 5;

        [SerializeField]
        private float _speedMultiplier = 2;

        /// <summary>
        /// Used as the Slerp rate in UpdateRotation; scrolling changes it one step per event, and
        /// it never drops below 1.
        /// </summary>
        [SerializeField]
        private float _rotationSpeed = 30;

        /// <summary>
        /// Multiplies the raw mouse delta into degrees added to yaw and pitch each frame.
        /// </summary>
        [SerializeField]
        private float _sensitivity = 2;

        [SerializeField]
        private CinemachineVirtualCamera _virtualCamera;

        [Space]
        [SerializeField]
        private InputActionReference _forwardActionReference;

        [SerializeField]
        private InputActionReference _backwardActionReference;

        [SerializeField]
        private InputActionReference _rightActionReference;

        [SerializeField]
        private InputActionReference _leftActionReference;

        [SerializeField]
        private InputActionReference _upActionReference;

        [SerializeField]
        private InputActionReference _downActionReference;

        [SerializeField]
        private InputActionReference _mouseActionReference;

        [SerializeField]
        private InputActionReference _scrollActionReference;

        [SerializeField]
        private InputActionReference _shiftActionReference;

        [SerializeField]
        private InputActionReference _escapeActionReference;

        /// <summary>
        /// Target yaw and pitch in degrees; pitch stays within −89 to 89.
        /// </summary>
        private float _yaw;

        private float _pitch;

        public void Awake()
        {
            _virtualCamera.enabled = false;

            // These handlers are added once here and removed in OnDestroy, as the action assets
            // outlive this object; they fire only while the actions are enabled.
            _escapeActionReference.action.performed += OnEscapePerformed;
            _scrollActionReference.action.performed += OnScrollPerformed;
        }

        private void OnDestroy()
        {
            _escapeActionReference.action.performed -= OnEscapePerformed;
            _scrollActionReference.action.performed -= OnScrollPerformed;
        }

        private void OnEscapePerformed(InputAction.CallbackContext p_ctx) => Disable();

        /// <summary>
        /// Unity's Mathf.Sign returns 1 for zero, so any scroll event moves the value by exactly 1:
        /// 30 becomes 29 on a negative scroll, and 1 stays 1.
        /// </summary>
        private void OnScrollPerformed(InputAction.CallbackContext p_ctx) => _rotationSpeed = Mathf.Max(1, _rotationSpeed + Mathf.Sign(p_ctx.ReadValue<float>()));

        public void Enable()
        {
            // The look angles start from the current pose, so the view does not swing on enabling.
            Vector3 v_angles = transform.rotation.eulerAngles;
            _yaw = v_angles.y;
            // Euler x comes back in 0–360; DeltaAngle turns it signed, so 350 becomes −10 and the
            // ±89 clamp acts on the true tilt.
            _pitch = Mathf.DeltaAngle(0, v_angles.x);
            _virtualCamera.enabled = true;
            _forwardActionReference.action.Enable();
            _backwardActionReference.action.Enable();
            _rightActionReference.action.Enable();
            _leftActionReference.action.Enable();
            _mouseActionReference.action.Enable();
            _upActionReference.action.Enable();
            _downActionReference.action.Enable();
            _shiftActionReference.action.Enable();
            _scrollActionReference.action.Enable();
            _escapeActionReference.action.Enable();
        }

        /// <summary>
        /// Escape calls this too; calling it again is harmless, and OnDisabled is already null on a
        /// repeat call.
        /// </summary>
        public void Disable()
        {
            _virtualCamera.enabled = false;
            _forwardActionReference.action.Disable();
            _backwardActionReference.action.Disable();
            _rightActionReference.action.Disable();
            _leftActionReference.action.Disable();
            _mouseActionReference.action.Disable();
            _upActionReference.action.Disable();
            _downActionReference.action.Disable();
            _shiftActionReference.action.Disable();
            _scrollActionReference.action.Disable();
            _escapeActionReference.action.Disable();

            OnDisabled?.Invoke();
            OnDisabled = null;
        }

        private void Update()
        {
            if (!IsActive)
            {
                return;
            }

            Vector3 v_direction = Vector3.zero;
            // When both keys of an axis are held, the first one checked wins; here forward beats
            // backward.
            if (_forwardActionReference.action.IsPressed())
            {
                v_direction.z += 1;
            }
            else if (_backwardActionReference.action.IsPressed())
            {
                v_direction.z -= 1;
            }

            if (_rightActionReference.action.IsPressed())
            {
                v_direction.x += 1;
            }
            else if (_leftActionReference.action.IsPressed())
            {
                v_direction.x -= 1;
            }

            if (_upActionReference.action.IsPressed())
            {
                v_direction.y += 1;
            }
            else if (_downActionReference.action.IsPressed())
            {
                v_direction.y -= 1;
            }

            bool v_applyMultiplier = _shiftActionReference.action.IsPressed();

            UpdateMovement(v_direction, v_applyMultiplier);

            Vector2 v_mouseAxis = _mouseActionReference.action.ReadValue<Vector2>();
            UpdateRotation(v_mouseAxis);
        }

        private void UpdateMovement(Vector3 p_direction, bool p_applyMultiplier)
        {
            // TransformDirection turns the input into world space with the current rotation, so
            // forward follows the view, pitch included. Held axes are not normalised: forward plus
            // right gives length √2, about 1.41 times the speed.
            Vector3 v_movement = transform.TransformDirection(p_direction) * _speed;
            if (p_applyMultiplier)
            {
                v_movement *= _speedMultiplier;
            }
            // Scaling by deltaTime makes speed per second: 5 with the ×2 multiplier moves 10 units
            // a second.
            transform.position += v_movement * Time.deltaTime;
        }

        private void UpdateRotation(Vector2 p_axis)
        {
            _yaw += p_axis.x * _sensitivity;
            // Moving the mouse up looks up, which is a negative pitch.
            _pitch -= p_axis.y * _sensitivity;
            _pitch = Mathf.Clamp(_pitch, -89f, 89f);

            // Slerp clamps t to 1: at 30 and 60 fps t is 0.5, halfway per frame; at 30 fps t is 1,
            // which snaps to the target.
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(_pitch, _yaw, 0), _rotationSpeed * Time.deltaTime);
        }
    }
}
