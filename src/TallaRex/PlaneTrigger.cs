using UnityEngine;
using UnityEngine.UI;
using System.Collections;

namespace TallaRex
{	
	public class PlaneTrigger : MonoBehaviour {
		public CameraFollow cam;
		public GameManager manager;
		private Player arrow;

		// Use this for initialization
		void Start () {
		}

		// function OnTriggerEnter
		void OnTriggerEnter(Collider other) {
			// Only the shaft collider counts; any other part entering the plane is ignored.
			if (other.name == "Shaft") {
				StartCoroutine(turnOff());
				arrow = other.transform.root.GetComponent<Player>();
				other.transform.root.transform.GetChild(2).transform.GetChild(1).GetComponent<Light>().gameObject.SetActive(false);
				arrow.particle.Stop();
				// A new throw is queued only when both this arrow and the camera target are past z
				// = 0.
				if (arrow.transform.position.z > 0) {
					if (cam.targetPlayer.transform.position.z > 0) {
						StartCoroutine(ReThrow());
					}
				}
				arrow.isTransfrom = false;
				cam.isTransform = false;
			}
			else {
			}
		}	
		
		// function ReThorw
		IEnumerator ReThrow() {
			yield return new WaitForSeconds(2.5f);
			// The 2.5 second wait runs after the 2 second stop in turnOff, so the landed arrow is
			// frozen before the next spawns.
			manager.reThrow();
		}
		// function make arrow stop moving
		IEnumerator turnOff() {
			// The arrow keeps flying for 2 seconds after crossing the plane before it is stopped.
			yield return new WaitForSeconds(2f);
			arrow.isNotSleep = false;
			arrow.setVelocityToZero();
		}
		// function camera stop change rotation and position.
		IEnumerator turnOffTransform() {
			yield return new WaitForSeconds(0.3f);
		}

		// Update is called once per frame
		void FixedUpdate () {
		}
	}
}
