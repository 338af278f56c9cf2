// Stand-in for Unity's UI components: only the members the scripts call.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		string valor = "";
		public string text { get { return valor; } set { Escena.SoloHiloPrincipal("Text.text"); valor = value; } }
	}

	public class InputField : Behaviour { public string text = ""; }

	public class Image : Behaviour
	{
		public Sprite sprite;
		public float fillAmount = 1;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
		/// The Image that the button draws, on its own object.
		public Image image { get { return GetComponent<Image>(); } }
	}

	public class Dropdown : Behaviour { public int value; }
}
