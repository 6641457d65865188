/*
 * Holds the event logic that Update and the monitors drive. drawNightmare rolls whether an event
 * fires and at what level, nightmareCreateMain picks how many events and which types for the
 * current scene, and nightmareRun starts each one by changing objects, textures, lights or sounds
 * and setting the countdown fields the monitors tick. The nightmare* helpers each apply or restore
 * one effect, and several disable a surveillance camera's Light while doing so. nightmareSound
 * rotates event clips across the cached AudioSources, and processActivity, incActivity and
 * decayActivity keep the activity score that biases the draw.
 */
using UnityEngine;

public partial class systemNightmare : MonoBehaviour {

    /// <summary>
    /// Three chained rolls, each against odds scaled by the same activity bias: the first decides
    /// whether anything happens, the second whether it is a hallucination (level 2 or 3) rather
    /// than basic (level 1), and the third whether a hallucination becomes major (level 3).
    /// </summary>
    public void drawNightmare() {
        float drawRes = 0;
        float nightmareLikelyCalc = nightmareLikely;
        float neoBias = 0;
        float finBias = activityNightmareBias-activityNightmareBiasFloor;
        // Example with defaults: finBias is 0.6; activity 0 gives 0.6 * 1 + 0.7 = 1.3, so
        // nightmareLikely 5 becomes 6.5; activity 1 gives 0.7 and 3.5.
        neoBias = (finBias)*(1-playerActivity)+activityNightmareBiasFloor;
        Debug.Log("GF Neobias calc ("+finBias+" * (1-"+playerActivity+")) + "+activityNightmareBiasFloor);
        nightmareLikelyCalc = nightmareLikely * neoBias;
        drawRes = sysRandom.Range(1, 100);
        Debug.Log("GF Nightmare Draw: " + drawRes + "/" + nightmareLikelyCalc + " ("+neoBias +")");
        // Only a hit sets pauseNightmares; a miss leaves the counter running for the next draw.
        if (drawRes <= nightmareLikelyCalc) {
            float hallucinateLikelyCalc = nightmareHallucinate * neoBias;
            drawRes = sysRandom.Range(1, 100);
            if (drawRes <= hallucinateLikelyCalc) {
                Debug.Log("GF Nightmare Draw (HALLU): " + drawRes + "/" + hallucinateLikelyCalc + " ");
                float majorLikelyCalc = nightmareMajor * neoBias;
                drawRes = sysRandom.Range(1, 100);
                if (drawRes <= majorLikelyCalc) {
                    Debug.Log("GF Nightmare Draw (MAJOR): " + drawRes + "/" + majorLikelyCalc + " ");
                    nightmareTally += "(L3)";
                    nightmareCreateMain(3);
                } else {
                    Debug.Log("GF Nightmare Draw (HALLU); NO MAJOR: " + drawRes + "/" + majorLikelyCalc + " ");
                    nightmareTally += "(L2)";
                    nightmareCreateMain(2);
                }
            } else {
                Debug.Log("GF: Nightmare Draw (BASIC); NO HALLU: " + drawRes + "/" + hallucinateLikelyCalc);
                nightmareTally += "(L1)";
                nightmareCreateMain(1);
            }
            pauseNightmares = true; 
        }
    }

