// Plays one scene the way Unity would hold it: sign-up (signin), quiz trivia1 (BASEDEDATOS) and the
// ranking (retrieve with grupal). It does the host's part only: builds the objects, runs the frame
// driver and taps the buttons a player taps, printing what the screen's texts show.
// dotnet run --project example -- "Ana Perez" ana@correo.example 1 A C B
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

static class Program
{
	/// <summary>
	/// Each call makes its own GameObject named after the component type. The GameObject
	/// constructor puts it in the scene, so Escena.Frame starts and updates its behaviours while it
	/// is active.
	/// </summary>
	static T Nuevo<T>() where T : Component, new() { return new GameObject(typeof(T).Name).AddComponent<T>(); }

	/// <summary>
	/// A bare object standing for a screen. Sign-up gets one screen that starts active and one that
	/// starts inactive, and the active flag is what the checks below read.
	/// </summary>
	static GameObject Pantalla(bool activa) { var g = new GameObject("pantalla"); g.SetActive(activa); return g; }

	/// <summary>
	/// Each button object also carries an Image, because the answer check later compares the
	/// button's image sprite with CORRECTOsprt.
	/// </summary>
	static Button Boton() { var b = Nuevo<Button>(); b.gameObject.AddComponent<Image>(); return b; }

	static int Main(string[] args)
	{
		int grupo = 0;
		// There must be exactly six arguments, and the group must parse as an integer. Each of the
		// three answers must be one letter from A to D, so "AB" or an empty string fails the
		// length test. The group is not range-checked and goes straight into the dropdown value.
		if (args.Length != 6 || !int.TryParse(args[2], out grupo) || args.Skip(3).Any(l => !"ABCD".Contains(l) || l.Length != 1))
		{
			Console.WriteLine("uso: dotnet run --project example -- \"Nombre Apellido\" correo grupo(0-5) respuesta1 respuesta2 respuesta3 (A-D)");
			// The exit code is 2 for bad usage, 1 when sign-up does not open the next screen, and
			// 0 once the ranking has been printed.
			return 2;
		}

		// Sign-up screen.
		var registro = Nuevo<signin>();
		registro.AplicacionId = "YOUR_APPLICATION_ID";
		registro.serverstring = "http://127.0.0.1:1337/parse";
		// The closing screen starts active and the opening screen starts inactive. Whether the
		// opening screen has become active after sign-up is the success test below.
		registro.cerrar = Pantalla(true);
		registro.abrir = Pantalla(false);
		registro.nombre = Nuevo<InputField>(); registro.nombre.text = args[0];
		registro.emailinput = Nuevo<InputField>(); registro.emailinput.text = args[1];
		registro.confirmemailinput = Nuevo<InputField>(); registro.confirmemailinput.text = args[1];
		registro.grupodrop = Nuevo<Dropdown>(); registro.grupodrop.value = grupo;
		registro.texto = Nuevo<Text>();
		registro.texto2 = Nuevo<Text>();
		// One frame runs first, so that Start has run on signin before registrarse is called.
		Escena.Frame();
		registro.registrarse(0);
		// Hasta plays frames with short real sleeps so the backend's answer can arrive, and gives
		// up after 20 seconds. Its false result is not checked, so on a time-out the next line
		// prints whatever texto2 holds.
		Escena.Hasta(() => registro.texto2.text != "" && !registro.rgt);
		Console.WriteLine("Registro: " + registro.texto2.text);
		if (!registro.abrir.activeSelf) return 1;

		// Quiz trivia1, on the screen that sign-up opened.
		var quiz = registro.abrir.AddComponent<BASEDEDATOS>();
		// The quiz is a component of the screen that sign-up opened, so Escena only starts and
		// updates it while that screen is active.
		quiz.tipo = "trivia1";
		quiz.signin = registro.gameObject;
		// The arrays below are parallel, with one entry per question for a limit of 3. For
		// example, question 2 shows Voltios, Gramos, mmHg and Litros, expects C (mmHg) and carries
		// 20 coins.
		quiz.limite = 3;
		quiz.pregunta = new[] { "¿Qué órgano bombea la sangre?", "¿Cuál es la unidad de la presión arterial?", "¿Qué vitamina produce la piel con el sol?" };
		quiz.opcion1 = new[] { "Corazón", "Voltios", "Vitamina A" };
		quiz.opcion2 = new[] { "Hígado", "Gramos", "Vitamina D" };
		quiz.opcion3 = new[] { "Pulmón", "mmHg", "Vitamina C" };
		quiz.opcion4 = new[] { "Riñón", "Litros", "Vitamina K" };
		quiz.opcionCorrecta = new[] { "A", "C", "B" };
		quiz.ixrelorCoins = new[] { 10, 20, 30 };
		quiz.imagenpregunta = new Sprite[3];
		quiz.imagenmostrar = Nuevo<Image>();
		quiz.TextoPregunta = Nuevo<Text>();
		quiz.TextoOpcion1 = Nuevo<Text>(); quiz.TextoOpcion2 = Nuevo<Text>(); quiz.TextoOpcion3 = Nuevo<Text>(); quiz.TextoOpcion4 = Nuevo<Text>();
		quiz.Textotiempo = Nuevo<Text>(); quiz.TEXTOCOINS = Nuevo<Text>();
		quiz.barratimer = Nuevo<Image>().gameObject;
		quiz.pantallaActual = registro.abrir;
		quiz.pantallaAbrir = Pantalla(false);
		quiz.BOTON1 = Boton(); quiz.BOTON2 = Boton(); quiz.BOTON3 = Boton(); quiz.BOTON4 = Boton();
		// The check after each tap finds the correct button by comparing against this exact sprite
		// object, not against an equal-looking one.
		quiz.CORRECTOsprt = new Sprite();
		quiz.OnSalva = new UnityEvent();
		quiz.OnSalva.AddListener(() => Console.WriteLine("Quiz terminado."));
		// This frame runs the quiz's Start before the first question is read from its texts.
		Escena.Frame();
		foreach (var letra in args.Skip(3))
		{
			Console.WriteLine(quiz.TextoPregunta.text + " (" + quiz.TEXTOCOINS.text + ")");
			Console.WriteLine("  A) " + quiz.TextoOpcion1.text + "  B) " + quiz.TextoOpcion2.text + "  C) " + quiz.TextoOpcion3.text + "  D) " + quiz.TextoOpcion4.text);
			var botones = new Action[] { quiz.seleecion1, quiz.seleecion2, quiz.seleecion3, quiz.seleecion4 };
			// The letter's position picks the tap: C has index 2 and calls seleecion3.
			botones["ABCD".IndexOf(letra)]();
			// This finds the button whose image sprite is CORRECTOsprt and turns its index back
			// into a letter. If no button has that sprite, FindIndex gives -1 and indexing the
			// string throws.
			var marcado = "ABCD"[new[] { quiz.BOTON1, quiz.BOTON2, quiz.BOTON3, quiz.BOTON4 }.ToList().FindIndex(b => b.image.sprite == quiz.CORRECTOsprt)];
			Console.WriteLine("  Respuesta: " + letra + (letra[0] == marcado ? " (correcta)" : " (incorrecta, era " + marcado + ")"));
			// 0.6 simulated seconds is about 30 frames of 0.02 s, played before the next question
			// is printed.
			Escena.Esperar(0.6f);
		}
		// Waits, for at most 20 real seconds, until signin's texto reports that the score was
		// synced.
		Escena.Hasta(() => registro.texto.text == "puntuacion sincronizada");
		// PlayerPrefs.GetInt gives 0 for a key that was never set.
		Console.WriteLine("Puntos trivia1: " + PlayerPrefs.GetInt("trivia1viforcoins") + ", total: " + PlayerPrefs.GetInt("triviatotal") + " (" + registro.texto.text + ")");

		// Ranking of trivia1 with the group averages.
		var ranking = Nuevo<retrieve>();
		ranking.trivia = "trivia1";
		ranking.personal = true;
		var fila = Nuevo<botonpanel>();
		fila.gameObject.tag = "boton_evento";
		fila.nombretxt = Nuevo<Text>(); fila.scoretxt = Nuevo<Text>();
		// Parenting both texts under the row makes them its children, so Prefab and Instantiate
		// carry them along with it.
		fila.nombretxt.transform.parent = fila.scoretxt.transform.parent = fila.transform;
		// The row is a template. Prefab takes it and its texts out of the scene, so it is neither
		// updated nor found by tag, and each copy made from it points at its own copied texts.
		ranking.prefab = Escena.Prefab(fila.gameObject);
		ranking.padre = new GameObject("ranking").transform;
		ranking.nombrescadena = new string[1000]; ranking.scorecadena = new string[1000]; ranking.grupocadena = new string[1000];
		ranking.loading = Pantalla(false);
		var promedios = Nuevo<grupal>();
		promedios.recibidor = ranking.gameObject;
		promedios.cardiotxt = Nuevo<Text>(); promedios.doatxt = Nuevo<Text>(); promedios.neurotxt = Nuevo<Text>(); promedios.oletxt = Nuevo<Text>(); promedios.urogyn = Nuevo<Text>();
		ranking.reset();
		Escena.Hasta(() => !ranking.rpt);
		Escena.Frame();
		Console.WriteLine("Ranking trivia1:");
		// The rows are the boton_evento objects in the order they entered the scene. The template
		// is not among them, and only the first ten rows are printed.
		foreach (var b in GameObject.FindGameObjectsWithTag("boton_evento").Select(g => g.GetComponent<botonpanel>()).Take(10))
			Console.WriteLine("  " + b.nombretxt.text + ": " + b.scoretxt.text);
		Console.WriteLine("Promedios por grupo: CARDIO-GASTRO " + promedios.cardiotxt.text + ", DOA " + promedios.doatxt.text + ", NEURO " + promedios.neurotxt.text
			+ ", OLE " + promedios.oletxt.text + ", UROGYN " + promedios.urogyn.text);
		return 0;
	}
}
