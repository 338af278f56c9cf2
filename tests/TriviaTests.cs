/*
 * Tests sign-up, the quiz, score sync, the ranking and the screens that read local state. Registro
 * fills the sign-up form and Registrado submits it and waits for its abrir screen. The quiz and
 * sync tests then expect scores in the gamescore row for that email. Emails are made unique with
 * Unico so that rows from earlier runs do not match, while the ranking test empties gamescore
 * first. The local-state tests use no server and check only PlayerPrefs, buttons, screens and
 * UnityEvents.
 */
using System.Linq;
using Parse;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

public class TriviaTests : Escenario
{
	static signin Registro(string email)
	{
		var s = Nuevo<signin>();
		s.AplicacionId = Aplicacion;
		s.serverstring = Servidor;
		s.cerrar = Pantalla(true);
		s.abrir = Pantalla();
		s.nombre = Campo("Ana Perez");
		s.emailinput = Campo(email);
		s.confirmemailinput = Campo(email);
		s.grupodrop = Nuevo<Dropdown>();
		// Dropdown value 1 is expected to be stored as the group DOA.
		s.grupodrop.value = 1;
		s.texto = Nuevo<Text>();
		s.texto2 = Nuevo<Text>();
		Escena.Frame();
		return s;
	}

	static signin Registrado(string email)
	{
		var s = Registro(email);
		s.registrarse(0);
		Esperar(() => s.abrir.activeSelf);
		return s;
	}

	[Fact]
	public void RegistroGuardaUsuarioYCreaSuFila()
	{
		var email = Unico("ana") + "@correo.example";
		var s = Registro(email);
		// An empty name is rejected before anything is stored, so the user key stays absent.
		s.nombre.text = "";
		s.registrarse(0);
		Assert.Equal("El campo nombre y apellido no puedes estar vacio..", s.texto2.text);
		Assert.False(PlayerPrefs.HasKey("user"));

		s.nombre.text = "Ana Perez";
		s.registrarse(0);
		Esperar(() => s.abrir.activeSelf);
		Assert.False(s.cerrar.activeSelf);
		Assert.Equal("Ana Perez", PlayerPrefs.GetString("user"));
		Assert.Equal(email, PlayerPrefs.GetString("email"));
		Assert.Equal("DOA", PlayerPrefs.GetString("grupo"));
		// Sign-up also creates one gamescore row for the email with the name and group.
		var fila = Filas("gamescore", "email", email).Single();
		Assert.Equal("Ana Perez", fila["playerName"]);
		Assert.Equal("DOA", fila["grupo"]);
	}

	[Fact]
	public void QuizSumaPuntosYLosEscribeEnLaFilaDelJugador()
	{
		var email = Unico("quiz") + "@correo.example";
		var s = Registrado(email);
		var pantalla = Pantalla(true);
		var q = pantalla.AddComponent<BASEDEDATOS>();
		q.tipo = "trivia1";
		q.signin = s.gameObject;
		// Two questions; opcionCorrecta gives the right button by letter, C then A, and
		// ixrelorCoins gives their values, 30 then 50.
		q.limite = 2;
		q.pregunta = new[] { "¿Uno?", "¿Dos?" };
		q.imagenpregunta = new Sprite[2];
		q.opcion1 = new[] { "a1", "a2" };
		q.opcion2 = new[] { "b1", "b2" };
		q.opcion3 = new[] { "c1", "c2" };
		q.opcion4 = new[] { "d1", "d2" };
		q.opcionCorrecta = new[] { "C", "A" };
		q.ixrelorCoins = new[] { 30, 50 };
		q.imagenmostrar = Nuevo<Image>();
		q.TextoPregunta = Nuevo<Text>(); q.TextoOpcion1 = Nuevo<Text>(); q.TextoOpcion2 = Nuevo<Text>();
		q.TextoOpcion3 = Nuevo<Text>(); q.TextoOpcion4 = Nuevo<Text>(); q.Textotiempo = Nuevo<Text>(); q.TEXTOCOINS = Nuevo<Text>();
		q.barratimer = Nuevo<Image>().gameObject;
		q.pantallaActual = pantalla;
		q.pantallaAbrir = Pantalla();
		q.BOTON1 = Boton(); q.BOTON2 = Boton(); q.BOTON3 = Boton(); q.BOTON4 = Boton();
		q.CORRECTOsprt = new Sprite();
		q.OnSalva = new UnityEvent();
		bool salvado = false;
		q.OnSalva.AddListener(() => salvado = true);
		Escena.Frame();
		Assert.Equal("¿Uno?", q.TextoPregunta.text);

		// The same right answer pressed twice still credits only 30 in the end, so a second press
		// on one question adds nothing.
		q.seleecion3();
		q.seleecion3();
		// The right answer's button shows CORRECTOsprt.
		Assert.Same(q.CORRECTOsprt, q.BOTON3.image.sprite);
		Escena.Esperar(0.6f);
		Assert.Equal("¿Dos?", q.TextoPregunta.text);
		// A wrong answer: button 2 is pressed, and button 1, the right one, is the one marked with
		// CORRECTOsprt.
		q.seleecion2();
		Assert.Same(q.CORRECTOsprt, q.BOTON1.image.sprite);
		Escena.Esperar(0.6f);

		// After the last question the quiz fires OnSalva, opens pantallaAbrir and stores 30 under
		// trivia1viforcoins, 30 under triviatotal and 1 under trivia1.
		Assert.True(salvado);
		Assert.True(q.pantallaAbrir.activeSelf);
		Assert.Equal(30, PlayerPrefs.GetInt("trivia1viforcoins"));
		Assert.Equal(30, PlayerPrefs.GetInt("triviatotal"));
		Assert.Equal(1, PlayerPrefs.GetInt("trivia1"));
		// The row sync reports through the signin given to the quiz as q.signin.
		Esperar(() => s.texto.text == "puntuacion sincronizada");
		var fila = Filas("gamescore", "email", email).Single();
		Assert.Equal(30L, fila["trivia1"]);
		Assert.Equal(30L, fila["triviatotal"]);
		// trivia2 was never played yet is written as 0 here, whereas sincronizartodo below leaves
		// a zero score out.
		Assert.Equal(0L, fila["trivia2"]);
	}
}