    /// <summary>
    /// Turns a level into a batch of events: the bound on the count grows with the level, each
    /// event's type comes from a scene- and level-specific table, and each is started through
    /// nightmareRun. audioPlayed is reset so the clips it guards sound at most once per batch.
    /// </summary>
    public void nightmareCreateMain(int lev) {
        int toCreate = 0;
        int tmpDreamType = 0;
        audioPlayed = false;
        switch (lev) {
            case 1:
                toCreate = (int)sysRandom.Range(1,3);
                break;
            case 2:
                toCreate = (int)sysRandom.Range(1,4);
                break;
            case 3:
                toCreate = (int)sysRandom.Range(1,5);
                // A major event in scene 0 always runs five events, which the scene 0 table turns
                // into a fixed set.
                if (systemGame._sceneNumber == 0) toCreate = 5;
                break;
        }

        // Captures the current camera and office textures for the restore paths; in the main scene
        // the camera planes are also found by name, while in scene 0 camTr must already be
        // assigned.
        if (!camFetched) {
            if (systemGame._sceneNumber == 1) {
                camOp = GameObject.Find("cameraSurvPlaneNoiseOpaque");
                camTr = GameObject.Find("cameraSurvPlaneNoiseTrans");
                origCamTextureOp = camOp.renderer.material.GetTexture("_MainTex");
                origOfficeTextureTr = officeTr.renderer.material.GetTexture("_MainTex");
            }
            origCamTextureTr = camTr.renderer.material.GetTexture("_MainTex");
        }

        // Debug lock: exactly one event, whose type is overridden below.
        if (lockNightmare != 0) toCreate = 1;

        for (int i = 0; i < toCreate; i++) {
            // Stops the batch as soon as an earlier event has ended the game.
            if (systemGame.gameState == 2) return;
            switch (systemGame._sceneNumber) {
                // Scene 0 table: rolls are remapped so 1 becomes light (2), 2 glitch animatronic
                // (11), 3 nowhere audio (6) and 4 camera glitch (7). A major batch is fixed: the
                // first event is 98, which arms the title death check, and events 2 to 5 use i = 1
                // to 4, giving types 2, 11, 6 and 7.
                case 0:
                    switch (lev) {
                        case 1:
                            tmpDreamType = (int)sysRandom.Range(1, 3);
                            break;
                        case 2:
                            tmpDreamType = (int)sysRandom.Range(1, 5);
                            break;
                        case 3:
                            if (i == 0) tmpDreamType = 98; else tmpDreamType = i;
                            break;
                    }
                    switch (tmpDreamType) {
                        case 2:
                            tmpDreamType = 11;
                            break;
                        case 1:
                            tmpDreamType = 2;
                            break;
                        case 3:
                            tmpDreamType = 6;
                            break;
                        case 4:
                            tmpDreamType = 7;
                            break;
                    }
                    break;
                case 1:
                    // Level 2 rolls over 15 ordinary slots plus 9 overflow slots; an overflow roll
                    // has 15 subtracted, with 7, 8 and 9 remapped to 10, 11 and 14. Example: a
                    // roll of 22 becomes 7 and then 10.
                    int oncs = 15;
                    int addnl = 9;
                    switch (lev) {
                        case 1:
                            // Level 1 keeps small rolls as their types, except that a roll of 4
                            // becomes 14 (plain audio).
                            tmpDreamType = (int)sysRandom.Range(1, 5);
                            if (tmpDreamType == 4) tmpDreamType = 14;
                            break;
                        case 2:
                            tmpDreamType = (int)sysRandom.Range(1, oncs + addnl + 1);
                            if (tmpDreamType > oncs) {
                                tmpDreamType -= oncs;
                                if (tmpDreamType == 7) tmpDreamType = 10;
                                if (tmpDreamType == 8) tmpDreamType = 11;
                                if (tmpDreamType == 9) tmpDreamType = 14;
                                Debug.Log("GF: Using overflow slot (" + tmpDreamType + ")");
                            }
                            break;
                        case 3:
                            // Major batches start with type 99, which arms the activity death
                            // check; later events roll, with 7 and above turned into 15.
                            tmpDreamType = (int)sysRandom.Range(1, 9);
                            if (tmpDreamType >= 7) tmpDreamType = 15;
                            if (i == 0) tmpDreamType = 99;
                            break;
                    }
                    // A pending forceCamSeven replaces just one event's type with 12 and is then
                    // cleared.
                    if (forceCamSeven) {
                        Debug.Log("GF: Executing request to force cam seven");
                        tmpDreamType = 12;
                        forceCamSeven = false;
                    }
                    break;
            }
            if (lockNightmare != 0) tmpDreamType = lockNightmare;
            Debug.Log("GF: Lev:" + lev + " Event " + (i + 1) + "/" + toCreate + " (" + tmpDreamType + ")");
            nightmareRun(tmpDreamType, lev);
        }
    }

