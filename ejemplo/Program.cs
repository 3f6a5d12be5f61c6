// The example host: it does the engine's part. It registers the scenes, opens the menu and reads
// the player's commands, one a line, from standard input (see README).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		Escenas.Registrar();
		Motor.Cargar("Test3D");
		Motor.Cuadro();
		string linea;
		while (!Application.cerrada && (linea = Console.ReadLine()) != null)
		{
			try { Console.Write(Ejecutar(linea)); }
			catch (Exception e) { Console.WriteLine("error: " + e.Message); }
		}
		PlayerPrefs.Save();
	}

	/// <summary>Runs one command and returns what it prints.</summary>
	public static string Ejecutar(string linea)
	{
		string[] p = linea.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (p.Length == 0) return string.Empty;
		switch (p[0])
		{
			case "tap": Tap(p[1], p[2], p.Skip(3).ToArray()); break;
			case "wait": Motor.Esperar(float.Parse(p[1], CultureInfo.InvariantCulture)); return string.Empty;
			case "key": Motor.Pulsar(KeyCode.Escape); break;
			case "touch": Motor.Tocar(Buscar(p[1]), Buscar(p.Length > 2 ? p[2] : "Personaje")); break;
			case "hit": Motor.Chocar(Buscar(p[1]), Buscar(p.Length > 2 ? p[2] : "Personaje")); break;
			case "leave": Motor.Separar(Buscar(p[1]), Buscar(p.Length > 2 ? p[2] : "Personaje")); break;
			case "load": Motor.Cargar(p[1]); break;
			case "show": return Mostrar(p.Length > 1 ? p[1] : null);
			case "quit": Application.Quit(); return string.Empty;
			default: return "unknown command: " + p[0] + "\n";
		}
		// One frame for the command; a scene it loaded gets its first frame too.
		int cargas = Motor.Cargas;
		Motor.Cuadro();
		if (Motor.Cargas != cargas && p[0] != "load") Motor.Cuadro();
		return string.Empty;
	}

	/// <summary>An active object by name, else by tag; NAME#N picks the Nth of that name.</summary>
	public static GameObject Buscar(string nombre, bool soloActivos = true)
	{
		string[] partes = nombre.Split('#');
		int n = partes.Length > 1 ? int.Parse(partes[1]) : 1;
		var objetos = Motor.Objetos.Where(g => !soloActivos || g.activeInHierarchy).ToList();
		var hallados = objetos.Where(g => g.name == partes[0]).ToList();
		if (hallados.Count == 0) hallados = objetos.Where(g => g.tag == partes[0]).ToList();
		if (hallados.Count < n) throw new ArgumentException("no object " + nombre);
		return hallados[n - 1];
	}

	/// <summary>A button: the public method of that name on one of the object's components.</summary>
	static void Tap(string objeto, string metodo, string[] argumentos)
	{
		GameObject go = Buscar(objeto);
		foreach (Component c in go.GetComponents<Component>())
		{
			MethodInfo m = c.GetType().GetMethods().FirstOrDefault(x => x.Name == metodo && x.GetParameters().Length == argumentos.Length);
			if (m == null) continue;
			ParameterInfo[] ps = m.GetParameters();
			object[] valores = new object[ps.Length];
			for (int i = 0; i < ps.Length; i++)
				valores[i] = ps[i].ParameterType == typeof(int) ? int.Parse(argumentos[i])
					: ps[i].ParameterType == typeof(GameObject) ? Buscar(argumentos[i]) : (object)argumentos[i];
			try { m.Invoke(c, valores); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
			return;
		}
		throw new ArgumentException("no method " + metodo + " on " + objeto);
	}

	/// <summary>What the screen shows: the objects with their texts, values, sprites and hidden state.</summary>
	public static string Mostrar(string objeto)
	{
		var sb = new StringBuilder();
		IEnumerable<GameObject> raices = objeto == null ? Motor.Objetos.Where(g => g.transform.parent == null && g.activeSelf) : new[] { Buscar(objeto, false) };
		foreach (GameObject go in raices) Mostrar(go, 0, sb, objeto != null);
		return sb.ToString();
	}

	/// <summary>One object and its children; a named one also shows where it is and, if turned, its z angle.</summary>
	static void Mostrar(GameObject go, int nivel, StringBuilder sb, bool nombrado = false)
	{
		sb.Append(new string(' ', nivel * 2)).Append(go.name);
		if (!go.activeSelf) { sb.Append(" (hidden)\n"); return; }
		foreach (Component c in go.GetComponents<Component>())
		{
			switch (c)
			{
				case UILabel l: sb.Append(" \"").Append(l.text).Append('"'); break;
				case UISlider s: sb.Append(" value=").Append(s.value.ToString("0.##", CultureInfo.InvariantCulture)); break;
				case UISprite s: sb.Append(" color=").Append(s.color); break;
				case UI2DSprite s: sb.Append(" sprite=").Append(s.sprite2D ? s.sprite2D.name : "none").Append(s.alpha < 1f ? " alpha=" + s.alpha.ToString(CultureInfo.InvariantCulture) : ""); break;
				case UnityEngine.UI.Text t: if (t.text != string.Empty) sb.Append(" text=\"").Append(t.text).Append('"'); break;
				case Animator a: foreach (string b in new[] { "mostrar", "completo", "finJuego", "girar", "girarRapido" }) if (a.GetBool(b)) sb.Append(" [").Append(b).Append(']'); break;
				case AudioSource a: if (a.isPlaying) sb.Append(" (playing)"); break;
				case Collider2D _: sb.Append(" at ").Append(go.transform.position); break;
			}
		}
		if (nombrado && go.GetComponent<Collider2D>() == null) sb.Append(" at ").Append(go.transform.position);
		float giro = go.transform.eulerAngles.z % 360f;
		if (nombrado && giro != 0f) sb.Append(" turned ").Append(giro.ToString("0", CultureInfo.InvariantCulture)).Append('°');
		sb.Append('\n');
		foreach (Transform h in Enumerable.Range(0, go.transform.childCount).Select(go.transform.GetChild)) Mostrar(h.gameObject, nivel + 1, sb);
	}
}
