// Stand-in for the Parse .NET SDK (not served by NuGet): the members that the scripts call, doing the
// real work through the Parse Server REST API with HttpClient and System.Text.Json. Every failure, an
// error answer or no server at all, faults the task with a ParseException.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace Parse
{
	public class ParseClient
	{
		public class Configuration
		{
			public string ApplicationId { get; set; }
			public string WindowsKey { get; set; }
			public string Server { get; set; }
		}

		static readonly HttpClient http = new HttpClient();
		static Configuration actual;

		/// PARSE_SERVER_URL, where set, replaces Server.
		public static void Initialize(Configuration configuration)
		{
			string servidor = Environment.GetEnvironmentVariable("PARSE_SERVER_URL") ?? configuration.Server;
			actual = new Configuration { ApplicationId = configuration.ApplicationId, WindowsKey = configuration.WindowsKey, Server = servidor.TrimEnd('/') + "/" };
		}

		internal static Task<JsonNode> Pedir(HttpMethod metodo, string ruta, HttpContent cuerpo = null)
		{
			return Task.Run(async () =>
			{
				if (actual == null) throw new ParseException(-1, "ParseClient.Initialize was not called");
				var pedido = new HttpRequestMessage(metodo, actual.Server + ruta) { Content = cuerpo };
				pedido.Headers.Add("X-Parse-Application-Id", actual.ApplicationId);
				if (actual.WindowsKey != null) pedido.Headers.Add("X-Parse-Windows-Key", actual.WindowsKey);
				HttpResponseMessage respuesta;
				string texto;
				try
				{
					respuesta = await http.SendAsync(pedido);
					texto = await respuesta.Content.ReadAsStringAsync();
				}
				catch (Exception e) { throw new ParseException(100, e.Message); }
				JsonNode json;
				try { json = JsonNode.Parse(texto); }
				catch (JsonException) { throw new ParseException(100, "not a Parse Server answer: " + (int)respuesta.StatusCode); }
				if (!respuesta.IsSuccessStatusCode)
					throw new ParseException((int?)json?["code"] ?? 1, (string)json?["error"] ?? respuesta.ReasonPhrase);
				return json;
			});
		}

		internal static HttpContent Json(JsonNode json) { return new StringContent(json.ToJsonString(), Encoding.UTF8, "application/json"); }

		/// A value as Parse's REST API carries it: DateTime, byte[] and ParseFile as Date, Bytes and File.
		internal static JsonNode Codificar(object valor)
		{
			switch (valor)
			{
				case DateTime d: return new JsonObject { ["__type"] = "Date", ["iso"] = d.ToUniversalTime().ToString("yyyy-MM-dd'T'HH:mm:ss.fff'Z'") };
				case byte[] b: return new JsonObject { ["__type"] = "Bytes", ["base64"] = Convert.ToBase64String(b) };
				case ParseFile f: return new JsonObject { ["__type"] = "File", ["name"] = f.Name, ["url"] = f.Url?.AbsoluteUri };
				default: return JsonValue.Create(JsonSerializer.SerializeToElement(valor));
			}
		}

		internal static object Decodificar(JsonNode json)
		{
			if (json is JsonValue v)
			{
				var e = v.GetValue<JsonElement>();
				switch (e.ValueKind)
				{
					case JsonValueKind.String: return e.GetString();
					case JsonValueKind.Number: return e.TryGetInt64(out long l) ? l : (object)e.GetDouble();
					case JsonValueKind.True: return true;
					case JsonValueKind.False: return false;
					default: return null;
				}
			}
			if (json is JsonArray a) return a.Select(Decodificar).ToList();
			if (json is JsonObject o)
			{
				// Only Date, Bytes and File are recognised. A Pointer or GeoPoint comes back as a
				// plain dictionary, whereas the Parse SDK gives a ParseObject or a ParseGeoPoint.
				switch ((string)o["__type"])
				{
					case "Date": return DateTime.Parse((string)o["iso"], null, System.Globalization.DateTimeStyles.AdjustToUniversal);
					case "Bytes": return Convert.FromBase64String((string)o["base64"]);
					case "File": return new ParseFile((string)o["name"], new Uri((string)o["url"]));
				}
				return o.ToDictionary(p => p.Key, p => Decodificar(p.Value));
			}
			return null;
		}
	}

	public class ParseException : Exception
	{
		/// <summary>
		/// Code is a plain int in this stub, whereas the SDK's ParseException exposes its code as
		/// an ErrorCode enum.
		/// </summary>
		public int Code { get; }
		public ParseException(int code, string message) : base(message) { Code = code; }
	}
}