    /// <summary>
    /// Starts one event by type, mostly by setting the countdown fields the monitors tick, with
    /// durations scaled by lev. Types that keep a saved original or a single shared timer are
    /// skipped while that timer still runs, and the outcome is appended to nightmareTally.
    /// </summary>
    public void nightmareRun(int tmpDreamType, int lev) {
        string tmpType = string.Empty;
        int rand = 0;
        switch (tmpDreamType) {
            case 7:
            case 1:
                // Type 7 adds the transparent camera glitch for playCamNoiseBase * lev seconds on
                // top of type 1's camera noise.
                if (tmpDreamType == 7) {
                    nightmareCamTextureTrans(true);
                    camTexture1Change = playCamNoiseBase * lev;
                    tmpType = "gf cam glitch";
                }
                playCamNoiseCalled = false;
                playCamNoiseCeil = playCamNoiseBase * lev;
                playCamNoise = true;
                playCamNoiseCount = 0;
                nightmareCamNoise();
                // One pulse fired just above, so this is the number still owed. Example with
                // defaults at lev 2: 1 * 2 - 1 = 1 more pulse after 3 s, alongside camera static
                // for 3 * 2 = 6 s.
                playCamVideoNoise = playCamVideoNoiseBase * lev - 1;
                playCamVideoNoiseCount = 0;
                if (tmpType == string.Empty) tmpType = "cam noise";
                break;
            case 2:
                nightmareSound(4);
                // The light flicker runs for trollLightBase * lev seconds, e.g. 6 s at level 2
                // with the default 3.
                lightFxCeil = trollLightBase * lev;
                trollLight = true;
                lightFxCount = 0;
                tmpType = "light";
                break;
            case 3:
                nightmareClipping();
                tmpType = "clippings";
                break;
            case 4:
                // Only starts when idle: nightmareTexture1(true) saves the current texture as the
                // original, so starting again mid-swap would save the glitch texture and later
                // restore it.
                if (auxTexture1Change == 0) {
                    auxTexture1Change = 18;
                    nightmareTexture1(true);
                    tmpType = "pirate cove";
                } else tmpType = "pirate cove skipped";
                break;
            case 5:
                if (auxTexture2Change == 0) {
                    auxTexture2Change = 18;
                    nightmareTexture2(true);
                    tmpType = "posters";
                } else tmpType = "posters skipped";
                break;
            case 6:
                if (!audioPlayed) {
                    nightmareSound(1);
                    audioPlayed = true;
                }
                tmpType = "nowhere audio";
                break;
            case 99:
            case 8:
                // Type 99 is the major form of type 8: it also swaps the office wall, runs a major
                // flicker, plays a major clip and arms the activity check for deathTimerStart
                // seconds.
                if (tmpDreamType == 99) {
                    tmpType = "gf full apparition";
                    nightmareOfficeWall(true);
                    officeWallChange = 3 * lev;
                    gfHallu = 3 * lev;
                    gfHalluMajor = true;
                    nightmareGoldenFreddyFlicker(true, 2, false);
                    nightmareSound(2);
                    // This replaces any death check already armed, including a purple or sequence
                    // one.
                    deathTimer = deathTimerStart;
                    deathObjective = "activity";
                    deathActivitySet();
                }
                // Both types glitch the office and opaque camera textures for 3 * lev seconds,
                // e.g. 9 s for a major event.
                nightmareOfficeTextureTrans(true);
                officeTextureChange = 3 * lev;
                nightmareCamTextureOp(true);
                camTexture2Change = 3 * lev;
                playCamNoiseCalled = false;
                playCamNoiseCeil = playCamNoiseBase * lev;
                playCamNoise = true;
                playCamNoiseCount = 0;
                // Type 8 adds a flicker of the gf objects only when a roll is at or below
                // nightmareHallucinateFreddy.
                if (tmpDreamType == 8) {
                    rand = (int)sysRandom.Range(1, 100);
                    if (rand <= nightmareHallucinateFreddy) {
                        tmpType += "gf HEADS, ";
                        gfHallu = 3 * lev;
                        nightmareGoldenFreddyFlicker(true, 1, false);
                    }
                    if (!audioPlayed) {
                        nightmareSound(1);
                        audioPlayed = true;
                    }
                }
                nightmareSound(4);
                tmpType += "gf glitch apparition";
                break;
            case 9:
                auxObj04.renderer.material.SetTexture("_MainTex", auxTexture04);
                tmpType += "switch panel glitch";
                break;
            case 10:
                if (auxTexture5Change == 0) {
                    auxTexture5Change = 18;
                    nightmareTexture5(true);
                    tmpType = "freddy poster";
                } else tmpType = "freddy poster skipped";
                break;
            case 11:
                animGlitchCount = 5;
                tmpType = "glitch animatronic";
                break;
            case 12:
                // Only one switch window at a time and never during a sequence; otherwise just the
                // log records the existing camera.
                if (camSecretCount == 0 && nightmareCamera == 0 && systemNightmareSequence._sequenceNumber == 0) {
                    // UnityEngine.Random's integer Range excludes its maximum, so this picks 1 to
                    // 4, mapping to nightmareCamera 13 to 16.
                    rand = UnityEngine.Random.Range(1, 5);
                    if (lockNightmareCam != 0) rand = lockNightmareCam;
                    camSecretSwitch1.renderer.enabled = false;
                    camSecretSwitch2.renderer.enabled = false;
                    camSecretSwitch3.renderer.enabled = false;
                    camSecretSwitch4.renderer.enabled = false;
                    switch (rand) {
                        case 1:
                            nightmareCamera = 13;
                            camSecretSwitch1.renderer.enabled = true;
                            break;
                        case 2:
                            nightmareCamera = 14;
                            camSecretSwitch2.renderer.enabled = true;
                            break;
                        case 3:
                            nightmareCamera = 15;
                            camSecretSwitch3.renderer.enabled = true;
                            break;
                        case 4:
                            nightmareCamera = 16;
                            camSecretSwitch4.renderer.enabled = true;
                            break;
                    }
                    // monitorSceneMain keeps the chosen switch forced visible for these 18 s while
                    // a camera is viewed.
                    camSecretCount = 18;
                    tmpType = "cam seven, nightmare " + nightmareCamera;
                } else tmpType = "cam seven, nightmare " + nightmareCamera + " (" + nightmareCamera + ")";
                break;
            case 13:
                // Skipped while any death check still holds time on its timer, so the purple
                // check never overwrites an activity or sequence hold.
                if (deathTimer <= 0) {
                    nightmarePurpleFreddy(true);
                    deathTimer = 15;
                    deathObjective = "purple";
                    tmpType = "purple freddy";
                } else tmpType = "purple freddy SKIPPED";
                break;
            case 14:
                if (!audioPlayed) {
                    nightmareSound(0);
                    audioPlayed = true;
                }
                tmpType = "plain audio";
                break;
            case 15:
                // The party objects swap to their glitch versions for 12 s; a second request in
                // that window is skipped.
                if (showClusterfuck == 0) {
                    tmpType = "party clusterfuck";
                    nightmareClusterfuck(true);
                    showClusterfuck = 12;
                } else tmpType = "party clusterfuck (skip)";
                break;
            // Scene 0 major opener: plays a major clip and arms the title check, which ends the
            // game when deathTimerStart runs out.
            case 98:
                nightmareSound(2);
                deathTimer = deathTimerStart;
                deathObjective = "title";
                deathActivitySet();
                tmpType = "nuniturd is made by inbred fucks";
                break; 
        }

        // Together with drawNightmare's level tag, a level 2 batch appends text like "(L2)light;
        // posters; ".
        nightmareTally += tmpType + "; ";
        Debug.Log("GF: Type: " + tmpType);
    }

