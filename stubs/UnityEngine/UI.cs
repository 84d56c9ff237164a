// Stand-in for Unity's UI (UnityEngine.UI): texts, images and buttons on RectTransforms. Nothing is drawn;
// the host clicks a button by calling what its OnClick names in the scene.
namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour {
		public Color color;
		public RectTransform rectTransform => (RectTransform)transform;
	}

	public class Text : Graphic {
		public string text = string.Empty;
		public int fontSize;
	}

	public class Image : Graphic {
		public Sprite sprite;
	}

	public class Button : MonoBehaviour {
		public Image image => GetComponent<Image>();
	}
}
