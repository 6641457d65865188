/*
 * Builds each level's scene in code from a level number. Build picks one of five builders, and
 * levels 3 and 4 share GameOver. Builders create named objects with Obj and chain extension
 * helpers (Rend, Sound, Text, Lamp, Hit, Anim) that attach components through Add. Add first gives
 * empty public clip and texture fields a placeholder, then runs an optional setter, so a value the
 * setter assigns replaces the placeholder. Objects another script refers to are created first and
 * then stored in that script's fields, sometimes at the end of the builder. VirtualReality is read
 * by Runner when a scene's systemGame is made, so it has to be set before Build runs.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds in code the six scenes that the scene files would hold (shared/SCENES.md): every object
/// the scripts find by name or read through an inspector field, with its components and the
/// inspector values that differ from the scripts' defaults. Art and sounds are named blank
/// placeholders.
/// </summary>
public static class Scenes
{
    /// <summary>The first scene's systemGame.isVirtualReality.</summary>
    public static bool VirtualReality;

    /// <summary>
    /// A level outside 0 to 5 matches no case and builds an empty scene.
    /// </summary>
    public static void Build(int level)
    {
        switch (level)
        {
            case 0: Title(); break;
            case 1: Office(); break;
            case 2: Ending(); break;
            case 3:
            case 4: GameOver(); break;
            case 5: CustomNight(); break;
        }
    }

    // ---- helpers -------------------------------------------------------------------------

    private static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        // Position is local, so it is relative to the parent when one is given and in world space
        // otherwise.
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    /// <summary>
    /// The setter runs after Fill, so any value it assigns, even null, replaces the placeholder.
    /// </summary>
    private static T Add<T>(this GameObject go, Action<T> set = null) where T : Component, new()
    {
        T c = go.AddComponent<T>();
        Fill(c);
        if (set != null) set(c);
        return c;
    }

    /// <summary>Every inspector clip or texture left empty gets a blank placeholder named after its field.</summary>
    private static void Fill(Component c)
    {
        // Only public instance fields whose type is exactly AudioClip or Texture are filled. For
        // example, an empty field doorClip gets a clip named "doorClip" of length 2, which Office
        // later overwrites.
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            if (f.GetValue(c) != null) continue;
            if (f.FieldType == typeof(AudioClip)) f.SetValue(c, Clip(f.Name));
            else if (f.FieldType == typeof(Texture)) f.SetValue(c, new Texture(f.Name));
        }
    }

    private static AudioClip Clip(string name, float length = 2) { return new AudioClip(name, length); }

    private static GameObject Rend(this GameObject go, bool on = true, float alpha = 1)
    {
        // The renderer's texture is named after the object, so Describe shows the object's own
        // name as "tex".
        Renderer r = go.Add<Renderer>();
        r.enabled = on;
        r.material.color = new Color(1, 1, 1, alpha);
        r.material.SetTexture("_MainTex", new Texture(go.name));
        return go;
    }

    private static GameObject Sound(this GameObject go, AudioClip clip = null)
    {
        // With no argument the clip assigned is null.
        go.Add<AudioSource>(a => a.clip = clip);
        return go;
    }

    private static GameObject Text(this GameObject go, string text = "", bool on = true)
    {
        // The renderer follows the on flag, so hidden text still has its TextMesh.
        go.Rend(on);
        go.Add<TextMesh>(t => t.text = text);
        return go;
    }

    private static GameObject Lamp(this GameObject go, bool on, float intensity = 1)
    {
        go.Add<Light>(l => { l.enabled = on; l.intensity = intensity; });
        return go;
    }

    private static GameObject Hit(this GameObject go)
    {
        go.Add<Collider>();
        return go;
    }

    private static GameObject Anim(this GameObject go, string clip, float length, params AnimationEvent[] events)
    {
        go.Add<Animation>(a => a.clip = new AnimationClip(clip, length, events));
        return go;
    }

    /// <summary>
    /// Pads to two digits: 5 gives "05" and 13 gives "13", matching names such as cameraSurv05.
    /// </summary>
    private static string Two(int n) { return n.ToString("00"); }

    private static void MouseHud()
    {
        Obj("mouseSensTitle").Text("Mouse sensitivity");
        Obj("mouseSensLabel").Text("75% ");
    }

    private static systemGame Runner(Action<systemGame> set = null)
    {
        GameObject runner = Obj("_ScriptRunner");
        // isVirtualReality is copied before the caller's setter runs, so a setter can still
        // override it.
        return runner.Add<systemGame>(g => { g.isVirtualReality = VirtualReality; if (set != null) set(g); });
    }

    /// <summary>The stereo camera rig: six cameras (eyes at separation 50%), 21 screens and the mode and quality labels.</summary>
    private static GameObject StereoRig(bool reticule)
    {
        GameObject rig = Obj("_stereoCamera", null, 0, 1.2f, 0);
        Dictionary<string, GameObject> parts = new Dictionary<string, GameObject>();
        foreach (string cam in new[] { "cameraLeft", "cameraRight", "cameraLeftMid", "cameraRightMid", "cameraLeftLow", "cameraRightLow" })
            parts[cam] = Obj(cam, rig, cam.Contains("Left") ? -0.05f : 0.05f).Add<Camera>().gameObject;
        // Three tiers of seven screens make 21 objects, such as "sOuLMid", all with the renderer
        // off.
        foreach (string tier in new[] { "", "Mid", "Low" })
            foreach (string screen in new[] { "sHsbsL", "sHsbsR", "sOuL", "sOuR", "sAnL", "sAnR", "sMono" })
                parts[screen + tier] = Obj(screen + tier, rig, 0, 0, 0.5f).Rend(false);
        foreach (string label in new[] { "stereoLabel", "stereoIndicator", "qualityLabel", "qualityIndicator" })
            parts[label] = Obj(label, rig, 0, 0.3f, 0.6f).Text(label == "stereoLabel" ? "3D" : label == "qualityLabel" ? "Quality" : "", false);
        // The reticule gets a collider so it can be hit.
        if (reticule) Obj("mainReticule", rig, 0, 0, 1).Hit();
        // Each dictionary key is used as a public field name on controllerStereoCamera, so every
        // camera, screen and label name above must match a field; GetField finds only public
        // fields.
        rig.Add<controllerStereoCamera>(s =>
        {
            foreach (KeyValuePair<string, GameObject> part in parts)
                typeof(controllerStereoCamera).GetField(part.Key).SetValue(s, part.Value);
        });
        rig.Add<mouseLook>();
        Obj("stereoExternalPlane", rig, 0, 0, 0.7f).Rend(false).Add<controllerStereoExternal>();
        // The stereo plane is wired only to the two top-tier cameras.
        Obj("stereoPlane", rig, 0, 0, 0.8f).Rend(false).Add<controllerStereoPlane>(p =>
        {
            p.cameraLeft = parts["cameraLeft"];
            p.cameraRight = parts["cameraRight"];
        });
        return rig;
    }

    /// <summary>The VR rig; systemGame removes it outside VR mode.</summary>
    private static void VrRig(bool reticule)
    {
        // Placed at the same height as the stereo rig, 1.2.
        GameObject rig = Obj("_OVRCameraRig", null, 0, 1.2f, 0);
        GameObject eye = Obj("CenterEyeAnchor", rig);
        if (reticule) Obj("mainReticule", eye, 0, 0, 1).Hit();
    }

    private static GameObject GoldenKill(string name)
    {
        // Hidden kill object at (0, 1, 2) with its lamp off and a scream clip of length 3.
        return Obj(name, null, 0, 1, 2).Rend(false).Lamp(false).Sound(Clip("goldenScream", 3));
    }

    // ---- 0 Title ---------------------------------------------------------------------------

    private static void Title()
    {
        GameObject selector = Obj("difficultySelector").Rend().Sound(Clip("difficultyStep", 0.5f));
        selector.Add<controllerDifficulty>();
        systemGame game = Runner();
        GameObject runner = game.gameObject;
        runner.Add<systemControls>();
        runner.Add<MyRandom>();
        systemNightmare nightmare = runner.Add<systemNightmare>();
        // Four extra AudioSource components on the runner, each given no clip.
        for (int i = 0; i < 4; i++) runner.Sound();

        Obj("labelNight").Text().Add<updateLabelNight>();
        GameObject title = Obj("titleScreen").Rend();
        // Eight confetti objects, each with a renderer, particles and its controller.
        foreach (string piece in new[] { "01", "01b", "02", "02b", "03", "03b", "04", "04b" })
        {
            GameObject confetti = Obj("gameWinConfetti" + piece).Rend();
            confetti.Add<ParticleSystem>();
            confetti.Add<controllerConfetti>();
        }
        MouseHud();
        StereoRig(false);
        VrRig(false);
        // Both the plain and the VR versions are built.
        GoldenKill("animGoldenFreddyKill");
        GoldenKill("animGoldenFreddyKillVR");
        GameObject lightMain = Obj("lightMain").Lamp(true, 1.2f);
        GameObject lightAux = Obj("lightAux").Lamp(true, 0.8f);
        GameObject monitor = Obj("titleMonitor").Rend();
        GameObject glitch = Obj("glitchTitle").Rend().Anim("glitchTitle", 1.5f);
        glitch.Add<controllerAnimatronicGlitch>();

        // Three clips in order, and only the third is set to loop.
        Obj("titleMusic").Sound().Add<controllerAudioSequence>(a =>
        {
            a.clip01 = Clip("titleIntro", 4);
            a.clip02 = Clip("titleTheme", 20);
            a.clip03 = Clip("titleAmbience", 30);
            a.loopClip3 = true;
            a.delayStart = 1;
            a.delayStartAlt = 0.5f;
        });
        Obj("titleFade").Rend().Add<controllerPlaneEffects>(p =>
        {
            p.rendererDelay = 0.5f;
            p.alphaDelay = 2;
            p.alphaFadeDelay = 4;
            p.alphaFadeDuration = 2;
        });
        Obj("titleFirstLoadPlane").Rend().Add<controllerPlaneEffects>(p => p.destroyIfNotFirstLoad = true);
        Obj("balloon", null, 1, 1, 2).Rend().Add<controllerBalloon>();

        // The fields are assigned last, after every object they point to exists; camTr is given
        // the title monitor object.
        game.titleScreen = title;
        nightmare.lightMain = lightMain;
        nightmare.lightAux = lightAux;
        nightmare.camTr = monitor;
        nightmare.glitchAnim = glitch;
    }

    // ---- 1 Office --------------------------------------------------------------------------

    private static readonly int[] threeD = { 1, 5, 6, 7, 12, 13, 14, 15, 16 };

    /// <summary>
    /// Entry 0 is empty, so camera numbers 1 to 16 index titles directly.
    /// </summary>
    private static readonly string[] camTitles =
    {
        "", "Show Stage", "Dining Area", "Party Room", "Supply Closet", "Backstage", "Pirate Cove",
        "Party Room 2", "West Hall", "East Hall", "West Hall Corner", "Kitchen", "Restrooms",
        "Unknown 13", "Unknown 14", "Unknown 15", "Unknown 16"
    };

    private static void Office()
    {
        systemGame game = Runner();
        GameObject runner = game.gameObject;
        runner.Add<systemControls>();
        runner.Add<systemPower>();
        runner.Add<MyRandom>();
        systemAnimatronics animatronics = runner.Add<systemAnimatronics>();
        systemFoxy foxy = runner.Add<systemFoxy>(f => f.conflictAnims = "animBonnie06,animBonnie07");
        systemNightmare nightmare = runner.Add<systemNightmare>();
        systemCustomNight custom = runner.Add<systemCustomNight>(c => c.isGameScene = true);
        // Seven extra AudioSource components on the runner, each given no clip.
        for (int i = 0; i < 7; i++) runner.Sound();

        // Unlike Title, this rig gets a reticule with a collider.
        StereoRig(true);

        // The camera monitor, its panels and the camera views.
        GameObject background = Obj("monitorBackground").Rend(false);
        GameObject map = Obj("monitorMap").Rend(false);
        // The mouse plane gets a collider so it can be hit.
        GameObject mouse = Obj("mousePlane").Rend(false).Hit();
        mouse.Add<controllerMousePointer>();
        GameObject indicator = Obj("monitorIndicator").Text("", false);
        // Two surveillance objects, "monitor" and "monitorVR", share the same background, map,
        // mouse and indicator panels.
        foreach (bool vr in new[] { false, true })
        {
            Obj(vr ? "monitorVR" : "monitor", null, 0, 1.2f, 0).Sound().Add<controllerSurveillance>(s =>
            {
                s.isThisVR = vr;
                s.backgroundPlane = background;
                s.mapPlane = map;
                s.mousePlane = mouse;
                s.indicatorPlane = indicator;
            });
        }
        for (int n = 1; n <= 16; n++)
        {
            int cam = n;
            GameObject plane = Obj("cameraSurvPlane" + Two(n)).Rend(false);
            // Only cameras 4, 6 and 11 get background audio, named like "camBackground04"; the
            // others pass null.
            AudioClip backgroundAudio = n == 4 || n == 6 || n == 11 ? Clip("camBackground" + Two(n), 5) : null;
            plane.Sound().Add<contronllerSurveillancePlane>(p => { p.camNumber = cam; p.backgroundAudio = backgroundAudio; });
            // The nine cameras in threeD get a second, right-eye plane, such as
            // "cameraSurvPlane05_R".
            if (Array.IndexOf(threeD, n) >= 0) Obj("cameraSurvPlane" + Two(n) + "_R").Rend(false);
        }
        Obj("cameraSurvPlaneNoiseOpaque").Rend(false).Add<controllerVideoNoise>();
        Obj("cameraSurvPlaneNoiseTrans").Rend(false, 0.2f).Add<controllerVideoNoise>();
        for (int n = 1; n <= 16; n++)
        {
            int cam = n;
            Obj("camHit" + Two(n)).Rend().Hit().Add<controllerMapSwitch>(m =>
            {
                m.switchCamera = cam;
                // Camera numbers 13 to 16 are marked as nightmare cameras.
                m.nightmareCamera = cam >= 13;
                m.mapPlane = map;
            });
        }
        for (int n = 1; n <= 16; n++)
        {
            int cam = n;
            // Cameras are spaced 10 apart along x at height 3, so cameraSurv07 sits at (70, 3, 0).
            GameObject camera = Obj("cameraSurv" + Two(n), null, n * 10, 3, 0).Lamp(false, 1.5f);
            camera.Add<Camera>();
            camera.Add<controllerCameraSurveillance>(c =>
            {
                c.cameraNumber = cam;
                // For camera 6 this gives "CAM 06 - Pirate Cove".
                c.cameraTitle = "CAM " + Two(cam) + " - " + camTitles[cam];
                // Only cameras 2, 4 and 8 get these values, turning between -30 and 30.
                if (cam == 2 || cam == 4 || cam == 8)
                {
                    c.rotAmountFloor = -30;
                    c.rotAmountCeil = 30;
                    c.revDelay = 1;
                    c.rotRate = 15;
                }
            });
        }
        // Find only works because the loop above has already made cameraSurv05.
        GameObject.Find("cameraSurv05").Add<controllerLightEffect>(e => e.forceEnable = false);
        GameObject[] path = { Obj("splineNode13a", null, 130, 3, 0), Obj("splineNode13b", null, 130, 3, 6), Obj("splineNode13c", null, 136, 2, 6) };
        // The three nodes are passed in the order a, b, c and turned into their transforms for
        // camera 13.
        GameObject.Find("cameraSurv13").Add<SequenceSplineAnimator>(s => s.nodes = Array.ConvertAll(path, p => p.transform));

        // The office: switches, doors, hall lights, labels and the phone.
        foreach (string[] s in new[] { new[] { "switchDoorLeft", "door", "left" }, new[] { "switchDoorRight", "door", "right" },
            new[] { "switchLightLeft", "light", "left" }, new[] { "switchLightRight", "light", "right" },
            new[] { "switchCamera", "camera", "" }, new[] { "switchFreddy", "freddy", "" } })
        {
            // Switches are drawn at alpha 0.3 and have colliders; the side is empty for the camera
            // and Freddy switches.
            GameObject sw = Obj(s[0]).Rend(true, 0.3f).Hit();
            // Only the Freddy switch gets a sound, freddyNose.
            if (s[1] == "freddy") sw.Sound(Clip("freddyNose", 0.5f));
            sw.Add<controllerSwitch>(c => { c.switchAction = s[1]; c.switchSide = s[2]; });
        }
        // One splosion object is shared by all four door and light labels.
        GameObject splosion = GameObject.Asset("splosion");
        splosion.Add<Renderer>();
        splosion.Add<ParticleSystem>();
        foreach (bool left in new[] { true, false })
        {
            string side = left ? "Left" : "Right";
            // Doors sit at x -3 and 3 and lights at x -4 and 4, mirrored by side.
            Obj("door" + side, null, left ? -3 : 3, 2, 0).Rend().Sound().Add<controllerDoor>(d => { d.isLeftDoor = left; d.doorRate = 4; });
            Obj("light" + side, null, left ? -4 : 4, 2, 1).Lamp(false, 2).Sound().Add<controllerLight>(l => { l.isLeftLight = left; l.hasLightAudio = true; });
            Obj("labelDoor" + side).Rend().Sound(Clip("sparks", 1)).Add<updateDoorLabel>(u => { u.isLeftDoor = left; u.splosion = splosion; });
            Obj("labelLight" + side).Rend().Sound(Clip("sparks", 1)).Add<updateLightLabel>(u => { u.isLeftLight = left; u.splosion = splosion; });
        }
        Obj("labelPower").Text().Add<updateLabelPower>();
        Obj("meterPower", null, -0.8f, 0, 0).Rend().Add<updateMeterPower>();
        Obj("labelTime").Rend().Add<updateTimeLabel>();
        Obj("labelNight").Text().Add<updateLabelNight>();
        MouseHud();
        GameObject phone = Obj("phone").Sound();

        // Office ambience.
        Obj("officeLight").Lamp(true, 2).Sound().Add<controllerBaseLight>(b => b.hasLightAudio = true);
        // The emergency light starts off at intensity 0, with reverseLight set.
        Obj("officeLightEmergency").Lamp(false, 0).Add<controllerBaseLight>(b => b.reverseLight = true);
        Obj("fan", null, 0.5f, 1, 1).Rend().Add<controllerFan>();
        Obj("balloon", null, -1, 1, 1).Rend().Add<controllerBalloon>();
        GameObject desk = Obj("desk", null, 0, 0.8f, 1);
        Obj("deskCupcake", desk, 0.2f, 0.1f, 0).Rend().Add<unityTrolls>();
        Obj("deskPoster", desk, -0.2f, 0.5f, 0).Rend().Add<unityTrolls2>();
        // The dance clip is 2 long, with playSound at 0.5 and setOrigSound at 1.5.
        GameObject figure = Obj("stageFigure", null, 10, 0, 5).Rend().Sound()
            .Anim("stageFigureDance", 2, new AnimationEvent(0.5f, "playSound"), new AnimationEvent(1.5f, "setOrigSound"));
        figure.Add<animatorAnimatronic>(a =>
        {
            // The figure plays its own audio through the AudioSource added just above.
            a.audioObject = figure;
            a.audioOnly = false;
            a.hasSteps = true;
            a.delayAnim = 1;
            a.delayReplay = 4;
        });

        // These helpers build the figures, Foxy, nightmare objects and sequences; lightMain and
        // lightAux come from NightmareObjects here.
        Animatronics();
        Foxy(foxy);
        NightmareObjects(nightmare);
        Sequences(runner);
        VrRig(true);

        // Office values shown while Shift is held on a custom night.
        GameObject customIndicator = Obj("customIndicator");
        // The indicator is the parent of the custom values, named with the prefix "custom", such
        // as "customBoAct".
        custom.objIndicator = customIndicator;
        CustomValues(custom, customIndicator, "custom");

        game.phoneObj = phone;
        // This replaces the placeholder that Fill gave doorClip when the component was added.
        animatronics.doorClip = Clip("doorKnock", 1);
    }

    private static void Animatronics()
    {
        // Each figure's path from the stage (00) to the door of its side: positionNext forward,
        // positionNextOpt a step back, positionNextBrite a skip ahead. 06 is the spot in the hall
        // light, 07 the door itself.
        int[][] bonnie =
        {
            new[] { 1, 1, 0, 2 }, new[] { 2, 2, 0, 3 }, new[] { 5, 3, 1, 0 }, new[] { 8, 4, 2, 5 }, new[] { 4, 5, 3, 8 },
            new[] { 10, 6, 4, 0 }, new[] { 0, 7, 5, 0 }, new[] { 0, 7, 5, 0 }, new[] { 12, 6, 4, 0 }
        };
        // Chica and Freddy share this table. Row 3, {11, 4, 2, 8}, puts state 3 on camera 11,
        // moves forward to 4, back to 2, or skips to 8.
        int[][] rightSide =
        {
            new[] { 1, 1, 0, 2 }, new[] { 2, 2, 0, 3 }, new[] { 12, 3, 1, 0 }, new[] { 11, 4, 2, 8 }, new[] { 9, 5, 3, 0 },
            new[] { 10, 6, 4, 0 }, new[] { 0, 7, 5, 0 }, new[] { 0, 7, 5, 0 }, new[] { 3, 4, 3, 0 }
        };
        // The last argument is the state with custom audio: 3 for Chica, 2 for Bonnie, and -1 for
        // Freddy, which matches no state.
        Figure("animChica", "Chica", "right", rightSide, "animFreddy", 3);
        Figure("animBonnie", "Bonnie", "left", bonnie, null, 2);
        // Chica and Freddy name each other as sharesWith, and Bonnie has none.
        Figure("animFreddy", "Freddy", "right", rightSide, "animChica", -1);
        foreach (string vr in new[] { "", "VR" })
            foreach (string name in new[] { "Chica", "Bonnie", "Freddy" })
            {
                // Two passes of three names give six kill objects, such as "animBonnieKillVR",
                // each with clip "bonnieKill" firing playAudio at 0 and a "bonnieScream" clip.
                GameObject kill = Obj("anim" + name + "Kill" + vr, null, 0, 1, 3).Rend(false)
                    .Anim(name.ToLower() + "Kill", 1.5f, new AnimationEvent(0f, "playAudio")).Sound(Clip(name.ToLower() + "Scream", 1.2f));
                GameObject jaw = Obj("anim" + name + "Kill" + vr + "Jaw", kill).Rend(false);
                GameObject head = Obj("anim" + name + "Kill" + vr + "Head", kill).Rend(false);
                GameObject glow = Obj("anim" + name + "Kill" + vr + "Light", kill).Lamp(false, 3);
                kill.Add<controllerAnimatronic>(c =>
                {
                    c.objectJaw = jaw;
                    c.objectHead = head;
                    c.objectLight = glow;
                    c.beginAtZ = 0.6f;
                    c.doAnimAudio = false;
                });
            }
        // The Office scene builds its own pair of Golden Freddy kill objects, as Title does.
        GoldenKill("animGoldenFreddyKill");
        GoldenKill("animGoldenFreddyKillVR");
    }

    /// <summary>One figure's nine states; each row is camera, positionNext, positionNextOpt, positionNextBrite.</summary>
    private static void Figure(string baseName, string animName, string side, int[][] states, string sharesWith, int customAudioState)
    {
        for (int s = 0; s < states.Length; s++)
        {
            int state = s;
            // The name is base plus "0" plus the state, so state 8 gives "animChica08". Objects
            // are placed at x = 2 × state on the side's z, and only state 0 is visible.
            GameObject go = Obj(baseName + "0" + s, null, state * 2, 0, side == "left" ? -5 : 5).Rend(state == 0).Sound();
            // Only a figure with no sharesWith, here Bonnie, gets the twitch animation at state 2,
            // matching hasAnimation below.
            if (state == 2 && sharesWith == null) go.Anim("bonnieTwitch", 3);
            go.Add<dataAnimatronic>(d =>
            {
                d.animName = animName;
                d.animSide = side;
                d.stateNumber = state;
                d.camNumber = states[state][0];
                d.positionNext = states[state][1];
                d.positionNextOpt = states[state][2];
                d.positionNextBrite = states[state][3];
                d.startupPosition = state == 0;
                d.currentlyShown = state == 0;
                // States 6 and 7 are at the light, and only 7 is at the door with kill odds 0.5.
                d.isAtLight = state >= 6 && state <= 7;
                d.isAtDoor = state == 7;
                d.stKillOdds = state == 7 ? 0.5f : 0;
                d.hasAnimation = state == 2 && sharesWith == null;
                d.hasCustomAudio = state == customAudioState;
                // States 4 to 7 of a sharing figure name the other figure's base, so animChica05
                // gets "animFreddy".
                if (sharesWith != null && state >= 4 && state <= 7) d.positionConflicts = sharesWith;
            });
        }
    }

    private static void Foxy(systemFoxy foxy)
    {
        // Only the first curtain state starts visible.
        foxy.curtainState00 = Obj("foxyCurtain00").Rend();
        foxy.curtainState01 = Obj("foxyCurtain01").Rend(false);
        foxy.curtainState02 = Obj("foxyCurtain02").Rend(false);
        foxy.foxyStatePeek = Obj("foxyPeek").Rend(false);
        foxy.foxyStateWind = Obj("foxyWind").Rend(false);
        foxy.foxyStateRun = Obj("foxyRun").Rend(false).Anim("foxyRun", 2);
        foxy.foxyStateKill = Obj("foxyKill").Rend(false).Anim("foxyKill", 1.5f).Sound(Clip("foxyScream", 1.5f));
        foxy.foxyStateKillLight = Obj("foxyKillLight").Lamp(false, 3);
    }

    private static void NightmareObjects(systemNightmare n)
    {
        n.lightMain = Obj("lightMain").Lamp(true, 1.2f);
        n.lightAux = Obj("lightAux").Lamp(true, 0.8f);
        n.officeTr = Obj("officeTr").Rend(true, 0.1f);
        n.officeTr.Add<controllerVideoNoise>();
        n.officeOp = Obj("officeOp").Rend(false);
        n.officeOrig = Obj("officeOrig").Rend();
        n.auxObj01 = Obj("auxObj01").Rend();
        // auxObj02 has no renderer of its own; it only holds two poster children.
        n.auxObj02 = Obj("auxObj02");
        for (int i = 1; i <= 2; i++) Obj("auxObj02Poster" + i, n.auxObj02).Rend().Add<controllerPoster>();
        n.auxObj03 = Obj("auxObj03").Rend();
        n.auxObj03.Add<controllerPoster>();
        n.auxObj04 = Obj("auxObj04").Rend();
        n.auxObj05 = Obj("auxObj05").Rend();
        n.auxObj05.Add<controllerPoster>();
        n.clipObj = Obj("clipObj").Rend();
        // The three gfAux objects and gfMain all start with renderer and lamp on.
        n.gfAux01 = Obj("gfAux01").Rend().Lamp(true);
        n.gfAux02 = Obj("gfAux02").Rend().Lamp(true);
        n.gfAux03 = Obj("gfAux03").Rend().Lamp(true);
        n.gfMain = Obj("gfMain").Rend().Lamp(true);
        n.pfMain = Obj("pfMain").Rend(false);
        n.glitchAnim = Obj("glitchAnim").Rend().Anim("glitchAnim", 1.5f);
        n.glitchAnim.Add<controllerAnimatronicGlitch>();
        n.glitchAnim2 = Obj("glitchAnim2").Rend().Anim("glitchAnim2", 1.5f);
        n.glitchAnim2.Add<controllerAnimatronicGlitch>();
        n.partyNorm01 = Obj("partyNorm01").Rend();
        n.partyNorm02 = Obj("partyNorm02").Rend();
        n.partyGlitch01 = Obj("partyGlitch01").Rend(false);
        n.partyGlitch02 = Obj("partyGlitch02").Rend(false);
    }

    private static void Sequences(GameObject runner)
    {
        string[] killers = { "Freddy", "Bonnie", "Chica", "Golden" };
        // Cameras 13 to 16 index killers with n - 13: 13 is Freddy, 14 Bonnie, 15 Chica and 16
        // Golden.
        for (int cam = 13; cam <= 16; cam++)
        {
            int n = cam;
            GameObject seq = Obj("nightmareSequence" + n);
            GameObject[] groups = new GameObject[6];
            // Six groups, each holding one hidden figure such as "seq13Group00Figure".
            for (int g = 0; g < 6; g++)
            {
                groups[g] = Obj("seq" + n + "Group" + Two(g));
                Obj("seq" + n + "Group" + Two(g) + "Figure", groups[g]).Rend(false);
            }
            seq.Add<systemNightmareSequence>(s =>
            {
                s.nightmareCamNumber = n;
                s.nightmareKiller = killers[n - 13];
                s.mainRunner = runner;
                s.sequence00Group = groups[0];
                s.sequence01Group = groups[1];
                s.sequence02Group = groups[2];
                s.sequence03Group = groups[3];
                s.sequence04Group = groups[4];
                s.sequence05Group = groups[5];
                // Each clear string lists group numbers; the last names groups 00 to 04.
                s.seq01Clear = "00";
                s.seq02Clear = "01";
                s.seq03Clear = "02";
                s.seq04Clear = "03";
                s.seq05Clear = "00,01,02,03,04";
                // Only camera 13 has a spline and a speed of 0.1, matching the spline animator
                // added to cameraSurv13.
                s.hasSpline = n == 13;
                s.seq00Speed = s.seq01Speed = s.seq02Speed = s.seq03Speed = s.seq04Speed = s.seq05Speed = n == 13 ? 0.1f : 0;
                // Only camera 14 ends with a label.
                if (n == 14) s.endWithLabel = "CAM 14 - IT'S ME";
            });
        }
    }

    /// <summary>The eight custom values and the labels, under parent, named prefix + value.</summary>
    private static void CustomValues(systemCustomNight c, GameObject parent, string prefix)
    {
        // Each of the eight values starts with text "6", and seven fixed labels follow.
        Func<string, GameObject> value = n => Obj(prefix + n, parent).Text("6");
        c.objBoAct = value("BoAct");
        c.objBoAI = value("BoAI");
        c.objChAct = value("ChAct");
        c.objChAI = value("ChAI");
        c.objFrAct = value("FrAct");
        c.objFrAI = value("FrAI");
        c.objFxAct = value("FxAct");
        c.objNmAct = value("NmAct");
        c.lblFr = Obj(prefix + "LblFr", parent).Text("Freddy");
        c.lblBo = Obj(prefix + "LblBo", parent).Text("Bonnie");
        c.lblCh = Obj(prefix + "LblCh", parent).Text("Chica");
        c.lblFx = Obj(prefix + "LblFx", parent).Text("Foxy");
        c.lblNm = Obj(prefix + "LblNm", parent).Text("Nightmare");
        c.lblAc = Obj(prefix + "LblAc", parent).Text("Activity");
        c.lblAI = Obj(prefix + "LblAI", parent).Text("AI");
    }

    // ---- 2 Ending, 3 and 4 Game over, 5 Custom night ---------------------------------------

    private static void Ending()
    {
        GameObject clock = Obj("labelTime").Rend();
        // 0.82 - 5 × 0.18 gives -0.08.
        clock.Add<updateTimeLabel>(u => u.startingOffset = 0.82f - 5 * 0.18f);
        GameObject ending = Obj("ending").Rend(false).Anim("endingAnim", 10);
        Runner(g =>
        {
            g.endingObject = ending;
            // Both clock fields get the same label object.
            g.clockObj1 = clock;
            g.clockObj2 = clock;
        });
        MouseHud();
        // The camera starts at z -10 and orbits the ending object.
        Obj("endingCamera", null, 0, 0, -10).Add<Camera>().gameObject.Add<MouseOrbitZoom>(m => m.target = ending.transform);
    }

    private static void GameOver()
    {
        // Levels 3 and 4 both get only the runner and the mouse labels.
        Runner();
        MouseHud();
    }

    private static void CustomNight()
    {
        systemGame game = Runner();
        GameObject runner = game.gameObject;
        runner.Add<systemControls>();
        systemCustomNight custom = runner.Add<systemCustomNight>(c => c.isCustomSelect = true);
        runner.Sound();
        // With no parent and the prefix "value", values sit at top level as "valueBoAct" and the
        // like.
        CustomValues(custom, null, "value");
        custom.objIndicator = Obj("customIndicator").Rend();
        StereoRig(false);
        VrRig(false);
        Obj("mousePlane").Rend().Hit().Add<controllerMousePointer>(m => m.switchZ = true);
        GameObject loading = Obj("loadingLabel").Text("Loading...", false);
        // Three figures, two aspects and two directions give 12 buttons, such as "btnBonnieAIDown"
        // with anim "bonnie", aspect "ai" and up false.
        foreach (string[] b in new[] { new[] { "Freddy", "freddy" }, new[] { "Bonnie", "bonnie" }, new[] { "Chica", "chica" } })
            foreach (string aspect in new[] { "Act", "AI" })
                foreach (bool up in new[] { true, false })
                    Button("btn" + b[0] + aspect + (up ? "Up" : "Down"), b[1], aspect.ToLower(), up);
        // Foxy and Nightmare get only Act buttons, four more.
        foreach (string[] b in new[] { new[] { "Foxy", "foxy" }, new[] { "Nightmare", "nightmare" } })
            foreach (bool up in new[] { true, false })
                Button("btn" + b[0] + "Act" + (up ? "Up" : "Down"), b[1], "act", up);
        // The start button is the only one given the loading label as affectObject.
        Button("btnStart", "start", "act", true).affectObject = loading;
        MouseHud();
    }

    private static controllerCustomSetting Button(string name, string anim, string aspect, bool up)
    {
        return Obj(name).Rend().Hit().Add<controllerCustomSetting>(c =>
        {
            c.animAffect = anim;
            c.aspectAffect = aspect;
            c.dirAffect = up;
            c.playSound = Clip(up ? "buttonUp" : "buttonDown", 0.2f);
            // Only the start button needs a click.
            c.requireClick = anim == "start";
        });
    }
}
