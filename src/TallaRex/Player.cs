/*
 * Drives one thrown arrow. Start leaves the rigidbody asleep without gravity and picks a random
 * sideways wind shown through text; setEnable launches it, after which each FixedUpdate runs
 * throwArrow to pitch it down, speed it up and push it with wind while isTransfrom holds.
 * setVelocityToZero clears isTransfrom and velocity to end that flight. Yaw input from setRotation
 * is applied once per physics step by rotation.
 */
using UnityEngine;
using System.Collections;

namespace TallaRex
{
	public class Player : MonoBehaviour {
		// Variables for Rigidbody, Wind, Velocity, Alpha, Rotation
		private Rigidbody _rb;
		private Vector3 _wind;
		private float _velocity, _alpha, _rotationY;
		private bool _isMouse, _isSetRotation;

		// Variables for Scripts and Gameobject
		public CanvasScript text;
		public ParticleSystem particle;
		public GameManager manager;

		public AudioSource arrowAudioSource;

		// Variables for WindX
		public float windX;

		// Variables for Support Player Status
		public bool isNotSleep;
		public bool isTransfrom;
		public float rotateSpeed;

		public bool _isCombo;

		// Use this for initialization
		void Start () {
			_isCombo = false;
			_rb = GetComponent<Rigidbody>();
			_rb.useGravity = false; 
			_rb.Sleep();
			isNotSleep = false;
			isTransfrom = true;
			rotateSpeed = 55f;
			_velocity = 1700f;
			_rotationY = 0f;
			// Random.Range with ints excludes the max, so windX lies in -200.0 to 199.9 in steps
			// of 0.1.
			windX = Random.Range(-2000, 2000) / 10.0f;
			_wind = new Vector3(windX, 0f, 0f);
			_alpha = 0.5f;
			text.ChagneText(windX);
			transform.GetChild(4).gameObject.SetActive(true);
		}
		
		// Update is called once per frame
		void FixedUpdate () {

			if (isNotSleep) {
				throwArrow();
			}
			// Only the last setRotation value before this step is applied; earlier ones are
			// overwritten.
			if (_isSetRotation) {
				rotation();
				_isSetRotation = false;
			}
		}

		// function change velocity to 0
		public void setVelocityToZero() {
			print("To ZERO");
			isTransfrom = false;
			_rb.velocity = Vector3.zero;
		}

		// function Rotation
		public void rotation() {
			// Yaw is changed only inside the arc around 0 (above 344 or below 19); a step landing
			// between 18 and 345 is dropped, e.g. yaw 17 plus 2 gives 19 and returns.
			if (transform.eulerAngles.y > 344 || transform.eulerAngles.y < 19) {
				float y = transform.eulerAngles.y + _rotationY;
				if (y < 345 && y > 18) {
					return;
				}
				transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x, y, transform.rotation.eulerAngles.z);
			}
		}
		// function setRotation	
		public void setRotation(float RotationY) {
			_rotationY = RotationY;
			_isSetRotation = true;
		}

		// fcuntion comboChecker
		IEnumerator comboChecker() {
			yield return new WaitForSeconds(3f);
			// If _isCombo is still false 3 seconds after launch, the manager resets the combo.
			if (!_isCombo) {
				manager.setCombo(false);
			}
		}
		
		// function set Enable
		public void setEnable() {
			_rb.useGravity = true;
			isNotSleep = true;
			arrowAudioSource.Play();
			StartCoroutine(comboChecker());
		}

		// function throw arrow
		public void throwArrow() {

			if (isTransfrom) {
				transform.Rotate(Vector3.right * Time.deltaTime * rotateSpeed);
				// Speed grows by _alpha plus |windX| / 200 each step while _alpha rises 0.05, so
				// growth speeds up; with windX 100 the first step adds 0.5 + 0.5 = 1.
				_velocity += (_alpha + (Mathf.Abs(windX) / 200));
				_alpha += 0.05f;
				// Pitch above 300 leaves rotateSpeed unchanged; below 15 it speeds up, above 20 it
				// slows while over 1.
				if (transform.rotation.eulerAngles.x > 300) {
				}
				else if (transform.rotation.eulerAngles.x < 15) {
					rotateSpeed += 1.7f;
				}
				else if (transform.rotation.eulerAngles.x > 20 && rotateSpeed > 1) {
					rotateSpeed -= 0.5f;
				}
				// Velocity is rebuilt along the current facing each step, overwriting what physics
				// produced.
				_rb.velocity = transform.forward * Time.deltaTime * _velocity;
				// Wind is applied only once the arrow is past z = -9.
				if (transform.position.z > -9f) {
					_rb.AddForce(_wind);
				}
			}
		}
	}
}
