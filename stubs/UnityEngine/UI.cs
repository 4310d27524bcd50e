// Stand-in for Unity's UI: a label's text and an image's sprite.
namespace UnityEngine.UI {

	public class Text : Component {
		public string text { get; set; }
	}

	public class Image : Component {
		public Sprite sprite { get; set; }
	}
}
