using System;
using UnityEngine; using System.Collections;
using Boo.Lang;

[Serializable]
public class updateDoorLabel : MonoBehaviour 
{
	public bool isLeftDoor = true;
	public Texture txDefault;
	public Texture tx1;
	
	private bool setTx1;

	/// <summary>
	/// Acts only on a change of door state. Since this starts false, a door already closed swaps
	/// the texture on the first frame.
	/// </summary>
	private bool lastActive;

	public GameObject splosion;
	private GameObject tmpGo;

	// Use this for initialization
	public virtual void Start () 
	{
		lastActive = false;
		setTx1 = false;
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		if(isLeftDoor)
		{
			if(controllerDoor.closeLeftDoor!=lastActive)
			{
				if(controllerDoor.closeLeftDoor)
					renderer.material.SetTexture("_MainTex",tx1);
				else
				{
					// The effect plays only when the door opens with no power left; opening while
					// powered just swaps the texture.
					if(!systemPower.hasPower) //if there's no power, door is opening to sounds of destruction :)
					{
						// The spawned effect is destroyed after 0.5s.
						tmpGo = (GameObject)Instantiate(splosion, transform.position, transform.rotation); //create object
						audio.Play(); //sound
						Destroy(tmpGo,0.5f); //cleanup
					}

					renderer.material.SetTexture("_MainTex",txDefault);
				}
			}
			
			lastActive = controllerDoor.closeLeftDoor;
		}
		else
		{
			if(controllerDoor.closeRightDoor!=lastActive)
			{
				if(controllerDoor.closeRightDoor)
					renderer.material.SetTexture("_MainTex",tx1);
				else
				{
					if(!systemPower.hasPower)
					{
						tmpGo = (GameObject)Instantiate(splosion, transform.position, transform.rotation); //create object
						audio.Play(); //sound
						Destroy(tmpGo,0.5f); //cleanup
					}

					renderer.material.SetTexture("_MainTex",txDefault);
				}
			}
			
			lastActive = controllerDoor.closeRightDoor;
		}
		
	}
}
