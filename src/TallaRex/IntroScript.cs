/*
 * Turns the bound text red and loads scene index 1 when invoked.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TallaRex
{
	public class IntroScript : MonoBehaviour {
		public Text text;	
		
		public void loadLevel() {
			text.color = Color.red;
			Application.LoadLevel(1);
		}
	}
}