public class SincronizacionTests : Escenario
{
	[Fact]
	public void SincronizartodoSubeSoloLosQuizConPuntos()
	{
		var email = Unico("todo") + "@correo.example";
		PlayerPrefs.SetString("user", "Ana Perez");
		PlayerPrefs.SetString("email", email);
		PlayerPrefs.SetString("grupo", "NEURO");
		// trivia1 has zero coins and trivia2 has forty; only trivia2 is expected to be uploaded
		// and to get its save key set to 1.
		PlayerPrefs.SetInt("trivia1viforcoins", 0);
		PlayerPrefs.SetInt("trivia2viforcoins", 40);
		var s = Nuevo<signin>();
		s.AplicacionId = Aplicacion;
		s.texto = Nuevo<Text>();
		s.sincronizartodo();
		Assert.Equal("puntaje sincronizado", s.texto.text);
		Esperar(() => PlayerPrefs.GetInt("trivia2save") == 1);
		var fila = Filas("gamescore", "email", email).Single();
		Assert.Equal(40L, fila["trivia2"]);
		Assert.Equal("NEURO", fila["grupo"]);
		// Valor returns null for an absent field, so trivia1 was never written.
		Assert.Null(Valor(fila, "trivia1"));
		Assert.Equal(0, PlayerPrefs.GetInt("trivia1save"));
	}

	static Back4appConnectionSample Conexion(string email)
	{
		PlayerPrefs.SetString("email", email);
		var c = Nuevo<Back4appConnectionSample>();
		// Tagged Player, and sincrobuton starts disabled so the puntaje test can see it enabled
		// again.
		c.gameObject.tag = "Player";
		c.pantallaabrir2 = Pantalla();
		c.sincrobuton = Boton();
		c.sincrobuton.interactable = false;
		Escena.Frame();
		return c;
	}

	[Fact]
	public void ConsultaregistroActualizaSoloLaFilaDelEmailRegistrado()
	{
		var email = Unico("mia") + "@correo.example";
		var otro = Unico("otro") + "@correo.example";
		Fila("gamescore", ("email", email), ("playerName", "Ana"));
		Fila("gamescore", ("email", otro), ("playerName", "Luis"));
		var c = Conexion(email);
		Assert.Equal(email, PlayerPrefs.GetString("email"));
		// Only the row whose email matches the stored email is expected to get trivia3; the other
		// row must stay without it.
		c.consultaregistro("trivia3", 25);
		Esperar(() => Valor(Filas("gamescore", "email", email).Single(), "trivia3") != null);
		Assert.Equal(25L, Filas("gamescore", "email", email).Single()["trivia3"]);
		Assert.Null(Valor(Filas("gamescore", "email", otro).Single(), "trivia3"));

		// Emptied first, so the single row named jugador prueba that sincronizando should add is
		// counted exactly.
		Vaciar("GameSocre");
		c.sincronizando();
		Esperar(() => Filas("GameSocre", "playerName", "jugador prueba").Count == 1);
	}

