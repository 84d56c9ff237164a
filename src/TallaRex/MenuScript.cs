/*
 * Shows a wind value on one side of the screen: positive wind enables the left text and image,
 * zero or negative wind the right ones, and the text shows the scaled magnitude.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TallaRex
{
	public class MenuScript : MonoBehaviour {
		public Text textLeft, textRight;
		public Image imageLeft, imageRight;

		// Use this for initialization
		void Start () {
		}

		// when wind change text will change as well.
		[ContextMenu("text")]
		public void ChagneText(float wind) {
			if (wind > 0) {
				textLeft.enabled = true;
				imageLeft.enabled = true;
				imageRight.enabled = false;
				textRight.enabled = false;
				// Example: wind 123.4 gives Round(617) / 100 = 6.17.
				textLeft.text = "   " + Mathf.Abs(Mathf.Round(wind * 5.0f) / 100.0f).ToString() + string.Empty;
			}
			else {
				textRight.text = string.Empty + Mathf.Abs(Mathf.Round(wind * 5.0f) / 100.0f).ToString() + "   ";
				textLeft.enabled = false;
				imageLeft.enabled = false;
				imageRight.enabled = true;
				textRight.enabled = true;
			}
		}

	}
}
