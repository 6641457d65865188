/*
 * Drives the random scare events of a night. Each frame it turns player input into an activity
 * score that decays over time and counts down an initial hold. After that, every nightmareRate
 * seconds it rolls drawNightmare, whose odds rise as activity falls. Events set countdown fields;
 * the per-scene monitor methods tick those down each frame, flicker textures, lights and sounds
 * while they run, and restore the originals at zero. Some events arm deathTimer with a
 * deathObjective, and monitorDeath then checks that objective and can end the game by setting
 * systemGame.gameState to 2. Start must run before Update, since it caches the lights, audio
 * tracks and random source the other methods use and resets the static flags shared with other
 * scripts.
 */
using UnityEngine;

[System.Serializable]
public partial class systemNightmare : MonoBehaviour {
    /// <summary>
    /// When true, Update skips monitorDeath, and since monitorDeath is the only place deathTimer
    /// counts down, an armed death timer then stays above zero.
    /// </summary>
    public bool noNightmareDeath;
    /// <summary>
    /// When true, Start overrides the draw odds with fixed high values and Update logs a warning
    /// every frame.
    /// </summary>
    public bool nightmareMax;
    /// <summary>
    /// A nonzero value makes nightmareCreateMain run a single event of exactly this type instead of
    /// a random pick; lockNightmareCam does the same for which hidden camera switch case 12 shows.
    /// </summary>
    public int lockNightmare;
    public int lockNightmareCam;
    /// <summary>
    /// Base odds for the three draw stages in drawNightmare; each is multiplied by the activity
    /// bias and compared with a fresh draw from sysRandom.Range(1, 100), so a value of 5 at bias 1
    /// passes only on draws of 5 or less.
    /// </summary>
    public float nightmareLikely = 5;
    public float nightmareMajor = 5;
    public float nightmareHallucinate = 10;
    /// <summary>
    /// Threshold for the extra flicker that type 8 events add, compared directly with a draw from
    /// sysRandom.Range(1, 100) without the activity bias.
    /// </summary>
    public float nightmareHallucinateFreddy = 15;
    /// <summary>
    /// Seconds of unpaused, sequence-free play between draws; nightmareCounter accumulates toward
    /// it and is zeroed after each draw attempt, hit or miss.
    /// </summary>
    public float nightmareRate = 5;
    private float nightmareCounter;
    /// <summary>
    /// Seconds after Start before any draws or monitoring run; the title setup swaps in holdVRTimer
    /// under VR.
    /// </summary>
    public float holdTimer = 12;
    public float holdVRTimer = 20;
    /// <summary>
    /// Activity score kept between 0 and playerActivityMax: incActivity raises it and clamps at the
    /// max, decayActivity lowers it by playerActivityDecay per second and clamps at 0.
    /// </summary>
    private float playerActivity;
    private float playerAverage = 0.5f;
    private float playerAverageSummer = 1;
    private int iterations;
    public float playerActivityMax = 1;
    public float playerActivityDecay = 0.05f;
    /// <summary>
    /// Activity grants: actMoveGrantSec is scaled by frame time for each mouse axis that moved, the
    /// others are flat amounts added once per click, switch-on or camera change.
    /// </summary>
    public float actMoveGrantSec = 0.05f;
    public float actClickGrant = 0.1f;
    public float actSwitchGrant = 0.2f;
    public float actCamGrant = 0.1f;
    /// <summary>
    /// drawNightmare maps activity linearly onto a multiplier between these two: activity 0 gives
    /// activityNightmareBias (1.3 by default), activity 1 gives activityNightmareBiasFloor (0.7),
    /// so idle players see more events.
    /// </summary>
    public float activityNightmareBias = 1.3f;
    public float activityNightmareBiasFloor = 0.7f;
    [System.NonSerialized]
    public static int nightmareCamera;
    /// <summary>
    /// Previous frame's door, light and camera states, so processActivity grants activity on
    /// changes rather than on every frame a door stays shut.
    /// </summary>
    private bool lastLeftDoor;
    private bool lastRightDoor;
    private bool lastLeftLight;
    private bool lastRightLight;
    private int lastCamActive;
    /// <summary>
    /// Seconds the draw counter stays frozen after a draw that produced an event.
    /// </summary>
    public float pauseAfterNightmare = 9;
    private float pauseCounter;
    private bool pauseNightmares;
    public GameObject lightMain;
    public GameObject lightAux;
    public GameObject camOp;
    public GameObject camTr;
    public GameObject officeTr;
    public GameObject officeOp;
    public GameObject officeOrig;
    private bool camFetched;
    public GameObject auxObj01;
    public GameObject auxObj02;
    public GameObject auxObj03;
    public GameObject auxObj04;
    public GameObject auxObj05;
    public GameObject clipObj;
    public GameObject gfMinor;
    public GameObject gfAux01;
    public GameObject gfAux02;
    public GameObject gfAux03;
    public GameObject gfDeath;
    private controllerAnimatronic gfDeathCtrl;
    public GameObject gfMain;
    public GameObject pfMain;
    public GameObject glitchAnim;
    public GameObject glitchAnim2;
    public GameObject partyNorm01;
    public GameObject partyNorm02;
    public GameObject partyGlitch01;
    public GameObject partyGlitch02;
    public int nightmareAffectCameras = 6;
    public AudioClip shortClip01;
    public AudioClip shortClip02;
    public AudioClip shortClip03;
    public AudioClip shortClip04;
    public AudioClip shortClip05;
    public AudioClip majClip01;
    public AudioClip majClip02;
    public AudioClip majClip03;
    public AudioClip majClip04;
    public AudioClip majClip05;
    public AudioClip lightNoise01;
    public AudioClip lightNoise02;
    public AudioClip lightNoise03;
    public AudioClip lightNoise04;
    public AudioClip lightNoise05;
    public AudioClip camNoise01;
    public AudioClip camNoise02;
    public AudioClip camNoise03;
    public AudioClip camNoise04;
    public AudioClip camNoise05;
    public AudioClip glitchNoise01;
    public AudioClip glitchNoise02;
    public AudioClip glitchNoise03;
    public AudioClip glitchNoise04;
    public AudioClip glitchNoise05;
    public Texture auxTexture01;
    public Texture auxTexture02;
    public Texture auxTexture03;
    public Texture auxTexture04;
    public Texture auxTexture05;
    public Texture camTexture01;
    public Texture camTexture02;
    public GameObject camSecretSwitch1;
    public GameObject camSecretSwitch2;
    public GameObject camSecretSwitch3;
    public GameObject camSecretSwitch4;
    public Texture clipTexture01;
    public Texture clipTexture02;
    public Texture clipTexture03;
    public Texture clipTexture04;
    public Texture clipTexture05;
    /// <summary>
    /// Textures captured before a glitch texture is applied, so the restore paths can put the
    /// original back.
    /// </summary>
    private Texture origAuxTexture1;
    private Texture origAuxTexture2;
    private Texture origAuxTexture3;
    private Texture origCamTextureOp;
    private Texture origCamTextureTr;
    private Texture origClipTexture;
    private Texture origOfficeTextureTr;
    /// <summary>
    /// Clip index last chosen by nightmareSound, which redraws until it gets a different one.
    /// </summary>
    private int lastClipPlayed;
    /// <summary>
    /// Light flicker: for trollLightBase times the event level seconds, each light's intensity is
    /// redrawn between the floor and ceiling every trollLightRate seconds.
    /// </summary>
    public float trollLightBase = 3;
    public float trollLightIntFloor = 0.1f;
    public float trollLightIntCeil = 0.6f;
    public float trollLightRate = 0.05f;
    private bool trollLight;
    private Light lightMainComp;
    private Light lightAuxComp;
    private float origLightInt;
    private float origLightAuxInt;
    private float lightFxCount;
    private float lightFxTrollCount;
    private float lightFxCeil;
    private AudioSource audioTrack1;
    private AudioSource audioTrack2;
    private AudioSource audioTrack3;
    private AudioSource audioTrack4;
    private AudioSource audioTrack5;
    private AudioSource audioTrackCam;
    /// <summary>
    /// Number of rotating AudioSources nightmareSound cycles through: 5 in the main setup, 3 in the
    /// title setup; audioAt holds the last one used.
    /// </summary>
    private int audioTracks = 5;
    private int audioAt;
    /// <summary>
    /// Camera static: while playCamNoise is set, nightmareCamSound runs it until playCamNoiseCount
    /// reaches playCamNoiseCeil, and playCamNoiseCalled records whether a clip has already been
    /// chosen for this event.
    /// </summary>
    private bool playCamNoise;
    public int playCamNoiseBase = 3;
    private float playCamNoiseCeil;
    private float playCamNoiseCount;
    private bool playCamNoiseCalled;
    /// <summary>
    /// Extra video-noise pulses: playCamVideoNoise counts the pulses still owed, fired one every
    /// playCamVideoNoisePeriod seconds by monitorSceneMain.
    /// </summary>
    public int playCamVideoNoiseBase = 1;
    public float playCamVideoNoisePeriod = 3;
    private int playCamVideoNoise;
    private float playCamVideoNoiseCount;
    /// <summary>
    /// Seconds left on the poster-style texture swaps; 0 means idle, and nightmareRun only starts
    /// one of these when its timer is 0.
    /// </summary>
    private float auxTexture1Change;
    private float auxTexture2Change;
    private float auxTexture5Change;
    /// <summary>
    /// Each Change field is the seconds left on a flickering effect and each Count field
    /// accumulates frame time; when a Count reaches its Rate the monitor re-rolls between glitch
    /// and original texture, so a 0.01 s rate re-rolls on almost every frame.
    /// </summary>
    private float camTexture1Change;
    private float camTexture1Count;
    public float cameraTextureTrRate = 0.01f;
    private float camTexture2Change;
    private float camTexture2Count;
    public float cameraTextureOpRate = 0.01f;
    private float officeTextureChange;
    private float officeTextureCount;
    public float officeTextureTrRate = 0.01f;
    private float officeWallChange;
    private float officeWallCount;
    public float officeWallRate = 0.01f;
    /// <summary>
    /// Seconds left on the flicker of the gf objects; gfHalluMajor keeps gfMain shown between
    /// flickers and is cleared once gfHallu is 0.
    /// </summary>
    private float gfHallu;
    private float gfHalluCount;
    private bool gfHalluMajor;
    public float gfHalluRate = 0.2f;
    /// <summary>
    /// Activity death check: deathTimerStart seconds to gain deathActivityTolerance activity; each
    /// pass raises the tolerance by deathActivityToleranceInc, capped at
    /// deathActivityToleranceCeil.
    /// </summary>
    public float deathTimerStart = 4;
    public float deathActivityTolerance = 0.3f;
    public float deathActivityToleranceInc = 0.05f;
    public float deathActivityToleranceCeil = 0.6f;
    /// <summary>
    /// Seconds left on the armed death check; Update only calls monitorDeath while it is above 0,
    /// and clears imKillingHim otherwise.
    /// </summary>
    private float deathTimer;
    private float deathActivityStart;
    private float deathActivityEnd;
    /// <summary>
    /// Which check monitorDeath applies: "activity", "sequence", "title" or "purple".
    /// </summary>
    private string deathObjective = string.Empty;
    private bool deathFinished;
    [System.NonSerialized]
    public static bool imKillingHim;
    [System.NonSerialized]
    public static bool iKilledHim;
    private MyRandom sysRandom;
    private float animGlitchCount;
    private float animGlitchSubCount;
    private float animGlitchRate = 0.8f;
    private float camSecretCount;
    private bool audioPlayed;
    /// <summary>
    /// Seconds left before the pfMain objects are hidden again.
    /// </summary>
    private float showPurpleFreddy;
    /// <summary>
    /// Seconds spent on camera 5 during a purple check, draining while looking away; reaching
    /// dieFromPurple ends the game.
    /// </summary>
    private float staredAtPurple;
    public float dieFromPurple = 5;
    /// <summary>
    /// Seconds left before the party objects switch back from their glitch versions.
    /// </summary>
    private float showClusterfuck;
    private bool showingClusterfuck;
    /// <summary>
    /// Seconds spent watching certain effects on their cameras; reaching specialStareLimit sets
    /// forceCamSeven so the next main-scene event becomes type 12.
    /// </summary>
    private float specialStareTimer;
    private bool forceCamSeven;
    private float specialStareLimit = 5;
    /// <summary>
    /// One-shot flag so the log about a running sequence prints only once after Start.
    /// </summary>
    private bool abortStopNoMoreArrestZero = true;
    [System.NonSerialized]
    public static bool immediateKill;

