/*
 * Runs the scene-to-scene flow of the game from the index of the loaded scene: 0 is the title, 1
 * the night, 2 the end-of-night scene, and by default 3 and 4 are the game-over scenes and 5 the
 * custom selection. Start sets up each scene, and Update runs that scene's timers and loads the
 * next one. Static fields carry difficulty, VR and win state across scene loads. Saved progress
 * lives in PlayerPrefs: initNightCounts reads it, and the win branch of Update writes it.
 * setDifficulty pushes tuning into the systemAnimatronics, systemFoxy and systemNightmare
 * components on the same object, so those must be fetched first.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class systemGame : MonoBehaviour
{
	/// <summary>
	/// Public fields are serialized, so values saved in the scene can replace these defaults. With
	/// nightDuration 228, Start makes one in-game hour 228 / 6 = 38 seconds.
	/// </summary>
	public systemGame() {
		isDestructiveBuild = true;
		gameLoadDelay = 6;
		gameLoadDelayVR = 12;
		nightDuration = 228;
		customSelectScene = 5;
		gameOverScene = 3;
		gameOverSpecial = 4;
		gameOverTimeout = 4;
		floorCycles = 3;
		mouseRep = 100;
		endingAnimDelay = 8;
		customScale = 20;
		cusBonnieAct = 6;
		cusBonnieAI = 6;
		cusChicaAct = 6;
		cusChicaAI = 6;
		cusFreddyAct = 6;
		cusFreddyAI = 6;
		cusFoxyAct = 6;
		cusNightmareAct = 6;
	}
	
	/// <summary>
	/// Reloads the saved night totals into the instance fields. It also publishes the night about
	/// to be played: saved count + 1 goes into the statics. For example, nightNumberD2 = 3 at
	/// difficulty 2 gives _nightCountD = 4.
	/// </summary>
	public virtual void initNightCounts() {
		nightCount = PlayerPrefs.GetInt("nightNumber", 0);
		nightCountd0 = PlayerPrefs.GetInt("nightNumberD0", 0);
		nightCountd1 = PlayerPrefs.GetInt("nightNumberD1", 0);
		nightCountd2 = PlayerPrefs.GetInt("nightNumberD2", 0);
		nightCountd3 = PlayerPrefs.GetInt("nightNumberD3", 0);
		nightCountd4 = PlayerPrefs.GetInt("nightNumberD4", 0);
		nightCountd5 = PlayerPrefs.GetInt("nightNumberD5", 0);
		nightCountdMax = PlayerPrefs.GetInt("nightNumberDMax", 0);
		// A negative saved total clears only these in-memory copies; PlayerPrefs is not rewritten
		// here.
		if (RuntimeServices.EqualityOperator(nightCount, null) || nightCount < 0) {
			nightCount = 0;
			nightCountd0 = 0;
			nightCountd1 = 0;
			nightCountd2 = 0;
			nightCountd3 = 0;
			nightCountd4 = 0;
			nightCountd5 = 0;
			nightCountdMax = 0;
		}
		// Copies only the count for the current difficulty. Levels 0–4 are the fixed difficulties
		// and 5 is custom.
		if (difficultyLevel == 0) {
			_nightCountD = nightCountd0;
		} else if (difficultyLevel == 1) {
			_nightCountD = nightCountd1;
		} else if (difficultyLevel == 2) {
			_nightCountD = nightCountd2;
		} else if (difficultyLevel == 3) {
			_nightCountD = nightCountd3;
		} else if (difficultyLevel == 4) {
			_nightCountD = nightCountd4;
		} else if (difficultyLevel == 5) {
			_nightCountD = nightCountd5;
		}
		_nightCountDMax = nightCountdMax;
		// The counts are read fresh just above, so calling this method again does not add up
		// increments.
		_nightCountD++;
		_nightCount = (nightCount + 1);
		Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Playing on Night #", (nightCount + 1)), " Record: ("), nightCountd0), ","), nightCountd1), ","), nightCountd2), ","), nightCountd3), ","), nightCountd4), ","), nightCountd5), " for "), nightCount), " total)"));
		// All of difficulties 0–4 need at least one win. The custom count is not needed. No code
		// here sets hasFinishedGame back to false, so it stays true for the session.
		if (nightCountd0 > 0 && nightCountd1 > 0 && nightCountd2 > 0 && nightCountd3 > 0 && nightCountd4 > 0) {
			Debug.Log("** GAME PREVIOUSLY FINISHED");
			hasFinishedGame = true;
		}
		if (nightCountdMax > 0) {
			Debug.Log("** GAME PREVIOUSLY BEATEN ON MAX");
		}
	}
	
	/// <summary>
	/// Needs the counts already loaded by initNightCounts. It shows one confetti object per
	/// difficulty 0–4 with a recorded win, plus three more for a maxed custom night; custom wins
	/// alone show none. Each name must exist in the active scene, or the renderer access throws.
	/// </summary>
	public virtual void dropConfetti() {
		if (nightCountd0 > 0) {
			GameObject.Find("gameWinConfetti01").renderer.enabled = true;
		}
		if (nightCountd1 > 0) {
			GameObject.Find("gameWinConfetti01b").renderer.enabled = true;
		}
		if (nightCountd2 > 0) {
			GameObject.Find("gameWinConfetti02").renderer.enabled = true;
		}
		if (nightCountd3 > 0) {
			GameObject.Find("gameWinConfetti02b").renderer.enabled = true;
		}
		if (nightCountd4 > 0) {
			GameObject.Find("gameWinConfetti03").renderer.enabled = true;
		}
		if (nightCountdMax > 0) {
			GameObject.Find("gameWinConfetti03b").renderer.enabled = true;
			GameObject.Find("gameWinConfetti04").renderer.enabled = true;
			GameObject.Find("gameWinConfetti04b").renderer.enabled = true;
		}
	}
	
	/// <summary>
	/// Runs on each scene load, on a fresh instance. Per-scene fields reset here, while statics
	/// keep their session values.
	/// </summary>
	public virtual void Start() {
		phonePlayed = false;
		sceneNumber = Application.loadedLevel;
		_sceneNumber = sceneNumber;
		lockControls = false;
		isEnding = false;
		endingAnimStop = 0;
		Debug.Log(RuntimeServices.op_Addition("This is scene :", sceneNumber));
		// The first Start in a session stores its Inspector flag. Later scenes replace their own
		// flag with it, so the first loaded scene decides VR for the whole session.
		if (!_isVirtualRealitySet) {
			_isVirtualReality = isVirtualReality;
			_isVirtualRealitySet = true;
		} else {
			Debug.Log("Carry-over VR Flag");
			isVirtualReality = _isVirtualReality;
		}
		// The destructive-build flag carries over between scenes in the same way as the VR flag.
		if (!_isDestBuildSet) {
			_isDestBuild = isDestructiveBuild;
			_isDestBuildSet = true;
		} else {
			Debug.Log("Carry-over Dest Build Flag");
			isDestructiveBuild = _isDestBuild;
		}
		// In a destructive build, the camera rig that the chosen mode does not use is destroyed by
		// name. A non-destructive build keeps both rigs.
		if (isDestructiveBuild) {
			if (isVirtualReality) {
				Debug.Log("VR MODE: Destroy Stereo Cam");
				UnityEngine.Object.Destroy(GameObject.Find("_stereoCamera"));
			} else {
				Debug.Log("STD MODE: Destroy VR Cam");
				UnityEngine.Object.Destroy(GameObject.Find("_OVRCameraRig"));
				if (isVSync) {
					QualitySettings.vSyncCount = 1;
				}
			}
		} else {
			Debug.Log("NON DEST MODE: Do not destroy cams");
		}
		if (!isVirtualReality && isVSync) {
			QualitySettings.vSyncCount = 1;
		}
		// Update treats 1 as the running state and 2 as the game-over countdown.
		gameState = 1;
		// For example, 228 / 6 gives 38 seconds per in-game hour; nightLastHour is derived from
		// this value.
		nightHour = (nightDuration / 6);
		nightTimer = 0;
		nightSeconds = 0;
		gameOverTimer = 0;
		gameLoadCount = 0;
		// Sensitivity is stored as an integer percent. A saved value outside 25–150 falls back to
		// 75; for example, 200 becomes 75 and gives a multiplier of 0.75.
		mouseRep = PlayerPrefs.GetInt("mouseMultInt", 75);
		if (RuntimeServices.EqualityOperator(mouseRep, null)) {
			mouseRep = 75;
		} else {
			if (mouseRep == 0 || mouseRep < 25 || mouseRep > 150) {
				mouseRep = 75;
			}
		}
		// The float divisor avoids integer division, which would give 0 for 75 / 100.
		mouseMult = mouseRep / 100f;
		if (sceneNumber == 0) {
			// Loads the counts first, so hasFinishedGame and the confetti reflect the saved
			// records, including a night just won.
			initNightCounts();
			GameObject.Find("gameWinConfetti01").renderer.enabled = false;
			GameObject.Find("gameWinConfetti01b").renderer.enabled = false;
			GameObject.Find("gameWinConfetti02").renderer.enabled = false;
			GameObject.Find("gameWinConfetti02b").renderer.enabled = false;
			GameObject.Find("gameWinConfetti03").renderer.enabled = false;
			GameObject.Find("gameWinConfetti03b").renderer.enabled = false;
			GameObject.Find("gameWinConfetti04").renderer.enabled = false;
			GameObject.Find("gameWinConfetti04b").renderer.enabled = false;
			Debug.Log(RuntimeServices.op_Addition("Last Completed Night #", nightCount));
			// This path is a return to the title later in the session. A win advances the
			// difficulty by one. Level 5 is only kept once every fixed level has a win. For
			// example, a win on 4 without that gives 4 → 5 → back to 4.
			if (!firstLoad) {
				Debug.Log("This is not the first game load of the session!");
				gameLoadDelay = 2;
				if (difficultyLevel < 5 && wonLastGame) {
					difficultyLevel++;
				}
				if (!hasFinishedGame && difficultyLevel == 5) {
					difficultyLevel = 4;
				}
				titleScreen.renderer.material.SetTexture("_MainTex", altTitleTexture);
				if (wonLastGame) {
					dropConfetti();
				}
			} else {
				if (isVirtualReality) {
					gameLoadDelay = gameLoadDelayVR;
				}
			}
			// On first load, the lowest difficulty with no wins is chosen. If all of 0–4 have
			// wins, difficultyLevel keeps its static value; the next check then forces 5.
			if (firstLoad) {
				gameLoading = true;
				if (nightCountd0 == 0) {
					difficultyLevel = 0;
				} else if (nightCountd1 == 0) {
					difficultyLevel = 1;
				} else if (nightCountd2 == 0) {
					difficultyLevel = 2;
				} else if (nightCountd3 == 0) {
					difficultyLevel = 3;
				} else if (nightCountd4 == 0) {
					difficultyLevel = 4;
				}
				dropConfetti();
			}
			if (firstLoad && hasFinishedGame) {
				Debug.Log("Game Finished: Proposing Party Time!");
				difficultyLevel = 5;
			}
			// Counted again for the difficulty chosen above, so labelNight shows its next night.
			initNightCounts();
		} else if (sceneNumber == 1) {
			// The components must be fetched before setDifficulty writes into them. Clearing
			// firstLoad makes later title visits take the return path.
			initNightCounts();
			sysAnimatronics = (systemAnimatronics)GetComponent(typeof(systemAnimatronics));
			sysFoxy = (systemFoxy)GetComponent(typeof(systemFoxy));
			sysNightmare = (systemNightmare)GetComponent(typeof(systemNightmare));
			setDifficulty(difficultyLevel);
			firstLoad = false;
			nightLastHour = 0;
			Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition("One hour will last:", nightHour), "s "));
			Debug.Log("TIME hour goes to : 12AM");
		} else if (sceneNumber == 2) {
			initNightCounts();
			bool nightmareCamsChecked = false;
			// The ending is shown only when every fixed difficulty has a win and the night just
			// played was won. fakeEnding forces it.
			if (nightCountd0 > 0 && nightCountd1 > 0 && nightCountd2 > 0 && nightCountd3 > 0 && nightCountd4 > 0 && wonLastGame) {
				nightmareCamsChecked = true;
			}
			if (fakeEnding) {
				nightmareCamsChecked = true;
			}
			if (nightmareCamsChecked) {
				Debug.Log("GAME: Ultra beat! Others finished. Show semi-rewarding ending!");
				int howManyMiniGame4Camera = 0;
				int howManyMiniGame4CameraTemp = 0;
				// Adds up the four saved values under keys nightmareCamera13 to nightmareCamera16.
				// The good ending needs the sum to be exactly 4; for example, three keys at 1 and
				// one at 0 give 3 and the other ending.
				for (int i = 13; i <= 16; i++) {
					howManyMiniGame4CameraTemp = PlayerPrefs.GetInt(RuntimeServices.op_Addition("nightmareCamera", i), 0);
					if (RuntimeServices.EqualityOperator(howManyMiniGame4CameraTemp, null)) {
						howManyMiniGame4CameraTemp = 0;
					}
					if (howManyMiniGame4CameraTemp == 0) {
						Debug.Log(RuntimeServices.op_Addition("Did not see NSEQ ", i));
					}
					howManyMiniGame4Camera = howManyMiniGame4Camera + howManyMiniGame4CameraTemp;
				}
				if (fakeGoodEnding) {
					howManyMiniGame4Camera = 4;
				}
				if (howManyMiniGame4Camera == 4) {
					Debug.Log("Saw all NSEQ! Good ending!");
					PlayerPrefs.SetInt("ending01Played", 1);
					isEnding = true;
					endingObject.renderer.material.SetTexture("_MainTex", endingTx1);
				} else {
					Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Didn't see all NSEQ! Fair/bad ending! (", howManyMiniGame4Camera), "/4)"));
					PlayerPrefs.SetInt("ending00Played", 1);
					isEnding = true;
					endingObject.renderer.material.SetTexture("_MainTex", endingTx0);
				}
			}
			// Sets the hour to 6, the last of the six hours the night is divided into.
			nightLastHour = 6;
			nightTimer = 0;
		} else if (sceneNumber == 3 || sceneNumber == 4) {
			nightTimer = 0;
		} else if (sceneNumber == 5) {
			initNightCounts();
		}
		// Every scene must contain both sensitivity HUD objects, since Update shows and hides them
		// unconditionally.
		mouseTitle = GameObject.Find("mouseSensTitle");
		mouseLabel = GameObject.Find("mouseSensLabel");
		mouseTitle.renderer.enabled = false;
		mouseLabel.renderer.enabled = false;
	}
	
	/// <summary>
	/// Levels 0–4 apply fixed tables, and level 5 derives every value from the custom sliders
	/// through customRatio. Any other value skips straight to the shared tail and keeps the current
	/// floorCycles.
	/// </summary>
	public virtual void setDifficulty(int diff) {
		if (diff == 0) {
			Debug.Log("Difficulty set to EASY");
			sysAnimatronics.stateChangeLikely = 20;
			sysAnimatronics.stupidChangeLikely = 60;
			sysAnimatronics.animBonnieActBias = 1.1f;
			sysAnimatronics.animBonnieStupBias = 0.9f;
			sysAnimatronics.animBonnieKillBias = 0.9f;
			sysAnimatronics.animBonnieFleeBias = 1.2f;
			sysAnimatronics.animChicaActBias = 0.9f;
			sysAnimatronics.animChicaStupBias = 1.2f;
			sysAnimatronics.animChicaKillBias = 0.9f;
			sysAnimatronics.animChicaFleeBias = 1.2f;
			sysAnimatronics.animFreddyActBias = 0.5f;
			sysAnimatronics.animFreddyStupBias = 0.8f;
			sysAnimatronics.animFreddyKillBias = 0.5f;
			sysAnimatronics.animFreddyFleeBias = 1.2f;
			sysAnimatronics.animFreddyCycles = 28;
			sysAnimatronics.animBonnieCycles = 18;
			sysAnimatronics.animChicaCycles = 12;
			sysFoxy.stateChangeLikely = 4;
			sysFoxy.waitToStart = 90;
			sysFoxy.waitEachState = 20;
			sysNightmare.nightmareLikely = 20;
			sysNightmare.nightmareMajor = 3;
			sysNightmare.nightmareHallucinate = 14;
			sysNightmare.deathTimerStart = 6;
			floorCycles = 2;
		} else if (diff == 1) {
			Debug.Log("Difficulty set to NORMAL");
			sysAnimatronics.stateChangeLikely = 40;
			sysAnimatronics.stupidChangeLikely = 50;
			sysAnimatronics.animBonnieActBias = 1.1f;
			sysAnimatronics.animBonnieStupBias = 0.9f;
			sysAnimatronics.animBonnieKillBias = 1;
			sysAnimatronics.animBonnieFleeBias = 1.15f;
			sysAnimatronics.animChicaActBias = 0.9f;
			sysAnimatronics.animChicaStupBias = 1.2f;
			sysAnimatronics.animChicaKillBias = 1;
			sysAnimatronics.animChicaFleeBias = 1.15f;
			sysAnimatronics.animFreddyActBias = 0.65f;
			sysAnimatronics.animFreddyStupBias = 0.8f;
			sysAnimatronics.animFreddyKillBias = 1;
			sysAnimatronics.animFreddyFleeBias = 1.1f;
			sysAnimatronics.animFreddyCycles = 20;
			sysAnimatronics.animBonnieCycles = 8;
			sysAnimatronics.animChicaCycles = 4;
			sysFoxy.stateChangeLikely = 7;
			sysFoxy.waitToStart = 45;
			sysFoxy.waitEachState = 16;
			sysNightmare.nightmareLikely = 28;
			sysNightmare.nightmareMajor = 4;
			sysNightmare.nightmareHallucinate = 20;
			sysNightmare.deathTimerStart = 4.5f;
			floorCycles = 2;
		} else if (diff == 2) {
			Debug.Log("Difficulty set to MEDIUM");
			sysAnimatronics.stateChangeLikely = 50;
			sysAnimatronics.stupidChangeLikely = 35;
			sysAnimatronics.animBonnieActBias = 1.1f;
			sysAnimatronics.animBonnieStupBias = 0.8f;
			sysAnimatronics.animBonnieKillBias = 1.1f;
			sysAnimatronics.animBonnieFleeBias = 1;
			sysAnimatronics.animChicaActBias = 1.1f;
			sysAnimatronics.animChicaStupBias = 1;
			sysAnimatronics.animChicaKillBias = 1.1f;
			sysAnimatronics.animChicaFleeBias = 1;
			sysAnimatronics.animFreddyActBias = 1.1f;
			sysAnimatronics.animFreddyStupBias = 0.8f;
			sysAnimatronics.animFreddyKillBias = 1.1f;
			sysAnimatronics.animFreddyFleeBias = 1;
			sysAnimatronics.animFreddyCycles = 18;
			sysAnimatronics.animBonnieCycles = 8;
			sysAnimatronics.animChicaCycles = 4;
			sysFoxy.stateChangeLikely = 10;
			sysFoxy.waitToStart = 35;
			sysFoxy.waitEachState = 14;
			sysNightmare.nightmareLikely = 30;
			sysNightmare.nightmareMajor = 5;
			sysNightmare.nightmareHallucinate = 22;
			sysNightmare.deathTimerStart = 4;
			floorCycles = 1;
		} else if (diff == 3) {
			Debug.Log("Difficulty set to HARD");
			sysAnimatronics.stateChangeLikely = 55;
			sysAnimatronics.stupidChangeLikely = 25;
			sysAnimatronics.animBonnieActBias = 1;
			sysAnimatronics.animBonnieStupBias = 0.7f;
			sysAnimatronics.animBonnieKillBias = 1.25f;
			sysAnimatronics.animBonnieFleeBias = 0.95f;
			sysAnimatronics.animChicaActBias = 1;
			sysAnimatronics.animChicaStupBias = 0.8f;
			sysAnimatronics.animChicaKillBias = 1.25f;
			sysAnimatronics.animChicaFleeBias = 0.95f;
			sysAnimatronics.animFreddyActBias = 1.6f;
			sysAnimatronics.animFreddyStupBias = 0.5f;
			sysAnimatronics.animFreddyKillBias = 1.25f;
			sysAnimatronics.animFreddyFleeBias = 1;
			sysAnimatronics.animFreddyCycles = 11;
			sysAnimatronics.animBonnieCycles = 8;
			sysAnimatronics.animChicaCycles = 4;
			sysFoxy.stateChangeLikely = 15;
			sysFoxy.waitToStart = 30;
			sysFoxy.waitEachState = 12;
			sysNightmare.nightmareLikely = 35;
			sysNightmare.nightmareMajor = 6;
			sysNightmare.nightmareHallucinate = 28;
			sysNightmare.deathTimerStart = 3.5f;
			floorCycles = 0;
		} else if (diff == 4) {
			Debug.Log("Difficulty set to ULTRA");
			sysAnimatronics.stateChangeLikely = 65;
			sysAnimatronics.stupidChangeLikely = 15;
			sysAnimatronics.animBonnieActBias = 1.2f;
			sysAnimatronics.animBonnieStupBias = 0.5f;
			sysAnimatronics.animBonnieKillBias = 1.4f;
			sysAnimatronics.animBonnieFleeBias = 0.6f;
			sysAnimatronics.animChicaActBias = 1.1f;
			sysAnimatronics.animChicaStupBias = 0.4f;
			sysAnimatronics.animChicaKillBias = 1.4f;
			sysAnimatronics.animChicaFleeBias = 0.75f;
			sysAnimatronics.animFreddyActBias = 1.9f;
			sysAnimatronics.animFreddyStupBias = 0.4f;
			sysAnimatronics.animFreddyKillBias = 1.4f;
			sysAnimatronics.animFreddyFleeBias = 0.7f;
			sysAnimatronics.animFreddyCycles = 3;
			sysAnimatronics.animBonnieCycles = 7;
			sysAnimatronics.animChicaCycles = 5;
			sysFoxy.stateChangeLikely = 20;
			sysFoxy.waitToStart = 20;
			sysFoxy.waitEachState = 10;
			sysNightmare.nightmareLikely = 40;
			sysNightmare.nightmareMajor = 6;
			sysNightmare.nightmareHallucinate = 35;
			sysNightmare.deathTimerStart = 3;
			floorCycles = 0;
		} else if (diff == 5) {
			Debug.Log("Difficulty set to CUSTOM");
			// The selection is picked up once: the flag is cleared, so a later call without a new
			// selection reuses this instance's cus* fields.
			if (systemCustomNight.pickupValues) {
				Debug.Log("GAME: Picking up values from selection screen");
				cusBonnieAct = systemCustomNight.puBoAct;
				cusBonnieAI = systemCustomNight.puBoAI;
				cusChicaAct = systemCustomNight.puChAct;
				cusChicaAI = systemCustomNight.puChAI;
				cusFreddyAct = systemCustomNight.puFrAct;
				cusFreddyAI = systemCustomNight.puFrAI;
				cusFoxyAct = systemCustomNight.puFxAct;
				cusNightmareAct = systemCustomNight.puNmAct;
				Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Bonnie: ", cusBonnieAct), "/20 "), cusBonnieAI), "/20"));
				Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Chica: ", cusChicaAct), "/20 "), cusChicaAI), "/20"));
				Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Freddy: ", cusFreddyAct), "/20 "), cusFreddyAI), "/20"));
				Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Foxy: ", cusFoxyAct), "/20"));
				Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Nm: ", cusNightmareAct), "/20"));
				systemCustomNight.pickupValues = false;
			}
			sysAnimatronics.stateChangeLikely = 60;
			sysAnimatronics.stupidChangeLikely = 25;
			// Act values raise activity, and AI values lower the Stup and Flee biases while
			// raising Kill. For example, cusBonnieAct 10 gives 0 + 1.6 × 10 / 20 = 0.8.
			sysAnimatronics.animBonnieActBias = customRatio(cusBonnieAct, 0, 1.6f, true);
			sysAnimatronics.animBonnieStupBias = customRatio(cusBonnieAI, 1.4f, 0.3f, false);
			sysAnimatronics.animBonnieKillBias = customRatio(cusBonnieAI, 0.4f, 1.6f, true);
			sysAnimatronics.animBonnieFleeBias = customRatio(cusBonnieAI, 1.5f, 0.5f, false);
			sysAnimatronics.animChicaActBias = customRatio(cusChicaAct, 0, 1.5f, true);
			sysAnimatronics.animChicaStupBias = customRatio(cusChicaAI, 1.3f, 0.1f, false);
			sysAnimatronics.animChicaKillBias = customRatio(cusChicaAI, 0.4f, 1.6f, true);
			sysAnimatronics.animChicaFleeBias = customRatio(cusChicaAI, 1.6f, 0.6f, false);
			sysAnimatronics.animFreddyActBias = customRatio(cusFreddyAct, 0, 2.2f, true);
			sysAnimatronics.animFreddyStupBias = customRatio(cusFreddyAI, 1.6f, 0.4f, false);
			sysAnimatronics.animFreddyKillBias = customRatio(cusFreddyAI, 0.4f, 1.6f, true);
			sysAnimatronics.animFreddyFleeBias = customRatio(cusFreddyAI, 1.5f, 0.5f, false);
			// Cycles fall from 22 at slider 0 to 0 at slider 20. For example, act 6 gives 22 − 1.1
			// × 6 = 15.4, which rounds to 15.
			sysAnimatronics.animFreddyCycles = (int)Mathf.Round(customRatio(cusFreddyAct, 22, 0, false));
			sysAnimatronics.animBonnieCycles = (int)Mathf.Round(customRatio(cusBonnieAct, 22, 0, false));
			sysAnimatronics.animChicaCycles = (int)Mathf.Round(customRatio(cusChicaAct, 22, 0, false));
			// The int cast truncates rather than rounds. For example, act 6 gives 25 × 6 / 20 =
			// 7.5, which becomes 7.
			sysFoxy.stateChangeLikely = (int)(customRatio(cusFoxyAct, 0, 25, true));
			sysFoxy.waitToStart = customRatio(cusFoxyAct, 100, 5, false);
			sysFoxy.waitEachState = customRatio(cusFoxyAct, 16, 8, false);
			Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("GAME: Custom Foxy (", cusFoxyAct), "/20) "), sysFoxy.stateChangeLikely), " hold "), sysFoxy.waitToStart), "s after-hold "), sysFoxy.waitEachState), "s"));
			// For example, act 6 gives nightmareLikely 18 and deathTimerStart 6 − 0.2 × 6 = 4.8.
			sysNightmare.nightmareLikely = customRatio(cusNightmareAct, 0, 60, true);
			sysNightmare.nightmareMajor = customRatio(cusNightmareAct, 2, 8, true);
			sysNightmare.nightmareHallucinate = customRatio(cusNightmareAct, 5, 45, true);
			sysNightmare.deathTimerStart = customRatio(cusNightmareAct, 6, 2, false);
			Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("GAME: Custom Nightmare (", cusNightmareAct), "/20) "), sysNightmare.nightmareLikely), " "), sysNightmare.nightmareMajor), " "), sysNightmare.nightmareHallucinate), " "), sysNightmare.deathTimerStart));
			floorCycles = 2;
		}
		// A static copy, so the value can be read without a reference to this component.
		_floorCycles = floorCycles;
		// Raised after every branch, so the animatronics pick up the new values.
		sysAnimatronics.resetAnimatronics = true;
	}
	
	/// <summary>
	/// Each scene index has its own state machine, and the sensitivity HUD below runs in every
	/// scene.
	/// </summary>
	public virtual void Update() {
		if (sceneNumber == 0) {
			if (gameState == 1) {
				// Clicks are ignored until gameLoadDelay seconds have passed. Difficulty 5 goes to
				// the custom selection scene instead of the night.
				if (gameLoadCount >= gameLoadDelay) {
					gameLoading = false;
					if (Input.GetMouseButtonDown(0)) {
						Screen.lockCursor = true;
						Screen.showCursor = false;
						if (difficultyLevel <= 4) {
							Application.LoadLevel(1);
						} else {
							Application.LoadLevel(customSelectScene);
						}
					}
				} else {
					gameLoadCount = gameLoadCount + Time.deltaTime;
				}
			} else if (gameState == 2) {
				gameOverTimer += Time.deltaTime;
				// The game-over scene loads once the timer passes timeout plus the static delay,
				// for example 4 + 0 = 4 seconds. If iKilledHim is set, the special scene loads
				// instead.
				if (gameOverTimer > (gameOverTimeout + gameOverDelay)) {
					if (systemNightmare.iKilledHim) {
						Application.LoadLevel((int)gameOverSpecial);
					} else {
						Application.LoadLevel((int)gameOverScene);
					}
				}
			}
		} else if (sceneNumber == 1) {
			if (gameState == 1) {
				// The phone plays once per scene instance, because Start resets phonePlayed.
				if (!phonePlayed) {
					playPhone();
					phonePlayed = true;
				}
				// The timer only advances while no nightmare sequence runs. Any sequence resets it
				// to 0, so the full nightDuration must then pass again.
				if (systemNightmareSequence._sequenceNumber == 0) {
					if (nightTimer == 0) Debug.Log("** NIGHT TIMER BEGIN **");
					nightTimer += Time.deltaTime;
				} else {
					if (nightTimer > 0) {
						Debug.Log("** OBLITERATE NIGHT COUNTER! NIGHTMARE SEQUENCE! **");
						nightTimer = 0;
					}
				}
				// The saved counts are reloaded first, so the increments build on PlayerPrefs and
				// not on stale fields. The total and the matching per-difficulty count are both
				// saved.
				if (nightTimer >= nightDuration) {
					Debug.Log("*** The night has ENDED! You probably win!");
					wonLastGame = true;
					initNightCounts();
					nightCount++;
					if (difficultyLevel == 0) {
						nightCountd0++;
						PlayerPrefs.SetInt("nightNumberD0", nightCountd0);
						Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition("*** Finished your D0 night #", nightCountd0), " !"));
					} else if (difficultyLevel == 1) {
						nightCountd1++;
						PlayerPrefs.SetInt("nightNumberD1", nightCountd1);
						Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition("*** Finished your D1 night #", nightCountd1), " !"));
					} else if (difficultyLevel == 2) {
						nightCountd2++;
						PlayerPrefs.SetInt("nightNumberD2", nightCountd2);
						Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition("*** Finished your D2 night #", nightCountd2), " !"));
					} else if (difficultyLevel == 3) {
						nightCountd3++;
						PlayerPrefs.SetInt("nightNumberD3", nightCountd3);
						Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition("*** Finished your D3 night #", nightCountd3), " !"));
					} else if (difficultyLevel == 4) {
						nightCountd4++;
						PlayerPrefs.SetInt("nightNumberD4", nightCountd4);
						Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition("*** Finished your D4 night #", nightCountd4), " !"));
					} else if (difficultyLevel == 5) {
						nightCountd5++;
						PlayerPrefs.SetInt("nightNumberD5", nightCountd5);
						Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition("*** Finished your custom night #", nightCountd5), " !"));
						// The night counts as maxed only when all eight picked slider values are
						// at 20, the top of the custom scale.
						int maxCustomCount = 0;
						if (systemCustomNight.puBoAct == 20) {
							maxCustomCount++;
						}
						if (systemCustomNight.puBoAI == 20) {
							maxCustomCount++;
						}
						if (systemCustomNight.puChAct == 20) {
							maxCustomCount++;
						}
						if (systemCustomNight.puChAI == 20) {
							maxCustomCount++;
						}
						if (systemCustomNight.puFrAct == 20) {
							maxCustomCount++;
						}
						if (systemCustomNight.puFrAI == 20) {
							maxCustomCount++;
						}
						if (systemCustomNight.puFxAct == 20) {
							maxCustomCount++;
						}
						if (systemCustomNight.puNmAct == 20) {
							maxCustomCount++;
						}
						if (maxCustomCount == 8) {
							nightCountdMax++;
							PlayerPrefs.SetInt("nightNumberDMax", nightCountdMax);
							Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition("*** Also your MAXED OUT night #", nightCountdMax), " !"));
						}
					}
					PlayerPrefs.SetInt("nightNumber", nightCount);
					Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition("*** Finished your night #", nightCount), " !"));
					Debug.Log(RuntimeServices.op_Addition("Nightmare data: ", systemNightmare.nightmareTally));
					Application.LoadLevel(2);
				} else {
					// The hour is floor(nightTimer / nightHour) and is logged only when it
					// changes. For example, 80 s / 38 gives 2, which logs 2AM.
					if (nightSeconds != Mathf.Round(nightTimer)) {
						nightSeconds = (int)Mathf.Round(nightTimer);
					}
					if (nightLastHour != Mathf.Floor(nightTimer / nightHour)) {
						nightLastHour = Mathf.Floor(nightTimer / nightHour);
						Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition("TIME hour goes to : ", nightLastHour), "AM"));
					}
				}
			} else if (gameState == 2) {
				gameOverTimer += Time.deltaTime;
				if (gameOverTimer > (gameOverTimeout + gameOverDelay)) {
					Debug.Log(RuntimeServices.op_Addition("Nightmare data: ", systemNightmare.nightmareTally));
					// Clearing the win flag makes the next title visit keep the same difficulty
					// and skip the confetti.
					wonLastGame = false;
					if (systemNightmare.iKilledHim) {
						Application.LoadLevel((int)gameOverSpecial);
					} else {
						Application.LoadLevel((int)gameOverScene);
					}
				}
			}
		} else if (sceneNumber == 2) {
			// Without an ending, the scene returns to the title after 15 s.
			if (gameState == 1) {
				nightTimer += Time.deltaTime;
				if (!isEnding) {
					if (nightTimer >= 15) {
						Application.LoadLevel(0);
					}
				} else {
					// With an ending, the animation starts after endingAnimDelay (8 s by default)
					// and freezes 3.2 s later when its clip speed is set to 0. Any key returns to
					// the title from 20 s on.
					if (endingAnimDelay > 0) {
						endingAnimDelay -= Time.deltaTime;
						if (endingAnimDelay <= 0) {
							Debug.Log("END: Start anim");
							endingAnimDelay = 0;
							endingObject.renderer.enabled = true;
							endingObject.animation.Play();
							endingAnimStop = 3.2f;
							clockObj1.renderer.enabled = false;
							clockObj2.renderer.enabled = false;
						}
					}
					if (endingAnimStop > 0) {
						endingAnimStop -= Time.deltaTime;
						if (endingAnimStop <= 0) {
							Debug.Log("END: Stop anim");
							endingAnimStop = 0;
							endingObject.animation[endingObject.animation.clip.name].speed = 0;
						}
					}
					if (nightTimer >= 20 && Input.anyKey) {
						Application.LoadLevel(0);
					}
				}
			}
		} else if (sceneNumber == 3) {
			// Only scene 3 returns to the title automatically, after 8.5 s.
			if (gameState == 1) {
				nightTimer += Time.deltaTime;
				if (nightTimer >= 8.5f) {
					Application.LoadLevel(0);
				}
			}
		}
		// Holding LeftShift shows the HUD. PageUp and PageDown change the percent in steps of 5,
		// clamped to 25–150. The value is saved every frame while Shift is held, and Escape then
		// quits.
		if (Input.GetKey(KeyCode.LeftShift)) {
			showHudDelay = 1;
			mouseTitle.renderer.enabled = true;
			mouseLabel.renderer.enabled = true;
			if (Input.GetKeyDown(KeyCode.PageUp)) {
				mouseRep = mouseRep + 5;
			} else if (Input.GetKeyDown(KeyCode.PageDown)) {
				mouseRep = mouseRep - 5;
			}
			if (mouseRep >= 150) {
				mouseRep = 150;
			}
			if (mouseRep <= 25) {
				mouseRep = 25;
			}
			// The label shows the percent, for example 80 → "80% ".
			mouseMult = mouseRep / 100f;
			((TextMesh)mouseLabel.GetComponent(typeof(TextMesh))).text = (RuntimeServices.op_Addition(mouseMult * 100, "% "));
			PlayerPrefs.SetInt("mouseMultInt", mouseRep);
			if (Input.GetKeyDown(KeyCode.Escape)) {
				Debug.Log("** QUIT **");
				Application.Quit();
			}
		}
		// The HUD stays visible for about one second after Shift is released.
		if (showHudDelay > 0) {
			showHudDelay -= Time.deltaTime;
			if (showHudDelay <= 0) {
				mouseTitle.renderer.enabled = false;
				mouseLabel.renderer.enabled = false;
			}
		}
	}
	
	/// <summary>
	/// Custom difficulty picks a clip at random from 0–4, since the integer upper bound is
	/// exclusive. Each clip plays at most once per session through the static flags, but it is
	/// still assigned when skipped.
	/// </summary>
	public virtual void playPhone() {
		bool playPhoneParam = false;
		int phoneToPlay = difficultyLevel;
		if (difficultyLevel == 5) {
			phoneToPlay = UnityEngine.Random.Range(0, 5);
		}
		if (phoneToPlay == 0) {
			phoneObj.audio.clip = phoneAudio0101;
			if (!phone01Played) {
				playPhoneParam = true;
				phone01Played = true;
			}
		} else if (phoneToPlay == 1) {
			phoneObj.audio.clip = phoneAudio0201;
			if (!phone02Played) {
				playPhoneParam = true;
				phone02Played = true;
			}
		} else if (phoneToPlay == 2) {
			phoneObj.audio.clip = phoneAudio0301;
			if (!phone03Played) {
				playPhoneParam = true;
				phone03Played = true;
			}
		} else if (phoneToPlay == 3) {
			phoneObj.audio.clip = phoneAudio0401;
			if (!phone04Played) {
				playPhoneParam = true;
				phone04Played = true;
			}
		} else if (phoneToPlay == 4) {
			phoneObj.audio.clip = phoneAudio0501;
			if (!phone05Played) {
				playPhoneParam = true;
				phone05Played = true;
			}
		}
		if (playPhoneParam) {
			phoneObj.audio.Play();
		}
	}
	
	/// <summary>
	/// Clamps val to 0..customScale and maps it linearly from vfloor at 0 to vceil at customScale.
	/// Both vdir branches reduce to vfloor + (vceil − vfloor) × val / customScale. For example,
	/// (10, 1.4, 0.3, false) gives 0.85.
	/// </summary>
	public virtual float customRatio(float  val, float vfloor, float vceil, bool  vdir) {
		if (val < 0) {
			val = 0;
		} else {
			if (val > customScale) {
				val = customScale;
			}
		}
		float diff = 0;
		if (vdir) {
			diff = vceil - vfloor;
		} else {
			diff = vfloor - vceil;
		}
		float dModifier = diff / customScale;
		float rVal = 0;
		if (vdir) {
			rVal = vfloor + (dModifier * val);
		} else {
			rVal = vfloor - (dModifier * val);
		}
		Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Custom Ratio: ", val), "/"), customScale), " "), vfloor), " "), vceil), " "), rVal));
		return rVal;
	}
	
	/// <summary>
	/// Session-wide VR flag, taken from the first scene's Start.
	/// </summary>
	static public bool _isVirtualReality = false;
	
	static public bool _isVirtualRealitySet = false;
	
	static public bool _isDestBuild = false;
	
	static public bool _isDestBuildSet = false;
	
	/// <summary>
	/// Stays true until the first night scene starts.
	/// </summary>
	static public bool firstLoad = true;
	
	/// <summary>
	/// Levels 0–4 are the fixed difficulties and 5 is custom. The first title load replaces this
	/// starting value.
	/// </summary>
	static public int difficultyLevel = 5;
	
	static public int gameState = 0;
	
	/// <summary>
	/// Extra seconds added to gameOverTimeout before a game-over scene loads.
	/// </summary>
	static public int gameOverDelay = 0;
	
	static public bool lockControls = false;
	
	public float gameLoadDelay;
	
	public float gameLoadDelayVR;
	
	private float gameLoadCount = 0;
	
	public float nightDuration;
	
	/// <summary>
	/// Seconds elapsed in the current scene's countdown; static so other classes can read it.
	/// </summary>
	static public float nightTimer = 0;
	
	private int nightSeconds = 0;
	
	private float nightHour = 0;
	
	static public float nightLastHour = 0;
	
	private int sceneNumber = 0;
	
	static public int _sceneNumber = 0;
	
	public int customSelectScene;
	
	/// <summary>
	/// Scene indices are stored as floats and cast to int when loaded.
	/// </summary>
	public float gameOverScene;
	
	public float gameOverSpecial;
	
	public float gameOverTimeout;
	
	private float gameOverTimer = 0;
	
	public int floorCycles;
	
	static public int _floorCycles = 0;
	
	public AudioClip phoneAudio0101;
	
	public AudioClip phoneAudio0201;
	
	public AudioClip phoneAudio0301;
	
	public AudioClip phoneAudio0401;
	
	public AudioClip phoneAudio0501;
	
	public GameObject phoneObj;
	
	/// <summary>
	/// Session-wide flags that keep each phone clip from replaying.
	/// </summary>
	static public bool phone01Played = false;
	
	static public bool phone02Played = false;
	
	static public bool phone03Played = false;
	
	static public bool phone04Played = false;
	
	static public bool phone05Played = false;
	
	static public bool wonLastGame = false;
	
	/// <summary>
	/// True on the first title load until its delay has passed.
	/// </summary>
	static public bool gameLoading = false;
	
	private systemAnimatronics sysAnimatronics;
	
	private systemFoxy sysFoxy;
	
	private systemNightmare sysNightmare;
	
	private bool phonePlayed = false;
	
	/// <summary>
	/// Instance copies of the PlayerPrefs counts, filled by initNightCounts.
	/// </summary>
	private int nightCount;
	
	private int nightCountd0;
	
	private int nightCountd1;
	
	private int nightCountd2;
	
	private int nightCountd3;
	
	private int nightCountd4;
	
	private int nightCountd5;
	
	private int nightCountdMax;
	
	/// <summary>
	/// The night about to be played: the saved count + 1.
	/// </summary>
	static public int _nightCount = 0;
	
	static public int _nightCountD = 0;
	
	static public int _nightCountDMax = 0;
	
	public Texture altTitleTexture;
	
	public GameObject titleScreen;
	
	public GameObject mouseTitle;
	
	public GameObject mouseLabel;
	
	public float showHudDelay;
	
	/// <summary>
	/// Mouse sensitivity as a percent, 25–150.
	/// </summary>
	private int mouseRep;
	
	public bool isVirtualReality;
	
	/// <summary>
	/// fakeEnding forces the ending path in scene 2, and fakeGoodEnding forces the good result
	/// there.
	/// </summary>
	public bool fakeEnding;
	
	public bool fakeGoodEnding;
	
	public GameObject endingObject;
	
	public GameObject clockObj1;
	
	public GameObject clockObj2;
	
	public Texture endingTx0;
	
	public Texture endingTx1;
	
	public float endingAnimDelay;
	
	private float endingAnimStop = 0;
	
	private bool isEnding = false;
	
	/// <summary>
	/// The top of the custom slider range, set to 20 by the constructor, and the divisor in
	/// customRatio.
	/// </summary>
	private int customScale;
	
	/// <summary>
	/// Custom slider values, clamped to 0–20 by customRatio.
	/// </summary>
	public int cusBonnieAct;
	
	public int cusBonnieAI;
	
	public int cusChicaAct;
	
	public int cusChicaAI;
	
	public int cusFreddyAct;
	
	public int cusFreddyAI;
	
	public int cusFoxyAct;
	
	public int cusNightmareAct;
	
	static public bool hasFinishedGame = false;
	
	public bool isVSync;
	
	public bool isDestructiveBuild;
	
	public bool FORCE_SETTINGS_RESET;
	
	/// <summary>
	/// The sensitivity multiplier, mouseRep / 100, shared statically.
	/// </summary>
	static public float mouseMult = 1.0f;
}
