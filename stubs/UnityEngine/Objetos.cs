// Stand-in for the Unity engine (not a rebuild): objects, components and behaviours with only the
// members that the scripts in src/ call. Escena.cs plays them frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Equality is plain reference equality in this stub, so a destroyed object never equals null.
	/// Unity overloads == so that destroyed objects compare equal to null.
	/// </summary>
	public class Object
	{
		public string name;

		internal Object Clonar() { return (Object)MemberwiseClone(); }

		/// Copies an object with its components and children; references inside the copy point at the copy.
		public static T Instantiate<T>(T original) where T : Object
		{
			var mapa = new Dictionary<Object, Object>();
			GameObject raiz = original as GameObject ?? ((Component)(Object)original).gameObject;
			Copiar(raiz, mapa);
			foreach (var copia in mapa.Values.OfType<Component>().Where(c => !(c is Transform)).ToList())
				Remapear(copia, mapa);
			return (T)mapa[original];
		}

		static GameObject Copiar(GameObject o, Dictionary<Object, Object> mapa)
		{
			// The copy keeps the original's name unchanged, whereas Unity's Instantiate appends
			// (Clone) to it.
			var g = new GameObject(o.name) { tag = o.tag, activo = o.activo };
			mapa[o] = g;
			mapa[o.transform] = g.transform;
			g.transform.localScale = o.transform.localScale;
			foreach (var c in o.componentes.Where(c => !(c is Transform)))
			{
				// MemberwiseClone copies every field, private and unserialized ones included,
				// whereas Unity copies only serialized fields.
				var k = (Component)c.Clonar();
				k.gameObject = g;
				if (k is MonoBehaviour m) m.iniciado = false;
				g.componentes.Add(k);
				mapa[c] = k;
			}
			foreach (var hijo in o.transform.hijos.ToList())
				Copiar(hijo.gameObject, mapa).transform.parent = g.transform;
			return g;
		}

		static void Remapear(Component c, Dictionary<Object, Object> mapa)
		{
			for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(c);
					if (v is Object o && mapa.TryGetValue(o, out var n)) f.SetValue(c, n);
					else if (v is Array a)
					{
						var copia = (Array)a.Clone();
						for (int i = 0; i < copia.Length; i++)
							if (copia.GetValue(i) is Object e && mapa.TryGetValue(e, out var ne)) copia.SetValue(ne, i);
						f.SetValue(c, copia);
					}
				}
		}

		public static void Destroy(Object obj)
		{
			// Only a GameObject is accepted here, so passing a component throws
			// InvalidCastException, whereas Unity removes that component. Removal also happens at
			// once, whereas Unity defers it to the end of the frame.
			var g = (GameObject)obj;
			g.destruido = true;
			Escena.Quitar(g);
			g.transform.parent = null;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> componentes = new List<Component>();
		internal bool activo = true;
		internal bool destruido;
		public string tag = "Untagged";
		public Transform transform { get; }

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Escena.Agregar(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activo; } }
		public bool activeInHierarchy { get { return activo && !destruido && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value) { Escena.SoloHiloPrincipal("SetActive"); activo = value; }

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T();
			c.gameObject = this;
			componentes.Add(c);
			return c;
		}

		public T GetComponent<T>()
		{
			return componentes.OfType<T>().FirstOrDefault();
		}

		internal IEnumerable<Component> Componentes() { return componentes.ToList(); }

		public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// An undefined tag simply gives an empty array in this stub, whereas Unity throws a
			// UnityException.
			return Escena.Objetos().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Transform : Component
	{
		Transform padre;
		internal readonly List<Transform> hijos = new List<Transform>();
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent
		{
			get { return padre; }
			set
			{
				padre?.hijos.Remove(this);
				padre = value;
				padre?.hijos.Add(this);
			}
		}

		internal IEnumerable<GameObject> Descendientes()
		{
			yield return gameObject;
			foreach (var h in hijos.ToList())
				foreach (var d in h.Descendientes()) yield return d;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class Coroutine
	{
		internal IEnumerator rutina;
		internal MonoBehaviour dueno;
		internal int ultimoFrame;
		internal bool terminada;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool iniciado;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Escena.IniciarRutina(this, routine);
		}

		public void Invoke(string methodName, float time)
		{
			Escena.Programar(this, methodName, time);
		}

		public bool IsInvoking(string methodName) { return Escena.Programado(this, methodName); }

		public static void print(object message) { Debug.Log(message); }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
	}

	/// Kept in memory, for the life of the process.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> valores = new Dictionary<string, object>();

		public static int GetInt(string key) { lock (valores) return valores.TryGetValue(key, out var v) && v is int i ? i : 0; }
		public static string GetString(string key) { lock (valores) return valores.TryGetValue(key, out var v) && v is string s ? s : ""; }
		public static bool HasKey(string key) { lock (valores) return valores.ContainsKey(key); }
		public static void SetInt(string key, int value) { lock (valores) valores[key] = value; }
		public static void SetString(string key, string value) { lock (valores) valores[key] = value; }
		public static void DeleteAll() { lock (valores) valores.Clear(); }
	}

	/// Stand-in for the platform: Quit and OpenURL only print and record.
	public static class Application
	{
		public static bool cerrada;
		public static readonly List<string> urlsAbiertas = new List<string>();

		public static void Quit() { Debug.Log("Application.Quit"); cerrada = true; }
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); urlsAbiertas.Add(url); }
	}

	public static class Random
	{
		static readonly System.Random azar = new System.Random();
		public static int Range(int min, int max) { return azar.Next(min, max); }
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> oyentes = new List<UnityAction>();
		public void AddListener(UnityAction call) { oyentes.Add(call); }
		public void Invoke() { foreach (var o in oyentes.ToList()) o(); }
	}
}

namespace UnityEngine.SceneManagement
{
	/// The scripts import this namespace and call nothing in it.
	public static class SceneManager { }
}