	[Fact]
	public void PuntajeSincronizaLosCuatroPuntajesEnLaFila()
	{
		var email = Unico("todos") + "@correo.example";
		Fila("gamescore", ("email", email), ("playerName", "Ana"), ("grupo", "DOA"));
		// Coins 10, 20, 30 and 40 for trivia1 to trivia4.
		for (int i = 1; i <= 4; i++) PlayerPrefs.SetInt("trivia" + i + "viforcoins", i * 10);
		var c = Conexion(email);
		var p = Nuevo<puntaje>();
		p.textosscore = new Text[0];
		p.tipos = new string[0];
		// No link between puntaje and the connection component is set here, yet the sync is
		// expected to write all four values, open pantallaabrir2 and enable sincrobuton.
		p.sincironizar();
		Esperar(() => c.pantallaabrir2.activeSelf);
		Assert.True(c.sincrobuton.interactable);
		var fila = Filas("gamescore", "email", email).Single();
		for (int i = 1; i <= 4; i++) Assert.Equal(i * 10L, fila["trivia" + i]);
	}
}

public class RankingTests : Escenario
{
	static retrieve Ranking(bool personal)
	{
		var r = Nuevo<retrieve>();
		r.trivia = "trivia1";
		r.grupo = "DOA";
		// With personal true all players are ranked; with personal false only the DOA rows are
		// listed and indice counts them.
		r.personal = personal;
		var fila = Nuevo<botonpanel>();
		fila.gameObject.tag = "boton_evento";
		fila.nombretxt = Nuevo<Text>();
		fila.scoretxt = Nuevo<Text>();
		fila.nombretxt.transform.parent = fila.transform;
		fila.scoretxt.transform.parent = fila.transform;
		r.prefab = Escena.Prefab(fila.gameObject);
		r.padre = new GameObject("padre").transform;
		r.nombrescadena = new string[10];
		r.scorecadena = new string[10];
		r.grupocadena = new string[10];
		r.loading = Pantalla();
		return r;
	}

	static string[] Botones()
	{
		// A frame runs first so the buttons' texts are filled before they are read.
		Escena.Frame();
		return GameObject.FindGameObjectsWithTag("boton_evento").Select(g => g.GetComponent<botonpanel>())
			.Select(b => b.nombretxt.text + " " + b.scoretxt.text).ToArray();
	}

	static void Cargar(retrieve r)
	{
		r.reset();
		// rpt is expected to clear once the load has finished.
		Esperar(() => !r.rpt);
	}

