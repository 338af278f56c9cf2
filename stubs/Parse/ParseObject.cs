// Stand-in for the Parse .NET SDK's objects, queries and files (see ParseClient.cs).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace Parse
{
	public class ParseObject
	{
		readonly string clase;
		readonly Dictionary<string, object> datos = new Dictionary<string, object>();
		readonly HashSet<string> cambiados = new HashSet<string>();

		public ParseObject(string className) { clase = className; }

		public string ObjectId { get; private set; }

		public object this[string key]
		{
			get { lock (datos) return datos[key]; }
			set { lock (datos) { datos[key] = value; cambiados.Add(key); } }
		}

		public bool ContainsKey(string key) { lock (datos) return datos.ContainsKey(key); }

		public T Get<T>(string key)
		{
			object v = this[key];
			return v is T t ? t : (T)Convert.ChangeType(v, typeof(T));
		}

		/// Creates the row the first time, then sends the changed fields.
		public async Task SaveAsync()
		{
			var cuerpo = new JsonObject();
			lock (datos)
			{
				foreach (var k in cambiados) cuerpo[k] = ParseClient.Codificar(datos[k]);
				cambiados.Clear();
			}
			if (ObjectId == null)
				ObjectId = (string)(await ParseClient.Pedir(HttpMethod.Post, "classes/" + clase, ParseClient.Json(cuerpo)).ConfigureAwait(false))["objectId"];
			else
				await ParseClient.Pedir(HttpMethod.Put, "classes/" + clase + "/" + ObjectId, ParseClient.Json(cuerpo)).ConfigureAwait(false);
		}

		public Task DeleteAsync()
		{
			return ParseClient.Pedir(HttpMethod.Delete, "classes/" + clase + "/" + ObjectId);
		}

		public static ParseQuery<ParseObject> GetQuery(string className) { return new ParseQuery<ParseObject>(className); }

		internal static ParseObject Desde(string clase, JsonObject json)
		{
			var o = new ParseObject(clase) { ObjectId = (string)json["objectId"] };
			foreach (var p in json)
				if (p.Key != "objectId") o.datos[p.Key] = ParseClient.Decodificar(p.Value);
			return o;
		}
	}

	public class ParseQuery<T> where T : ParseObject
	{
		readonly string clase;
		readonly JsonObject donde = new JsonObject();
		readonly List<string> orden = new List<string>();
		int? limite;

		public ParseQuery(string className) { clase = className; }

		ParseQuery<T> Con(Action<ParseQuery<T>> cambio)
		{
			var q = new ParseQuery<T>(clase) { limite = limite };
			foreach (var p in donde) q.donde[p.Key] = p.Value.DeepClone();
			q.orden.AddRange(orden);
			cambio(q);
			return q;
		}

		public ParseQuery<T> WhereEqualTo(string key, object value) { return Con(q => q.donde[key] = ParseClient.Codificar(value)); }
		public ParseQuery<T> WhereExists(string key) { return Con(q => q.donde[key] = new JsonObject { ["$exists"] = true }); }
		public ParseQuery<T> OrderBy(string key) { return Con(q => { q.orden.Clear(); q.orden.Add(key); }); }
		public ParseQuery<T> OrderByDescending(string key) { return Con(q => { q.orden.Clear(); q.orden.Add("-" + key); }); }
		public ParseQuery<T> ThenBy(string key) { return Con(q => q.orden.Add(key)); }
		public ParseQuery<T> Limit(int count) { return Con(q => q.limite = count); }

		/// Lets `from d in query select d` compile.
		public ParseQuery<T> Select(Func<T, T> selector) { return this; }

		string Parametros(string extra)
		{
			var p = "?where=" + Uri.EscapeDataString(donde.ToJsonString());
			if (orden.Count > 0) p += "&order=" + Uri.EscapeDataString(string.Join(",", orden));
			if (limite != null) p += "&limit=" + limite;
			return p + extra;
		}

		public async Task<IEnumerable<T>> FindAsync()
		{
			var json = await ParseClient.Pedir(HttpMethod.Get, "classes/" + clase + Parametros("")).ConfigureAwait(false);
			return json["results"].AsArray().Select(r => (T)ParseObject.Desde(clase, r.AsObject())).ToList();
		}

		public async Task<int> CountAsync()
		{
			return (int)(await ParseClient.Pedir(HttpMethod.Get, "classes/" + clase + Parametros("&count=1&limit=0")).ConfigureAwait(false))["count"];
		}

		public async Task<T> GetAsync(string objectId)
		{
			var json = await ParseClient.Pedir(HttpMethod.Get, "classes/" + clase + "/" + objectId).ConfigureAwait(false);
			return (T)ParseObject.Desde(clase, json.AsObject());
		}
	}

	public class ParseFile
	{
		readonly byte[] datos;

		public ParseFile(string name, byte[] data) { Name = name; datos = data; }
		internal ParseFile(string name, Uri url) { Name = name; Url = url; }

		public string Name { get; private set; }
		public Uri Url { get; private set; }

		public async Task SaveAsync()
		{
			var cuerpo = new ByteArrayContent(datos);
			cuerpo.Headers.ContentType = new MediaTypeHeaderValue(Name.EndsWith(".pdf") ? "application/pdf" : "image/png");
			var json = await ParseClient.Pedir(HttpMethod.Post, "files/" + Name, cuerpo).ConfigureAwait(false);
			Name = (string)json["name"];
			Url = new Uri((string)json["url"]);
		}
	}
}
