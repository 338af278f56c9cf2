/*
 * Tests event creation and selection, agenda blocks, questions and comments, local registration
 * and screen navigation. Pantallas, BotonPrefab and Lista build the shared screen controller, the
 * event button prefab and the event list. Tests that read a server class back as a list first
 * empty it with Vaciar, so only their own rows show. The rest use Unico names so that rows from
 * earlier runs do not match. Asynchronous saves and reloads are awaited with Esperar, which fails
 * with "time-out" when its condition never holds.
 */
using System;
using System.Linq;
using Parse;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

public class EventosTests : Escenario
{
	static canvascontroller Pantallas()
	{
		var c = Nuevo<canvascontroller>();
		c.gameObject.tag = "canvascontroller";
		// Screen 0 starts active and the other four inactive, so a test can see which screen a
		// script switches to.
		c.canvas = new[] { Pantalla(true), Pantalla(), Pantalla(), Pantalla(), Pantalla() };
		return c;
	}

	static GameObject BotonPrefab(string tag)
	{
		var b = Nuevo<botoneventos>();
		b.gameObject.tag = tag;
		b.textoboton = Nuevo<Text>(); b.textourl = Nuevo<Text>(); b.textonombre = Nuevo<Text>();
		b.textoboton.transform.parent = b.textonombre.transform.parent = b.transform;
		return Escena.Prefab(b.gameObject);
	}

	static retrieveeventos Lista()
	{
		var l = Nuevo<retrieveeventos>();
		l.prefab = BotonPrefab("boton_evento");
		l.padre = new GameObject("padre").transform;
		// Ten slots each; ElegirEventoGuardaEventoYEnlace swaps in one-slot arrays and then
		// expects one listed button from two stored rows, so the array length caps the list.
		l.nombrescadena = new string[10];
		l.urldescargas = new string[10];
		l.loading = Pantalla();
		return l;
	}

	/// <summary>
	/// Finds every listed event button by the boton_evento tag that BotonPrefab gives the prefab.
	/// </summary>
	static botoneventos[] Listados() { return GameObject.FindGameObjectsWithTag("boton_evento").Select(g => g.GetComponent<botoneventos>()).ToArray(); }

	[Fact]
	public void CrearEventoLoGuardaYRecargaLaLista()
	{
		// Only Congreso should be in eventos, so the wait for a single listed button matches the
		// new event.
		Vaciar("eventos");
		var e = Nuevo<eventoupload>();
		e.texto = Nuevo<Text>(); e.diatexto = Nuevo<Text>(); e.mestexto = Nuevo<Text>(); e.anotexto = Nuevo<Text>();
		e.nombreEvento = Campo(""); e.linkdescarga = Campo("");
		// Days per month, January first; the day stepping below wraps against these lengths.
		e.lista = new[] { 31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 };
		e.canvascontrolador = Pantallas().gameObject;
		e.recibiendo = Lista().gameObject;
		e.loadingupdate = Pantalla();
		Escena.Frame();

		// The asserts fix the start at dia 1, mes 1, ano 2019 and show the wrapping: one day back
		// from 1 gives 31, the January length, one day forward from 31 gives 1, and months wrap
		// between 1 and 12.
		e.minusday(); Assert.Equal(31, e.dia);
		e.plusday(); Assert.Equal(1, e.dia);
		e.minusmes(); Assert.Equal(12, e.mes);
		e.plusmes(); Assert.Equal(1, e.mes);
		// Day 31 carried into February, which has 28 days, still steps forward to 1; the month
		// then goes back to 1.
		e.minusday(); e.plusmes(); e.plusday(); Assert.Equal(1, e.dia); e.minusmes();
		e.minusyear(); Assert.Equal(2018, e.ano);
		// From dia 1, mes 1, ano 2018: the year returns to 2019, two month steps reach 3, and two
		// day steps back give 31, March's length, then 30, the values the Text fields show after
		// the next frame.
		e.plusyear(); e.plusmes(); e.plusmes(); e.minusday(); e.minusday();
		Escena.Frame();
		Assert.Equal(new[] { "30", "3", "2019" }, new[] { e.diatexto.text, e.mestexto.text, e.anotexto.text });

		// Each empty required field blocks the upload with its own exact message, the event name
		// checked before the download link.
		e.callupload();
		Assert.Equal("el campo nombre del evento no puedes estar vacio.", e.texto.text);
		e.nombreEvento.text = "Congreso";
		e.callupload();
		Assert.Equal("el campo link de descargano puede estar vacio", e.texto.text);
		e.linkdescarga.text = "http://127.0.0.1/docs.pdf";
		// The valid upload runs under the es-ES culture, and the invariant culture is put back
		// only after the list has reloaded, because saving and reloading finish after callupload
		// returns.
		System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("es-ES");
		e.callupload();
		Esperar(() => Listados().Length == 1);
		System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;

		var fila = Filas("eventos", "nombre_evento", "Congreso").Single();
		// The stored fecha_evento must equal the values chosen with the buttons: dia 30, mes 3,
		// ano 2019.
		Assert.Equal(new DateTime(2019, 3, 30), fila["fecha_evento"]);
		Assert.Equal("http://127.0.0.1/docs.pdf", fila["link_descarga"]);
		// After the save, screen 0 is expected to be active and the reloaded list to show the new
		// event.
		Assert.True(e.canvascontrolador.GetComponent<canvascontroller>().canvas[0].activeSelf);
		Assert.Equal("Congreso", Listados()[0].texto);
	}

