using UnityEngine;

namespace TallaRex
{
	public class CameraFollow : MonoBehaviour {
		// Variables for the followed arrow
		public Player targetPlayer;
		public bool isTransform;

		// Variable for the start view, behind and above the arrow
		public Vector3 offset = new Vector3(0f, 3f, -8f);

		// function setCameraToStart
		public void setCameraToStart() {
			isTransform = true;
			follow();
		}

		// function follow
		void follow() {
			transform.position = targetPlayer.transform.position + offset;
			transform.rotation = targetPlayer.transform.rotation;
		}

		// LateUpdate is called once per frame, after the arrow has moved
		void LateUpdate () {
			if (isTransform) {
				follow();
			}
		}
	}
}