    /// <summary>
    /// Shows or hides pfMain and sets or clears the brightening on cameraSurv05's
    /// controllerLightEffect; showing also starts the 18 s showPurpleFreddy countdown, which
    /// outlasts the 15 s purple death timer set by nightmareRun.
    /// </summary>
    public void nightmarePurpleFreddy(bool showIt) {
        GameObject limit = null;
        controllerLightEffect limitLightBr = null;
        controllerCameraSurveillance limitCam = null;

        limit = GameObject.Find("cameraSurv05");
        limitCam = limit.GetComponent(typeof(controllerCameraSurveillance)) as controllerCameraSurveillance;
        limitCam.killLightFor = 1;
        if (showIt) {
            toggleRenderers(pfMain, true);
            limitLightBr = limit.GetComponent(typeof(controllerLightEffect)) as controllerLightEffect;
            limitLightBr.tempIncrease = 1.2f;
            limitLightBr.tempIncreaseFor = 18;
            showPurpleFreddy = 18;
        } else {
            toggleRenderers(pfMain, false);
            limitLightBr = limit.GetComponent(typeof(controllerLightEffect)) as controllerLightEffect;
            limitLightBr.tempIncrease = 0;
            limitLightBr.tempIncreaseFor = 0;
            showPurpleFreddy = 0;
        }
    }

    /// <summary>
    /// Starts or stops the glitch animation on glitchAnim, and on glitchAnim2 as well in the main
    /// scene.
    /// </summary>
    public void nightmareAnimatronicGlitch(bool ftog) {
        controllerAnimatronicGlitch animGlitchCtrl = null;
        animGlitchCtrl = glitchAnim.GetComponent(typeof(controllerAnimatronicGlitch)) as controllerAnimatronicGlitch;
        animGlitchCtrl.playAnim = ftog;
        if (systemGame._sceneNumber == 1) {
            animGlitchCtrl = glitchAnim2.GetComponent(typeof(controllerAnimatronicGlitch)) as controllerAnimatronicGlitch;
            animGlitchCtrl.playAnim = ftog;
        }
    }

    /// <summary>
    /// Hides every gf object first, then with tog shows one random aux object, adding gfMain for
    /// lev 2 on two of the three picks; with tog false, lev 2 keeps gfMain shown unless fin is set,
    /// and fin hides everything.
    /// </summary>
    public void nightmareGoldenFreddyFlicker(bool tog, int lev, bool fin) {
        toggleRenderers(gfAux01, false);
        toggleRenderers(gfAux02, false);
        toggleRenderers(gfAux03, false);
        toggleRenderers(gfMain, false);
        toggleLights(gfAux01, false);
        toggleLights(gfAux02, false);
        toggleLights(gfAux03, false);
        toggleLights(gfMain, false);
        if (tog) {
            int rand = (int)sysRandom.Range(1, 4);
            switch (rand) {
                case 1:
                    toggleRenderers(gfAux01, true);
                    toggleLights(gfAux01, true);
                    break;
                case 2:
                    toggleRenderers(gfAux02, true);
                    toggleLights(gfAux02, true);
                    if (lev == 2) {
                        toggleRenderers(gfMain, true);
                        toggleLights(gfMain, true);
                    }
                    break;
                case 3:
                    toggleRenderers(gfAux03, true);
                    toggleLights(gfAux03, true);
                    if (lev == 2) {
                        toggleRenderers(gfMain, true);
                        toggleLights(gfMain, true);
                    }
                    break;
            }
        } else if (lev == 2 && !fin) {
            toggleRenderers(gfMain, true);
            toggleLights(gfMain, true);
        }
    }

