/*
 * Clears and restarts the attached particle system once, on the first Update only.
 */
using UnityEngine;

[System.Serializable]
public class controllerConfetti : MonoBehaviour {
	private bool triggeredParts;
	
	public virtual void Start () {
	}
	
	public virtual void Update () {
		if (triggeredParts == false) {
			particleSystem.Clear();
			particleSystem.Play();
			triggeredParts = true;
		}
	}
}
