// Stand-in for Unity's player loop: the frame driver that the example and the tests call to play
// the scene. Start runs once, then Update each frame, on the behaviours of active objects; then what
// was posted to the main thread's SynchronizationContext, due Invokes (on simulated time) and
// coroutines. An exception thrown by a script is logged and the frame goes on. The thread that plays
// the frames is the main thread.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
	public static class Escena
	{
		/// Simulated seconds per frame.
		public const float duracionFrame = 0.02f;

		static readonly List<GameObject> objetos = new List<GameObject>();
		static readonly List<Coroutine> rutinas = new List<Coroutine>();
		static readonly List<(MonoBehaviour dueno, string metodo, float cuando)> invocaciones = new List<(MonoBehaviour, string, float)>();
		static int frame;
		static Thread principal;
		static readonly ContextoPrincipal contexto = new ContextoPrincipal();

		/// As Unity's: a task continuation scheduled on it runs on the main thread, in the next frame.
		sealed class ContextoPrincipal : SynchronizationContext
		{
			internal readonly ConcurrentQueue<(SendOrPostCallback, object)> cola = new ConcurrentQueue<(SendOrPostCallback, object)>();
			public override void Post(SendOrPostCallback d, object state) { cola.Enqueue((d, state)); }
		}

		/// As in Unity, the members that call it throw off the main thread.
		internal static void SoloHiloPrincipal(string miembro)
		{
			if (principal != null && Thread.CurrentThread != principal)
				throw new InvalidOperationException(miembro + " can only be called from the main thread.");
		}

		public static float tiempo { get; private set; }

		internal static void Agregar(GameObject g) { lock (objetos) objetos.Add(g); }

		internal static void Quitar(GameObject g)
		{
			lock (objetos)
				foreach (var d in g.transform.Descendientes().ToList()) { d.destruido |= g.destruido; objetos.Remove(d); }
		}

		internal static List<GameObject> Objetos() { lock (objetos) return objetos.ToList(); }

		/// A prefab is not part of the scene: no Start or Update, and not found by tag.
		public static GameObject Prefab(GameObject g) { Quitar(g); return g; }

		/// Empties the scene, its coroutines and pending Invokes.
		public static void Nueva()
		{
			lock (objetos) objetos.Clear();
			rutinas.Clear();
			invocaciones.Clear();
			contexto.cola.Clear();
			principal = null;
		}

		public static void Frame()
		{
			frame++;
			principal = Thread.CurrentThread;
			SynchronizationContext.SetSynchronizationContext(contexto);
			var activos = Objetos().Where(g => g.activeInHierarchy).SelectMany(g => g.Componentes()).OfType<MonoBehaviour>().ToList();
			foreach (var b in activos.Where(b => !b.iniciado))
			{
				b.iniciado = true;
				Llamar(b, "Start");
			}
			foreach (var b in activos.Where(b => b.enabled && !b.gameObject.destruido))
				Llamar(b, "Update");
			while (contexto.cola.TryDequeue(out var p)) p.Item1(p.Item2);
			tiempo += duracionFrame;
			foreach (var i in invocaciones.Where(i => i.cuando <= tiempo).ToList())
			{
				invocaciones.Remove(i);
				if (!i.dueno.gameObject.destruido) Llamar(i.dueno, i.metodo);
			}
			foreach (var r in rutinas.Where(r => r.ultimoFrame < frame).ToList())
				Avanzar(r);
		}

		/// Plays frames for the given simulated seconds.
		public static void Esperar(float segundos)
		{
			float fin = tiempo + segundos;
			while (tiempo < fin) Frame();
		}

		/// Plays frames, giving the backend real time, until the condition holds; false on time-out.
		public static bool Hasta(Func<bool> condicion, int milisegundos = 20000)
		{
			var fin = DateTime.Now.AddMilliseconds(milisegundos);
			while (!condicion())
			{
				if (DateTime.Now > fin) return false;
				Frame();
				Thread.Sleep(5);
			}
			return true;
		}

		static void Llamar(MonoBehaviour b, string metodo)
		{
			var m = b.GetType().GetMethod(metodo, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (m == null) return;
			try { m.Invoke(b, null); }
			catch (TargetInvocationException e) { Debug.Log("Exception in " + b.GetType().Name + "." + metodo + ": " + e.InnerException); }
		}

		internal static void Programar(MonoBehaviour b, string metodo, float segundos) { invocaciones.Add((b, metodo, tiempo + segundos)); }

		internal static bool Programado(MonoBehaviour b, string metodo) { return invocaciones.Any(i => i.dueno == b && i.metodo == metodo); }

		internal static Coroutine IniciarRutina(MonoBehaviour b, IEnumerator rutina)
		{
			var r = new Coroutine { rutina = rutina, dueno = b };
			rutinas.Add(r);
			Avanzar(r);
			return r;
		}

		static void Avanzar(Coroutine r)
		{
			r.ultimoFrame = frame;
			object espera = r.rutina.Current;
			if (r.dueno.gameObject.destruido) { r.terminada = true; }
			else if ((espera as WWW)?.isDone == false || (espera as Coroutine)?.terminada == false) return;
			else
			{
				try { r.terminada = !r.rutina.MoveNext(); }
				catch (Exception e) { r.terminada = true; Debug.Log("Exception in coroutine of " + r.dueno.GetType().Name + ": " + e); }
			}
			if (r.terminada) rutinas.Remove(r);
		}
	}
}
