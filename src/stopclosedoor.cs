/*
 * Start, Update and OnTriggerEnter are empty, so attaching this has no effect.
 */
using UnityEngine;

public class stopclosedoor : MonoBehaviour {

	private void Start() {
	}

	private void OnTriggerEnter(Collider other) {
		
	}

	private void Update() {
	}
}