	[Fact]
	public void ElegirEventoGuardaEventoYEnlace()
	{
		Vaciar("eventos");
		// Two rows, today and tomorrow; with the list cut to one slot only evento1, the earlier
		// one, is listed, so the list is expected in date order.
		Fila("eventos", ("nombre_evento", "evento1"), ("link_descarga", "http://127.0.0.1/agenda.pdf"), ("fecha_evento", DateTime.Today));
		Fila("eventos", ("nombre_evento", "evento2"), ("link_descarga", "http://127.0.0.1/otro.pdf"), ("fecha_evento", DateTime.Today.AddDays(1)));
		var pantallas = Pantallas();
		var lista = Lista();
		lista.nombrescadena = new string[1]; lista.urldescargas = new string[1];
		// Both are made before the list loads; after the selection, download is expected to open
		// the chosen event's link and abrir its own link.
		var docs = Nuevo<downloaddocs>();
		var doc = Nuevo<documentacion>();
		doc.link = "http://127.0.0.1/manual.pdf";
		// No reset is called here: the list is expected to load by itself once the scene runs.
		Esperar(() => Listados().Length == 1);

		Listados()[0].seleccion();
		Assert.Equal("evento1", PlayerPrefs.GetString("evento"));
		Assert.Equal("http://127.0.0.1/agenda.pdf", PlayerPrefs.GetString("linkevento"));
		// Selecting an event is expected to leave only screen 1 active.
		Assert.Equal(new[] { false, true, false, false, false }, pantallas.canvas.Select(c => c.activeSelf));
		Escena.Frame();
		docs.download();
		doc.abrir();
		// Application.urlsAbiertas, cleared for each test by Escenario, keeps opened URLs in
		// order, so this checks both calls and their order.
		Assert.Equal(new[] { "http://127.0.0.1/agenda.pdf", "http://127.0.0.1/manual.pdf" }, Application.urlsAbiertas);
	}

