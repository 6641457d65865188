/*
 * Moves one door, left or right, up and down along y. Both doors read two static flags,
 * closeLeftDoor and closeRightDoor. Closed height is the y found at Start, and open height is that
 * value times doorOffset. Start therefore places the door at the open height and clears both
 * flags. Each frame, Update forces doors open on power loss, and forces the left door open once
 * systemFoxy.killInitiated is set. It then runs processDoor, which moves the door and plays the
 * close, open and slam sounds once per change of direction.
 */
using UnityEngine;

[System.Serializable]
public class controllerDoor : MonoBehaviour {
	private float startPosition;
	private float currentPosition;
	[System.NonSerialized]
	public static bool closeLeftDoor;
	[System.NonSerialized]
	public static bool closeRightDoor;
	public bool isLeftDoor = true;
	public float doorRate = 1;
	
	/// <summary>
	/// Open height is a multiple of the closed height. Example: closed y 2 gives open y 6.6, and
	/// closed y 0 gives no travel.
	/// </summary>
	private float doorOffset = 3.3F;
	public AudioClip doorCloseSound;
	public AudioClip doorOpenSound;
	public AudioClip doorSlamSound;
	private bool playedOpen;
	private bool playedSlam = true;
	private bool startup;
	private bool playedClose;
	
	public virtual void Start () {
		startPosition = transform.position.y;
		if (isLeftDoor == true) Debug.Log("DOOR Left initial position (closed) is " + startPosition);
		else Debug.Log("DOOR Right initial position (closed) is " + startPosition);
		float ty = startPosition * doorOffset;
		Vector3 tt = transform.position;
		tt.y = ty;
		transform.position = tt;
		closeLeftDoor = false;
		closeRightDoor = false;
	}
	
	public virtual void Update () {
		
		if (systemPower.hasPower == false) {
			closeLeftDoor = false;
			closeRightDoor = false;
		}

		if (systemFoxy.killInitiated == true) closeLeftDoor = false;
		
		processDoor();
		
	}
	
	public virtual void processDoor () {
		float doorVar = 0;
		// Float overload, so speed per second lies between doorRate - 1 and 2 * doorRate. Example:
		// doorRate 1 gives anywhere from 0 to 2.
		doorVar = Random.Range(-1, doorRate);
		if (isLeftDoor == true) {			
			if (closeLeftDoor == true) {
			
				// The played flags make each sound play only once per change of direction;
				// switching direction re-arms the other sounds.
				if (playedClose == false) {
					playedClose = true;
					playedOpen = false;
					playedSlam = false;
					audio.clip = doorCloseSound;
					audio.Play();
				}
				
				if (transform.position.y > startPosition) {
					float ty = transform.position.y - ((doorRate + doorVar) * Time.deltaTime);
					Vector3 tt = transform.position;
					tt.y = ty;
					transform.position = tt;
				
					// Closing is clamped to the closed height, so the slam check below can be
					// reached.
					if (transform.position.y < startPosition) {
						float ty2 = startPosition;
						Vector3 tt2 = transform.position;
						tt2.y = ty2;
						transform.position = tt2;
					}
				} else {
					if (playedSlam == false) {
						playedSlam = true;
						audio.clip = doorSlamSound;
						audio.Play();
					}
				}
				
			} else {
				if (playedOpen == false) {
					playedOpen = true;
					playedClose = false;
					playedSlam = false;
					// startup stays false until the door first reaches the open height. The door
					// starts there, so the first frame sets startup with no sound.
					if (startup == true) {
						audio.clip = doorOpenSound;
						audio.Play();
					}
				}
				
				// Opening is not clamped, so the door can stop one step above the open height.
				if (transform.position.y < (startPosition * doorOffset)) {
					float ty = transform.position.y + ((doorRate + doorVar) * Time.deltaTime);
					Vector3 tt = transform.position;
					tt.y = ty;
					transform.position = tt;
				} else {
					if (playedSlam == false) {
						playedSlam = true;
						if (startup == true) {
							audio.clip = doorSlamSound;
							audio.Play();
						}
						startup = true;
					}
				}
			}
		} else {
		
			// Mirrors the left branch, but reads closeRightDoor.
			if (closeRightDoor == true) {
			
				if (playedClose == false) {
					playedClose = true;
					playedOpen = false;
					playedSlam = false;
					audio.clip = doorCloseSound;
					audio.Play();
				}

				if (transform.position.y > startPosition) {
					float ty = transform.position.y - ((doorRate + doorVar) * Time.deltaTime);
					Vector3 tt = transform.position;
					tt.y = ty;
					transform.position = tt;

					if (transform.position.y < startPosition) {
						float ty2 = startPosition;
						Vector3 tt2 = transform.position;
						tt2.y = ty2;
						transform.position = tt2;
					}
				} else {
					if (playedSlam == false) {
						playedSlam = true;
						audio.clip = doorSlamSound;
						audio.Play();
					}
				}

			} else {
				if (playedOpen == false) {
					playedOpen = true;
					playedClose = false;
					playedSlam = false;
					if (startup == true) {
						audio.clip = doorOpenSound;
						audio.Play();
					}
				}
				
				if (transform.position.y < (startPosition * doorOffset)) {
					float ty = transform.position.y + ((doorRate + doorVar) * Time.deltaTime);
					Vector3 tt = transform.position;
					tt.y = ty;
					transform.position = tt;
				} else {
					if (playedSlam == false) {
						playedSlam = true;
						if (startup == true) {
							audio.clip = doorSlamSound;
							audio.Play();
						}
						startup = true;
					}
				}
			}	
		}
	}
}
