using System;
using UnityEngine; using System.Collections;
using Boo.Lang;

/// <summary>
/// Drains power every frame from the lights, doors and camera in use, plus one-shot external costs.
/// </summary>
[Serializable]
public class systemPower : MonoBehaviour 
{
	//this script controls power reserve + drain

	public static float currentPower; //a static value of current power - composite of other values
	public static float currentDraw; //a static value of current draw - composite of other values
	public float powerTotal = 1000f; //real # of power
	/// <summary>
	/// Reset from powerTotal in Start, so the inspector value is the cap used when power is
	/// refilled.
	/// </summary>
	private float powerStart = 1000f; //this is here to improve performance not calculating startvalue over and over again
	public float consBase = 0.5f; //micro amount consumed for base power costs
	public float consCameras = 3f; //how much does it cost to leave a camera open
	public float consLights = 3f; //how much does it cost to leave 1 light on
	public float consDoor = 4f; //how much does it cost to leave a door closed
	public static bool hasPower = true; //a static rep of power being present
	public static float consExternal;  //how much power we drew for a event in the game - this pauses
	public static float influxExternal; //how much power we gained for a event in the game

	public static float consPtsCeil; //total number of consumption points if player did everything to be wasteful	
	public static float consPts; //how many "volume points" of consumption are we consuming?

	public int devReport = 10; //how many frames do we report debug info in

	private float consActual; //used internally to keep track of real consumption, to be subtracted from total

	private int reportFrames; //keep track of frames

	// Use this for initialization
	public virtual void Start () 
	{
		powerStart = powerTotal;
		currentPower = powerTotal;
		consActual = 0;
		currentDraw = 0;

		hasPower = true; //ready to go

		// Starts from 0 each night. With the defaults this comes to 3*2 + 4*2 + 3 + 0.5 = 17.5.
		consPtsCeil = 0;
		consPtsCeil += consLights*2; //times two because there are two sides
		consPtsCeil += consDoor*2; //times two because there are two sides
		consPtsCeil += consCameras;
		consPtsCeil += consBase;

	}
	
	// Update is called once per frame
	public virtual void Update () 
	{
		// Returns before the power check too, so hasPower keeps its last value after death.
		if (systemGame.gameState==2) return; //freeze someone's power if they are dead

		//only process power if we have any left, otherwise turn off ability to wreck user
		if (powerTotal>0)
			processPower();
		else
			hasPower = false;

		//dev report -- last thing so both are guaranteed fresh
		reportFrames++;
		if(reportFrames >= devReport)
		{
			if (hasPower)
			{
				Debug.Log("POWER consumption value: "+consActual);
				Debug.Log("Power meter @ "+powerTotal+"/"+powerStart);
			}
			else
				Debug.Log("POWER consumption value: YOU ARE FUCKED");

			reportFrames = 0;
		}
	}

	public virtual void processPower()
	{
		consActual = 0; //reset each frame, it will be recalculated below
		consPts = 0; //also reset this as it will be added below each frame

		//base values - always
		consActual += consBase * Time.deltaTime; 
		// consPts is a per-second rate, comparable against consPtsCeil.
		consPts += consBase;

		//light values - once per side
		if (systemControls.leftLight)
		{
			consActual += consLights * Time.deltaTime;
			consPts += consLights;
		}

		if (systemControls.rightLight)
		{
			consActual += consLights * Time.deltaTime;
			consPts += consLights;
		}

		//door values - once per side
		if (controllerDoor.closeLeftDoor)
		{
			consActual += consDoor * Time.deltaTime;
			consPts += consDoor;
		}	
		if (controllerDoor.closeRightDoor)
		{
			consActual += consDoor * Time.deltaTime; 
			consPts += consDoor;
		}	

		//camera times
		if (controllerSurveillance.cameraActive>0)
		{
			consActual += consCameras * Time.deltaTime;
			consPts += consCameras;
		}	

		//external values, these are one-shots so they will expire after being taken
		if(consExternal>0)
		{
			consActual += consExternal;
			// Turns the one-shot cost into a per-second rate, e.g. 5 at deltaTime 0.02 gives 250.
			consPts += consExternal * (1/Time.deltaTime);

			consExternal = 0;
		}

		//actual power is drained
		powerTotal -= consActual;

		if (influxExternal > 0) //somehow, we gained power
		{
			powerTotal += influxExternal;
			influxExternal = 0;

			// Refills are capped at the starting amount.
			if(powerTotal>=powerStart) //no over-allocating oxygen
				powerTotal = powerStart;
		}
		

		//write statics
		currentDraw = consActual;
		currentPower = powerTotal;
	}
}
