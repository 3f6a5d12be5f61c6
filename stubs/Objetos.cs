// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Transform, MonoBehaviour, coroutines): written from the game's calls, not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destruido;

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destruido; }
		public static bool operator ==(Object a, Object b)
		{
			bool nulaA = !a, nulaB = !b;
			if (nulaA || nulaB) return nulaA && nulaB;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object obj ? this == obj : (o == null && !this); }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>Destroys at the end of the frame, or t seconds of game time later.</summary>
		public static void Destroy(Object o, float t = 0f) { Motor.Destruir(o, t); }
		public static void DestroyObject(Object o, float t = 0f) { Motor.Destruir(o, t); }

		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
		/// <summary>
		/// Casts the original to GameObject, so a component passed here throws InvalidCastException
		/// in this stub, while Unity clones the component's whole object and returns the copied
		/// component.
		/// </summary>
		public static Object Instantiate(Object original) { return ((GameObject)original).Copiar(); }
	}

	public class HideInInspector : Attribute { }

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		internal readonly List<Component> componentes = new List<Component>();

		public GameObject() : this("New Game Object") { }
		public GameObject(string nombre)
		{
			name = nombre;
			AddComponent<Transform>();
			Motor.Agregar(this);
		}

		public Transform transform { get { return (Transform)componentes[0]; } }
		public GameObject gameObject { get { return this; } }
		public void SetActive(bool valor) { activeSelf = valor; }

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.go = this;
			componentes.Add(c);
			return c;
		}
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public T[] GetComponents<T>() where T : Component { return componentes.OfType<T>().ToArray(); }
		public Component GetComponent(Type tipo) { return componentes.FirstOrDefault(c => tipo.IsInstanceOfType(c)); }

		/// <summary>The first active object of the scene with that name.</summary>
		public static GameObject Find(string nombre) { return Motor.Escena.FirstOrDefault(g => g.name == nombre && g.activeInHierarchy); }
		/// <summary>
		/// A tag that no object carries gives an empty array here; Unity throws a UnityException
		/// when the tag is not defined in the tag manager.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Motor.Escena.Where(g => g.tag == tag && g.activeInHierarchy).ToArray(); }

		/// <summary>A deep copy of this object and its children, references inside the copy pointing at the copy.</summary>
		internal GameObject Copiar()
		{
			var mapa = new Dictionary<Object, Object>();
			GameObject copia = CopiarArbol(mapa, null);
			foreach (var par in mapa)
				if (par.Value is Component c)
					for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
						foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							if (f.GetValue(c) is Object o && mapa.TryGetValue(o, out Object nuevo))
								f.SetValue(c, nuevo);
			return copia;
		}

		private GameObject CopiarArbol(Dictionary<Object, Object> mapa, Transform padre)
		{
			var copia = new GameObject(name) { tag = tag, activeSelf = activeSelf };
			mapa[this] = copia;
			copia.componentes.Clear();
			foreach (Component c in componentes)
			{
				Component nuevo = c.Clonar(copia);
				copia.componentes.Add(nuevo);
				mapa[c] = nuevo;
			}
			copia.transform.hijos.Clear();
			copia.transform.padre = padre;
			if (padre != null) padre.hijos.Add(copia.transform);
			foreach (Transform hijo in transform.hijos.ToList())
				hijo.gameObject.CopiarArbol(mapa, copia.transform);
			return copia;
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		internal bool despierto, iniciado;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } }
		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }

		internal Component Clonar(GameObject dueno)
		{
			var c = (Component)MemberwiseClone();
			c.go = dueno;
			c.despierto = c.iniciado = false;
			c.TrasCopiar();
			return c;
		}
		internal virtual void TrasCopiar() { }
	}

	public class Transform : Component
	{
		internal Transform padre;
		internal List<Transform> hijos = new List<Transform>();
		private Vector3 posicion;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
		public Vector3 eulerAngles;

		/// <summary>World position; moving an object moves its children by the same amount.</summary>
		public Vector3 position
		{
			get { return posicion; }
			set
			{
				Vector3 delta = value - posicion;
				posicion = value;
				foreach (Transform h in hijos) h.position = h.position + delta;
			}
		}

		public Transform parent
		{
			get { return padre; }
			set
			{
				padre?.hijos.Remove(this);
				padre = value;
				value?.hijos.Add(this);
			}
		}

		/// <summary>A direct child by name, inactive ones too.</summary>
		public Transform Find(string nombre) { return hijos.FirstOrDefault(h => h.gameObject.name == nombre && h.gameObject); }
		public int childCount { get { return hijos.Count; } }
		public Transform GetChild(int i) { return hijos[i]; }
		/// <summary>
		/// Adds the angles to the stored Euler angles; Unity applies the turn in local space as a
		/// quaternion, so after turns about several axes its eulerAngles differ from this sum.
		/// </summary>
		public void Rotate(float x, float y, float z) { eulerAngles = eulerAngles + new Vector3(x, y, z); }

		internal override void TrasCopiar() { hijos = new List<Transform>(); }
	}

	public class Coroutine
	{
		internal IEnumerator rutina;
		internal MonoBehaviour dueno;
		internal float despertarEn;
		internal int cuadro;
		internal bool terminada;
	}

	public class WaitForSeconds
	{
		internal float segundos;
		public WaitForSeconds(float segundos) { this.segundos = segundos; }
	}

	public class MonoBehaviour : Component
	{
		public Coroutine StartCoroutine(IEnumerator rutina)
		{
			var c = new Coroutine { rutina = rutina, dueno = this };
			Motor.IniciarRutina(c);
			return c;
		}
		/// <summary>Stops this behaviour's coroutines whose method has that name.</summary>
		public void StopCoroutine(string nombre) { Motor.DetenerRutinas(this, nombre); }
		public void StopAllCoroutines() { Motor.DetenerRutinas(this, null); }
	}
}
