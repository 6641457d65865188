/*
 * Runs the three animatronics as state machines that advance on a fixed timer. Update adds up
 * frame time and, every stateChangeInterval seconds, calls processAnimatronics, which rolls for
 * each animatronic whether it acts and hands each one that acts to processAnimChange to choose,
 * check and show its next state. Each state is a scene object named by the animatronic prefix, a
 * literal "0" and the state number, and its dataAnimatronic holds the odds and the links to next
 * states. Only the current state's renderers and lights are switched on. The per-animatronic
 * arrays are static and indexed in the order setAnimatronics fills them. The instance field
 * animData is loaded by processAnimatronics and then read by processAnimChange, so
 * processAnimChange must run right after it.
 */
using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class systemAnimatronics : MonoBehaviour
{
	/// <summary>
	/// When true, processAnimatronics forbids the move each tick, except in the flashlight branch,
	/// which skips this check.
	/// </summary>
	public bool noMoving = false;
	[NonSerialized]
	public static string[] anims;
	[NonSerialized]
	public static string[] animSides;
	private int[] animMisc;
	/// <summary>
	/// Number of state objects per animatronic that Start looks up, numbered 0 through 8.
	/// </summary>
	private int states = 9;
	[NonSerialized]
	public static int[] currentStates;
	[NonSerialized]
	public static int[] currentCycles;
	[NonSerialized]
	public static float[] currentStateBias;
	[NonSerialized]
	public static float[] currentDownBias;
	[NonSerialized]
	public static float[] currentKillBias;
	[NonSerialized]
	public static float[] currentFleeBias;
	[NonSerialized]
	public static int[] currentMinCycles;
	[NonSerialized]
	public static string[] fullPath;
	[NonSerialized]
	public static bool isAtLeftDoor = false;
	[NonSerialized]
	public static bool isAtRightDoor = false;
	public float stateChangeInterval = 3.5f;
	private float stateChangeCount = 0f;
	private int iterations = 0;
	private int iterationsReset = 0;
	/// <summary>
	/// Base percentage for the activity roll, which processAnimatronics scales by state and
	/// per-animatronic biases.
	/// </summary>
	public float stateChangeLikely = 50;
	/// <summary>
	/// Base percentage for taking positionNextOpt instead of the regular next state, scaled in
	/// processAnimChange.
	/// </summary>
	public float stupidChangeLikely = 50;
	public float animBonnieActBias = 1.1f;
	public float animBonnieStupBias = 0.9f;
	public float animBonnieKillBias = 1f;
	public float animBonnieFleeBias = 1f;
	public float animChicaActBias = 1.1f;
	public float animChicaStupBias = 1.1f;
	public float animChicaKillBias = 1f;
	public float animChicaFleeBias = 1f;
	public float animFreddyActBias = 0.8f;
	public float animFreddyStupBias = 0.8f;
	public float animFreddyKillBias = 1f;
	public float animFreddyFleeBias = 1f;
	public int animFreddyCycles = 0;
	public int animBonnieCycles = 0;
	public int animChicaCycles = 0;
	private int animatronicCount = 3;
	private bool abortCycleRight = false;
	private bool abortCycleLeft = false;
	private dataAnimatronic animData;
	private controllerCameraSurveillance camControl;
	public bool jumpScares = true;
	public AudioClip animSoundMove01;
	public AudioClip animSoundMove02;
	public AudioClip animSoundMove03;
	public AudioClip animSoundMove04;
	public AudioClip animSoundMove05;
	public AudioClip animSoundMove06;
	public AudioClip animSoundMove07;
	public AudioClip animSoundMove08;
	public AudioClip animSoundMove09;
	public AudioClip animSoundMove10;
	public AudioClip animSoundMove11;
	public AudioClip animSoundMove12;
	public AudioClip animSoundMove13;
	public AudioClip animSoundMove14;
	public AudioClip animSoundMove15;
	public AudioClip animSoundMove16;
	public AudioClip animSoundMove17;
	public AudioClip animSoundMove18;
	public AudioClip animSoundMove19;
	public AudioClip animSoundMove20;
	/// <summary>
	/// Upper bound of the generic move-clip slots drawn in processAnimatronicSound; a slot above 20
	/// matches no clip.
	/// </summary>
	public int audioCount = 10;
	/// <summary>
	/// Shared by all animatronics, so two moves in a row never reuse the same generic clip,
	/// whichever animatronic moves.
	/// </summary>
	private int lastPlayedClip;
	/// <summary>
	/// Per-animatronic log line built up during one tick and written out at the end of that
	/// animatronic's turn.
	/// </summary>
	private string bufferLog = string.Empty;
	private MyRandom sysRandom = null;
	public bool resetAnimatronics;
	public AudioSource doorAudio;
	public AudioClip doorClip;
	
	public virtual void Start()
	{
		GameObject animatronicGameObject = null;
		dataAnimatronic animData = null;
		int i = 0;
		int j = 0;
		stateChangeCount = 0f;
		iterations = 0;
		iterationsReset = 0;
		abortCycleRight = false;
		abortCycleLeft = false;
		isAtLeftDoor = false;
		isAtRightDoor = false;
		// The arrays are static, so Start recreates them; their size must match the three entries
		// setAnimatronics writes.
		anims = new string[animatronicCount];
		animMisc = new int[animatronicCount];
		animSides = new string[animatronicCount];
		currentStates = new int[animatronicCount];
		currentStateBias = new float[animatronicCount];
		currentKillBias = new float[animatronicCount];
		currentFleeBias = new float[animatronicCount];
		currentDownBias = new float[animatronicCount];
		currentCycles = new int[animatronicCount];
		currentMinCycles = new int[animatronicCount];
		fullPath = new string[animatronicCount];
		// Must run before the loop below, because the loop reads anims and currentMinCycles.
		setAnimatronics();
		Component[] audios = GetComponents(typeof(AudioSource));
		// Needs at least seven AudioSource components on this object; which one is picked depends
		// on the order GetComponents returns them.
		doorAudio = (AudioSource)audios[6];
		doorAudio.clip = doorClip;
		// Every state object 0 to 8 must exist for each prefix, because a missing one makes Find
		// return null and the next access fail.
		foreach (string str in anims)
		{
			j = 0;
			for (; j < states; j++)
			{
				animatronicGameObject = GameObject.Find(str + "0" + j);
				if (j > 0)
				{
					Debug.Log("Hide Anim name " + str + "0" + j + "Main");
					if (j != 99)
					{
						// States above 0 are hidden, so each animatronic starts visible only at
						// state 0.
						toggleRenderers(animatronicGameObject, false);
					}
				}
				else
				{
					Debug.Log("Set min cycles for Anim name " + str + "0" + j + "Main to " + currentMinCycles[i]);
					// minCycles is pushed only onto the state 0 object; the other states keep
					// their own values, which processAnimatronics reads from the current state.
					animData = ((dataAnimatronic)animatronicGameObject.GetComponent(typeof(dataAnimatronic)));
					animData.minCycles = currentMinCycles[i];
				}
			}
			i++;
		}
		// Fetched last, but it is not used before the first tick, which comes at least one
		// interval later.
		sysRandom = ((MyRandom)GetComponent(typeof(MyRandom)));
	}
	
	public virtual void Update()
	{
		// Game state 2 freezes everything here, including the timer and the door sounds.
		if (systemGame.gameState == 2)
		{
			return;
		}
		stateChangeCount += Time.deltaTime;
		// The abort flags are rebuilt each frame from the flashlights, so only the flashlight
		// state of the tick's frame counts.
		abortCycleLeft = false;
		abortCycleRight = false;
		if (controllerLight.leftLightActive)
		{
			abortCycleLeft = true;
		}
		if (controllerLight.rightLightActive)
		{
			abortCycleRight = true;
		}
		// At 3.5 seconds and 60 frames per second, a tick fires about every 210 frames; the
		// counter goes back to 0, so any extra time beyond the interval is dropped.
		if (stateChangeCount >= stateChangeInterval)
		{
			iterationsReset = iterationsReset - 1;
			processAnimatronics();
			stateChangeCount = 0f;
			iterations = iterations + 1;
		}
		// A reset sets states, biases and cycle counts back, but it does not hide or show
		// renderers and does not push minCycles onto the state objects again.
		if (resetAnimatronics)
		{
			setAnimatronics();
			resetAnimatronics = false;
		}
		// The flag is cleared after playing, so the sound repeats only after a new arrival at that
		// door.
		if (isAtLeftDoor && controllerLight.leftLightActive && !controllerDoor.closeLeftDoor)
		{
			doorAudio.Play();
			isAtLeftDoor = false;
		}
		if (isAtRightDoor && controllerLight.rightLightActive && !controllerDoor.closeRightDoor)
		{
			doorAudio.Play();
			isAtRightDoor = false;
		}
	}
	
	/// <summary>
	/// Fixed order: 0 is Chica on the right, 1 is Bonnie on the left, 2 is Freddy on the right.
	/// This order sets the processing order each tick and the side used by the light and door
	/// checks.
	/// </summary>
	public virtual void setAnimatronics()
	{
		anims[0] = "animChica";
		animMisc[0] = 2;
		animSides[0] = "right";
		currentStates[0] = 0;
		currentStateBias[0] = animChicaActBias;
		currentDownBias[0] = animChicaStupBias;
		currentKillBias[0] = animChicaKillBias;
		currentFleeBias[0] = animChicaFleeBias;
		currentCycles[0] = 0;
		currentMinCycles[0] = animChicaCycles;
		Debug.Log("ANIM: Reset Chica to " + animChicaActBias + " " + animChicaStupBias + " " + animChicaKillBias + " " + animChicaFleeBias);
		anims[1] = "animBonnie";
		animMisc[1] = 1;
		animSides[1] = "left";
		currentStates[1] = 0;
		currentStateBias[1] = animBonnieActBias;
		currentDownBias[1] = animBonnieStupBias;
		currentKillBias[1] = animBonnieKillBias;
		currentFleeBias[1] = animBonnieFleeBias;
		currentCycles[1] = 0;
		currentMinCycles[1] = animBonnieCycles;
		Debug.Log("ANIM: Reset Bonnie to " + animBonnieActBias + " " + animBonnieStupBias + " " + animBonnieKillBias + " " + animBonnieFleeBias);
		anims[2] = "animFreddy";
		animMisc[2] = 2;
		animSides[2] = "right";
		currentStates[2] = 0;
		currentStateBias[2] = animFreddyActBias;
		currentDownBias[2] = animFreddyStupBias;
		currentKillBias[2] = animFreddyKillBias;
		currentFleeBias[2] = animFreddyFleeBias;
		currentCycles[2] = 0;
		currentMinCycles[2] = animFreddyCycles;
		Debug.Log("ANIM: Reset Freddy to " + animFreddyActBias + " " + animFreddyStupBias + " " + animFreddyKillBias + " " + animFreddyFleeBias);
	}
	
	/// <summary>
	/// A delayPlay of 0 plays a generic clip at once; a positive delay also allows the state's
	/// custom clips and delays playback by that many seconds.
	/// </summary>
	public virtual void processAnimatronicSound(GameObject animatronic, int delayPlay)
	{
		int randClipA = 0;
		bool isPicking = true;
		bool hasCustomAudio = false;
		if (delayPlay > 0)
		{
			dataAnimatronic ad = ((dataAnimatronic)animatronic.GetComponent(typeof(dataAnimatronic)));
			if (ad.hasCustomAudio)
			{
				bufferLog = bufferLog + " **CUSTOM AUD ";
				hasCustomAudio = true;
				// The integer Range excludes its maximum, so at difficulty 0 the draw is 1 to 5.
				// Slots 1 to 3 use custom audio (3 chances in 5), while 4 and 5 fall back to a
				// generic clip. A higher difficulty widens the range, which lowers the custom
				// share.
				int randNum = UnityEngine.Random.Range(1, 6 + systemGame.difficultyLevel);
				bufferLog = bufferLog + (" pick slot " + randNum + " ");
				int slot = randNum;
				if (slot == 1)
				{
					animatronic.audio.clip = ad.cAudio01;
				}
				else if (slot == 2)
				{
					animatronic.audio.clip = ad.cAudio02;
				}
				else if (slot == 3)
				{
					animatronic.audio.clip = ad.cAudio03;
				}
				else
				{
					hasCustomAudio = false;
					bufferLog = bufferLog + " (Reject, normal) ";
				}
			}
		}
		if (hasCustomAudio)
		{
			animatronic.audio.PlayDelayed(delayPlay);
		}
		else
		{
			// Redraws until the clip differs from the last one played.
			while (isPicking)
			{
				randClipA = (int)sysRandom.Range(1, audioCount + 1);
				if (lastPlayedClip != randClipA)
				{
					isPicking = false;
				}
				else
				{
					bufferLog = bufferLog + (" **NOTCLIP:" + randClipA + ", already played");
				}
			}
			lastPlayedClip = randClipA;
			bufferLog = bufferLog + (" ->CLIP:" + randClipA);
			int clipSlot = randClipA;
			if (clipSlot == 1)
			{
				animatronic.audio.clip = animSoundMove01;
			}
			else if (clipSlot == 2)
			{
				animatronic.audio.clip = animSoundMove02;
			}
			else if (clipSlot == 3)
			{
				animatronic.audio.clip = animSoundMove03;
			}
			else if (clipSlot == 4)
			{
				animatronic.audio.clip = animSoundMove04;
			}
			else if (clipSlot == 5)
			{
				animatronic.audio.clip = animSoundMove05;
			}
			else if (clipSlot == 6)
			{
				animatronic.audio.clip = animSoundMove06;
			}
			else if (clipSlot == 7)
			{
				animatronic.audio.clip = animSoundMove07;
			}
			else if (clipSlot == 8)
			{
				animatronic.audio.clip = animSoundMove08;
			}
			else if (clipSlot == 9)
			{
				animatronic.audio.clip = animSoundMove09;
			}
			else if (clipSlot == 10)
			{
				animatronic.audio.clip = animSoundMove10;
			}
			else if (clipSlot == 11)
			{
				animatronic.audio.clip = animSoundMove11;
			}
			else if (clipSlot == 12)
			{
				animatronic.audio.clip = animSoundMove12;
			}
			else if (clipSlot == 13)
			{
				animatronic.audio.clip = animSoundMove13;
			}
			else if (clipSlot == 14)
			{
				animatronic.audio.clip = animSoundMove14;
			}
			else if (clipSlot == 15)
			{
				animatronic.audio.clip = animSoundMove15;
			}
			else if (clipSlot == 16)
			{
				animatronic.audio.clip = animSoundMove16;
			}
			else if (clipSlot == 17)
			{
				animatronic.audio.clip = animSoundMove17;
			}
			else if (clipSlot == 18)
			{
				animatronic.audio.clip = animSoundMove18;
			}
			else if (clipSlot == 19)
			{
				animatronic.audio.clip = animSoundMove19;
			}
			else if (clipSlot == 20)
			{
				animatronic.audio.clip = animSoundMove20;
			}
			// Only the 0 delay plays at once; this matches the immediate departure sound that
			// processAnimatronics requests.
			if (delayPlay == 0)
			{
				animatronic.audio.Play();
			}
			else
			{
				animatronic.audio.PlayDelayed(delayPlay);
			}
		}
	}
	
	/// <summary>
	/// Called once per tick from Update; animatronics take their turns in anims order.
	/// </summary>
	public virtual void processAnimatronics()
	{
		if (systemGame.gameState == 2)
		{
			return;
		}
		float randOne = 0f;
		int aIdx = 0;
		bool moveForbidden = false;
		GameObject animatronicGameObject = null;
		foreach (string str in anims)
		{
			// Checked before each animatronic, so a kill by an earlier one in the same tick (game
			// state 2) stops the later ones.
			if (systemFoxy.killAttempt || systemGame.gameState == 2 || systemNightmare.imKillingHim || systemNightmareSequence._sequenceNumber != 0)
			{
				Debug.Log(iterations + ": ABORT! Foxy is on the loose, Nightmare is killing or game is over!");
				break;
			}
			moveForbidden = false;
			bufferLog = string.Empty;
			// Loads the shared animData for the current state; processAnimChange depends on it.
			animatronicGameObject = GameObject.Find(str + "0" + currentStates[aIdx]);
			animData = ((dataAnimatronic)animatronicGameObject.GetComponent(typeof(dataAnimatronic)));
			bufferLog = bufferLog + (iterations + ": Begin " + str.Replace("anim", string.Empty).ToUpper());
			// When the flashlight on the animatronic's side is on and it stands at a light spot,
			// this is only logged. The noMoving and zero-bias checks are skipped, and
			// processAnimChange later applies the light and door rule.
			if (abortCycleLeft && animSides[aIdx] == "left" && animData.isAtLight)
			{
				bufferLog = bufferLog + " ->LL is ON (Ignored; Check Main)";
			}
			else
			{
				if (abortCycleRight && animSides[aIdx] == "right" && animData.isAtLight)
				{
					bufferLog = bufferLog + " ->RL is ON (Ignored; Check Main)";
				}
				else
				{
					if (noMoving)
					{
						moveForbidden = true;
						bufferLog = bufferLog + " ->No moving is ON";
					}
					else
					{
						if (currentStateBias[aIdx] == 0)
						{
							moveForbidden = true;
							bufferLog = bufferLog + " ->Custom set is ZERO";
						}
					}
				}
			}
			// With minCycles 2, ticks counted 0 and 1 are skipped and the third tick may roll; the
			// count rises after the check either way.
			if (currentCycles[aIdx] < animData.minCycles)
			{
				moveForbidden = true;
				bufferLog = bufferLog + (" ->Fresh state " + currentStates[aIdx] + ", Skip (" + (currentCycles[aIdx] + 1) + " of " + animData.minCycles + " cycles)");
			}
			currentCycles[aIdx] = currentCycles[aIdx] + 1;
			if (!moveForbidden)
			{
				bufferLog = bufferLog + (" ->RUN ST " + currentStates[aIdx] + " [AC:" + animData.stActivityBias + "]  [STUP:" + animData.stStupidityBias + "]  [CAM:" + animData.camNumber + "] [AG:" + animData.aggressionLevel + "] [NX:" + animData.positionNext + ", STUP: " + animData.positionNextOpt + ", CON:" + animData.positionConflicts + "]");
				float condition = stateChangeLikely;
				// With stateChangeLikely 50, stActivityBias 1, aggression 0 and bias 1.1, the
				// condition is 55, so a roll of 55 or less acts.
				condition *= ((animData.stActivityBias + animData.aggressionLevel) * currentStateBias[aIdx]);
				randOne = sysRandom.Range(0, 100);
				bufferLog = bufferLog + (" ->RACTIV P:" + randOne + "/" + condition + "?");
				if (randOne <= condition)
				{
					processAnimatronicSound(animatronicGameObject, 0);
					// The current state is hidden before the change; processAnimChange shows the
					// final state, even when it ends up the same one.
					animData.currentlyShown = false;
					if (animData.isAtDoor)
					{
						if (animData.animSide == "left")
						{
							isAtLeftDoor = false;
							bufferLog = bufferLog + " ->Depart LD ";
						}
						else
						{
							isAtRightDoor = false;
							bufferLog = bufferLog + " ->Depart RD ";
						}
					}
					toggleRenderers(animatronicGameObject, false);
					processAnimChange(str, currentStates[aIdx], aIdx);
				}
				else
				{
					bufferLog = bufferLog + " **INACTIVE.";
				}
			}
			else
			{
				bufferLog = bufferLog + " **SKIP.";
			}
			if (bufferLog != string.Empty)
			{
				Debug.Log(bufferLog);
				// The first tick only sets up the trace; later ticks print it whenever it has
				// content.
				if (fullPath[aIdx] == null)
				{
					fullPath[aIdx] = string.Empty;
				}
				else
				{
					if (fullPath[aIdx] != string.Empty)
					{
						Debug.Log(str + " state path: " + fullPath[aIdx]);
					}
				}
				bufferLog = string.Empty;
			}
			aIdx++;
		}
	}
	
	/// <summary>
	/// Expects animData to hold the data of curState, as set by processAnimatronics. It can end the
	/// game by kill or move, stay, or retreat the animatronic.
	/// </summary>
	public virtual void processAnimChange(string animChange, int curState, int curIdx)
	{
		if (systemFoxy.killAttempt || systemGame.gameState == 2)
		{
			Debug.Log(iterations + ": ABORT! Foxy is on the loose or game is over!");
			return;
		}
		int prevState = curState;
		float randOne = 0f;
		GameObject animatronicDestination = null;
		GameObject cameraAtLocation = null;
		Light cameraLight = null;
		float stupidCondition = stupidChangeLikely;
		controllerAnimatronic conAn = null;
		int animatronicForce = -1;
		GameObject animatronicUnservable = null;
		dataAnimatronic animatronicDataUnservable = null;
		bool forbidMove = false;
		bool soundPlayed = false;
		// With stupidChangeLikely 50, stStupidityBias 1, aggression 0 and down bias 0.9, the
		// result is 45, so a roll of 45 or less takes positionNextOpt.
		stupidCondition *= ((animData.stStupidityBias - (animData.aggressionLevel / 5)) * currentDownBias[curIdx]);
		fullPath[curIdx] = fullPath[curIdx] + (curState + ">");
		if (animData.stKillOdds > 0)
		{
			randOne = sysRandom.Range(0, 100);
			// For example, a stKillOdds of 1.2 at bias 1 gives 120, which is capped to 98 so that
			// at least a 2 percent escape remains.
			float killCondition = (animData.stKillOdds * 100) * currentKillBias[curIdx];
			if (killCondition >= 98)
			{
				killCondition = 98;
			}
			bufferLog = bufferLog + (" ->RDEAD P:" + randOne + "/" + killCondition);
			if (randOne < killCondition)
			{
				bool tempPerpetrate = true;
				bufferLog = bufferLog + " **Scare/kill!";
				if (animData.animSide == "left")
				{
					if (controllerDoor.closeLeftDoor && tempPerpetrate)
					{
						tempPerpetrate = false;
						bufferLog = bufferLog + " (LD CLOSED)";
					}
				}
				else
				{
					if (controllerDoor.closeRightDoor && tempPerpetrate)
					{
						tempPerpetrate = false;
						bufferLog = bufferLog + " (RD CLOSED)";
					}
				}
				if (!jumpScares)
				{
					tempPerpetrate = false;
					bufferLog = bufferLog + " (WUSS)";
				}
				// A blocked kill makes a retreat roll and forbids the normal move choice; the
				// result is carried in animatronicForce.
				if (!tempPerpetrate)
				{
					randOne = sysRandom.Range(0, 100);
					killCondition = (animData.stRetreatOdds * 100) * currentFleeBias[curIdx];
					forbidMove = true;
					if (randOne < killCondition)
					{
						// A retreat sends the animatronic back to state 0.
						animatronicForce = 0;
						bufferLog = bufferLog + (" **DENIED! GO " + randOne + "/" + killCondition);
						fullPath[curIdx] = fullPath[curIdx] + "KAR>";
					}
					else
					{
						animatronicForce = prevState;
						bufferLog = bufferLog + (" **DENIED! STAY " + randOne + "/" + killCondition);
						fullPath[curIdx] = fullPath[curIdx] + "KAS>";
					}
				}
				else
				{
					string vrTmp = string.Empty;
					if (systemGame._isVirtualReality)
					{
						vrTmp = "VR";
					}
					bufferLog = bufferLog + (" ->Activate kill (" + animChange + "Kill" + vrTmp + ")");
					// The kill object is named by the prefix plus "Kill", with "VR" added in
					// virtual reality; it must exist in the scene.
					animatronicDestination = GameObject.Find(animChange + "Kill" + vrTmp);
					conAn = ((controllerAnimatronic)animatronicDestination.GetComponent(typeof(controllerAnimatronic)));
					conAn.animKilling = true;
					toggleRenderers(animatronicDestination, true);
					fullPath[curIdx] = fullPath[curIdx] + "K;";
					// Setting game state 2 stops Update and every later turn, so nothing else is
					// shown or moved.
					systemGame.gameState = 2;
					return;
				}
			}
		}
		if (forbidMove == false)
		{
			randOne = sysRandom.Range(0, 100);
			bufferLog = bufferLog + (" ->RSTUP P:" + randOne + "/" + stupidCondition);
			if (randOne > stupidCondition)
			{
				// With a stupid condition of 45, the chance is (100 - 45) / 3, truncated to 18.
				int chanceDesired = (int)((100 - stupidCondition) / 3);
				if (animData.positionNextBrite > 0)
				{
					randOne = sysRandom.Range(0, 100);
					bufferLog = bufferLog + (" ->RBRITE P:" + randOne + "/" + chanceDesired);
				}
				else
				{
					// A roll of 999 can never be below the chance, so states without a
					// positionNextBrite always take positionNext.
					randOne = 999;
					bufferLog = bufferLog + " **No Brite";
				}
				if (randOne < chanceDesired)
				{
					bufferLog = bufferLog + " **Brite ";
					curState = animData.positionNextBrite;
				}
				else
				{
					bufferLog = bufferLog + " **Std ";
					curState = animData.positionNext;
				}
			}
			else
			{
				curState = animData.positionNextOpt;
				bufferLog = bufferLog + " **Stupid";
			}
			bufferLog = bufferLog + (" ->STATE " + prevState + " to " + curState);
		}
		else
		{
			bufferLog = bufferLog + " ->Denied Kill ";
		}
		// A forced value replaces the rolled choice; a retreat or stay after a denied kill lands
		// here.
		if (animatronicForce >= 0)
		{
			curState = animatronicForce;
			bufferLog = bufferLog + (" ->FORCED " + prevState + " to " + curState);
		}
		string[] animCurStateConf_Array = null;
		bool foundConflict = false;
		// Moving is abandoned if another animatronic is shown at its own object for the candidate
		// state number and that object's comma list of conflicts names this animatronic.
		foreach (string str in anims)
		{
			if (animChange != str)
			{
				animatronicUnservable = GameObject.Find(str + "0" + curState);
				animatronicDataUnservable = ((dataAnimatronic)animatronicUnservable.GetComponent(typeof(dataAnimatronic)));
				if (animatronicDataUnservable.currentlyShown && animatronicDataUnservable.positionConflicts != string.Empty)
				{
					animCurStateConf_Array = animatronicDataUnservable.positionConflicts.Split(',');
					foreach (string animCurStateConf in animCurStateConf_Array)
					{
						Debug.Log("   " + animChange + " Compare With " + animCurStateConf);
						if (animCurStateConf == animChange)
						{
							foundConflict = true;
							break;
						}
					}
					if (foundConflict)
					{
						bufferLog = bufferLog + (" **" + animChange + " CONFLICTS " + str + " ABANDON");
						curState = prevState;
					}
				}
			}
		}
		// Leaving a light spot is blocked while the flashlight on that side is on and the door is
		// open; with the door closed, it may leave.
		if (controllerLight.leftLightActive && animSides[curIdx] == "left" && animData.isAtLight)
		{
			if (!controllerDoor.closeLeftDoor)
			{
				bufferLog = bufferLog + (" **LL ON LD OPEN, cannot go to " + curState);
				curState = prevState;
			}
		}
		else
		{
			if (controllerLight.rightLightActive && animSides[curIdx] == "right" && animData.isAtLight)
			{
				if (!controllerDoor.closeRightDoor)
				{
					bufferLog = bufferLog + (" **RL ON RD OPEN, cannot go to " + curState);
					curState = prevState;
				}
			}
		}
		// Committed before the destination checks, which may still roll it back to prevState.
		currentStates[curIdx] = curState;
		fullPath[curIdx] = fullPath[curIdx] + (curState + ";");
		if (curState != prevState)
		{
			currentCycles[curIdx] = 0;
			animatronicDestination = GameObject.Find(animChange + "0" + curState);
			dataAnimatronic animatronicDataDest = ((dataAnimatronic)animatronicDestination.GetComponent(typeof(dataAnimatronic)));
			// Entering a light spot while the flashlight on that side is on is blocked whatever
			// the door state is.
			if (controllerLight.leftLightActive && animSides[curIdx] == "left" && animatronicDataDest.isAtLight)
			{
				bufferLog = bufferLog + (" **LL ON, cannot go " + curState);
				curState = prevState;
				currentStates[curIdx] = curState;
			}
			else
			{
				if (controllerLight.rightLightActive && animSides[curIdx] == "right" && animatronicDataDest.isAtLight)
				{
					bufferLog = bufferLog + (" **RL ON, cannot go " + curState);
					curState = prevState;
					currentStates[curIdx] = curState;
				}
				else
				{
					bufferLog = bufferLog + (" ->DEST " + animChange + "0" + curState + "Main ");
					soundPlayed = true;
					controllerVideoNoise controllerVideoNoiseDest = null;
					// The camera being left loses its light for a while and gets extra video
					// noise; the numbers are padded to two digits, for example 5 becomes
					// "cameraSurv05".
					if (animData.camNumber > 0)
					{
						bufferLog = bufferLog + (" **AT CAM " + animData.camNumber + "!");
						if (animData.camNumber < 10)
						{
							cameraAtLocation = GameObject.Find("cameraSurv0" + animData.camNumber);
						}
						else
						{
							cameraAtLocation = GameObject.Find("cameraSurv" + animData.camNumber);
						}
						cameraLight = ((Light)cameraAtLocation.GetComponent(typeof(Light)));
						cameraLight.enabled = false;
						camControl = ((controllerCameraSurveillance)cameraAtLocation.GetComponent(typeof(controllerCameraSurveillance)));
						camControl.killLightFor = 2;
						controllerVideoNoiseDest = ((controllerVideoNoise)GameObject.Find("cameraSurvPlaneNoiseTrans").GetComponent("controllerVideoNoise"));
						controllerVideoNoiseDest.tempAlphaIncrease = 0.5f;
					}
					// From here on, animData holds the destination's data, so the next tick and
					// the code below work on the new state.
					animData = animatronicDataDest;
					if (animData.camNumber > 0)
					{
						bufferLog = bufferLog + (" **GO CAM " + animData.camNumber + "!");
						if (animData.camNumber < 10)
						{
							cameraAtLocation = GameObject.Find("cameraSurv0" + animData.camNumber);
						}
						else
						{
							cameraAtLocation = GameObject.Find("cameraSurv" + animData.camNumber);
						}
						cameraLight = ((Light)cameraAtLocation.GetComponent(typeof(Light)));
						cameraLight.enabled = false;
						camControl = ((controllerCameraSurveillance)cameraAtLocation.GetComponent(typeof(controllerCameraSurveillance)));
						camControl.killLightFor = 2;
						controllerVideoNoiseDest = ((controllerVideoNoise)GameObject.Find("cameraSurvPlaneNoiseTrans").GetComponent("controllerVideoNoise"));
						controllerVideoNoiseDest.tempAlphaIncrease = 0.5f;
					}
				}
			}
		}
		// Only a completed move plays a sound, 2 seconds late, from the destination object.
		if (soundPlayed)
		{
			processAnimatronicSound(animatronicDestination, 2);
		}
		// If no move happened, animData still holds the current state, which is shown again after
		// processAnimatronics hid it.
		animData.currentlyShown = true;
		if (animData.isAtDoor)
		{
			if (animData.animSide == "left")
			{
				isAtLeftDoor = true;
				bufferLog = bufferLog + " ->Arrive LL ";
			}
			else
			{
				isAtRightDoor = true;
				bufferLog = bufferLog + " ->Arrive RL ";
			}
		}
		// Looked up by the final curState, so any rollback above shows the state the animatronic
		// actually kept.
		animatronicDestination = GameObject.Find(animChange + "0" + curState);
		toggleRenderers(animatronicDestination, true);
	}

	/// <summary>
	/// Switches all renderers in the object and its active children, then their lights, so a state
	/// object appears or disappears as one unit.
	/// </summary>
	public virtual void toggleRenderers(GameObject obj, bool tog)
	{
		Renderer[] renders = obj.GetComponentsInChildren<Renderer>();
		foreach (Renderer thisRend in renders)
		{
			thisRend.enabled = tog;
		}
		toggleLights(obj, tog);
	}

	public virtual void toggleLights(GameObject obj, bool tog)
	{
		Light[] lights = obj.GetComponentsInChildren<Light>();
		foreach (Light thisLight in lights)
		{
			thisLight.enabled = tog;
		}
	}
}