	[Fact]
	public void RankingOrdenaFilasYPromediaPorGrupo()
	{
		Vaciar("gamescore");
		// Group means are cut to whole numbers: DOA has 30 and 11, a mean of 20.5, shown as 20;
		// promedio is the mean over every row, (30 + 11 + 16) / 3 = 19.
		Fila("gamescore", ("playerName", "Ana"), ("grupo", "DOA"), ("trivia1", 30));
		Fila("gamescore", ("playerName", "Luis"), ("grupo", "DOA"), ("trivia1", 11));
		Fila("gamescore", ("playerName", "Eva"), ("grupo", "ADMINISTRADOR"), ("trivia1", 16));
		var r = Ranking(true);
		var g = Nuevo<grupal>();
		g.recibidor = r.gameObject;
		g.cardiotxt = Nuevo<Text>(); g.neurotxt = Nuevo<Text>(); g.doatxt = Nuevo<Text>(); g.oletxt = Nuevo<Text>(); g.urogyn = Nuevo<Text>();
		var g2 = Nuevo<grupal2>();
		g2.recibidor = r.gameObject;
		g2.administradortxt = Nuevo<Text>();

		Cargar(r);
		// Players are listed by falling score whatever their group, and a group with no rows shows
		// 0.
		Assert.Equal(new[] { "Ana 30", "Eva 16", "Luis 11" }, Botones());
		Assert.Equal("20", g.doatxt.text);
		Assert.Equal("16", g2.administradortxt.text);
		Assert.Equal("0", g.cardiotxt.text);
		Assert.Equal(19f, r.promedio);

		// With Leo, DOA is 91 / 3 = 30.33, shown as 30, and promedio is 107 / 4 = 26.75, held as
		// 26, so fractions are dropped rather than rounded.
		Fila("gamescore", ("playerName", "Leo"), ("grupo", "DOA"), ("trivia1", 50));
		Cargar(r);
		Assert.Equal(4, Botones().Length);
		Assert.Equal("30", g.doatxt.text);
		Assert.Equal(26f, r.promedio);

		// A group list: the three DOA rows, highest first; two-slot arrays then cut it to the top
		// two.
		var grupo = Ranking(false);
		Cargar(grupo);
		Assert.Equal(3, grupo.indice);
		Assert.Equal(new[] { "Leo", "Ana", "Luis" }, grupo.nombrescadena.Take(3));
		grupo.nombrescadena = new string[2]; grupo.scorecadena = new string[2]; grupo.grupocadena = new string[2];
		Cargar(grupo);
		Assert.Equal(new[] { "Leo", "Ana" }, grupo.nombrescadena);

		// Sol has only trivia2 and no group; after llamada switches to trivia2, only Sol is
		// listed, DOA averages 0 and promedio is 4.
		Fila("gamescore", ("playerName", "Sol"), ("trivia2", 4));
		r.nombres = r.puntuaciones = Enumerable.Range(0, 10).Select(i => Nuevo<Text>()).ToArray();
		r.llamada("trivia2");
		Esperar(() => !r.rpt);
		Assert.Equal(new[] { "Sol 4" }, Botones());
		Assert.Equal("0", g.doatxt.text);
		Assert.Equal(4f, r.promedio);

		r.titulos = new[] { Pantalla(true), Pantalla(), Pantalla(), Pantalla() };
		// mostrar leaves only the title at the given index active.
		r.mostrar(2);
		Assert.Equal(new[] { false, false, true, false }, r.titulos.Select(t => t.activeSelf));
	}
}

public class EstadoTests : Escenario
{
	[Fact]
	public void DesbloqueosAbrenSuPantallaOMuestranError()
	{
		var u = Nuevo<unlocking>();
		u.tipotrivia = "clave1";
		u.contraseña = Campo("mala");
		u.pantallaabrir = Pantalla(); u.pantallacerrar = Pantalla(true); u.estapantalla = Pantalla(true); u.pantallaIncorrecta = Pantalla();
		// A wrong password shows pantallaIncorrecta and clears the field; the right one opens
		// pantallaabrir and closes the other two screens.
		u.unlock();
		Assert.True(u.pantallaIncorrecta.activeSelf);
		Assert.Equal("", u.contraseña.text);
		u.contraseña.text = "clave1";
		u.unlock();
		Assert.True(u.pantallaabrir.activeSelf);
		Assert.False(u.pantallacerrar.activeSelf || u.estapantalla.activeSelf);

		var k = Nuevo<unlocker>();
		k.contrasena = "clave2";
		k.inputtxt = Campo("mala");
		string resultado = null;
		k.onlick = new UnityEvent(); k.onlick.AddListener(() => resultado = "abierto");
		k.onerror = new UnityEvent(); k.onerror.AddListener(() => resultado = "error");
		// unlocker reports only through its UnityEvents: onerror on a wrong entry, onlick on the
		// right one.
		k.ingresar();
		Assert.Equal("error", resultado);
		k.inputtxt.text = "clave2";
		k.ingresar();
		Assert.Equal("abierto", resultado);

		// With the group NEURO, the right password is expected to open trivia screen 2 alone and
		// close canvasoff.
		PlayerPrefs.SetString("grupo", "NEURO");
		var b = Nuevo<unlockerbygroup>();
		b.pass = "clave3";
		b.campo = Campo("mala");
		b.trivia = new[] { Pantalla(), Pantalla(), Pantalla(), Pantalla(), Pantalla() };
		b.panel = Pantalla(true); b.panelerror = Pantalla(); b.canvasoff = Pantalla(true);
		b.unlock();
		Assert.True(b.panelerror.activeSelf);
		b.campo.text = "clave3";
		b.unlock();
		Assert.Equal(new[] { false, false, true, false, false }, b.trivia.Select(t => t.activeSelf));
		Assert.False(b.canvasoff.activeSelf);
	}

