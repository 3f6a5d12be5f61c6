// Stand-in for the Unity engine's player loop, scene list and physics contacts. The example host
// (ejemplo/) drives it: it registers scene builders, runs frames and passes on taps and contacts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Motor
	{
		internal const float Paso = 0.02f;
		internal static readonly List<GameObject> Escena = new List<GameObject>();
		private static readonly Dictionary<string, Action> constructores = new Dictionary<string, Action>();
		private static readonly List<Coroutine> rutinas = new List<Coroutine>();
		private static readonly List<(Object objeto, float cuando)> porDestruir = new List<(Object, float)>();
		private static readonly List<(GameObject a, GameObject b)> contactos = new List<(GameObject, GameObject)>();
		private static string escenaPendiente;
		internal static string escenaActiva = string.Empty;
		/// <summary>How many scenes have been loaded, so the host can tell a load happened.</summary>
		public static int Cargas { get; private set; }
		internal static float tiempo;
		private static int cuadro;
		internal static KeyCode? teclaPulsada, teclaEsteCuadro;

		/// <summary>The scene's objects not destroyed, active or not, in the order they were made.</summary>
		public static IEnumerable<GameObject> Objetos { get { return Escena.Where(g => g); } }

		public static void RegistrarEscena(string nombre, Action constructor) { constructores[nombre] = constructor; }

		internal static void Agregar(GameObject go) { Escena.Add(go); }

		/// <summary>Takes an object and its children out of the scene, to be kept as a prefab.</summary>
		public static GameObject Prefab(GameObject go)
		{
			Escena.Remove(go);
			foreach (Transform h in go.transform.hijos) Prefab(h.gameObject);
			return go;
		}

		/// <summary>Unloads the scene and builds the named one now.</summary>
		public static void Cargar(string nombre)
		{
			foreach (GameObject go in Escena) go.destruido = true;
			Escena.Clear();
			rutinas.Clear();
			porDestruir.Clear();
			contactos.Clear();
			escenaPendiente = null;
			escenaActiva = nombre;
			Cargas++;
			if (constructores.TryGetValue(nombre, out Action constructor)) constructor();
		}

		internal static void CargarAlFinal(string nombre) { escenaPendiente = nombre; }

		public static void Pulsar(KeyCode tecla) { teclaPulsada = tecla; }

		/// <summary>Runs frames for that many seconds of real time.</summary>
		public static void Esperar(float segundos)
		{
			for (int i = 0; i < (int)Math.Round(segundos / Paso); i++) Cuadro();
		}

		public static void Cuadro()
		{
			cuadro++;
			teclaEsteCuadro = teclaPulsada;
			teclaPulsada = null;
			Time.deltaTime = Paso * Time.timeScale;
			tiempo += Time.deltaTime;

			// Objects made by a Start are started in the same frame.
			List<Component> nuevos;
			while ((nuevos = Activos().Where(c => !c.iniciado).ToList()).Count > 0)
			{
				foreach (Component c in nuevos.Where(c => !c.despierto)) { c.despierto = true; Enviar(c, "Awake"); }
				foreach (Component c in nuevos.Where(c => c && c.go.activeInHierarchy)) { c.iniciado = true; Enviar(c, "Start"); }
			}

			foreach (Component c in Activos().Where(c => c.iniciado)) Enviar(c, "FixedUpdate");
			foreach (Rigidbody2D rb in Activos().OfType<Rigidbody2D>()) rb.Paso(Time.deltaTime);
			foreach (var (a, b) in contactos.ToList())
				if (a.activeInHierarchy && b.activeInHierarchy) { Enviar(a, "OnCollisionStay2D", Choque(b)); Enviar(b, "OnCollisionStay2D", Choque(a)); }

			foreach (Component c in Activos().Where(c => c.iniciado)) Enviar(c, "Update");

			foreach (Coroutine r in rutinas.ToList())
				if (!r.terminada && r.dueno && r.dueno.go.activeInHierarchy && r.cuadro < cuadro && tiempo >= r.despertarEn - 1e-4f) Avanzar(r);
			rutinas.RemoveAll(r => r.terminada || !r.dueno);

			foreach (var p in porDestruir.Where(p => p.cuando <= tiempo + 1e-4f).ToList())
			{
				porDestruir.Remove(p);
				Quitar(p.objeto);
			}
			if (escenaPendiente != null) Cargar(escenaPendiente);
		}

		private static List<Component> Activos()
		{
			return Escena.Where(g => g && g.activeInHierarchy).SelectMany(g => g.componentes).Where(c => c).ToList();
		}

		/// <summary>A trigger contact: each side gets OnTriggerEnter2D with the other's collider.</summary>
		public static void Tocar(GameObject a, GameObject b)
		{
			Collider2D ca = a.GetComponent<Collider2D>(), cb = b.GetComponent<Collider2D>();
			Enviar(a, "OnTriggerEnter2D", cb);
			Enviar(b, "OnTriggerEnter2D", ca);
		}

		/// <summary>Starts a collision contact: Enter now, Stay every physics step until Separar.</summary>
		public static void Chocar(GameObject a, GameObject b)
		{
			contactos.Add((a, b));
			Enviar(a, "OnCollisionEnter2D", Choque(b));
			Enviar(b, "OnCollisionEnter2D", Choque(a));
		}

		public static void Separar(GameObject a, GameObject b)
		{
			if (contactos.RemoveAll(p => (p.a == a && p.b == b) || (p.a == b && p.b == a)) == 0) return;
			Enviar(a, "OnCollisionExit2D", Choque(b));
			Enviar(b, "OnCollisionExit2D", Choque(a));
		}

		private static Collision2D Choque(GameObject otro) { return new Collision2D { collider = otro.GetComponent<Collider2D>() }; }

		private static void Enviar(GameObject go, string mensaje, object argumento)
		{
			if (!go || !go.activeInHierarchy) return;
			foreach (Component c in go.componentes.ToList()) Enviar(c, mensaje, argumento);
		}

		private static void Enviar(Component c, string mensaje, params object[] argumentos)
		{
			MethodInfo m = c.GetType().GetMethod(mensaje, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null || !c) return;
			try { m.Invoke(c, m.GetParameters().Length == 0 ? null : argumentos); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
		}

		internal static void IniciarRutina(Coroutine r)
		{
			rutinas.Add(r);
			Avanzar(r);
		}

		private static void Avanzar(Coroutine r)
		{
			if (!r.rutina.MoveNext()) { r.terminada = true; return; }
			r.cuadro = cuadro;
			r.despertarEn = r.rutina.Current is WaitForSeconds w ? tiempo + w.segundos : tiempo;
		}

		internal static void DetenerRutinas(MonoBehaviour dueno, string nombre)
		{
			foreach (Coroutine r in rutinas.Where(r => r.dueno == dueno))
				if (nombre == null || r.rutina.GetType().Name.StartsWith("<" + nombre + ">")) r.terminada = true;
		}

		internal static void Destruir(Object o, float t)
		{
			if (o) porDestruir.Add((o, tiempo + t));
		}

		private static void Quitar(Object o)
		{
			if (!o) return;
			o.destruido = true;
			if (o is GameObject go)
			{
				go.transform.parent = null;
				foreach (Transform h in go.transform.hijos.ToList()) Quitar(h.gameObject);
				foreach (Component c in go.componentes) c.destruido = true;
				Escena.Remove(go);
			}
		}
	}
}
