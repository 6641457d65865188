/*
 * Animates one light's label by swapping its main texture, following the left or right light
 * (chosen by isLeftLight) through the shared systemControls and systemPower flags. Switching the
 * light on plays a four-step flicker over capacitorDelay seconds, then the same textures in
 * reverse over capacitorDegrade seconds. Switching it off restores txDefault. Losing power resets
 * the state on the first unpowered frame, and if the light was on it spawns a short-lived
 * explosion with sound.
 */
using UnityEngine;

public class updateLightLabel : MonoBehaviour 
{
	public bool isLeftLight = true;
	
	public Texture txDefault;
	public Texture tx1;
	public Texture tx2;
	public Texture tx3;
	public Texture tx4;
	
	public float 	capacitorDelay = 1.3f;	//Total length of flicker animation
	private float 	countDelay;
	
	public float 	capacitorDegrade = 3;	//Total time before light turns off, objects dim.
	private float 	degradeDelay;
	
	/// <summary>
	/// One-shot guards so each texture is assigned once per step; the reverse phase reuses setTx1
	/// to setTx3 and uses setTxBack for its last step.
	/// </summary>
	private bool 	setTx1;
	private bool 	setTx2;
	private bool 	setTx3;
	private bool 	setTx4;
	private bool 	setTxBack;

	/// <summary>
	/// Set on the first unpowered frame so the reset and explosion run once, not every frame.
	/// </summary>
	private bool 	resetTxBack;
	
	private bool 	lastActive;
	
	public GameObject splosion;
	private GameObject tmpGo;
	
	/// <summary>
	/// Holds the previous frame's lastActive, so the power-loss branch can tell whether the light
	/// was on just before power dropped.
	/// </summary>
	private bool 	fLastActive;

	void Start () 
	{
		lastActive 		= false;
		countDelay 		= 0;
		
		setTx1 			= false;
		setTx2 			= false;
		setTx3 			= false;
		setTx4 			= false;
		setTxBack 		= false;
		
		resetTxBack 	= false;
		
		degradeDelay 	= 0;
		
		fLastActive 	= false;
	}
	
	void Update ()
	{
		if (isLeftLight)
		{
			// Reacts only to a change in the control flag: on starts the flicker, off cancels it.
			// degradeDelay is left running, but its textures are skipped while lastActive is
			// false.
			if (systemControls.leftLight != lastActive)
			{
				if (systemControls.leftLight == true)
				{
					countDelay = capacitorDelay;
				}
				else
				{
					countDelay 		= 0;
		
					setTx1 			= false;
					setTx2 			= false;
					setTx3 			= false;
					setTx4 			= false;
					setTxBack 		= false;
					
					renderer.material.SetTexture("_MainTex", txDefault);
				}
			}
			
			lastActive = systemControls.leftLight;
		}
		else
		{
			if (systemControls.rightLight != lastActive)
			{
				if (systemControls.rightLight == true)
				{
					countDelay = capacitorDelay;
				}
				else
				{
					countDelay 		= 0;
		
					setTx1 			= false;
					setTx2 			= false;
					setTx3 			= false;
					setTx4 			= false;
					setTxBack 		= false;

					renderer.material.SetTexture("_MainTex", txDefault);
				}
			}
			
			lastActive = systemControls.rightLight;
		}
		
		
		// POWER CHECK
		if (systemPower.hasPower == false)
		{
			if (resetTxBack == false)
			{
				renderer.material.SetTexture("_MainTex", txDefault);
			
				resetTxBack 	= true;
				
				setTx1 			= false;
				setTx2 			= false;
				setTx3 			= false;
				setTx4 			= false;
				setTxBack 		= false;
				
				countDelay		= 0;
				degradeDelay	= 0;
				
				if (fLastActive == true)
				{
					tmpGo = Instantiate(splosion, transform.position, transform.rotation) as GameObject;
					audio.Play();
					Destroy(tmpGo, 0.5f);
				}
			}
		}
		else
		{
			if (countDelay > 0)
			{
				countDelay -= Time.deltaTime;
				
				// The remaining fraction picks the step. With capacitorDelay 1.3, each quarter
				// lasts 0.325 s, so tx1 shows while countDelay is at least 0.975. A frame that
				// drives countDelay negative matches no branch and is clamped to zero below.
				if ( (countDelay/capacitorDelay) >= 0.75f)
				{
					if (!setTx1)
					{
						renderer.material.SetTexture("_MainTex", tx1);
						setTx1 = true;
					}
				}
				else if ( (countDelay/capacitorDelay) >= 0.5f)
				{
					if (!setTx2)
					{
						renderer.material.SetTexture("_MainTex", tx2);
						setTx2 = true;
					}
				}
				else if ( (countDelay/capacitorDelay) >= 0.25f)
				{
					if (!setTx3)
					{
						renderer.material.SetTexture("_MainTex", tx3);
						setTx3 = true;
					}
				}
				else if ( (countDelay/capacitorDelay) >= 0)
				{
					if (!setTx4)
					{
						renderer.material.SetTexture("_MainTex", tx4);
						setTx4 = true;
					}
				}
				
				if (countDelay <= 0)
				{
					countDelay = 0;
				}
			}
			else
			{
				// A still-set setTx4 means the flicker has just ended, so this starts the reverse
				// countdown and clears the guards for reuse.
				if (setTx4)
				{
					degradeDelay = capacitorDegrade;
	
					setTx1 			= false;
					setTx2 			= false;
					setTx3 			= false;
					setTx4 			= false;
					setTxBack 		= false;
				}
				else if (degradeDelay > 0)
				{
					degradeDelay -= Time.deltaTime;
					
					// Plays the flicker textures backwards from tx4 to tx1, only while the light
					// is on; with capacitorDegrade 3 each step lasts 0.75 s.
					if (lastActive == true)
					{
					if ( (degradeDelay/capacitorDegrade) >= 0.75f)
					{
						if (!setTx1)
						{
							renderer.material.SetTexture("_MainTex", tx4);
							setTx1 = true;
						}
					}
					else if ( (degradeDelay/capacitorDegrade) >= 0.5f)
					{
						if (!setTx2)
						{
							renderer.material.SetTexture("_MainTex", tx3);
							setTx2 = true;
						}
					}
					else if ( (degradeDelay/capacitorDegrade) >= 0.25f)
					{
						if (!setTx3)
						{
							renderer.material.SetTexture("_MainTex", tx2);
							setTx3 = true;
						}
					}
					else if ( (degradeDelay/capacitorDegrade) >= 0)
					{
						if (!setTxBack)
						{
							renderer.material.SetTexture("_MainTex", tx1);
							setTxBack = true;
						}
					}
					}
					
					if (degradeDelay <= 0)
					{
						degradeDelay = 0;
					}
				}
			}
		}
		
		// Saved after the power check so that next frame's check sees this frame's state.
		fLastActive = lastActive;
	}
}