    /// <summary>
    /// Swaps auxObj01's texture and puts back origAuxTexture1 on restore; either way it disables
    /// the Light on cameraSurv06 and sets its killLightFor to 1. Restoring also zeroes
    /// auxTexture1Change, so the monitor sees the swap as finished.
    /// </summary>
    public void nightmareTexture1(bool toggle) {
        GameObject limit = null;
        Light limitLight = null;
        controllerCameraSurveillance limitCam = null;
        limit = GameObject.Find("cameraSurv06");
        limitLight = limit.GetComponent(typeof(Light)) as Light;
        limitLight.enabled = false;
        limitCam = limit.GetComponent(typeof(controllerCameraSurveillance)) as controllerCameraSurveillance;
        limitCam.killLightFor = 1;

        if (toggle) {
            origAuxTexture1 = auxObj01.renderer.material.GetTexture("_MainTex");
            auxObj01.renderer.material.SetTexture("_MainTex", auxTexture01);
        } else {
            auxObj01.renderer.material.SetTexture("_MainTex", origAuxTexture1);
            auxTexture1Change = 0;
        }
    }

    public void nightmareTexture2(bool toggle) {
        GameObject limit = null;
        Light limitLight = null;
        controllerCameraSurveillance limitCam = null;
        limit = GameObject.Find("cameraSurv01");
        limitLight = limit.GetComponent(typeof(Light)) as Light;
        limitLight.enabled = false;
        limitCam = limit.GetComponent(typeof(controllerCameraSurveillance)) as controllerCameraSurveillance;
        limitCam.killLightFor = 1;

        // The glitch texture goes on every renderer under auxObj02 and on auxObj03.
        if (toggle) {
            Renderer[] rAud02 = null;
            rAud02 = auxObj02.GetComponentsInChildren<Renderer>();
            foreach (Renderer r in rAud02) {
                r.material.SetTexture("_MainTex", auxTexture02);
            }
            auxObj03.renderer.material.SetTexture("_MainTex", auxTexture03);
        } else {
            // Restoring is handed off: each controllerPoster is flagged with restoreTexture
            // instead of a saved texture being set back here.
            controllerPoster[] cp02 = null;
            controllerPoster cp03 = null;
            cp02 = auxObj02.GetComponentsInChildren<controllerPoster>();
            foreach (controllerPoster cp in cp02) {
                cp.restoreTexture = true;
            }

            cp03 = auxObj03.GetComponent(typeof(controllerPoster)) as controllerPoster;
            cp03.restoreTexture = true;
        }
    }

    /// <summary>
    /// Same pattern for auxObj05 on cameraSurv09, with the restore handed to its controllerPoster.
    /// </summary>
    public void nightmareTexture5(bool toggle) {
        GameObject limit = null;
        Light limitLight = null;
        controllerCameraSurveillance limitCam = null;
        controllerPoster cp05 = null;
        limit = GameObject.Find("cameraSurv09");
        limitLight = limit.GetComponent(typeof(Light)) as Light;
        limitLight.enabled = false;
        limitCam = limit.GetComponent(typeof(controllerCameraSurveillance)) as controllerCameraSurveillance;
        limitCam.killLightFor = 1;

        if (toggle) auxObj05.renderer.material.SetTexture("_MainTex", auxTexture05);
        else {
            cp05 = auxObj05.GetComponent(typeof(controllerPoster)) as controllerPoster;
            cp05.restoreTexture = true;
        }
    }

    /// <summary>
    /// Disables the Lights on cameraSurv07 and cameraSurv03 whenever it runs, then shows either the
    /// glitch or the normal party pair and hides the other.
    /// </summary>
    public void nightmareClusterfuck(bool tog) {
        GameObject limit = null;
        Light limitLight = null;
        controllerCameraSurveillance limitCam = null;
        limit = GameObject.Find("cameraSurv07");
        limitLight = limit.GetComponent(typeof(Light)) as Light;
        limitLight.enabled = false;
        limitCam = limit.GetComponent(typeof(controllerCameraSurveillance)) as controllerCameraSurveillance;
        limitCam.killLightFor = 1;
        limit = GameObject.Find("cameraSurv03");
        limitLight = limit.GetComponent(typeof(Light)) as Light;
        limitLight.enabled = false;
        limitCam = limit.GetComponent(typeof(controllerCameraSurveillance)) as controllerCameraSurveillance;
        limitCam.killLightFor = 1;

        if (tog) {
            toggleRenderers(partyGlitch01, true);
            toggleRenderers(partyGlitch02, true);
            toggleRenderers(partyNorm01, false);
            toggleRenderers(partyNorm02, false);
        } else {
            toggleRenderers(partyGlitch01, false);
            toggleRenderers(partyGlitch02, false);
            toggleRenderers(partyNorm01, true);
            toggleRenderers(partyNorm02, true);
        }
    }