    [System.NonSerialized]
    public static string nightmareTally = string.Empty;
    // Use this for initialization
    void Start() {
        playCamNoise = false;
        playerActivity = 0;
        lastLeftDoor = false;
        lastRightDoor = false;
        lastLeftLight = false;
        lastRightLight = false;
        lastCamActive = 0;
        lightFxCount = 0;
        lightFxCeil = trollLightBase;
        playCamNoiseCeil = playCamNoiseBase;
        playCamVideoNoise = 0;
        playCamVideoNoiseCount = 0;
        playCamNoiseCalled = false;
        trollLight = false;
        playCamNoiseCount = 0;
        camTexture1Change = 0;
        camTexture1Count = 0;
        auxTexture1Change = 0;
        auxTexture2Change = 0;
        camFetched = false;
        officeTextureChange = 0;
        officeTextureCount = 0;
        officeWallChange = 0;
        officeWallCount = 0;
        gfHallu = 0;
        gfHalluCount = 0;
        gfHalluMajor = false;
        deathTimer = 0;
        deathActivityStart = 0;
        deathActivityEnd = 0;
        deathObjective = string.Empty;
        deathFinished = false;
        iKilledHim = false;
        nightmareCamera = 0;
        camSecretCount = 0;
        showPurpleFreddy = 0;
        staredAtPurple = 0;
        specialStareTimer = 0;
        forceCamSeven = false;
        abortStopNoMoreArrestZero = true;
        immediateKill = false;
        nightmareTally = string.Empty;
        showClusterfuck = 0;
        showingClusterfuck = false;
        imKillingHim = false;
        systemNightmareSequence._sequenceNumber = 0;

        // MyRandom must sit on the same GameObject; every roll except case 12's switch choice goes
        // through it.
        sysRandom = (MyRandom) GetComponent(typeof(MyRandom));

        // Debug override: near-certain draws and hallucinations, with the major stage disabled.
        if (nightmareMax) {
            nightmareLikely = 100;
            nightmareMajor = 0;
            nightmareHallucinate = 75;
        }
        nightmareCounter = 0;

        // Original intensities, restored by nightmareLight when a flicker ends with power on.
        lightMainComp = lightMain.GetComponent(typeof(Light)) as Light;
        lightAuxComp = lightAux.GetComponent(typeof(Light)) as Light;
        origLightInt = lightMainComp.intensity;
        origLightAuxInt = lightAuxComp.intensity;

        // The kill objects are found by name, with a separate object under VR, and hidden until a
        // death check fires.
        if (systemGame._isVirtualReality) gfDeath = GameObject.Find("animGoldenFreddyKillVR");
        else gfDeath = GameObject.Find("animGoldenFreddyKill");

        toggleRenderers(gfDeath, false);
        toggleLights(gfDeath, false);

        // Scene 0 gets the title setup and scene 1 the main setup; any other scene number gets
        // neither, leaving the audio tracks unset.
        int scene = systemGame._sceneNumber;
        switch (scene) {
            case 0:
                initSceneTitle();
                break;
            case 1:
                StartCoroutine(initSceneMain());
                break;
        }
    }

