// Stand-in for the Unity engine (UnityEngine, its AI and SceneManagement parts), written from this
// project's calls so that its code runs without the engine: not the real thing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool _isDestroyed;

        public string name { get; set; }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object p_a, Object p_b) => IsNull(p_a) ? IsNull(p_b) : ReferenceEquals(p_a, p_b);

        public static bool operator !=(Object p_a, Object p_b) => !(p_a == p_b);

        private static bool IsNull(Object p_object) => p_object is null || p_object._isDestroyed;

        /// <summary>
        /// Destruction happens at once in this stub: the flag is set, OnDestroy runs immediately,
        /// and a destroyed component stays in its object's list. Unity destroys at the end of the
        /// frame and removes the component.
        /// </summary>
        public static void Destroy(Object p_object)
        {
            p_object._isDestroyed = true;
            (p_object as MonoBehaviour)?.SendMessage("OnDestroy");
            (p_object as GameObject)?.Components.ForEach(Destroy);
        }

        public static GameObject Instantiate(GameObject p_original, Vector3 p_position, Quaternion p_rotation)
        {
            GameObject v_copy = new GameObject(p_original.name + "(Clone)");
            v_copy.transform.position = p_position;
            v_copy.transform.rotation = p_rotation;
            // MemberwiseClone makes a shallow copy, so reference fields such as lists stay shared
            // with the original, whereas Unity's Instantiate copies serialized data.
            p_original.Components.ForEach(c => v_copy.Attach((Component)c.MemberwiseClone()));
            return v_copy;
        }

        public static T FindFirstObjectByType<T>() where T : Object =>
            GameObject.All.Where(g => g != null).SelectMany(g => g.Components).OfType<T>().FirstOrDefault();
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> All = new List<GameObject>();

        internal readonly List<Component> Components = new List<Component>();

        public Transform transform { get; } = new Transform();

        public GameObject(string p_name)
        {
            name = p_name;
            All.Add(this);
        }

        /// <summary>
        /// The optional pairs fill the component's serialized fields before Awake, as Unity's loader does.
        /// </summary>
        public T AddComponent<T>(params (string Field, object Value)[] p_serialized) where T : Component, new()
        {
            T v_component = new T();
            Engine.Deserialize(v_component, p_serialized);
            Attach(v_component);
            return v_component;
        }

        internal void Attach(Component p_component)
        {
            p_component.gameObject = this;
            Components.Add(p_component);
            (p_component as MonoBehaviour)?.SendMessage("Awake");
        }

        public T GetComponent<T>() => Components.OfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Reaches only this component and stays silent when the method is missing. Unity's
        /// SendMessage calls the method on every MonoBehaviour of the GameObject and by default
        /// logs an error when none receives it.
        /// </summary>
        public void SendMessage(string p_method) =>
            GetType().GetMethod(p_method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(this, null);
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// Names the instance after its type, while Unity's CreateInstance leaves the name empty.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T { name = typeof(T).Name };
    }

    public class Transform
    {
        public Vector3 position { get; set; }

        public Quaternion rotation { get; set; } = Quaternion.identity;

        public Vector3 forward => rotation * Vector3.forward;

        public Vector3 TransformDirection(Vector3 p_direction) => rotation * p_direction;
    }

    public class RectTransform : Component
    {
        public Vector2 anchoredPosition { get; set; }
    }

    public class CanvasGroup : Component
    {
        public float alpha { get; set; } = 1;
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float p_x, float p_y) { x = p_x; y = p_y; }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float p_x, float p_y, float p_z) { x = p_x; y = p_y; z = p_z; }

        public static Vector3 zero => default;

        public static Vector3 forward => new Vector3(0, 0, 1);

        public static Vector3 operator +(Vector3 p_a, Vector3 p_b) => new Vector3(p_a.x + p_b.x, p_a.y + p_b.y, p_a.z + p_b.z);

        public static Vector3 operator -(Vector3 p_a, Vector3 p_b) => new Vector3(p_a.x - p_b.x, p_a.y - p_b.y, p_a.z - p_b.z);

        public static Vector3 operator *(Vector3 p_a, float p_d) => new Vector3(p_a.x * p_d, p_a.y * p_d, p_a.z * p_d);

        /// <summary>
        /// Compares exactly, while Unity's == on Vector3 also treats nearly equal vectors as equal.
        /// </summary>
        public static bool operator ==(Vector3 p_a, Vector3 p_b) => p_a.x == p_b.x && p_a.y == p_b.y && p_a.z == p_b.z;

        public static bool operator !=(Vector3 p_a, Vector3 p_b) => !(p_a == p_b);

        public static float Distance(Vector3 p_a, Vector3 p_b) => MathF.Sqrt((p_a.x - p_b.x) * (p_a.x - p_b.x) + (p_a.y - p_b.y) * (p_a.y - p_b.y) + (p_a.z - p_b.z) * (p_a.z - p_b.z));

        public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
    }

    public struct Quaternion
    {
        private System.Numerics.Quaternion _value;

        public static Quaternion identity => new Quaternion { _value = System.Numerics.Quaternion.Identity };

        // Unity turns around z, then x, then y: the order of yaw-pitch-roll.
        public static Quaternion Euler(float p_x, float p_y, float p_z) =>
            new Quaternion { _value = System.Numerics.Quaternion.CreateFromYawPitchRoll(p_y * MathF.PI / 180, p_x * MathF.PI / 180, p_z * MathF.PI / 180) };

        public static Quaternion Euler(Vector3 p_euler) => Euler(p_euler.x, p_euler.y, p_euler.z);

        public static Quaternion LookRotation(Vector3 p_forward) =>
            Euler(-MathF.Asin(p_forward.y / Vector3.Distance(p_forward, Vector3.zero)) * 180 / MathF.PI, MathF.Atan2(p_forward.x, p_forward.z) * 180 / MathF.PI, 0);

        // The angles of Euler, each in degrees from 0 to 360.
        public Vector3 eulerAngles
        {
            get
            {
                System.Numerics.Quaternion v_q = _value;
                float v_pitch = MathF.Asin(Math.Clamp(2 * (v_q.W * v_q.X - v_q.Y * v_q.Z), -1, 1));
                float v_yaw = MathF.Atan2(2 * (v_q.W * v_q.Y + v_q.X * v_q.Z), 1 - 2 * (v_q.X * v_q.X + v_q.Y * v_q.Y));
                float v_roll = MathF.Atan2(2 * (v_q.W * v_q.Z + v_q.X * v_q.Y), 1 - 2 * (v_q.X * v_q.X + v_q.Z * v_q.Z));
                return new Vector3((v_pitch * 180 / MathF.PI + 360) % 360, (v_yaw * 180 / MathF.PI + 360) % 360, (v_roll * 180 / MathF.PI + 360) % 360);
            }
        }

        public static Quaternion Slerp(Quaternion p_a, Quaternion p_b, float p_t) =>
            new Quaternion { _value = System.Numerics.Quaternion.Slerp(p_a._value, p_b._value, Mathf.Clamp(p_t, 0, 1)) };

        public static Vector3 operator *(Quaternion p_rotation, Vector3 p_point)
        {
            System.Numerics.Vector3 v_result = System.Numerics.Vector3.Transform(new System.Numerics.Vector3(p_point.x, p_point.y, p_point.z), p_rotation._value);
            return new Vector3(v_result.X, v_result.Y, v_result.Z);
        }
    }

    public static class Mathf
    {
        public static float Max(float p_a, float p_b) => Math.Max(p_a, p_b);

        public static float Min(float p_a, float p_b) => Math.Min(p_a, p_b);

        // Unity's Sign gives 1 for zero too.
        public static float Sign(float p_f) => p_f >= 0 ? 1 : -1;

        /// <summary>
        /// Both Clamp overloads use Math.Clamp, which throws when min exceeds max; Unity's
        /// Mathf.Clamp does not throw.
        /// </summary>
        public static float Clamp(float p_value, float p_min, float p_max) => Math.Clamp(p_value, p_min, p_max);

        public static int Clamp(int p_value, int p_min, int p_max) => Math.Clamp(p_value, p_min, p_max);

        // The shortest turn from current to target, from -180 to 180 degrees.
        public static float DeltaAngle(float p_current, float p_target) => ((p_target - p_current) % 360 + 540) % 360 - 180;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object p_message) => Console.WriteLine(p_message);

        public static void LogError(object p_message) => Console.WriteLine($"Error: {p_message}");

        public static void LogException(Exception p_exception) => Console.WriteLine($"Exception: {p_exception.GetType().Name}: {p_exception.Message}");
    }

    public static class Random
    {
        private static readonly System.Random _random = new System.Random();

        /// <summary>
        /// NextDouble stays below 1, so the maximum is never returned, while Unity's float Range
        /// can return it.
        /// </summary>
        public static float Range(float p_min, float p_max) => p_min + (float)_random.NextDouble() * (p_max - p_min);

        public static int Range(int p_min, int p_max) => _random.Next(p_min, p_max);
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;

        public static CursorLockMode lockState { get; set; }
    }

    public class SerializeField : Attribute { }

    public class Space : Attribute { }

    public class CreateAssetMenu : Attribute
    {
        public string menuName { get; set; }
    }

    /// <summary>
    /// The host's part: the player loop and the loader's filling of serialized fields.
    /// </summary>
    public static class Engine
    {
        /// <summary>
        /// Runs one frame: Update on every enabled MonoBehaviour, then the tweens.
        /// </summary>
        public static void RunFrame(float p_deltaTime)
        {
            Time.deltaTime = p_deltaTime;
            foreach (MonoBehaviour v_behaviour in GameObject.All.Where(g => g != null).SelectMany(g => g.Components).OfType<MonoBehaviour>().Where(b => b.enabled).ToList())
            {
                v_behaviour.SendMessage("Update");
            }
            DG.Tweening.DOTween.Update(p_deltaTime);
        }

        public static void Deserialize(object p_target, params (string Field, object Value)[] p_fields)
        {
            foreach ((string v_field, object v_value) in p_fields)
            {
                p_target.GetType().GetField(v_field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(p_target, v_value);
            }
        }

        /// <summary>
        /// Unloads every object and tween, as a new play session starts empty.
        /// </summary>
        public static void Reset()
        {
            GameObject.All.Clear();
            DG.Tweening.DOTween.Clear();
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The build index last asked for; -1 before any.
        /// </summary>
        public static int LoadedSceneBuildIndex { get; private set; } = -1;

        /// <summary>
        /// Only records the index and unloads nothing, unlike Unity, where a single-mode load
        /// destroys the current scene's objects.
        /// </summary>
        public static void LoadScene(int p_sceneBuildIndex) => LoadedSceneBuildIndex = p_sceneBuildIndex;
    }
}

namespace UnityEngine.AI
{
    public struct NavMeshHit
    {
        public Vector3 position { get; set; }
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;

        // No NavMesh is baked here, so, as in Unity without one, no position is found.
        public static bool SamplePosition(Vector3 p_sourcePosition, out NavMeshHit p_hit, float p_maxDistance, int p_areaMask)
        {
            p_hit = default;
            return false;
        }
    }
}