    /// <summary>
    /// Disables cameraSurv02's Light and shows a random clipping texture; there is no restore step,
    /// so the chosen texture stays until the next clippings event.
    /// </summary>
    public void nightmareClipping() {
        GameObject limit = null;
        Light limitLight = null;
        controllerCameraSurveillance limitCam = null;
        limit = GameObject.Find("cameraSurv02");
        limitLight = limit.GetComponent(typeof(Light)) as Light;
        limitLight.enabled = false;
        limitCam = limit.GetComponent(typeof(controllerCameraSurveillance)) as controllerCameraSurveillance;
        limitCam.killLightFor = 1;

        int rand = 0;
        // Roll values pair up: 1 and 5 pick the first texture, 2 and 6 the second, up to 4 and 8,
        // while 9 alone picks the fifth.
        rand = (int)sysRandom.Range(1, 10);
        switch (rand) {
            case 1:
            case 5:
                clipObj.renderer.material.SetTexture("_MainTex", clipTexture01);
                break;
            case 2:
            case 6:
                clipObj.renderer.material.SetTexture("_MainTex", clipTexture02);
                break;
            case 3:
            case 7:
                clipObj.renderer.material.SetTexture("_MainTex", clipTexture03);
                break;
            case 4:
            case 8:
                clipObj.renderer.material.SetTexture("_MainTex", clipTexture04);
                break;
            case 9:
                clipObj.renderer.material.SetTexture("_MainTex", clipTexture05);
                break;
        }
    }

    /// <summary>
    /// A video-noise pulse exists only in the main scene: it raises tempAlphaIncrease to 0.7 on the
    /// transparent camera plane's controllerVideoNoise.
    /// </summary>
    public void nightmareCamNoise() {
        switch (systemGame._sceneNumber) {
            case 0:
                break;
            case 1:
                controllerVideoNoise camVideoNoise = null;
                camVideoNoise = (controllerVideoNoise)(GameObject.Find("cameraSurvPlaneNoiseTrans").GetComponent("controllerVideoNoise"));
                camVideoNoise.tempAlphaIncrease = 0.7f;
                break;
        }
    }

    /// <summary>
    /// Switches the transparent camera plane between camTexture01 and the texture captured in
    /// nightmareCreateMain.
    /// </summary>
    public void nightmareCamTextureTrans(bool toggle) {
        if (toggle) camTr.renderer.material.SetTexture("_MainTex", camTexture01);
        else camTr.renderer.material.SetTexture("_MainTex", origCamTextureTr);
    }

    /// <summary>
    /// The glitch only shows while a camera is viewed; restoring keeps the plane visible during a
    /// camera transition.
    /// </summary>
    public void nightmareCamTextureOp(bool toggle) {
        if (toggle) {
            if (controllerSurveillance.cameraActive != 0) {
                camOp.renderer.material.SetTexture("_MainTex", camTexture02);
                camOp.renderer.enabled = true;
            }
        } else {
            camOp.renderer.material.SetTexture("_MainTex", origCamTextureOp);
            if (!controllerSurveillance.camTransition) camOp.renderer.enabled = false;
        }
    }

    public void nightmareOfficeWall(bool toggle) {
        if (toggle) {
            officeOp.renderer.enabled = true;
            officeOrig.renderer.enabled = false;
        } else {
            officeOp.renderer.enabled = false;
            officeOrig.renderer.enabled = true;
        }
    }

    /// <summary>
    /// Bumps the office plane's noise alpha on both show and restore, then swaps between
    /// camTexture01 and the captured original.
    /// </summary>
    public void nightmareOfficeTextureTrans(bool toggle) {
        controllerVideoNoise officeVideoNoise = null;
        officeVideoNoise = (controllerVideoNoise)officeTr.GetComponent("controllerVideoNoise");
        officeVideoNoise.tempAlphaIncrease = 0.7f;
        if (toggle) officeTr.renderer.material.SetTexture("_MainTex", camTexture01);
        else officeTr.renderer.material.SetTexture("_MainTex", origOfficeTextureTr);
    }