    /// <summary>
    /// Main-scene setup: caches six AudioSources and resets the visible set to the normal party
    /// objects with all gf objects hidden.
    /// </summary>
    public System.Collections.IEnumerator initSceneMain() {
        audioTracks = 5;
        audioAt = 0;

        // Relies on at least six AudioSources on this GameObject in component order: the first
        // five rotate for event sounds and the sixth plays camera static.
        Component[] aSources = GetComponents(typeof(AudioSource));
        audioTrack1 = aSources[0] as AudioSource;
        audioTrack2 = aSources[1] as AudioSource;
        audioTrack3 = aSources[2] as AudioSource;
        audioTrack4 = aSources[3] as AudioSource;
        audioTrack5 = aSources[4] as AudioSource;
        audioTrackCam = aSources[5] as AudioSource;

        toggleRenderers(partyGlitch01, false);
        toggleRenderers(partyGlitch02, false);
        toggleRenderers(partyNorm01, true);
        toggleRenderers(partyNorm02, true);
        toggleRenderers(gfAux01, false);
        toggleRenderers(gfAux02, false);
        toggleRenderers(gfAux03, false);
        toggleRenderers(gfMain, false);
        toggleLights(gfAux01, false);
        toggleLights(gfAux02, false);
        toggleLights(gfAux03, false);
        toggleLights(gfMain, false);

        // The hidden camera switches are looked up only after this 0.1 s wait, so they stay unset
        // for that moment; at its default, holdTimer keeps events from running that early.
        yield return new WaitForSeconds(0.1f);

        camSecretSwitch1 = GameObject.Find("camHit13");
        camSecretSwitch2 = GameObject.Find("camHit14");
        camSecretSwitch3 = GameObject.Find("camHit15");
        camSecretSwitch4 = GameObject.Find("camHit16");
    }

