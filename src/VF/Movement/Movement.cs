/*
 * A player movement component that moves its transform by its velocity each frame unless frozen.
 * It can also stop the player or place it directly at a point.
 */
using Cinemachine;
using ElleLia.Core.Architecture.Data;
using UnityEngine;

namespace ElleLia.VF.Movement.Logic
{
    public interface IMovementPlayerManager
    {
        void Reset();

        void AdjustFootPosition(Vector3 p_point);
    }

    public class MovementPlayerManager : ObjectManager, IMovementPlayerManager
    {
        private bool _isFrozen;

        public CinemachineVirtualCamera VirtualCamera { get; set; }

        public Vector3 Velocity { get; set; }

        /// <summary>
        /// Stops the player.
        /// </summary>
        public void Reset() => Velocity = Vector3.zero;

        public void AdjustFootPosition(Vector3 p_point) => transform.position = p_point;

        public void ToggleFreeze(bool p_isFrozen) => _isFrozen = p_isFrozen;

        /// <summary>
        /// Runs once per frame and scales the velocity by frame time: 2 units per second over a
        /// 0.5-second frame moves 1 unit. Reset and AdjustFootPosition still work while frozen.
        /// </summary>
        private void Update()
        {
            if (!_isFrozen)
                transform.position += Velocity * Time.deltaTime;
        }
    }
}
