/*
 * Sets the global audio volume and shows wind strength as arrow text on one of two labels, chosen
 * by the wind's sign.
 */
using UnityEngine;
using UnityEngine.UI;



namespace TallaRex
{
    
    public class CanvasScript : MonoBehaviour
    {
        public Text textLeft;
        public Text textRight;

        void Start()
        {

        }

        public void setVolume(float value)
        {
            AudioListener.volume = value;
        }

        public void ChagneText(float wind)
        {
            // Zero wind falls to the else branch and shows the left-pointing label.
            if (wind > 0) {
                textLeft.enabled = true;
                textRight.enabled = false;
                // For example, wind 12 gives Round(60)/100 = 0.6, shown as --0.6->.
                textLeft.text = "--" + Mathf.Abs(Mathf.Round(wind * 5f) / 100f).ToString() + "->";
            }
            else {
                textRight.text = "<-" + Mathf.Abs(Mathf.Round(wind * 5f) / 100f).ToString() + "--";
                textLeft.enabled = false;
                textRight.enabled = true;
            }
        }



    }


}
