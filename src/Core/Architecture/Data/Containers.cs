/*
 * Scene-wide lookups by type: ObjectContainer resolves a manager among the components of one
 * GameObject, SceneContainer keeps scene managers in an untyped list beside the registered object
 * containers, and DatabasesContainer searches a fixed set of databases and their elements. Every
 * lookup is a linear scan that returns the first match, or the type's default when there is none,
 * so registration and element order decide which duplicate wins.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ElleLia.Core.Architecture.Data
{
    /// <summary>
    /// Record struct equality compares Value, which is what the id lookups with == rely on.
    /// </summary>
    public readonly record struct UintID(uint Value);

    public interface IObjectContainer
    {
        GameObject GameObject { get; }

        T GetElement<T>(bool p_logIfMissing = true);
    }

    /// <summary>
    /// Gives access to the managers on one scene object.
    /// </summary>
    public class ObjectContainer : MonoBehaviour, IObjectContainer
    {
        public GameObject GameObject => gameObject;

        /// <summary>
        /// Returns null when the component is missing, logging an error unless p_logIfMissing is
        /// false.
        /// </summary>
        public T GetElement<T>(bool p_logIfMissing = true)
        {
            T v_element = GetComponent<T>();
            if (v_element == null && p_logIfMissing)
                Debug.LogError($"{gameObject.name} has no {typeof(T).Name}");
            return v_element;
        }
    }

    public class ObjectManager : MonoBehaviour
    {
        /// <summary>
        /// Looked up anew on each access, not cached.
        /// </summary>
        public IObjectContainer Container => GetComponent<IObjectContainer>();
    }

    public class SceneContainer
    {
        private readonly List<object> _elements = new List<object>();

        public ProjectContainer Project { get; }

        public List<IObjectContainer> Objects { get; } = new List<IObjectContainer>();

        public SceneContainer(ProjectContainer p_project) => Project = p_project;

        /// <summary>
        /// Appends without checking for duplicates.
        /// </summary>
        public void AddElements(params object[] p_sceneManagers) => _elements.AddRange(p_sceneManagers);

        public T GetElement<T>() => _elements.OfType<T>().FirstOrDefault();

        /// <summary>
        /// The prefab is expected to carry an IObjectContainer component, whose copy is both
        /// registered in Objects and returned.
        /// </summary>
        public IObjectContainer InstantiatePrefab(GameObject p_prefab, Vector3 p_position, Quaternion p_rotation)
        {
            IObjectContainer v_container = Object.Instantiate(p_prefab, p_position, p_rotation).GetComponent<IObjectContainer>();
            Objects.Add(v_container);
            return v_container;
        }
    }

    public class ProjectContainer
    {
        public IObjectContainer Player { get; }

        public DatabasesContainer Databases { get; }

        public ProjectContainer(IObjectContainer p_player, DatabasesContainer p_databases)
        {
            Player = p_player;
            Databases = p_databases;
        }
    }

    public class DatabasesContainer
    {
        private readonly DatabaseSO[] _databases;

        public DatabasesContainer(params DatabaseSO[] p_databases) => _databases = p_databases;

        public T GetElement<T>() where T : DatabaseSO => _databases.OfType<T>().FirstOrDefault();

        public T[] GetDatabasesOfType<T>() where T : DatabaseSO => _databases.OfType<T>().ToArray();

        /// <summary>
        /// Flattens every database's elements in database order; when two databases hold a T with
        /// the same id, the earlier database wins.
        /// </summary>
        public T GetDatabaseElement<T>(uint p_id) where T : DatabaseElementSO =>
            _databases.SelectMany(d => d.AllElements).OfType<T>().FirstOrDefault(e => e.ElementID.Value == p_id);
    }

    public abstract class DatabaseSO : ScriptableObject
    {
        /// <summary>
        /// Lets DatabasesContainer search elements without knowing each database's element type.
        /// </summary>
        public abstract IEnumerable<DatabaseElementSO> AllElements { get; }
    }

    public class DatabaseSO<T> : DatabaseSO where T : DatabaseElementSO
    {
        public T[] Elements { get; set; }

        /// <summary>
        /// Elements stays null until assigned, so the lookups need it set first.
        /// </summary>
        public override IEnumerable<DatabaseElementSO> AllElements => Elements;

        public T GetElementByID(uint p_id) => Elements.FirstOrDefault(e => e.ElementID.Value == p_id);

        public T GetElementByName(string p_name) => Elements.FirstOrDefault(e => e.name == p_name);
    }

    public class DatabaseElementSO : ScriptableObject
    {
        public UintID ElementID { get; set; }
    }
}
