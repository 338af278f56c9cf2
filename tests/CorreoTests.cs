/*
 * Drives the email form through one send to an SMTP port on localhost and checks the status text
 * it shows. Formulario fills the form, sends, checks the immediate "enviando..." text and waits.
 * The success test then looks for the delivered message on disk by the sender address that Unico
 * made unique. The failure test uses port 1 and expects the error text, an emptied body field and
 * a hidden loading screen.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CorreoTests : Escenario
{
	static EmailUnity Formulario(int puerto)
	{
		PlayerPrefs.SetString("email", Unico("ana") + "@correo.example");
		var e = Nuevo<EmailUnity>();
		e.SenderEmail = "organizacion@correo.example";
		e.SenderPassword = "clave";
		e.SmtpClient = "localhost";
		e.SmtpPort = puerto;
		e.texto = Nuevo<Text>(); e.titulo = Nuevo<Text>();
		e.bodymail = Campo("Muy buena charla");
		e.loading = Pantalla();
		Escena.Frame();
		e.enviar();
		Assert.Equal("enviando...", e.texto.text);
		Escena.Esperar(1.1f);
		return e;
	}

	[Fact]
	public void EnviarLlegaAlServidorDeCorreo()
	{
		var e = Formulario(8025);
		Assert.Equal("se ha enviado su comentario..", e.texto.text);
		Assert.Equal("", e.bodymail.text);
		var carpeta = Path.Combine(Raiz(), "stubs/server/correo/new");
		// Single needs exactly one stored message holding this run's unique address, so messages
		// left in the folder by earlier runs do not match.
		var mensaje = Directory.GetFiles(carpeta).Select(File.ReadAllText).Single(m => m.Contains(PlayerPrefs.GetString("email")));
		Assert.Contains("To: organizacion@correo.example", mensaje);
		Assert.Contains("Subject: " + PlayerPrefs.GetString("email"), mensaje);
		Assert.Contains("Muy buena charla", mensaje);
	}

	[Fact]
	public void SinServidorMuestraElError()
	{
		var e = Formulario(1);
		Assert.Equal("no se ha podido enviar su comentario por favor revise su conexion a internet", e.texto.text);
		Assert.Equal("", e.bodymail.text);
		Assert.False(e.loading.activeSelf);
	}

	/// <summary>
	/// Walks up from the test binaries and takes the first directory that holds stubs as the
	/// repository root.
	/// </summary>
	static string Raiz()
	{
		var d = new DirectoryInfo(System.AppContext.BaseDirectory);
		while (!Directory.Exists(Path.Combine(d.FullName, "stubs"))) d = d.Parent;
		return d.FullName;
	}
}