    /// <summary>
    /// Title setup: three rotating tracks plus a camera track, so at least four AudioSources are
    /// needed.
    /// </summary>
    public void initSceneTitle() {
        audioTracks = 3;
        audioAt = 0;
        Component[] aSources = GetComponents(typeof(AudioSource));
        audioTrack1 = aSources[0] as AudioSource;
        audioTrack2 = aSources[1] as AudioSource;
        audioTrack3 = aSources[2] as AudioSource;
        audioTrackCam = aSources[3] as AudioSource;

        // Under VR the longer holdVRTimer delay replaces holdTimer, but only in the title setup.
        if (systemGame._isVirtualReality) holdTimer = holdVRTimer;
    }

    // Update is called once per frame
    void Update() {
        if (nightmareMax) Debug.Log("To the developer: You are an idiot! (Unless you mean nightmare max to be on!)");
        processActivity();
        decayActivity();
        iterations++;
        playerAverageSummer += playerActivity;
        playerAverage = playerAverageSummer/(iterations + 1);

        // The hold counts down once and clamps at 0, logging the moment draws become possible.
        if (holdTimer > 0) {
            holdTimer -= Time.deltaTime;
            if (holdTimer <= 0) {
                holdTimer = 0;
                Debug.Log("GF: Will start after " + nightmareRate + "s countdown");
            }
        }

        if ((systemGame.gameState == 1) && holdTimer <= 0) {
            bool seqActive = false;
            if (systemNightmareSequence._sequenceNumber != 0) seqActive = true;

            // While a nightmare sequence runs (_sequenceNumber nonzero), neither the draw counter
            // nor the pause counter advances.
            if (!seqActive) {
                if (!pauseNightmares) {
                    nightmareCounter += Time.deltaTime;
                    // Example with defaults: a draw every 5 s; after an event the 9 s pause runs
                    // and then the 5 s count restarts from 0, so the next draw comes 14 s later at
                    // the earliest. During a death check the draw is skipped but the counter still
                    // resets.
                    if (nightmareCounter >= nightmareRate) {
                        if (!imKillingHim) drawNightmare();
                        nightmareCounter = 0;
                    }
                } else {
                    pauseCounter += Time.deltaTime;
                    if (pauseCounter >= pauseAfterNightmare) {
                        pauseCounter = 0;
                        pauseNightmares = false;
                        Debug.Log("GF: Will resume from " + pauseAfterNightmare + "s pause after " + nightmareRate + "s countdown");
                    }
                }
            } else if (abortStopNoMoreArrestZero) {
                Debug.Log("GF: ABORT AND STOP FUCKING UP THE NSEQ SCRIPT");
                abortStopNoMoreArrestZero = false;
            }

            // Per-scene monitors tick the effect timers started by nightmareRun and restore
            // objects when they expire.
            int scene = systemGame._sceneNumber;
            switch (scene) {
                case 0:
                    monitorSceneTitle();
                    break;
                case 1:
                    monitorSceneMain();
                    break;
            }

            // monitorDeath is the only thing that counts deathTimer down, so it must run every
            // frame the timer is armed.
            if (deathTimer > 0) {
                if (!noNightmareDeath) monitorDeath();
            } else imKillingHim = false;
        }

        // Handled outside the gameState check so the kill lands even when the game is not in its
        // playing state.
        if (immediateKill) {
            Debug.Log("GF: Received request to immediately kill! GAVE OVAH!");
            toggleRenderers(gfDeath, true);
            toggleLights(gfDeath, true);
            nightmareGoldenFreddyFlicker(false, 0, true);
            gfDeath.audio.Play();
            systemGame.gameOverDelay = 5;
            systemGame.gameState = 2;
            iKilledHim = true;
            immediateKill = false;
        }
    }