    /// <summary>
    /// Plays camera static for playCamNoiseCeil seconds of event time. In the main scene it is
    /// audible only while a camera is viewed: closing the monitor stops the track and reopening
    /// resumes it. The first start picks a fresh clip through nightmareSound(5); later restarts
    /// replay that same clip.
    /// </summary>
    public void nightmareCamSound() {
        playCamNoiseCount += Time.deltaTime;
        if (playCamNoiseCount < playCamNoiseCeil) {
            if (audioTrackCam.isPlaying) {
                if (controllerSurveillance.cameraActive == 0 && systemGame._sceneNumber == 1) audioTrackCam.Stop();
            } else {
                if (!(controllerSurveillance.cameraActive == 0 && systemGame._sceneNumber == 1)) {
                    if (!playCamNoiseCalled) {
                        nightmareSound(5);
                        playCamNoiseCalled = true;
                    } else audioTrackCam.Play();
                }
            }
        } else {
            // At the end the track stops and playCamNoise clears, so the monitors stop calling
            // this.
            if (audioTrackCam.isPlaying) audioTrackCam.Stop();
            playCamNoise = false;
        }
    }

    /// <summary>
    /// Plays a random clip from group lev (0 glitch, 1 short, 2 major, 4 light, 5 camera) on the
    /// next rotating track, or on the camera track for 5.
    /// </summary>
    public void nightmareSound(int lev) {

        // lastClip starts equal to the previous pick, so the redraw loop below runs at least once
        // and repeats until it gets a different index; the same index never comes twice in a row,
        // across all groups and tracks.
        int lastClip = lastClipPlayed;
        AudioSource tmpAudio = null;
        if (lev != 5) {
            audioAt++;
            // Round robin: with 5 tracks audioAt cycles 1, 2, 3, 4, 5, 1, so a new clip only cuts
            // off the one started five calls earlier; the title setup cycles through 3.
            if (audioAt > audioTracks) audioAt = 1;
            switch (audioAt) {
                case 1:
                    tmpAudio = audioTrack1;
                    break;
                case 2:
                    tmpAudio = audioTrack2;
                    break;
                case 3:
                    tmpAudio = audioTrack3;
                    break;
                case 4:
                    tmpAudio = audioTrack4;
                    break;
                case 5:
                    tmpAudio = audioTrack5;
                    break;
            }
        } else tmpAudio = audioTrackCam;

        while (lastClipPlayed == lastClip) lastClip = (int)sysRandom.Range(1, 6);
        lastClipPlayed = lastClip;
        switch (lev) {
            case 0:
                switch (lastClip) {
                    case 1:
                        tmpAudio.clip = glitchNoise01;
                        break;
                    case 2:
                        tmpAudio.clip = glitchNoise02;
                        break;
                    case 3:
                        tmpAudio.clip = glitchNoise03;
                        break;
                    case 4:
                        tmpAudio.clip = glitchNoise04;
                        break;
                    case 5:
                        tmpAudio.clip = glitchNoise05;
                        break;
                }
                break;
            case 1:
                switch (lastClip) {
                    case 1:
                        tmpAudio.clip = shortClip01;
                        break;
                    case 2:
                        tmpAudio.clip = shortClip02;
                        break;
                    case 3:
                        tmpAudio.clip = shortClip03;
                        break;
                    case 4:
                        tmpAudio.clip = shortClip04;
                        break;
                    case 5:
                        tmpAudio.clip = shortClip05;
                        break;
                }
                break;
            case 2:
                switch (lastClip) {
                    case 1:
                        tmpAudio.clip = majClip01;
                        break;
                    case 2:
                        tmpAudio.clip = majClip02;
                        break;
                    case 3:
                        tmpAudio.clip = majClip03;
                        break;
                    case 4:
                        tmpAudio.clip = majClip04;
                        break;
                    case 5:
                        tmpAudio.clip = majClip05;
                        break;
                }
                break;
            case 4:
                switch (lastClip) {
                    case 1:
                        tmpAudio.clip = lightNoise01;
                        break;
                    case 2:
                        tmpAudio.clip = lightNoise02;
                        break;
                    case 3:
                        tmpAudio.clip = lightNoise03;
                        break;
                    case 4:
                        tmpAudio.clip = lightNoise04;
                        break;
                    case 5:
                        tmpAudio.clip = lightNoise05;
                        break;
                }
                break;
            case 5:
                switch (lastClip) {
                    case 1:
                        tmpAudio.clip = camNoise01;
                        break;
                    case 2:
                        tmpAudio.clip = camNoise02;
                        break;
                    case 3:
                        tmpAudio.clip = camNoise03;
                        break;
                    case 4:
                        tmpAudio.clip = camNoise04;
                        break;
                    case 5:
                        tmpAudio.clip = camNoise05;
                        break;
                }
                break;
        }
        tmpAudio.Play();
        if (lev == 5) Debug.Log("GF: Trigerred audio type " + lev + " pick #" + lastClip + " camera track");
        else Debug.Log("GF: Trigerred audio type " + lev + " pick #" + lastClip + " track " + audioAt);
    }

