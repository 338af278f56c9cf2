using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Parse;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// Each test starts on an empty scene, empty PlayerPrefs and a client connected to the local parse-server.
public abstract class Escenario
{
	public static readonly string Servidor = Environment.GetEnvironmentVariable("PARSE_SERVER_URL") ?? "http://127.0.0.1:1337/parse";
	public const string Aplicacion = "YOUR_APPLICATION_ID";

	protected Escenario()
	{
		// Some scripts busy-wait on pool threads for a save; enough threads keep the backend's answers flowing.
		System.Threading.ThreadPool.SetMinThreads(32, 32);
		Environment.SetEnvironmentVariable("PARSE_SERVER_URL", Servidor);
		Escena.Nueva();
		PlayerPrefs.DeleteAll();
		Application.urlsAbiertas.Clear();
		Application.cerrada = false;
		ParseClient.Initialize(new ParseClient.Configuration { ApplicationId = Aplicacion, Server = Servidor });
	}

	/// No backend answers: the client is pointed at a closed port.
	protected static void SinRed()
	{
		Environment.SetEnvironmentVariable("PARSE_SERVER_URL", "http://127.0.0.1:9/parse");
		ParseClient.Initialize(new ParseClient.Configuration { ApplicationId = Aplicacion, Server = Servidor });
	}

	protected static T Nuevo<T>() where T : Component, new() { return new GameObject(typeof(T).Name).AddComponent<T>(); }

	protected static InputField Campo(string texto) { var c = Nuevo<InputField>(); c.text = texto; return c; }

	protected static GameObject Pantalla(bool activa = false) { var g = new GameObject("pantalla"); g.SetActive(activa); return g; }

	/// A button whose Image carries its sprite, as in the scene.
	protected static Button Boton()
	{
		var b = Nuevo<Button>();
		b.gameObject.AddComponent<Image>();
		return b;
	}

	protected static void Esperar(Func<bool> condicion) { Assert.True(Escena.Hasta(condicion), "time-out"); }

	protected static List<ParseObject> Filas(string clase, string campo, object valor)
	{
		return ParseObject.GetQuery(clase).WhereEqualTo(campo, valor).FindAsync().Result.ToList();
	}

	/// A row's field, or null where the row has none.
	protected static object Valor(ParseObject fila, string campo)
	{
		try { return fila[campo]; }
		catch (KeyNotFoundException) { return null; }
	}

	protected static ParseObject Fila(string clase, params (string campo, object valor)[] campos)
	{
		var fila = new ParseObject(clase);
		foreach (var c in campos) fila[c.campo] = c.valor;
		fila.SaveAsync().Wait();
		return fila;
	}

	/// Empties a class on the server (master key), so a list shows only the rows a test makes.
	protected static void Vaciar(string clase)
	{
		var pedido = new HttpRequestMessage(HttpMethod.Delete, Servidor + "/purge/" + clase);
		pedido.Headers.Add("X-Parse-Application-Id", Aplicacion);
		pedido.Headers.Add("X-Parse-Master-Key", "clave-maestra-local");
		new HttpClient().Send(pedido);
	}

	protected static string Unico(string prefijo) { return prefijo + Guid.NewGuid().ToString("N").Substring(0, 8); }
}