	[Fact]
	public void AgendaGuardaListaEnOrdenYBorra()
	{
		// The unique evento name is also the class the agenda rows go to, which the count query
		// near the end reads.
		PlayerPrefs.SetString("evento", Unico("agenda"));
		var lista = Nuevo<retrieveagenda>();
		var fila = Nuevo<agendatexto>();
		fila.gameObject.tag = "boton_agenda";
		fila.texto1 = Nuevo<Text>(); fila.texto2 = Nuevo<Text>();
		fila.recibiendo = lista.gameObject;
		fila.loading = Pantalla();
		// The row is wired fully, including recibiendo and loading, before it becomes the prefab.
		lista.prefab = Escena.Prefab(fila.gameObject);
		lista.titulo = Nuevo<Text>();
		lista.padre = new GameObject("padre").transform;
		lista.nombrescadena = new string[10]; lista.scorecadena = new string[10]; lista.minutos = new string[10]; lista.ids = new string[10];
		lista.loading = Pantalla();
		var a = Nuevo<agendaupload>();
		a.texto = Nuevo<Text>(); a.horatexto = Nuevo<Text>(); a.minutotexto = Nuevo<Text>();
		a.nombredelbloque = Campo("");
		a.canvascontrolador = Pantallas().gameObject;
		a.recibiendo = lista.gameObject;
		a.loadingupdate = Pantalla();
		Escena.Frame();

		// hora and minuto start at 0: one step down wraps to 23 and 59, one step up returns to 0.
		a.minushorahora(); Assert.Equal(23, a.hora);
		a.plushora(); Assert.Equal(0, a.hora);
		a.minusminuto(); Assert.Equal(59, a.minuto);
		a.plusmin(); Assert.Equal(0, a.minuto);
		a.callupload();
		Assert.Equal("el titulo del bloque no puede estar vacio.", a.texto.text);

		Func<agendatexto[]> filas = () => GameObject.FindGameObjectsWithTag("boton_agenda").Select(g => g.GetComponent<agendatexto>()).ToArray();
		// Blocks are uploaded out of time order, and each pass waits for presionado to clear and
		// the new title to be listed before the next upload starts.
		foreach (var (hora, minuto, titulo) in new[] { (14, 5, "Apertura"), (9, 30, "Registro"), (9, 5, "Cafe"), (12, 15, "Almuerzo") })
		{
			a.hora = hora; a.minuto = minuto; a.nombredelbloque.text = titulo;
			a.callupload();
			Esperar(() => !a.presionado && filas().Length > 0 && filas().Any(f => f.strin1 == titulo));
		}
		// Rows are expected in time order, and strin2 uses a 12-hour clock: 14:05 becomes "2:05
		// pm", and 9:05 keeps its minutes padded to two digits.
		Assert.Equal(new[] { "Cafe", "Registro", "Almuerzo", "Apertura" }, filas().Select(f => f.strin1));
		Assert.Equal(new[] { "9:05 am", "9:30 am", "12:15 pm", "2:05 pm" }, filas().Select(f => f.strin2));
		Assert.True(a.canvascontrolador.GetComponent<canvascontroller>().canvas[2].activeSelf);

		// Deleting the first row removes Cafe from both the list and the server class, leaving
		// three rows with Registro first.
		filas()[0].borrando();
		Esperar(() => filas().Length == 3);
		Assert.Equal("Registro", filas()[0].strin1);
		Assert.Equal(3, ParseObject.GetQuery(PlayerPrefs.GetString("evento")).FindAsync().Result.Count());
		// A row with only hora_agenda 8 is expected to show an empty title and "8:00 am", and to
		// sort first.
		Fila(PlayerPrefs.GetString("evento"), ("hora_agenda", 8));
		lista.reset();
		Esperar(() => filas().Length == 4);
		Assert.Equal(("", "8:00 am"), (filas()[0].strin1, filas()[0].strin2));
	}

