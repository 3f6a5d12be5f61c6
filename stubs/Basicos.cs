// Stand-in for the Unity engine's value types and services that the game calls: vectors,
// colours, Mathf, Random, Time, Input, Screen, Application, Debug, Resources, PlayerPrefs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		/// <summary>From a towards b by t, t clamped to 0..1.</summary>
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Mathf.Clamp01(t); }
		public override string ToString() { return string.Format("({0:0.##}, {1:0.##})", x, y); }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0f, 0f); } }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1f, 1f, 1f); } }
		public override string ToString() { return string.Format("#{0:X2}{1:X2}{2:X2}", (int)Math.Round(r * 255), (int)Math.Round(g * 255), (int)Math.Round(b * 255)); }
	}

	public struct Color32
	{
		public byte r, g, b, a;
		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
	}

	public static class Mathf
	{
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Round(float f) { return (float)Math.Round(f, MidpointRounding.ToEven); }
		public static float Clamp01(float f) { return f < 0f ? 0f : f > 1f ? 1f : f; }
	}

	public static class Random
	{
		private static System.Random generador = new System.Random();
		public static void InitState(int semilla) { generador = new System.Random(semilla); }
		/// <summary>min included, max excluded.</summary>
		public static int Range(int min, int max) { return max <= min ? min : generador.Next(min, max); }
		/// <summary>Both ends included.</summary>
		public static float Range(float min, float max) { return min + (float)(generador.Next() / (double)(int.MaxValue - 1)) * (max - min); }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1f;
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		/// <summary>True during the frame after the host pressed the key.</summary>
		public static bool GetKeyDown(KeyCode tecla) { return Motor.teclaEsteCuadro == tecla; }
	}

	public static class Screen
	{
		public static int width { get; } = 1280;
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		/// <summary>Set when the game asked to quit; the host then saves the prefs and ends.</summary>
		public static bool cerrada { get; private set; }
		public static void Quit() { cerrada = true; }
	}

	public static class Debug
	{
		public static void Log(object mensaje) { Console.WriteLine(mensaje); }
	}

	public class Sprite : Object { }

	public static class Resources
	{
		/// <summary>A blank sprite named after the file when Resources/path.png lies beside the program, else null.</summary>
		public static T Load<T>(string ruta) where T : Sprite, new()
		{
			string archivo = Path.Combine(AppContext.BaseDirectory, "Resources", ruta + ".png");
			return File.Exists(archivo) ? new T { name = Path.GetFileNameWithoutExtension(archivo) } : null;
		}
	}

	/// <summary>Ints and strings kept in memory; Save writes them to a file beside the program, read back at the next start.</summary>
	public static class PlayerPrefs
	{
		private static readonly string archivo = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		private static readonly Dictionary<string, object> valores = Leer();

		private static Dictionary<string, object> Leer()
		{
			var d = new Dictionary<string, object>();
			if (File.Exists(archivo))
				foreach (string[] p in File.ReadAllLines(archivo).Select(l => l.Split('\t')).Where(p => p.Length == 3))
					d[p[1]] = p[0] == "i" ? int.Parse(p[2]) : (object)p[2];
			return d;
		}

		public static int GetInt(string clave) { return valores.TryGetValue(clave, out object v) && v is int i ? i : 0; }
		public static string GetString(string clave) { return valores.TryGetValue(clave, out object v) && v is string s ? s : string.Empty; }
		public static void SetInt(string clave, int valor) { valores[clave] = valor; }
		public static void SetString(string clave, string valor) { valores[clave] = valor; }
		public static bool HasKey(string clave) { return valores.ContainsKey(clave); }
		public static void DeleteAll() { valores.Clear(); }
		public static void Save()
		{
			File.WriteAllLines(archivo, valores.Select(p => (p.Value is int ? "i" : "s") + "\t" + p.Key + "\t" + p.Value));
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single }

	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		/// <summary>Loads at the end of the frame through the builder the host registered for that name.</summary>
		public static void LoadScene(string nombre, LoadSceneMode modo = LoadSceneMode.Single) { Motor.CargarAlFinal(nombre); }
		public static Scene GetActiveScene() { return new Scene { name = Motor.escenaActiva }; }
	}
}

namespace UnityEngine.UI
{
	/// <summary>Unity UI text field.</summary>
	public class Text : Component
	{
		public string text = string.Empty;
	}
}
