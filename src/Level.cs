using UnityEngine;
using UnityEngine.UI;

public class Level : MonoBehaviour {
		
	// Use this for initialization
	void Start () {
		 
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void onButtonClicked() {
		// Loads the scene at build index 1, the same one the intro screen loads.
		Application.LoadLevel(1);
	}
}
