/*
 * Halts an arrow when a collider tagged Arrowhead enters this trigger, via the Player on its root.
 */
using UnityEngine;

namespace TallaRex
{
	public class VaseTrigger : MonoBehaviour {
		
		// Use this for initialization
		void Start () {
		}
		// function OntriggerEnter
		void OnTriggerEnter(Collider other) {
			if (other.tag == "Arrowhead") {
				Player player = other.transform.root.GetComponent<Player>();
				player.setVelocityToZero();
			}
		}
	}
}
