/*
 * Tests the speaker screens: uploading a speaker with a photo, uploading a PDF, listing speakers
 * with their downloaded photos, showing details and deleting, plus the garment limit, the camera
 * and loading a garment texture. Pantallas gives each test a unique evento name as its server
 * class and builds six screens, with the speaker list on screen 4 and the details on screen 5.
 * Formulario builds the upload form on top of those screens. Images are generated in memory, so
 * only their size and format matter to the tests.
 */
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using Parse;
using StbImageWriteSharp;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ExpositoresTests : Escenario
{
	static byte[] Imagen(int ancho, int alto, bool jpg = false)
	{
		var salida = new MemoryStream();
		// The pixels are left at zero; the tests read back only width, height and the leading
		// bytes.
		var pixeles = new byte[ancho * alto * 4];
		if (jpg) new ImageWriter().WriteJpg(pixeles, ancho, alto, ColorComponents.RedGreenBlueAlpha, salida, 90);
		else new ImageWriter().WritePng(pixeles, ancho, alto, ColorComponents.RedGreenBlueAlpha, salida);
		return salida.ToArray();
	}

	static byte[] Descargar(string url) { return new HttpClient().GetByteArrayAsync(url).Result; }

	/// The speaker screens: the list on screen 4, the details on screen 5.
	static canvascontroller Pantallas()
	{
		PlayerPrefs.SetString("evento", Unico("expositores"));
		var c = Nuevo<canvascontroller>();
		c.gameObject.tag = "canvascontroller";
		c.canvas = Enumerable.Range(0, 6).Select(i => Pantalla()).ToArray();
		var lista = c.canvas[4].AddComponent<retrieveexpositor>();
		var fila = Nuevo<botoexpositor>();
		fila.gameObject.tag = "boton_expositor";
		fila.nombretexto = Nuevo<Text>(); fila.titulotexto = Nuevo<Text>(); fila.imagendoctor = Nuevo<Image>();
		fila.imagendoctor.transform.parent = fila.transform;
		// Points each row at screen 5, the details screen that mostrardetalles is expected to
		// open.
		fila.pantallaabrir = 5;
		lista.prefab = Escena.Prefab(fila.gameObject);
		lista.titulo = Nuevo<Text>();
		lista.padre = c.canvas[4].transform;
		lista.nombrescadena = new string[10]; lista.scorecadena = new string[10]; lista.minutos = new string[10];
		lista.ids = new string[10]; lista.urlparsefile = new string[10];
		lista.loading = Pantalla();
		var d = c.canvas[5].AddComponent<detalles>();
		d.nombreDoctorTexto = Nuevo<Text>(); d.tituloDoctorTexto = Nuevo<Text>(); d.contenidoDoctorTexto = Nuevo<Text>(); d.imagendoctorUi = Nuevo<Image>();
		return c;
	}

	static botoexpositor[] Filas() { return GameObject.FindGameObjectsWithTag("boton_expositor").Select(g => g.GetComponent<botoexpositor>()).ToArray(); }

	static photo Formulario(canvascontroller pantallas)
	{
		var p = Nuevo<photo>();
		p.nombre = Campo(""); p.titulo = Campo(""); p.contenido = Campo("");
		p.texto = Nuevo<Text>(); p.textoarchivo = Nuevo<Text>(); p.imagendoctor = Nuevo<Image>();
		p.canvascontroller = pantallas.gameObject;
		p.loading = Pantalla();
		p.dropmenu = Pantalla(true);
		// The Renderer starts disabled so LimiteDePrendasYCamara can see repeat enable it.
		p.gameObject.AddComponent<Renderer>().enabled = false;
		Escena.Frame();
		return p;
	}

	static void Expositor(string nombre, int ancho, int alto)
	{
		// The photo is saved as a file first so the row can refer to it in imagencurriculo.
		var archivo = new ParseFile("foto.png", Imagen(ancho, alto));
		archivo.SaveAsync().Wait();
		Fila(PlayerPrefs.GetString("evento"), ("nombre_expositor", nombre), ("titulo_expositor", "Dr."), ("contenido_expositor", "Cardiologo"), ("imagencurriculo", archivo));
	}

	[Fact]
	public void SubirExpositorGuardaFotoPngYFila()
	{
		var pantallas = Pantallas();
		var p = Formulario(pantallas);
		p.subir();
		Assert.Equal("por favor añada una imagen", p.texto.text);
		// The JPEG is written under the current directory, named after the unique class, and its
		// path is handed over through the ruta key.
		File.WriteAllBytes(PlayerPrefs.GetString("evento") + ".jpg", Imagen(40, 30, jpg: true));
		PlayerPrefs.SetString("ruta", PlayerPrefs.GetString("evento") + ".jpg");
		p.loadfoto();
		// The loaded sprite keeps the 40 by 30 size of the file.
		Assert.Equal((40f, 30f), (p.imagendoctor.sprite.rect.width, p.imagendoctor.sprite.rect.height));
		// Before each field is filled, subir must name the first empty one, in the order nombre,
		// titulo, contenido.
		foreach (var (campo, mensaje) in new[] { (p.nombre, "nombre"), (p.titulo, "titulo"), (p.contenido, "contenido") })
		{
			p.subir();
			Assert.Equal("el campo " + mensaje + " no puede estar vacio", p.texto.text);
			campo.text = "Dr. Ruiz";
		}
		p.subir();
		Esperar(() => Filas().Length == 1);

		var fila = ParseObject.GetQuery(PlayerPrefs.GetString("evento")).FindAsync().Result.Single();
		Assert.Equal(new object[] { "Dr. Ruiz", "Dr. Ruiz", "Dr. Ruiz" }, new[] { fila["nombre_expositor"], fila["titulo_expositor"], fila["contenido_expositor"] });
		// Checks the stored photo's leading bytes against the format the test name gives, even
		// though the input was a JPEG.
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, Descargar(fila.Get<ParseFile>("imagencurriculo").Url.AbsoluteUri).Take(4));
		Assert.True(pantallas.canvas[4].activeSelf);
		Assert.Equal("expositor sincronizado", p.texto.text);
	}

	[Fact]
	public void SubirPdfGuardaSusBytes()
	{
		var p = Formulario(Pantallas());
		var pdf = System.Text.Encoding.ASCII.GetBytes("%PDF-1.4 programa del congreso");
		File.WriteAllBytes(PlayerPrefs.GetString("evento") + ".pdf", pdf);
		PlayerPrefs.SetString("ruta", PlayerPrefs.GetString("evento") + ".pdf");
		p.loadpdf();
		p.nombre.text = "Programa";
		p.subirpdf();
		Esperar(() => p.texto.text == "expositor sincronizado");
		var fila = ParseObject.GetQuery(PlayerPrefs.GetString("evento")).FindAsync().Result.Single();
		Assert.Equal("Programa", fila["nombre_doc"]);
		// Only the end of the stored name is checked, as the saved file name may carry more before
		// it.
		Assert.EndsWith("doc.pdf", fila.Get<ParseFile>("documento").Name);
		Assert.Equal(pdf, Descargar(fila.Get<ParseFile>("documento").Url.AbsoluteUri));
	}

	[Fact]
	public void ListaDeExpositoresDescargaFotosMuestraDetallesYBorra()
	{
		var pantallas = Pantallas();
		Expositor("Dra. Soto", 12, 8);
		Expositor("Dr. Ruiz", 12, 8);
		var lista = pantallas.canvas[4].GetComponent<retrieveexpositor>();
		pantallas.changuescreen(4);
		lista.reset();
		// Waits for both rows and for every row's photo, because the photos are filled in after
		// the rows appear.
		Esperar(() => Filas().Length == 2 && Filas().All(f => f.imagendoctor.sprite != null));
		Assert.All(Filas(), f => Assert.Equal(12f, f.imagendoctor.sprite.rect.width));

		var fila = Filas().Single(f => f.nombre == "Dra. Soto");
		fila.mostrardetalles();
		var d = pantallas.canvas[5].GetComponent<detalles>();
		Assert.True(pantallas.canvas[5].activeSelf);
		// The details copy the row's name, title, content and image URL, and at first reuse the
		// row's own sprite object.
		Assert.Equal(new[] { "Dra. Soto", "Dr.", "Cardiologo", fila.urlimagen }, new[] { d.nombre, d.titulo, d.detallesdoctor, d.urlimagen });
		Assert.Same(fila.imagenperfil, d.foto);
		Escena.Frame();
		d.call();
		// call is expected to fetch the photo again into a new sprite with the stored height of 8.
		Esperar(() => d.foto != null && d.foto != fila.imagenperfil);
		Assert.Equal(8f, d.foto.rect.height);

		pantallas.changuescreen(4);
		Escena.Frame();
		fila = Filas().Single(f => f.nombre == "Dra. Soto");
		fila.borrando();
		Esperar(() => Filas().Length == 1);
		Assert.Equal("Dr. Ruiz", Filas()[0].nombre);

		// A row with no imagencurriculo is listed with an empty urlimagen.
		Fila(PlayerPrefs.GetString("evento"), ("nombre_expositor", "Dr. Paz"), ("titulo_expositor", "Dr."), ("contenido_expositor", "Neurologo"));
		lista.reset();
		Esperar(() => Filas().Length == 2);
		Assert.Equal("", Filas().Single(f => f.nombre == "Dr. Paz").urlimagen);
		// One-slot arrays cap the reloaded list at one row.
		lista.nombrescadena = new string[1]; lista.scorecadena = new string[1]; lista.minutos = new string[1]; lista.ids = new string[1]; lista.urlparsefile = new string[1];
		lista.reset();
		Esperar(() => Filas().Length == 1);
	}

	[Fact]
	public void LimiteDePrendasYCamara()
	{
		Vaciar("prendas");
		// Five garments in the category evento; once count reaches 5, revisar refuses the upload
		// and nothing reaches the speaker class.
		for (int i = 0; i < 5; i++) Fila("prendas", ("categoria", "evento"), ("tipo", "superior"));
		var p = Formulario(Pantallas());
		p.consulta();
		Esperar(() => p.count == 5);
		p.revisar();
		Escena.Esperar(1);
		Assert.Equal("has alcanzado el limite de prendas para esta categoria, descarga la version pro para usar la aplicacion sin limites", p.texto.text);
		Assert.Empty(ParseObject.GetQuery(PlayerPrefs.GetString("evento")).FindAsync().Result);
		Assert.False(p.pro);
		// With the backend unreachable, the same check reports the connection error instead.
		SinRed();
		p.revisar();
		Esperar(() => p.texto.text == "ha ocurrido un error, revise su conexion a internet");

		p.repeat();
		// webCamTexture is private, so reflection is used to see that repeat started it.
		Assert.True(((WebCamTexture)typeof(photo).GetField("webCamTexture", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(p)).isPlaying);
		Assert.False(p.dropmenu.activeSelf);
		Assert.True(p.GetComponent<Renderer>().enabled);
	}

	[Fact]
	public void RamdonCargaLaImagenDeUnaPrenda()
	{
		var categoria = Unico("blusas");
		// Three garments with widths 3, 5 and 7 under a unique category; whichever one is picked,
		// the texture width must be one of these.
		foreach (var ancho in new[] { 3, 5, 7 }) Fila("prendas", ("categoria", categoria), ("tipo", "superior"), ("prendaimagenbyte", Imagen(ancho, 2)));
		var r = Nuevo<RAMDON>();
		r.categoria = categoria;
		r.tipo = "superior";
		r.cubo = Nuevo<Renderer>().gameObject;
		Escena.Frame();
		r.calling();
		Esperar(() => r.cubo.GetComponent<Renderer>().material.mainTexture != null);
		Assert.Contains(r.cubo.GetComponent<Renderer>().material.mainTexture.width, new[] { 3, 5, 7 });
		var textura = r.cubo.GetComponent<Renderer>().material.mainTexture;
		// An empty category must leave the previous texture in place, so Hasta with a limit of
		// 1000 is expected to return false.
		r.categoria = Unico("vacia");
		r.calling();
		Assert.False(Escena.Hasta(() => r.cubo.GetComponent<Renderer>().material.mainTexture != textura, 1000));
	}
}
