// Stand-in for Unity's textures, sprites, renderer, camera and WWW. Images are really decoded and
// encoded through StbImageSharp and StbImageWriteSharp; WWW really downloads over HTTP.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		byte[] rgba;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			rgba = new byte[width * height * 4];
		}

		/// Replaces size and pixels with the decoded PNG or JPEG; false, leaving the texture as it was, when the data is no image.
		public bool LoadImage(byte[] data)
		{
			try
			{
				var imagen = ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
				width = imagen.Width;
				height = imagen.Height;
				rgba = imagen.Data;
				return true;
			}
			catch (Exception) { return false; }
		}

		public byte[] EncodeToPNG()
		{
			var salida = new MemoryStream();
			new ImageWriter().WritePng(rgba, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, salida);
			return salida.ToArray();
		}
	}

	/// Stand-in camera device: Play only marks the preview as playing.
	public class WebCamTexture : Texture
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			return new Sprite { texture = texture, rect = rect };
		}
	}

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	/// Downloads over HTTP; a coroutine that yields it waits until the download is done.
	public class WWW
	{
		static readonly HttpClient http = new HttpClient();
		readonly Task<byte[]> descarga;

		public WWW(string url) { descarga = Task.Run(() => http.GetByteArrayAsync(url)); }

		public bool isDone { get { return descarga.IsCompleted; } }

		/// Null when the download succeeded.
		public string error { get { return descarga.IsFaulted ? descarga.Exception.InnerException.Message : null; } }

		/// The downloaded image; a failed download leaves a blank 2x2 texture.
		public Texture2D texture
		{
			get
			{
				var t = new Texture2D(2, 2);
				if (descarga.IsCompletedSuccessfully) t.LoadImage(descarga.Result);
				return t;
			}
		}
	}
}
