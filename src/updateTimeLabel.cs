/*
 * Scrolls a clock texture down one step each time the game's night hour changes. It waits for game
 * state 1, no running animation and nightmare sequence 0. It then lowers the target offset and
 * runs an animRate-second timer, during which processAnim moves the offset.
 */
using UnityEngine;

public class updateTimeLabel : MonoBehaviour 
{
	public 	float 	offsetPerTime = 0.18f;
	public	float	startingOffset = 0.82f;
	
	private float	curOffset = 0.82f;
	private	float 	nextOffset = 0.82f;
	
	public	float	animRate = 2;	// 2 seconds to complete animation
	private float	animTimer;
	
	private	int		lastTimeCheck;
	
	void Start () 
	{
		lastTimeCheck = 0;
		
		curOffset 	= startingOffset;
		nextOffset 	= startingOffset;
		
		renderer.material.SetTextureOffset("_MainTex", new Vector2(0, startingOffset));
	}
	
	void Update () 
	{
		if (systemGame.gameState == 1 && animTimer == 0 && systemNightmareSequence._sequenceNumber == 0)
		{
			//Time to update it?
			if (systemGame.nightLastHour != lastTimeCheck)
			{
				nextOffset 		-= offsetPerTime;
				animTimer 		= animRate;
				// Remembering the hour makes the step fire once per hour change.
				lastTimeCheck	= (int)systemGame.nightLastHour;
			}
		}
		
		else if (animTimer > 0 && systemNightmareSequence._sequenceNumber == 0)
		{
			processAnim();
			
			animTimer -= Time.deltaTime;
			if (animTimer <= 0)	animTimer = 0;
		}
	}
	
	void processAnim()
	{
		float dSpeed = 0;
		
		//What's the speed per process before we'd hit the bottom offset?
		dSpeed = offsetPerTime/animRate;
		
		if (curOffset > nextOffset) 
		{
			curOffset -= dSpeed * Time.deltaTime;
			renderer.material.SetTextureOffset("_MainTex", new Vector2(0, curOffset));
		}
	}
}
