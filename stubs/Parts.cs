// Stand-in for Unity's engine (UnityEngine, 4.x API): the parts that the scripts in src/ use, with
// their called members only. Nothing is drawn or heard: a sound played is noted in Engine.events.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum DepthTextureMode { None, Depth }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public float[] layerCullDistances = new float[32];
		public int cullingMask = -1, eventMask;
		public DepthTextureMode depthTextureMode;

		/// <summary>The first enabled Camera on an object tagged "MainCamera".</summary>
		public static Camera main
		{
			get { return Engine.All<Camera>().FirstOrDefault(c => c.tag == "MainCamera" && c.enabled); }
		}
	}

	public class AudioClip : Object
	{
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1;
		float playedAt = float.NegativeInfinity;

		public void Play()
		{
			playedAt = Time.time;
			Engine.events.Add(string.Format("sound {0} {1:0.00}", clip.name, pitch));
		}
		public bool isPlaying { get { return clip != null && (Time.time - playedAt) * pitch < clip.length; } }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class Material : Object
	{
		Dictionary<string, float> floats = new Dictionary<string, float>();
		public void SetFloat(string property, float value) { floats[property] = value; }
		public float GetFloat(string property) { float v; return floats.TryGetValue(property, out v) ? v : 0; }
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class TextAsset : Object
	{
		public string text;
		public TextAsset(string text) { this.text = text; }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Color[] colors = new Color[0];
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh = new Mesh();
		bool own;

		/// <summary>The first read gives this filter its own copy of the shared mesh.</summary>
		public Mesh mesh
		{
			get
			{
				if (!own)
					sharedMesh = new Mesh { vertices = (Vector3[])sharedMesh.vertices.Clone(), colors = (Color[])sharedMesh.colors.Clone() };
				own = true;
				return sharedMesh;
			}
		}
	}

	public class Rigidbody : Component
	{
		public bool freezeRotation;
	}

	public static class StaticBatchingUtility
	{
		/// <summary>Draw batching: with no renderer there is nothing to combine.</summary>
		public static void Combine(GameObject staticBatchRoot) { }
	}

	public class Collider : Component { }

	public class CharacterController : Collider { }

	/// <summary>A box of size around its object's position.</summary>
	public class BoxCollider : Collider
	{
		public bool isTrigger;
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public class TerrainCollider : Collider
	{
		public TerrainData terrainData;
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
	}

	public static class Physics
	{
		/// <summary>The nearest place where the ray passes from above a terrain collider of the scene to
		/// below it, marched in steps of 0.05.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			var terrains = Engine.All<TerrainCollider>();
			var above = new bool[terrains.Count];
			for (float t = 0; terrains.Count > 0 && t <= distance; t += 0.05f)
			{
				var p = origin + direction * t;
				for (var i = 0; i < terrains.Count; i++)
				{
					var c = terrains[i];
					var at = c.transform.position;
					var height = at.y + c.terrainData.Height(p.x - at.x, p.z - at.z);
					if (!(p.y <= height))
						above[i] = true;
					else if (above[i])
					{
						hitInfo.point = new Vector3(p.x, height, p.z);
						hitInfo.collider = c;
						return true;
					}
				}
			}
			return false;
		}
	}

	public class Terrain : Behaviour
	{
		public TerrainData terrainData;
		public Material materialTemplate;

		public static GameObject CreateTerrainGameObject(TerrainData assignTerrain)
		{
			var o = new GameObject("Terrain");
			o.AddComponent<Terrain>().terrainData = assignTerrain;
			o.AddComponent<TerrainCollider>().terrainData = assignTerrain;
			return o;
		}
	}

	/// <summary>A square heightmap; size.y is the height of 1.0, size.x and size.z its span.</summary>
	public class TerrainData : Object
	{
		/// <summary>Host side: the samples, first index along z, second along x.</summary>
		public float[,] heights = new float[33, 33];
		public Vector3 size;

		public int heightmapResolution
		{
			get { return heights.GetLength(0); }
			set { heights = new float[value, value]; }
		}

		public void SetHeights(int xBase, int yBase, float[,] samples)
		{
			for (var i = 0; i < samples.GetLength(0); i++)
				for (var j = 0; j < samples.GetLength(1); j++)
					heights[yBase + i, xBase + j] = samples[i, j];
		}

		/// <summary>The surface above a point given from the terrain's corner, between samples interpolated;
		/// NaN off the terrain.</summary>
		internal float Height(float x, float z)
		{
			int last = heightmapResolution - 1;
			float u = x / size.x * last, v = z / size.z * last;
			if (!(u >= 0 && v >= 0 && u <= last && v <= last))
				return float.NaN;
			int i = Math.Min((int)u, last - 1), j = Math.Min((int)v, last - 1);
			float fu = u - i, fv = v - j;
			return size.y * ((heights[j, i] * (1 - fu) + heights[j, i + 1] * fu) * (1 - fv) + (heights[j + 1, i] * (1 - fu) + heights[j + 1, i + 1] * fu) * fv);
		}
	}

	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type type;
		public RequireComponent(Type requiredComponent) { type = requiredComponent; }
	}
}
