/*
 * Stores waypoint positions by name in a dictionary and looks them up, giving the zero vector for
 * a name that is not present.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ElleLia.VF.Terrain.Waypoints.Logic
{
    public interface IWaypointsSceneManager
    {
        /// <summary>
        /// The zero vector for an unknown name.
        /// </summary>
        Vector3 GetWaypointPosition(string p_name);
    }

    public class WaypointsSceneManager : IWaypointsSceneManager
    {
        public Dictionary<string, Vector3> Waypoints { get; } = new Dictionary<string, Vector3>();

        /// <summary>
        /// A null name throws ArgumentNullException from the dictionary instead of returning zero.
        /// </summary>
        public Vector3 GetWaypointPosition(string p_name) => Waypoints.GetValueOrDefault(p_name);
    }
}
