// A plain stand-in for Unity's UI module (UnityEngine.UI): only what the scripts of src/ use.
namespace UnityEngine.UI {

	public class Text : Behaviour {
		public string text;
	}

	public class Image : Behaviour {
		public Sprite sprite;
	}

	/// <summary>
	/// The host clicks a Button only while it is enabled.
	/// </summary>
	public class Button : Behaviour {
	}
}
