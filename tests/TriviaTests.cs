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

		q.seleecion3();
		Assert.Same(q.CORRECTOsprt, q.BOTON3.image.sprite);
		Escena.Esperar(0.6f);
		Assert.Equal("¿Dos?", q.TextoPregunta.text);
		q.seleecion2();
		Assert.Same(q.CORRECTOsprt, q.BOTON1.image.sprite);
		Escena.Esperar(0.6f);

		Assert.True(salvado);
		Assert.True(q.pantallaAbrir.activeSelf);
		Assert.Equal(30, PlayerPrefs.GetInt("trivia1viforcoins"));
		Assert.Equal(30, PlayerPrefs.GetInt("triviatotal"));
		Assert.Equal(1, PlayerPrefs.GetInt("trivia1"));
		Esperar(() => s.texto.text == "puntuacion sincronizada");
		var fila = Filas("gamescore", "email", email).Single();
		Assert.Equal(30L, fila["trivia1"]);
		Assert.Equal(30L, fila["triviatotal"]);
		Assert.Equal(0L, fila["trivia2"]);
	}
}