    /// <summary>
    /// Flickers both office lights for lightFxCeil seconds, redrawing each intensity every
    /// trollLightRate seconds, then restores them: to 0 without power, otherwise to the intensities
    /// cached in Start.
    /// </summary>
    public void nightmareLight() {
        lightFxCount += Time.deltaTime;
        // Without power the flicker range drops to 0 to 0.5; the public fields are overwritten, so
        // the lower range persists for later flickers.
        if (!systemPower.hasPower) {
            trollLightIntFloor = 0;
            trollLightIntCeil = 0.5f;
        }
        if (lightFxCount < lightFxCeil) {
            lightFxTrollCount += Time.deltaTime;
            if (lightFxTrollCount >= trollLightRate) {
                lightMainComp.intensity = sysRandom.Range(trollLightIntFloor, trollLightIntCeil);
                lightAuxComp.intensity = sysRandom.Range(trollLightIntFloor, trollLightIntCeil);
                lightFxTrollCount = 0;
            }
        } else {
            trollLight = false;
            lightFxCount = 0;
            if (!systemPower.hasPower) {
                lightMainComp.intensity = 0;
                lightAuxComp.intensity = 0;
            } else {
                lightMainComp.intensity = origLightInt;
                lightAuxComp.intensity = origLightAuxInt;
            }
        }
    }

    /// <summary>
    /// Grants activity: in scene 0 for mouse movement (per second, per axis) and clicks; in scene 1
    /// for each door closing, light switching on or camera change, found by comparing with the
    /// previous frame's state.
    /// </summary>
    public void processActivity() {
        switch (systemGame._sceneNumber) {
            case 0:
                if (Input.GetAxis("Mouse Y") > 0 || Input.GetAxis("Mouse Y") < 0) incActivity(actMoveGrantSec * Time.deltaTime);
                if (Input.GetAxis("Mouse X") > 0 || Input.GetAxis("Mouse X") < 0) incActivity(actMoveGrantSec * Time.deltaTime);
                if (systemControls.actionPressed) incActivity(actClickGrant);
                break;
            case 1:
                // Only the change to closed or on earns a grant; opening or switching off just
                // updates the stored state.
                if (lastLeftDoor != controllerDoor.closeLeftDoor) {
                    if (controllerDoor.closeLeftDoor) incActivity(actSwitchGrant);
                    lastLeftDoor = controllerDoor.closeLeftDoor;
                }
                if (lastRightDoor != controllerDoor.closeRightDoor) {
                    if (controllerDoor.closeRightDoor) incActivity(actSwitchGrant);
                    lastRightDoor = controllerDoor.closeRightDoor;
                }
                if (controllerLight.leftLightActive != lastLeftLight) {
                    if (controllerLight.leftLightActive) incActivity(actSwitchGrant);
                    lastLeftLight = controllerLight.leftLightActive;
                }
                if (controllerLight.rightLightActive != lastRightLight) {
                    if (controllerLight.rightLightActive) incActivity(actSwitchGrant);
                    lastRightLight = controllerLight.rightLightActive;
                }
                // Any camera change, including opening or closing the monitor, earns actCamGrant.
                if (controllerSurveillance.cameraActive != lastCamActive) {
                    if (lastCamActive == 0) incActivity(actCamGrant);
                    else incActivity(actCamGrant);
                    lastCamActive = controllerSurveillance.cameraActive;
                }
                break;
        }
    }

    /// <summary>
    /// Example with defaults: at 0.9, a 0.2 switch grant is capped at 1.
    /// </summary>
    public void incActivity(float incVal) {
        playerActivity += incVal;
        if (playerActivity >= playerActivityMax) playerActivity = playerActivityMax;
    }

    /// <summary>
    /// Frame-rate independent decay: 0.05 per second by default, so a full score of 1 drains in 20
    /// s.
    /// </summary>
    public void decayActivity() {
        playerActivity -= playerActivityDecay*Time.deltaTime;
        if (playerActivity < 0) playerActivity = 0;
    }

    /// <summary>
    /// Enables or disables every Renderer on obj and its active children; GetComponentsInChildren
    /// includes obj itself.
    /// </summary>
    public void toggleRenderers(GameObject obj, bool tog) {
        Renderer[] rends = obj.GetComponentsInChildren<Renderer>();
        foreach (Renderer r in rends) {
            r.enabled = tog;
        }
    }

    /// <summary>
    /// Same for Light components; the show and hide paths call both so a shown object is also lit.
    /// </summary>
    public void toggleLights(GameObject obj, bool tog) {
        Light[] lights = obj.GetComponentsInChildren<Light>();
        foreach (Light l in lights) {
            l.enabled = tog;
        }
    }
}