	[Fact]
	public void InicializadorGuardaMonedasYResetBorraTodo()
	{
		PlayerPrefs.SetInt("trivia1viforcoins", 30);
		PlayerPrefs.SetInt("triviatotal", 30);
		PlayerPrefs.SetInt("trivia1", 1);
		PlayerPrefs.SetString("user", "Ana");
		var inicio = Nuevo<inicializador>();
		// After one frame, inicializador is expected to set trivia1 back to 0 and keep the coin
		// counts.
		Escena.Frame();
		Assert.Equal(0, PlayerPrefs.GetInt("trivia1"));
		Assert.Equal(30, PlayerPrefs.GetInt("trivia1viforcoins"));
		Assert.Equal(30, PlayerPrefs.GetInt("triviatotal"));

		Nuevo<reset>();
		// reset clears the coins and the user, and a cedula key is present afterwards.
		Escena.Frame();
		Assert.Equal(0, PlayerPrefs.GetInt("trivia1viforcoins"));
		Assert.Equal("", PlayerPrefs.GetString("user"));
		Assert.True(PlayerPrefs.HasKey("cedula"));
	}

	[Fact]
	public void PantallasDePuntajeReflejanPlayerPrefs()
	{
		PlayerPrefs.SetInt("trivia1viforcoins", 30);
		PlayerPrefs.SetInt("trivia2viforcoins", 0);
		PlayerPrefs.SetInt("triviatotal", 30);
		PlayerPrefs.SetInt("trivia1", 1);
		PlayerPrefs.SetString("grupo", "DOA");
		PlayerPrefs.SetString("user", "Ana Perez");
		var p = Nuevo<puntaje>();
		p.tipos = new[] { "trivia1", "trivia2" };
		p.textosscore = new[] { Nuevo<Text>(), Nuevo<Text>() };
		var total = Nuevo<totalscore>(); total.textscore = Nuevo<Text>();
		var titulo = Nuevo<TITULO>(); titulo.TEXTO1 = "Grupo "; titulo.TEXTO2 = "!"; titulo.labelt = Nuevo<Text>();
		var n = Nuevo<nombre>(); n.nombretexto = Nuevo<Text>();
		// Each botonera and sincronizador sits on a button made by Boton and is checked through
		// the Button on the same object.
		var botonera1 = Boton().gameObject.AddComponent<botonera>(); botonera1.tipo = "trivia1";
		var botonera2 = Boton().gameObject.AddComponent<botonera>(); botonera2.tipo = "trivia2";
		var sinc1 = Boton().gameObject.AddComponent<sincronizador>(); sinc1.tipo = "trivia1";
		var sinc2 = Boton().gameObject.AddComponent<sincronizador>(); sinc2.tipo = "trivia2";
		// Expected after a frame: only sinc3, whose quiz has 5 coins, stays interactable, while
		// sinc1 (30 coins, trivia1 set to 1) and sinc2 (0 coins) do not.
		PlayerPrefs.SetInt("trivia3viforcoins", 5);
		var sinc3 = Boton().gameObject.AddComponent<sincronizador>(); sinc3.tipo = "trivia3";
		// With limite 1 and trivia1 already at 1, the trivia button is expected to be disabled.
		var bt = Nuevo<botontrivia>(); bt.trivia = "trivia1"; bt.limite = 1; bt.botontriviab = Boton();
		// estapantalla is hidden after the first frame even though correcto is set, and shown
		// after the next frame once correcto is set again.
		var cierre = Nuevo<updatingcloser>(); cierre.kind = "correcto"; cierre.estapantalla = Pantalla(true);
		PlayerPrefs.SetInt("correcto", 1);
		Escena.Frame();

		Assert.Equal(new[] { "30", "0" }, p.textosscore.Select(t => t.text));
		Assert.Equal("30", total.textscore.text);
		Assert.Equal("Grupo DOA!", titulo.labelt.text);
		Assert.Equal("Ana Perez", n.nombretexto.text);
		Assert.False(botonera1.GetComponent<Button>().interactable);
		Assert.True(botonera2.GetComponent<Button>().interactable);
		Assert.False(sinc1.GetComponent<Button>().interactable);
		Assert.False(sinc2.GetComponent<Button>().interactable);
		Assert.True(sinc3.GetComponent<Button>().interactable);
		Assert.False(bt.botontriviab.interactable);
		Assert.False(cierre.estapantalla.activeSelf);
		PlayerPrefs.SetInt("correcto", 1);
		Escena.Frame();
		Assert.True(cierre.estapantalla.activeSelf);
	}
}