    /// <summary>
    /// Title-scene monitor: only light flicker, camera sound, the transparent camera texture and
    /// the animatronic glitch run here.
    /// </summary>
    public void monitorSceneTitle() {
        if (trollLight) nightmareLight();
        if (playCamNoise) nightmareCamSound();

        int rand = 0;
        // While the timer runs, every cameraTextureTrRate seconds a roll from sysRandom.Range(1,
        // 11) below 5 shows the glitch texture and anything else the original; at expiry the
        // original is forced back.
        if (camTexture1Change > 0) {
            camTexture1Change -= Time.deltaTime;
            camTexture1Count += Time.deltaTime;
            if (camTexture1Count >= cameraTextureTrRate) {
                rand = (int) sysRandom.Range(1, 11);
                if (rand < 5) nightmareCamTextureTrans(true);
                else nightmareCamTextureTrans(false);
                camTexture1Count = 0;
            }
            if (camTexture1Change <= 0) {
                Debug.Log("GF: Restoring camera texture object 1");
                nightmareCamTextureTrans(false);
                camTexture1Change = 0;
                camTexture1Count = 0;
            }
        }

        // animGlitchSubCount makes the glitch start only once at the beginning of the window; it
        // is stopped and both counters reset when animGlitchCount runs out.
        if (animGlitchCount > 0) {
            animGlitchCount -= Time.deltaTime;
            if (animGlitchCount > 0) {
                if (animGlitchSubCount == 0) {
                    nightmareAnimatronicGlitch(true);
                    animGlitchSubCount = 1;
                }
            } else {
                nightmareAnimatronicGlitch(false);
                animGlitchCount = 0;
                animGlitchSubCount = 0;
            }
        }
    }

