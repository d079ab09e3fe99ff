// Stand-in for UnityEngine's components, assets and value types (Unity is not on this machine):
// only the members that the game, the example and the tests call. Nothing is drawn or played;
// PlayerPrefs are kept in a file, and a texture encodes to a real PNG.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public override string ToString() { return "(" + x + ", " + y + ")"; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t); }
		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public override string ToString() { return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")"; }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
	}

	public struct RaycastHit { public Collider collider; }

	public static class Mathf
	{
		public static float Abs(float f) { return Math.Abs(f); }
		public static int Max(int a, int b) { return Math.Max(a, b); }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public static class Time
	{
		public static float time;
		/// <summary>
		/// A fixed 0.02 seconds for every frame in this stub, unlike Unity, where deltaTime is the
		/// measured length of the last frame.
		/// </summary>
		public static float deltaTime = 0.02f;
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1000 by 1000 pixels in this stub, unlike Unity, which reports the size of the
		/// actual screen or window.
		/// </summary>
		public static int width = 1000, height = 1000;
	}

	/// <summary>The mouse, set by the example: held or not, and where.</summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseHeld;
		internal static bool lastHeld;
		/// <summary>
		/// The button argument is ignored here, so every button reads as the one mouse state the
		/// example sets; Unity tracks buttons 0, 1 and 2 separately.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return mouseHeld && !lastHeld; }
		public static bool GetMouseButton(int button) { return mouseHeld; }
		public static bool GetMouseButtonUp(int button) { return !mouseHeld && lastHeld; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Application
	{
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
	}

	public static class SystemInfo
	{
		/// <summary>
		/// Gives the memory the .NET runtime reports as available, in MB, rather than the device's
		/// installed RAM that Unity reports.
		/// </summary>
		public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20); } }
	}

	public static class QualitySettings
	{
		public static int masterTextureLimit;
	}

	public class WaitForSeconds
	{
		public readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>Saved as JSON to the file named by the PLAYERPREFS_FILE setting; setting path reads that file.</summary>
	public static class PlayerPrefs
	{
		static string file = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.json";
		static Dictionary<string, string> prefs;

		public static string path { get { return file; } set { file = value; prefs = null; } }

		static Dictionary<string, string> Prefs
		{
			get { return prefs ??= File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>(); }
		}

		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
		public static void DeleteKey(string key) { Prefs.Remove(key); }
		public static int GetInt(string key) { return Prefs.TryGetValue(key, out string v) ? int.Parse(v) : 0; }
		public static string GetString(string key) { return Prefs.TryGetValue(key, out string v) ? v : ""; }
		public static void SetInt(string key, int value) { Prefs[key] = value.ToString(); }
		public static void SetString(string key, string value) { Prefs[key] = value; }
		public static void Save() { File.WriteAllText(file, JsonSerializer.Serialize(Prefs)); }
	}

	/// <summary>Loads from the Resources folder beside the program: .xml as TextAsset, .mat, .png and .asset as blank art.</summary>
	public static class Resources
	{
		public static Object Load(string path)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string found = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			if (found == null) return null;
			Object asset;
			switch (Path.GetExtension(found))
			{
				case ".xml": asset = new TextAsset { text = File.ReadAllText(found) }; break;
				case ".mat": asset = new Material(); break;
				case ".png": asset = new Sprite(); break;
				default: asset = new Mesh(); break;
			}
			asset.name = Path.GetFileNameWithoutExtension(found);
			return asset;
		}
	}

	public class TextAsset : Object { public string text; }
	public class Sprite : Object { }
	public class Mesh : Object { }
	public class Texture : Object { public int width, height; }

	public class Texture2D : Texture
	{
		readonly Color[] pixels;
		public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }
		public void SetPixel(int x, int y, Color color) { pixels[y * width + x] = color; }

		/// <summary>A PNG of the pixels: 8-bit RGBA, rows from the top, as the PNG format has them.</summary>
		public byte[] EncodeToPNG()
		{
			MemoryStream rows = new MemoryStream();
			for (int y = height - 1; y >= 0; y--)
			{
				rows.WriteByte(0);
				for (int x = 0; x < width; x++)
				{
					Color c = pixels[y * width + x];
					foreach (float f in new[] { c.r, c.g, c.b, c.a }) rows.WriteByte((byte)Math.Round(Math.Clamp(f, 0, 1) * 255));
				}
			}
			MemoryStream zipped = new MemoryStream();
			using (ZLibStream z = new ZLibStream(zipped, CompressionLevel.Optimal, true)) rows.WriteTo(z);
			byte[] header = new byte[13];
			BigEndian(header, 0, (uint)width);
			BigEndian(header, 4, (uint)height);
			header[8] = 8;
			header[9] = 6;
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			Chunk(png, "IHDR", header);
			Chunk(png, "IDAT", zipped.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void Chunk(Stream png, string type, byte[] body)
		{
			byte[] typed = Encoding.ASCII.GetBytes(type).Concat(body).ToArray();
			uint crc = 0xFFFFFFFF;
			foreach (byte b in typed)
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			byte[] frame = new byte[4];
			BigEndian(frame, 0, (uint)body.Length);
			png.Write(frame);
			png.Write(typed);
			BigEndian(frame, 0, ~crc);
			png.Write(frame);
		}

		static void BigEndian(byte[] to, int at, uint value) { for (int i = 0; i < 4; i++) to[at + i] = (byte)(value >> (24 - 8 * i)); }
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> properties = new Dictionary<string, object>();
		public Texture mainTexture;
		public Material() { }
		public Material(Material source) { name = source.name; mainTexture = source.mainTexture; properties = new Dictionary<string, object>(source.properties); }
		public void SetColor(string property, Color color) { properties[property] = color; }
		public Color GetColor(string property) { return (Color)properties[property]; }
		public void SetTextureScale(string property, Vector2 scale) { properties[property + " scale"] = scale; }
		public void SetTextureOffset(string property, Vector2 offset) { properties[property + " offset"] = offset; }
		public Vector2 GetTextureOffset(string property) { return (Vector2)properties[property + " offset"]; }
		public override string ToString() { return name + string.Concat(properties.Select(p => " " + p.Key + "=" + p.Value)); }
	}

	/// <summary>Each renderer keeps its own copy of the material it is given.</summary>
	public class Renderer : Component
	{
		Material own;
		public Material material { get { return own ??= new Material(); } set { own = value == null ? null : new Material(value); } }
		internal override Component Clone() { Renderer copy = (Renderer)base.Clone(); copy.material = own; return copy; }
	}

	public class SpriteRenderer : Component { public Sprite sprite; }
	public class MeshFilter : Component { public Mesh mesh; }
	public class TextMesh : Component { public string text = ""; }
	public class Animator : Component { }

	public class ParticleSystem : Component
	{
		public int particleCount;
		/// <summary>
		/// Only counts emitted particles in this stub: nothing is drawn and none expire, unlike
		/// Unity, where particleCount falls as particles die.
		/// </summary>
		public void Emit(int count) { particleCount += count; }
	}

	/// <summary>A sound device: playing only logs.</summary>
	public class AudioSource : Component
	{
		public void Play() { Debug.Log("AudioSource.Play " + name); }
	}

	public class Collider : Component
	{
		public Vector3 center, size = Vector3.one;
		public Bounds bounds { get { return new Bounds(transform.position + center, size); } }
	}

	public class BoxCollider : Collider { }

	/// <summary>An orthographic camera looking along +z.</summary>
	public class Camera : Component
	{
		public float orthographicSize = 5;

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float unit = orthographicSize * 2 / Screen.height;
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z + p.z);
		}

		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(p), new Vector3(0, 0, 1)); }
	}

	public static class Physics
	{
		/// <summary>The nearest box collider on the ray, which runs along +z as the camera casts it.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			// The ray's direction is ignored and only box colliders are tested, always along +z;
			// Unity's Raycast follows ray.direction and hits colliders of any shape.
			foreach (Collider c in Engine.Live().OfType<BoxCollider>().Where(c => (layerMask & 1 << c.gameObject.layer) != 0))
			{
				Bounds b = c.bounds;
				float distance = b.center.z - b.size.z / 2 - ray.origin.z;
				if (distance >= 0 && distance <= maxDistance && Math.Abs(ray.origin.x - b.center.x) <= b.size.x / 2 && Math.Abs(ray.origin.y - b.center.y) <= b.size.y / 2)
				{
					maxDistance = distance;
					hitInfo.collider = c;
				}
			}
			return hitInfo.collider != null;
		}
	}

	public class AnimationState
	{
		public float speed = 1, normalizedTime, length = 0.1f;
		public bool enabled;
		// Set by the scene: the method the clip's end event calls, and a straight move of the object.
		public string endEvent;
		internal bool moves;
		internal Vector3 from, to;
		public void Move(Vector3 from, Vector3 to) { moves = true; this.from = from; this.to = to; }
		internal AnimationState Copy() { return (AnimationState)MemberwiseClone(); }
	}

	/// <summary>Clips by name, a blank one on first use; playing clips advance each frame.</summary>
	public class Animation : Component
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name]
		{
			get
			{
				if (!states.TryGetValue(name, out AnimationState s)) states[name] = s = new AnimationState();
				return s;
			}
		}

		/// <summary>
		/// Always returns true and leaves other clips playing, unlike Unity, which returns false
		/// when the clip cannot be played and by default stops the other clips in the same layer.
		/// </summary>
		public bool Play(string name) { return this[name].enabled = true; }

		internal void Step()
		{
			foreach (AnimationState s in states.Values.Where(s => s.enabled).ToList())
			{
				s.normalizedTime += s.speed * Time.deltaTime / s.length;
				bool atEnd = s.speed > 0 && s.normalizedTime >= 1;
				if (atEnd || s.speed < 0 && s.normalizedTime <= 0)
				{
					s.normalizedTime = atEnd ? 1 : 0;
					s.enabled = false;
				}
				if (s.moves) transform.localPosition = Vector3.Lerp(s.from, s.to, s.normalizedTime);
				if (atEnd && s.endEvent != null) gameObject.SendMessage(s.endEvent);
			}
		}

		internal override Component Clone()
		{
			Animation copy = (Animation)base.Clone();
			copy.states = states.ToDictionary(p => p.Key, p => p.Value.Copy());
			return copy;
		}
	}

	public class WWWForm
	{
		public readonly Dictionary<string, string> fields = new Dictionary<string, string>();
		public readonly Dictionary<string, byte[]> data = new Dictionary<string, byte[]>();
		public void AddField(string fieldName, string value) { fields[fieldName] = value; }
		public void AddBinaryData(string fieldName, byte[] contents, string fileName) { data[fieldName] = contents; }
	}
}
