/*
 * A clickable map button that sets controllerSurveillance.cameraActive to switchCamera. Its
 * collider is enabled only while cameraActive is non-zero. A click counts while the "mousePlane"
 * trigger overlaps, the left button is held and cameraDoneOpening is set. Nightmare switches start
 * hidden. They respond only when systemNightmare.nightmareCamera equals switchCamera, and they
 * hide themselves and mapPlane after use.
 */
using UnityEngine;

[System.Serializable]
public class controllerMapSwitch : MonoBehaviour {
	public int switchCamera = 1;
	public bool nightmareCamera;
	private bool switchStare;
	public GameObject mapPlane;
	public float hitFor;
	
	public virtual void Start () {
		if (nightmareCamera == true) {
			renderer.enabled = false;
			if (systemGame._isVirtualReality == true) Debug.Log("NSEQ: Cam Switch name changed to " + name);
		}
	}
	
	public virtual void Update () {
	
		// Enabling the collider only while a camera is active stops clicks while cameraActive is
		// 0.
		if (controllerSurveillance.cameraActive != 0) {
			if (collider.enabled == false) collider.enabled = true;
		} else {
			if (collider.enabled == true) collider.enabled = false;
		}
	}
	
	public virtual void processAction () {

		if (systemPower.hasPower == false) {
			Debug.Log(name + " switch action ignored, you are out of power!");
		} else {
		
			// The check is repeated here, so a direct call while cameraActive is 0 changes
			// nothing.
			if (controllerSurveillance.cameraActive != 0) {
				controllerSurveillance.cameraActive = switchCamera;
				switchStare = false;
				if (nightmareCamera == true) {
					mapPlane.renderer.enabled = false;
					renderer.enabled = false;
				}
			}		
		}
	}
	
	public virtual void OnTriggerEnter ( Collider other  ) {
		checkAction(other);
	}
	
	public virtual void OnTriggerStay ( Collider other  ) {
		checkAction(other);
	}
	
	public virtual void checkAction ( Collider other  ) {
		// Locked controls ignore all input before any other check.
		if (systemGame.lockControls == true) return;
		if (nightmareCamera == true && systemNightmare.nightmareCamera != switchCamera) return;
		if (other.gameObject.name == "mousePlane") {
			switchStare = true;				
			if (switchStare == true && Input.GetMouseButton(0) == true) {
				if (controllerSurveillance.cameraDoneOpening == true) {
					processAction();
					// Clears actionPressed so the same input does not also reach other handlers.
					systemControls.actionPressed = false;
				}		
			}
		}
	}

	public virtual void OnTriggerExit ( Collider other  ) {
		if (other.gameObject.name == "mousePlane") switchStare = false;
	}
}