    /// <summary>
    /// Main-scene monitor: ticks every timed effect, enforces the hidden camera switch, picks up
    /// running sequences and turns long stares into forceCamSeven.
    /// </summary>
    public void monitorSceneMain() {

        if (trollLight) nightmareLight();
        if (playCamNoise) nightmareCamSound();

        // One video-noise pulse fires when the event starts, so these are the remaining pulses,
        // spaced by playCamVideoNoisePeriod.
        if (playCamVideoNoise > 0) {
            playCamVideoNoiseCount += Time.deltaTime;
            if (playCamVideoNoiseCount >= playCamVideoNoisePeriod) {
                nightmareCamNoise();
                playCamVideoNoise--;
                playCamVideoNoiseCount = 0;
            }
        }

        // While the aux texture swap shows, time spent viewing camera 6 counts toward
        // specialStareTimer; cameras 1 and 9 play the same role for the next two swaps.
        if (auxTexture1Change > 0) {
            auxTexture1Change -= Time.deltaTime;
            if (controllerSurveillance.cameraActive == 6) specialStareTimer += Time.deltaTime;
            if (auxTexture1Change <= 0) {
                Debug.Log("GF: Restoring aux texture object 1");
                nightmareTexture1(false);
            }
        }

        if (auxTexture2Change > 0) {
            auxTexture2Change -= Time.deltaTime;
            if (controllerSurveillance.cameraActive == 1) specialStareTimer += Time.deltaTime;
            if (auxTexture2Change <= 0) {
                Debug.Log("GF: Restoring aux texture object 2");
                nightmareTexture2(false);
                auxTexture2Change = 0;
            }
        }

        if (auxTexture5Change > 0) {
            auxTexture5Change -= Time.deltaTime;
            if (controllerSurveillance.cameraActive == 9) specialStareTimer += Time.deltaTime;
            if (auxTexture5Change <= 0) {
                Debug.Log("GF: Restoring aux texture object 5");
                nightmareTexture5(false);
                auxTexture5Change = 0;
            }
        }

        int rand = 0;
        // Same re-roll pattern as the title monitor; the opaque camera, office texture and office
        // wall effects below use it too, the wall with a higher show threshold (below 7).
        if (camTexture1Change > 0) {
            camTexture1Change -= Time.deltaTime;
            camTexture1Count += Time.deltaTime;
            if (camTexture1Count >= cameraTextureTrRate) {
                rand = (int) sysRandom.Range(1, 11);
                if (rand < 5) nightmareCamTextureTrans(true);
                else nightmareCamTextureTrans(false);
                camTexture1Count = 0;
            }
            if (camTexture1Change <= 0) {
                Debug.Log("GF: Restoring camera texture object 1");
                nightmareCamTextureTrans(false);
                camTexture1Change = 0;
                camTexture1Count = 0;
            }
        }

        if (camTexture2Change > 0) {
            camTexture2Change -= Time.deltaTime;
            camTexture2Count += Time.deltaTime;
            if (camTexture2Count >= cameraTextureOpRate) {
                rand = (int) sysRandom.Range(1, 11);
                if (rand < 5) nightmareCamTextureOp(true);
                else nightmareCamTextureOp(false);
                camTexture2Count = 0;
            }
            if (camTexture2Change <= 0) {
                Debug.Log("GF: Restoring camera texture object 2");
                nightmareCamTextureOp(false);
                camTexture2Change = 0;
                camTexture2Count = 0;
            }
        }

        if (officeTextureChange > 0) {
            officeTextureChange -= Time.deltaTime;
            officeTextureCount += Time.deltaTime;
            if (officeTextureCount >= officeTextureTrRate) {
                rand = (int) sysRandom.Range(1, 11);
                if (rand < 5) nightmareOfficeTextureTrans(true);
                else nightmareOfficeTextureTrans(false);
                officeTextureCount = 0;
            }
            if (officeTextureChange <= 0) {
                Debug.Log("GF: Restoring office texture object 1");
                nightmareOfficeTextureTrans(false);
                officeTextureChange = 0;
                officeTextureCount = 0;
            }
        }

        if (officeWallChange > 0) {
            officeWallChange -= Time.deltaTime;
            officeWallCount += Time.deltaTime;
            if (officeWallCount >= officeWallRate) {
                rand = (int) sysRandom.Range(1, 11);
                if (rand < 7) nightmareOfficeWall(true);
                else nightmareOfficeWall(false);
                officeWallCount = 0;
            }
            if (officeWallChange <= 0) {
                Debug.Log("GF: Restoring office wall");
                nightmareOfficeWall(false);
                officeWallChange = 0;
                officeWallCount = 0;
            }
        }

        // halluLev 2 in major mode makes the flicker keep gfMain visible between rolls; every
        // gfHalluRate seconds a roll below 6 shows one random aux object.
        if (gfHallu > 0) {
            int halluLev = 1;
            if (gfHalluMajor) halluLev = 2;

            gfHallu -= Time.deltaTime;
            gfHalluCount += Time.deltaTime;
            if (gfHalluCount >= gfHalluRate) {
                rand = (int) sysRandom.Range(1, 11);
                if (rand < 6) nightmareGoldenFreddyFlicker(true, halluLev, false);
                else nightmareGoldenFreddyFlicker(false, halluLev, false);
                gfHalluCount = 0;
            }
            // At expiry fin is true, which hides every gf object including gfMain.
            if (gfHallu <= 0) {
                Debug.Log("GF: Restoring office wall");
                nightmareGoldenFreddyFlicker(false, halluLev, true);
                gfHallu = 0;
                gfHalluCount = 0;
            }
        } else gfHalluMajor = false;

        if (animGlitchCount > 0) {
            animGlitchCount -= Time.deltaTime;
            if (animGlitchCount > 0) {
                if (animGlitchSubCount == 0) {
                    nightmareAnimatronicGlitch(true);
                    animGlitchSubCount = 1;
                }
            } else {
                nightmareAnimatronicGlitch(false);
                animGlitchCount = 0;
                animGlitchSubCount = 0;
            }
        }

        // While the switch window runs and a camera is viewed outside a sequence, the chosen
        // switch (nightmareCamera 13 to 16 maps to switch 1 to 4) is forced visible and the other
        // three hidden every frame, so anything else toggling them is overridden.
        if (camSecretCount > 0) {
            camSecretCount -= Time.deltaTime;
            if (controllerSurveillance.cameraActive != 0 && systemNightmareSequence._sequenceNumber == 0) {
                switch (nightmareCamera) {
                    case 13:
                        if (!camSecretSwitch1.renderer.enabled) {
                            camSecretSwitch1.renderer.enabled = true;
                            Debug.Log("GF: FORCE Show HCS 1 (Stupid Uniturd " + systemNightmareSequence._sequenceNumber + ")");
                        }
                        if (camSecretSwitch2.renderer.enabled) {
                            camSecretSwitch2.renderer.enabled = false;
                            Debug.Log("GF: FORCE HIDE HCS 2 (Stupid Uniturd " + systemNightmareSequence._sequenceNumber + ")");
                        }
                        if (camSecretSwitch3.renderer.enabled) {
                            camSecretSwitch3.renderer.enabled = false;
                            Debug.Log("GF: FORCE HIDE HCS 3 (Stupid Uniturd " + systemNightmareSequence._sequenceNumber + ")");
                        }
                        if (camSecretSwitch4.renderer.enabled) {
                            camSecretSwitch4.renderer.enabled = false;
                            Debug.Log("GF: FORCE HIDE HCS 4 (Stupid Uniturd " + systemNightmareSequence._sequenceNumber + ")");
                        }
                        break;
                    case 14:
                        if (!camSecretSwitch2.renderer.enabled) {
                            camSecretSwitch2.renderer.enabled = true;
                            Debug.Log("GF: FORCE Show HCS 2 (Stupid Uniturd " + systemNightmareSequence._sequenceNumber + ")");
                        }
                        if (camSecretSwitch1.renderer.enabled) {
                            camSecretSwitch1.renderer.enabled = false;
                            Debug.Log("GF: FORCE HIDE HCS 1 (Stupid Uniturd " + systemNightmareSequence._sequenceNumber + ")");
                        }
                        if (camSecretSwitch3.renderer.enabled) {
                            camSecretSwitch3.renderer.enabled = false;
                            Debug.Log("GF: FORCE HIDE HCS 3 (Stupid Uniturd " + systemNightmareSequence._sequenceNumber + ")");
                        }
                        if (camSecretSwitch4.renderer.enabled) {
                            camSecretSwitch4.renderer.enabled = false;
                            Debug.Log("GF: FORCE HIDE HCS 4 (Stupid Uniturd " + systemNightmareSequence._sequenceNumber + ")");
                        }
                        break;
                    case 15:
                        if (!camSecretSwitch3.renderer.enabled) {
                            camSecretSwitch3.renderer.enabled = true;
                            Debug.Log("GF: FORCE Show HCS 3 (Stupid Uniturd " + systemNightmareSequence._sequenceNumber + ")");
                        }
                        if (camSecretSwitch1.renderer.enabled) {
                            camSecretSwitch1.renderer.enabled = false;
                            Debug.Log("GF: FORCE HIDE HCS 1 (Stupid Uniturd " + systemNightmareSequence._sequenceNumber + ")");
                        }
                        if (camSecretSwitch2.renderer.enabled) {
                            camSecretSwitch2.renderer.enabled = false;
                            Debug.Log("GF: FORCE HIDE HCS 2 (Stupid Uniturd " + systemNightmareSequence._sequenceNumber + ")");
                        }
                        if (camSecretSwitch4.renderer.enabled) {
                            camSecretSwitch4.renderer.enabled = false;
                            Debug.Log("GF: FORCE HIDE HCS 4 (Stupid Uniturd " + systemNightmareSequence._sequenceNumber + ")");
                        }
                        break;
                    case 16:
                        if (!camSecretSwitch4.renderer.enabled) {
                            camSecretSwitch4.renderer.enabled = true;
                            Debug.Log("GF: FORCE Show HCS 4 (Stupid Uniturd " + systemNightmareSequence._sequenceNumber + ")");
                        }
                        if (camSecretSwitch1.renderer.enabled) {
                            camSecretSwitch1.renderer.enabled = false;
                            Debug.Log("GF: FORCE HIDE HCS 1 (Stupid Uniturd " + systemNightmareSequence._sequenceNumber + ")");
                        }
                        if (camSecretSwitch2.renderer.enabled) {
                            camSecretSwitch2.renderer.enabled = false;
                            Debug.Log("GF: FORCE HIDE HCS 2 (Stupid Uniturd " + systemNightmareSequence._sequenceNumber + ")");
                        }
                        if (camSecretSwitch3.renderer.enabled) {
                            camSecretSwitch3.renderer.enabled = false;
                            Debug.Log("GF: FORCE HIDE HCS 3 (Stupid Uniturd " + systemNightmareSequence._sequenceNumber + ")");
                        }
                        break;
                }
            } else {
                // With the monitor closed or a sequence running, all four switches stay hidden,
                // but the window keeps counting down.
                camSecretSwitch1.renderer.enabled = false;
                camSecretSwitch2.renderer.enabled = false;
                camSecretSwitch3.renderer.enabled = false;
                camSecretSwitch4.renderer.enabled = false;
            }

            // Expiry hides all switches and clears nightmareCamera so case 12 can start a new
            // window.
            if (camSecretCount <= 0) {
                camSecretSwitch1.renderer.enabled = false;
                camSecretSwitch2.renderer.enabled = false;
                camSecretSwitch3.renderer.enabled = false;
                camSecretSwitch4.renderer.enabled = false;
                camSecretCount = 0;
                nightmareCamera = 0;
            }
        }

        // On the first frame a sequence is seen, the switch window is cancelled and the sequence
        // death check is armed with a 99 s timer; later frames just keep the switch window at 0.
        if (systemNightmareSequence._sequenceNumber != 0) {
            if (deathObjective != "sequence") {
                camSecretCount = 0;
                camSecretSwitch1.renderer.enabled = false;
                camSecretSwitch2.renderer.enabled = false;
                camSecretSwitch3.renderer.enabled = false;
                camSecretSwitch4.renderer.enabled = false;
                nightmareCamera = 0;
                Debug.Log("GF: Caught nightmare sequence operating: " + systemNightmareSequence._sequenceNumber);
                deathObjective = "sequence";
                deathTimer = 99;
            } else camSecretCount = 0;
        }

        // These two timers only restore; the matching show calls happen in nightmareRun.
        if (showPurpleFreddy > 0) {
            showPurpleFreddy -= Time.deltaTime;
            if (showPurpleFreddy <= 0) {
                nightmarePurpleFreddy(false);
                Debug.Log("GF: Restored PF object");
                showPurpleFreddy = 0;
            }
        }

        if (showClusterfuck > 0) {
            showClusterfuck -= Time.deltaTime;
            if (showClusterfuck <= 0) {
                Debug.Log("GF: Restored Clusterfuck Objects");
                nightmareClusterfuck(false);
                showClusterfuck = 0;
            }
        }

        // Example: an 18 s poster swap watched on its camera for 5 s reaches the default limit;
        // the timer resets and the next main-scene batch from nightmareCreateMain turns one event
        // into type 12.
        if (specialStareTimer >= specialStareLimit) {
            Debug.Log("GF: Stared at trigger elements for over " + specialStareLimit + "s forcing cam seven");
            specialStareTimer = 0;
            forceCamSeven = true;
        }
    }