	[Fact]
	public void PreguntasSeGuardanConElRemitenteYSeListanRecientesPrimero()
	{
		// Emptied so the list later shows only the two questions sent here.
		Vaciar("D683rYqkkD");
		// The saved question row is checked for the name, code and email taken from these keys.
		PlayerPrefs.SetString("user", "Ana Perez"); PlayerPrefs.SetString("code", "A1"); PlayerPrefs.SetString("email", "ana@correo.example");
		var p = Nuevo<canvaspregunta>();
		p.texto = Nuevo<Text>();
		p.preguntainput = Campo("");
		p.loadingupdate = Pantalla();
		p.callupload();
		Assert.Equal("El campo PREGUNTA no puede estar vacio.", p.texto.text);
		foreach (var pregunta in new[] { "¿Primera?", "¿Segunda?" })
		{
			p.preguntainput.text = pregunta;
			p.callupload();
			Esperar(() => p.texto.text == "Pregunta enviada al panelista");
			// Clearing the status lets the next wait see the success text appear again rather than
			// the previous one.
			p.texto.text = "";
		}
		var fila = Filas("D683rYqkkD", "pregunta_pregunta", "¿Primera?").Single();
		Assert.Equal(new object[] { "Ana Perez", "A1", "ana@correo.example" }, new[] { fila["nombre_pregunta"], fila["codigo_pregunta"], fila["email_pregunta"] });

		var lista = Nuevo<retrieveqs>();
		lista.prefab = BotonPrefab("boton_evento");
		lista.padre = new GameObject("padre").transform;
		lista.nombrescadena = new string[10]; lista.scorecadena = new string[10]; lista.urldescargas = new string[10];
		lista.loading = Pantalla();
		Esperar(() => Listados().Length == 2);
		Escena.Frame();
		// Newest question first; each button joins textoboton with the sender name in textonombre.
		Assert.Equal(new[] { "¿Segunda? Ana Perez", "¿Primera? Ana Perez" }, Listados().Select(b => b.textoboton.text + " " + b.textonombre.text));

		// With one slot per array, the reset list keeps only the newest question.
		lista.nombrescadena = new string[1]; lista.scorecadena = new string[1]; lista.urldescargas = new string[1];
		lista.reset();
		Esperar(() => Listados().Length == 1);
		Assert.Equal("¿Segunda?", Listados()[0].texto);
		// With the client pointed at the closed port, reset must still hide loading once the query
		// fails.
		SinRed();
		lista.reset();
		Esperar(() => !lista.loading.activeSelf);
	}

	[Fact]
	public void ComentarioSeGuardaConElRemitente()
	{
		PlayerPrefs.SetString("user", "Luis"); PlayerPrefs.SetString("code", "B2"); PlayerPrefs.SetString("email", "luis@correo.example");
		var c = Nuevo<canvascomentarios>();
		c.texto = Nuevo<Text>();
		c.preguntainput = Campo("");
		c.loadingupdate = Pantalla();
		c.callupload();
		Assert.Equal("El campo PREGUNTA no puede estar vacio.", c.texto.text);
		// This class is not emptied here, so the unique text lets the query find exactly this
		// comment.
		var comentario = Unico("Muy buen congreso ");
		c.preguntainput.text = comentario;
		c.callupload();
		Esperar(() => c.texto.text == "Comentario enviado pronto le responderemos via email");
		Assert.Equal("", c.preguntainput.text);
		var fila = Filas("D683rYqkkD", "comentario", comentario).Single();
		Assert.Equal(new object[] { "Luis", "B2", "luis@correo.example" }, new[] { fila["nombre_comentario"], fila["codigo_comentario"], fila["email_comentario"] });
	}

