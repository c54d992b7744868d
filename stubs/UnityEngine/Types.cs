// Stand-in for the Unity engine: values, services and components that src/ uses. Where a renderer,
// a sound card or the terrain system would show something, it logs one line instead.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public record struct Vector2(float x, float y);

	/// <summary>
	/// Equality here is the record's exact field comparison, unlike Unity, whose == on Vector3
	/// accepts a tiny difference.
	/// </summary>
	public record struct Vector3(float x, float y, float z)
	{
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 up => new Vector3(0, 1, 0);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
	}

	public record struct Quaternion(float x, float y, float z, float w)
	{
		internal static Quaternion identity => new Quaternion(0, 0, 0, 1);

		public static Vector3 operator *(Quaternion rotation, Vector3 point)
		{
			var v = System.Numerics.Vector3.Transform(new System.Numerics.Vector3(point.x, point.y, point.z),
				new System.Numerics.Quaternion(rotation.x, rotation.y, rotation.z, rotation.w));
			return new Vector3(v.X, v.Y, v.Z);
		}
	}

	public record struct Color(float r, float g, float b, float a)
	{
		public static Color red => new Color(1, 0, 0, 1);
		/// <summary>
		/// Unity's Color.yellow is (1, 0.92, 0.016, 1); this stub's is pure yellow.
		/// </summary>
		public static Color yellow => new Color(1, 1, 0, 1);
	}

	public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

	public static class Random
	{
		public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)System.Random.Shared.NextDouble() * (maxInclusive - minInclusive);
		public static int Range(int minInclusive, int maxExclusive) => System.Random.Shared.Next(minInclusive, maxExclusive);
	}

	public static class Time
	{
		public static float timeScale { get; set; } = 1;
		public static float deltaTime { get; internal set; }
	}

	public static class Screen { public static int sleepTimeout { get; set; } }

	public static class SleepTimeout { public const int NeverSleep = -1; }

	public static class PlayerPrefs // kept in memory
	{
		internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key) => ints.GetValueOrDefault(key);
		public static void SetInt(string key, int value) => ints[key] = value;
	}

	public class Camera : Behaviour
	{
		public static Camera main { get; internal set; }

		/// <summary>
		/// There is no tag or enabled check, unlike Unity, whose main camera is the first enabled
		/// one tagged MainCamera.
		/// </summary>
		public Camera() => main ??= this; // the first one made
	}

	public class Collider : Behaviour { }

	public class Animator : Behaviour { }

	public struct AnimatorStateInfo { }

	public abstract class StateMachineBehaviour : Object
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}

	public class Animation : Behaviour
	{
		public void Play(string animation) => Debug.Log($"{gameObject.name}: Animation.Play {animation}");
		public void CrossFade(string animation) => Debug.Log($"{gameObject.name}: Animation.CrossFade {animation}");
	}

	public class AudioClip : Object { public float length; }

	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip) => Debug.Log($"{gameObject.name}: AudioSource.PlayOneShot {clip.name}");
	}

	public static class Gizmos
	{
		public static Color color { get; set; }

		public static void DrawSphere(Vector3 center, float radius) => Debug.Log($"Gizmo sphere at {center}, radius {radius}, {color}");
		public static void DrawWireCube(Vector3 center, Vector3 size) => Debug.Log($"Gizmo wire cube at {center}, size {size}, {color}");
	}

	public class Texture2D : Object { }

	public class SplatPrototype
	{
		public Texture2D texture;
		public Vector2 tileSize;
	}

	public class TerrainData : Object { public SplatPrototype[] splatPrototypes; }

	public class Terrain : Behaviour
	{
		/// <summary>
		/// Unlike Unity's, which also adds a TerrainCollider and gives both this data, this returns
		/// an object with a bare Terrain.
		/// </summary>
		public static GameObject CreateTerrainGameObject(TerrainData assignTerrain)
		{
			Debug.Log("Terrain created, splat textures: " + string.Join(", ", assignTerrain.splatPrototypes.Select(s => s.texture.name)));
			var go = new GameObject("Terrain");
			go.AddComponent<Terrain>();
			return go;
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public readonly Type type;

		public RequireComponent(Type requiredComponent) => type = requiredComponent;
	}

	// Inspector layout only.
	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }

	public class HideInInspector : Attribute { }

	public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
}