    /// <summary>
    /// Applies the armed deathObjective once per frame after counting deathTimer down. A game over
    /// shows and plays the kill object, sets a 5 s game-over delay, sets gameState to 2 and raises
    /// iKilledHim.
    /// </summary>
    public void monitorDeath() {
        deathTimer -= Time.deltaTime;
        float diff = 0;

        switch (deathObjective) {
            case "activity":
                // deathActivitySet zeroed both the start and the live activity, so diff is just
                // the activity earned minus decay during the timer. Example with defaults: two
                // switch actions at the start give 0.4, 4 s of decay at 0.05/s removes 0.2, and
                // diff 0.2 is below 0.3, so the game ends.
                if (deathTimer <= 0) {
                    deathActivityEnd = playerActivity;
                    diff = deathActivityEnd - deathActivityStart;
                    if (diff < deathActivityTolerance) {
                        Debug.Log("GF: ACTIVITY DID NOT PASS! GAME OVER! (" + deathActivityEnd + ", " + deathActivityStart + ", " + diff + "," + deathActivityTolerance + ")");
                        toggleRenderers(gfDeath, true);
                        toggleLights(gfDeath, true);
                        nightmareGoldenFreddyFlicker(false, 0, true);
                        gfDeath.audio.Play();
                        systemGame.gameOverDelay = 5;
                        systemGame.gameState = 2;
                        iKilledHim = true;
                        return;
                    } else {
                        Debug.Log("GF: ACTIVITY PASS! Lucky bastard! (" + deathActivityEnd + ", " + deathActivityStart + ", " + diff + "," + deathActivityTolerance + ")");
                        // A pass makes the next activity check stricter and disarms the timer.
                        deathActivityIncrease();
                        deathTimer = 0;
                    }
                }
                // Set even on the expiry frame; Update clears it on the next frame because
                // deathTimer is then 0 or below.
                imKillingHim = true;
                break;
            case "sequence":
                // No deadline is checked here: every frame the sequence check is armed, it sets
                // influxExternal to 1 on systemPower and blocks new draws.
                systemPower.influxExternal = 1;
                imKillingHim = true;
                break;
            case "title":
                // The title check has no escape condition: when the timer runs out the game ends
                // whatever the activity.
                if (deathTimer <= 0) {
                    Debug.Log("GF: Title screen timeout! GAME OVER! (" + deathActivityEnd + ", " + deathActivityStart + ", " + diff + "," + deathActivityTolerance + ")");
                    toggleRenderers(gfDeath, true);
                    toggleLights(gfDeath, true);
                    gfDeath.audio.Play();
                    systemGame.gameOverDelay = 5;
                    systemGame.gameState = 2;
                    iKilledHim = true;
                } else imKillingHim = true;
                break;
            case "purple":
                // Staring at camera 5 builds staredAtPurple; looking away drains it at the same
                // rate down to 0. Example: 3 s on, 1 s off, then 3 s on reaches 5 s and ends the
                // game if the 15 s timer is still running.
                if (controllerSurveillance.cameraActive == 5) {
                    staredAtPurple += Time.deltaTime;
                    specialStareTimer += Time.deltaTime;
                    imKillingHim = true;
                } else if (staredAtPurple > 0) {
                    imKillingHim = false;
                    staredAtPurple -= Time.deltaTime;
                    if (staredAtPurple <= 0) staredAtPurple = 0;
                }
                if (deathTimer > 0) {
                    if (staredAtPurple >= dieFromPurple) {
                        imKillingHim = true;
                        Debug.Log("GF: Stared at purple too long! GAME OVER! (" + deathActivityEnd + ", " + deathActivityStart + ", " + diff + "," + deathActivityTolerance + ")");
                        toggleRenderers(gfDeath, true);
                        toggleLights(gfDeath, true);
                        gfDeath.audio.Play();
                        systemGame.gameOverDelay = 5;
                        systemGame.gameState = 2;
                        iKilledHim = true;
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Zeroes live activity so the activity check measures only what the player does after the
    /// event.
    /// </summary>
    public void deathActivitySet() {
        deathActivityStart = 0;
        playerActivity = 0;
        Debug.Log("GF: Activity start reset (Likely death timer is on)");
    }

    /// <summary>
    /// Raises the tolerance by one step up to the ceiling: with defaults 0.3, 0.35 and so on,
    /// reaching 0.6 after six passes and staying there.
    /// </summary>
    public void deathActivityIncrease() {
        deathActivityTolerance += deathActivityToleranceInc;
        if (deathActivityTolerance > deathActivityToleranceCeil) deathActivityTolerance = deathActivityToleranceCeil;
        Debug.Log("GF: ACT TOL set to " + deathActivityTolerance);
    }
}
