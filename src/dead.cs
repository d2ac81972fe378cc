/*
 * When an object whose name contains Girlscout_T enters the trigger, destroys it, plays clipdie,
 * starts TurnOffLight's death fade and drops this object by enabling gravity.
 */
using UnityEngine;

public class dead : MonoBehaviour {
	public AudioClip clipdie;

	private void Start() {
	}

	private void OnTriggerEnter(Collider other) {
		if (other.gameObject.name.Contains ("Girlscout_T")) {
			Destroy (other.gameObject);
			AudioSource.PlayClipAtPoint (clipdie, transform.position);
			GameObject.Find ("MangerControl").GetComponent<TurnOffLight> ().offLight ();
			GameObject.Find ("Girlscout_T").GetComponent<MoveForward> ().doeat ();
			GetComponent<Rigidbody>().useGravity = true;
		}
	}

	/// <summary>
	/// Only drops the object.
	/// </summary>
	public void forceDie() {
		GetComponent<Rigidbody>().useGravity = true;
	}

	private void Update() {
	}
}