	[Fact]
	public void RegistrosLocalesValidanYGuardan()
	{
		// Counts how many times the shared registration UnityEvent fires.
		int eventos = 0;
		var r = Nuevo<REGISTROQS>();
		r.usuario = Campo(""); r.codigo = Campo(""); r.email = Campo(""); r.confirmEmail = Campo("");
		r.debug = Nuevo<Text>();
		r.evento = new UnityEvent();
		r.evento.AddListener(() => eventos++);
		Escena.Frame();
		// Fields are filled one at a time, and the registrar call made before each fill must name
		// the first field still empty, in the order usuario, codigo, email, confirmEmail.
		foreach (var (campo, valor, mensaje) in new[] {
			(r.usuario, "Ana", "el campo usuario no puede estar vacio"), (r.codigo, "A1", "el campo codigo no puede estar vacio"),
			(r.email, "ana@correo.example", "el campo email no puede estar vacio"), (r.confirmEmail, "otra@correo.example", "el campo confirmar email no puede estar vacio") })
		{
			r.registrar();
			Assert.Equal(mensaje, r.debug.text);
			campo.text = valor;
		}
		// confirmEmail was filled with a different address, so the mismatch message shows and the
		// event has not fired yet.
		r.registrar();
		Assert.Equal("los campos email y confirmar email deben coincidir", r.debug.text);
		Assert.Equal(0, eventos);
		r.confirmEmail.text = "ana@correo.example";
		r.registrar();
		Assert.Equal(new[] { "Ana", "A1", "ana@correo.example" }, new[] { "user", "code", "email" }.Select(PlayerPrefs.GetString));
		Assert.Equal(1, eventos);
		// With the user already stored in PlayerPrefs, a second component fires the shared event
		// after a frame without registrar being called.
		var otro = Nuevo<REGISTROQS>();
		otro.evento = r.evento;
		Escena.Frame();
		Assert.Equal(2, eventos);

		var g = Nuevo<registro>();
		g.nombre = Campo("Ana"); g.cedula = Campo("");
		g.pantallacerrar = Pantalla(true); g.pantallaabrir = Pantalla();
		g.registrando();
		Assert.False(g.pantallaabrir.activeSelf);
		g.cedula.text = "12345";
		g.registrando();
		Assert.True(g.pantallaabrir.activeSelf && !g.pantallacerrar.activeSelf);
		Assert.Equal("12345", PlayerPrefs.GetString("cedula"));
		// With cedula already stored, a new registro is expected to open its screen by itself
		// after a frame.
		var g2 = Nuevo<registro>();
		g2.pantallacerrar = Pantalla(true); g2.pantallaabrir = Pantalla();
		Escena.Frame();
		Assert.True(g2.pantallaabrir.activeSelf);

		var u = Nuevo<usuario>();
		u.nombres = Campo("Ana"); u.apellidos = Campo("Perez");
		// saving is expected to store both names joined by a space under the key User, which is
		// not the same PlayerPrefs key as user.
		u.saving();
		Assert.Equal("Ana Perez", PlayerPrefs.GetString("User"));
	}

	[Fact]
	public void NavegacionMuestraYCierraPantallas()
	{
		var c = Pantallas();
		// changuescreen leaves only the given index active, which also hides screen 0 that started
		// active.
		c.changuescreen(3);
		Assert.Equal(new[] { false, false, false, true, false }, c.canvas.Select(p => p.activeSelf));

		var o = Nuevo<OPEN>();
		o.cerrarCanvas = Pantalla(true); o.AbrirCanvas = Pantalla();
		o.abrir();
		Assert.True(o.AbrirCanvas.activeSelf && !o.cerrarCanvas.activeSelf);
		var n = Nuevo<openning>();
		n.pantallaabrir = new[] { Pantalla(), Pantalla() };
		n.open(1);
		Assert.True(n.pantallaabrir[1].activeSelf);
		var x = Nuevo<cerrar>();
		x.cerrando();
		Assert.False(x.gameObject.activeSelf);

		// Each of the three quit paths sets Application.cerrada, and the flag is cleared between
		// them so each assert checks its own call.
		Nuevo<closeapp>().closingapp();
		Assert.True(Application.cerrada);
		Application.cerrada = false;
		Nuevo<closit>().cerrar();
		Assert.True(Application.cerrada);
		Application.cerrada = false;
		Nuevo<resolucion>().quitar();
		Assert.True(Application.cerrada);

		// After one frame, escalador is expected to bring the scale back to 1, and comentarios to
		// copy its three strings into its Text fields.
		var e = Nuevo<escalador>();
		e.transform.localScale = new Vector3(2, 2, 2);
		var m = Nuevo<comentarios>();
		m.nombre = "Ana"; m.mail = "ana@correo.example"; m.contenido = "Hola";
		m.textonombre = Nuevo<Text>(); m.textomail = Nuevo<Text>(); m.textocontenido = Nuevo<Text>();
		Escena.Frame();
		Assert.Equal(1, e.transform.localScale.x);
		Assert.Equal("Ana ana@correo.example Hola", m.textonombre.text + " " + m.textomail.text + " " + m.textocontenido.text);
	}
}
