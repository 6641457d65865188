/*
 * Runs a surveillance panel that slides toward the view and grows when a camera is turned on, then
 * slides back, shrinks and hides when it is turned off. Other components write the static
 * cameraActive. Update compares it with lastCameraActive and, on a change, calls switchCamera to
 * hide the old camera's planes and show the new one's planes, map texture and title. Each frame it
 * then eases the panel's local z and curScale toward their open or closed limits. The statics
 * cameraSystemActive, cameraSelected, camTransition and cameraDoneOpening publish the panel state
 * to other components. scalePanel multiplies the scale captured in Start, so Start has to run
 * before any scaling.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class controllerSurveillance : MonoBehaviour
{
    [NonSerialized]
    public static int cameras = 4;

    /// <summary>
    /// Camera number requested by other components. 0 closes the panel; any other value names a
    /// camera whose planes switchCamera finds by name.
    /// </summary>
    [NonSerialized]
    public static int cameraActive;

    /// <summary>
    /// Last camera number shown by switchCamera. Switches copy it into cameraActive to reopen on
    /// the same camera, and switchCamera compares against it to decide whether to play the noise
    /// transition.
    /// </summary>
    [NonSerialized]
    public static int cameraSelected = 3;

    /// <summary>
    /// True from the first opening frame until the panel has fully slid back and been hidden;
    /// dataAnimatronic only counts a character as watched while this is set.
    /// </summary>
    [NonSerialized]
    public static bool cameraSystemActive;

    /// <summary>
    /// One-shot title override: Update writes a non-empty value into the indicator text and then
    /// clears it.
    /// </summary>
    [NonSerialized]
    public static string customTitle = string.Empty;

    /// <summary>
    /// Value of cameraActive seen on the previous Update, so switchCamera runs once per change
    /// rather than every frame.
    /// </summary>
    private int lastCameraActive;

    /// <summary>
    /// Scratch reference reused by every GameObject.Find lookup; it holds whichever plane was found
    /// last.
    /// </summary>
    private GameObject camPlane;

    /// <summary>
    /// Local z of the closed panel; the open position is startPositionZ - posRecedeAmount.
    /// </summary>
    public float startPositionZ;

    public float posRecedeRate;

    public float posRecedeAmount;

    /// <summary>
    /// Local scale captured in Start; scalePanel multiplies it by curScale so the authored
    /// proportions are kept.
    /// </summary>
    private float sScaleX;

    private float sScaleY;

    private float sScaleZ;

    /// <summary>
    /// Current size multiplier, moving between floorScale and ceilScale.
    /// </summary>
    private float curScale;

    public float floorScale;

    public float ceilScale;

    /// <summary>
    /// Per-second scale rate, applied doubled: the default 0.4 changes curScale by 0.8 per second,
    /// so growing from 0.1 to 1.0 takes about 1.1 seconds.
    /// </summary>
    public float deltaScale;

    public GameObject backgroundPlane;

    public GameObject mapPlane;

    public GameObject mousePlane;

    public GameObject indicatorPlane;

    public AudioClip camActivate;

    /// <summary>
    /// Map textures chosen by camera number 1 to 12 in switchCamera.
    /// </summary>
    public Texture mapCam01;

    public Texture mapCam02;

    public Texture mapCam03;

    public Texture mapCam04;

    public Texture mapCam05;

    public Texture mapCam06;

    public Texture mapCam07;

    public Texture mapCam08;

    public Texture mapCam09;

    public Texture mapCam10;

    public Texture mapCam11;

    public Texture mapCam12;

    /// <summary>
    /// Seconds the opaque noise plane stays on after a camera change.
    /// </summary>
    public float killCamTransition;

    [NonSerialized]
    public static bool camTransition;

    /// <summary>
    /// Time the opaque noise has been shown; it only advances while a camera is active.
    /// </summary>
    private float killCamTransitionCount;

    /// <summary>
    /// Marks the VR copy of this panel; Start keeps only the copy that matches the current VR mode.
    /// </summary>
    public bool isThisVR;

    [NonSerialized]
    public static bool cameraDoneOpening;

    /// <summary>
    /// Inspector starting values; serialized values in the scene override them.
    /// </summary>
    public controllerSurveillance()
    {
        this.startPositionZ = 1.8f;
        this.posRecedeRate = 0.4f;
        this.posRecedeAmount = 1f;
        this.floorScale = 0.1f;
        this.ceilScale = 1f;
        this.deltaScale = 0.4f;
        this.killCamTransition = 0.8f;
    }

    public virtual void Start()
    {
        // Statics keep their values across scene loads, so the shared panel state is reset here.
        cameraActive = 0;
        cameraSystemActive = false;
        lastCameraActive = 0;
        // Destroy takes effect at the end of the frame, so the rest of Start still runs on a copy
        // that is being removed.
        if (systemGame._isVirtualReality) {
            if (!isThisVR) {
                UnityEngine.Object.Destroy(gameObject);
            }
        } else {
            if (isThisVR) {
                UnityEngine.Object.Destroy(gameObject);
            }
            // The non-VR panel is parented to _stereoCamera so its local position follows that
            // camera. Its travel is halved, so the default 1 becomes 0.5.
            transform.parent = GameObject.Find("_stereoCamera").transform;
            this.posRecedeAmount /= 2f;
        }
        // The VR copy sits 0.4 further out when closed (default 1.8 becomes 2.2) and 0.4 to the
        // left.
        if (isThisVR) {
            startPositionZ += 0.4f;
        }
        // Places the panel at the closed depth in parent space. Each axis is written through a
        // copy because localPosition returns a struct.
        Vector3 position = this.transform.localPosition;
        position.z = startPositionZ;
        this.transform.localPosition = position;
        position = this.transform.localPosition;
        if (isThisVR) {
            position.x = -0.4f;
        } else {
            position.x = 0;
        }
        this.transform.localPosition = position;
        position = this.transform.localPosition;
        position.y = 0;
        this.transform.localPosition = position;
        Debug.Log(RuntimeServices.op_Addition("Surveillance System Location:", startPositionZ));
        // The base scale must be read before scalePanel overwrites localScale; the panel then
        // starts at floorScale, 10% by default.
        this.sScaleX = this.transform.localScale.x;
        this.sScaleY = this.transform.localScale.y;
        this.sScaleZ = this.transform.localScale.z;
        this.curScale = floorScale;
        this.scalePanel();
        // Hides every camera visual so nothing shows until a camera is turned on.
        this.camPlane = GameObject.Find("cameraSurvPlane01");
        this.camPlane.renderer.enabled = false;
        this.mousePlane.renderer.enabled = false;
        this.camPlane = GameObject.Find("cameraSurvPlaneNoiseOpaque");
        this.camPlane.renderer.enabled = false;
        this.camPlane = GameObject.Find("cameraSurvPlaneNoiseTrans");
        this.camPlane.renderer.enabled = false;
        this.indicatorPlane.renderer.enabled = false;
        // With 4 stored, the first switch to any other camera plays the noise transition.
        cameraSelected = 4;
    }

    public virtual void Update()
    {
        // switchCamera runs before this frame's movement, receiving the old and new numbers.
        if (cameraActive != lastCameraActive) {
            switchCamera(lastCameraActive, cameraActive);
            lastCameraActive = cameraActive;
        }
        // Closing: the panel slides back at posRecedeRate per second until it reaches
        // startPositionZ. With non-VR defaults, 0.5 units at 0.4 per second take 1.25 seconds. The
        // backgroundPlane check makes the hide-and-reset block run once.
        if (cameraActive == 0) {
            cameraDoneOpening = false;
            if (this.transform.localPosition.z >= this.startPositionZ) {
                if (this.backgroundPlane.renderer.enabled) {
                    this.backgroundPlane.renderer.enabled = false;
                    this.mapPlane.renderer.enabled = false;
                    this.mousePlane.renderer.enabled = false;
                    this.camPlane = GameObject.Find("cameraSurvPlaneNoiseOpaque");
                    this.camPlane.renderer.enabled = false;
                    this.camPlane = GameObject.Find("cameraSurvPlaneNoiseTrans");
                    this.camPlane.renderer.enabled = false;
                    this.indicatorPlane.renderer.enabled = false;
                    camTransition = false;
                    cameraSystemActive = false;
                }
            } else {
                Vector3 position = this.transform.localPosition;
                position.z = this.transform.localPosition.z + Time.deltaTime * this.posRecedeRate;
                this.transform.localPosition = position;
            }
            // Shrinks at the same doubled rate; the last step can leave curScale slightly below
            // floorScale.
            if (this.curScale > this.floorScale) {
                this.curScale -= Time.deltaTime * (this.deltaScale * 2f);
                this.scalePanel();
            }
        } else {
            // Opening: the visuals and cameraSystemActive are turned on once, on the first active
            // frame.
            if (!this.backgroundPlane.renderer.enabled) {
                this.backgroundPlane.renderer.enabled = true;
                this.mapPlane.renderer.enabled = true;
                this.mousePlane.renderer.enabled = true;
                this.camPlane = GameObject.Find("cameraSurvPlaneNoiseTrans");
                this.camPlane.renderer.enabled = true;
                this.indicatorPlane.renderer.enabled = true;
                cameraSystemActive = true;
            }
            // Slides toward the open depth and snaps exactly onto it when a step overshoots; the
            // non-VR default stops at 1.8 - 0.5 = 1.3.
            if (!(this.transform.localPosition.z <= this.startPositionZ - this.posRecedeAmount)) {
                Vector3 position = this.transform.localPosition;
                position.z = this.transform.localPosition.z - Time.deltaTime * this.posRecedeRate;
                this.transform.localPosition = position;
                if (this.transform.localPosition.z < this.startPositionZ - this.posRecedeAmount) {
                    position = this.transform.localPosition;
                    position.z = this.startPositionZ - this.posRecedeAmount;
                    this.transform.localPosition = position;
                }
            }
            // Grows until ceilScale. The first frame at or past the ceiling snaps curScale exactly
            // to it, guarded by cameraDoneOpening, so the final overshoot is corrected once.
            if (this.curScale < this.ceilScale) {
                this.curScale += Time.deltaTime * (this.deltaScale * 2f);
                this.scalePanel();
                this.mousePlane.renderer.enabled = true;
            } else {
                if (!cameraDoneOpening) {
                    this.curScale = this.ceilScale;
                    this.scalePanel();
                }
                cameraDoneOpening = true;
            }
            // Losing power, or gameState being 2, closes the panel by zeroing cameraActive; the
            // next Update calls switchCamera(n, 0).
            if (!systemPower.hasPower || systemGame.gameState == 2) {
                cameraActive = 0;
            }
            // After killCamTransition seconds (0.8 by default), the opaque noise set by
            // switchCamera is hidden again.
            if (camTransition) {
                this.killCamTransitionCount += Time.deltaTime;
                if (!(this.killCamTransitionCount < this.killCamTransition)) {
                    this.killCamTransitionCount = 0;
                    this.camPlane = GameObject.Find("cameraSurvPlaneNoiseOpaque");
                    this.camPlane.renderer.enabled = false;
                    camTransition = false;
                }
            }
        }
        // Runs after switchCamera in the same frame, so a customTitle set together with a switch
        // replaces the camera's own title.
        if (customTitle != string.Empty) {
            ((TextMesh)this.indicatorPlane.GetComponent(typeof(TextMesh))).text = customTitle;
            customTitle = string.Empty;
        }
    }

    /// <summary>
    /// Plays the switch sound and, for a new number, briefly shows opaque noise. It hides the
    /// previous camera's planes and shows the new camera's planes, map and title. A 0 on either
    /// side skips that half. Names are zero-padded below 10, so camera 3 uses "cameraSurvPlane03"
    /// and "cameraSurv03", and camera 12 uses "cameraSurvPlane12". Cameras in the listed set also
    /// have a "_R" plane, toggled with the first.
    /// </summary>
    public virtual void switchCamera(int lastCamNumber, int camNumber)
    {
        audio.clip = camActivate;
        audio.Play();
        // Closing passes 0, which differs from any camera number stored here, so the opaque noise
        // also turns on while closing; Update's closed branch hides it.
        if (cameraSelected != camNumber) {
            this.camPlane = GameObject.Find("cameraSurvPlaneNoiseOpaque");
            this.camPlane.renderer.enabled = true;
            camTransition = true;
            this.killCamTransitionCount = 0;
        }
        bool needsRotate = false;
        if (lastCamNumber > 0) {
            // This camera list decides both the extra "_R" plane and the "[3D] " title prefix.
            switch (lastCamNumber)
            {
            case 1:
            case 5:
            case 7:
            case 6:
            case 12:
            case 13:
            case 14:
            case 15:
            case 16:
                needsRotate = true;
                break;
            }
            if (lastCamNumber < 10) {
                camPlane = GameObject.Find(RuntimeServices.op_Addition("cameraSurvPlane0", lastCamNumber));
            } else {
                camPlane = GameObject.Find(RuntimeServices.op_Addition("cameraSurvPlane", lastCamNumber));
            }
            this.camPlane.renderer.enabled = false;
            if (needsRotate) {
                if (lastCamNumber < 10) {
                    camPlane = GameObject.Find(RuntimeServices.op_Addition(RuntimeServices.op_Addition("cameraSurvPlane0", lastCamNumber), "_R"));
                } else {
                    camPlane = GameObject.Find(RuntimeServices.op_Addition(RuntimeServices.op_Addition("cameraSurvPlane", lastCamNumber), "_R"));
                }
                this.camPlane.renderer.enabled = false;
            }
        }
        // Cleared so the previous camera's result does not carry over to the new one.
        needsRotate = false;
        if (camNumber > 0) {
            GameObject camera = null;
            controllerCameraSurveillance camData = null;
            switch (camNumber)
            {
            case 1:
            case 5:
            case 7:
            case 6:
            case 12:
            case 13:
            case 14:
            case 15:
            case 16:
                needsRotate = true;
                break;
            }
            if (camNumber < 10) {
                camPlane = GameObject.Find(RuntimeServices.op_Addition("cameraSurvPlane0", camNumber));
                camera = GameObject.Find(RuntimeServices.op_Addition("cameraSurv0", camNumber));
            } else {
                camPlane = GameObject.Find(RuntimeServices.op_Addition("cameraSurvPlane", camNumber));
                camera = GameObject.Find(RuntimeServices.op_Addition("cameraSurv", camNumber));
            }
            this.camPlane.renderer.enabled = true;
            if (needsRotate) {
                if (camNumber < 10) {
                    camPlane = GameObject.Find(RuntimeServices.op_Addition(RuntimeServices.op_Addition("cameraSurvPlane0", camNumber), "_R"));
                } else {
                    camPlane = GameObject.Find(RuntimeServices.op_Addition(RuntimeServices.op_Addition("cameraSurvPlane", camNumber), "_R"));
                }
                this.camPlane.renderer.enabled = true;
            }
            // Stored so later switches compare against this camera, and switches reopen on it.
            cameraSelected = camNumber;
            // Only cameras 1 to 12 have a map texture; any other number leaves the previous map
            // showing.
            if (camNumber == 1) {
                mapPlane.renderer.material.SetTexture("_MainTex", mapCam01);
            } else if (camNumber == 2) {
                mapPlane.renderer.material.SetTexture("_MainTex", mapCam02);
            } else if (camNumber == 3) {
                mapPlane.renderer.material.SetTexture("_MainTex", mapCam03);
            } else if (camNumber == 4) {
                mapPlane.renderer.material.SetTexture("_MainTex", mapCam04);
            } else if (camNumber == 5) {
                mapPlane.renderer.material.SetTexture("_MainTex", mapCam05);
            } else if (camNumber == 6) {
                mapPlane.renderer.material.SetTexture("_MainTex", mapCam06);
            } else if (camNumber == 7) {
                mapPlane.renderer.material.SetTexture("_MainTex", mapCam07);
            } else if (camNumber == 8) {
                mapPlane.renderer.material.SetTexture("_MainTex", mapCam08);
            } else if (camNumber == 9) {
                mapPlane.renderer.material.SetTexture("_MainTex", mapCam09);
            } else if (camNumber == 10) {
                mapPlane.renderer.material.SetTexture("_MainTex", mapCam10);
            } else if (camNumber == 11) {
                mapPlane.renderer.material.SetTexture("_MainTex", mapCam11);
            } else if (camNumber == 12) {
                mapPlane.renderer.material.SetTexture("_MainTex", mapCam12);
            }
            // The title comes from the controllerCameraSurveillance component on the camera
            // object. For example, camera 5 titled "Hall" shows "[3D] Hall".
            camData = (controllerCameraSurveillance)camera.GetComponent(typeof(controllerCameraSurveillance));
            if (!needsRotate) {
                ((TextMesh)this.indicatorPlane.GetComponent(typeof(TextMesh))).text = camData.cameraTitle;
            } else {
                ((TextMesh)this.indicatorPlane.GetComponent(typeof(TextMesh))).text = RuntimeServices.op_Addition("[3D] ", camData.cameraTitle);
            }
        }
    }

    /// <summary>
    /// Sets each axis to its base scale times curScale, so a base of 2 with curScale 0.1 gives 0.2.
    /// Each axis is written through a copy of localScale.
    /// </summary>
    public virtual void scalePanel()
    {
        Vector3 scale = this.transform.localScale;
        scale.x = this.sScaleX * this.curScale;
        this.transform.localScale = scale;
        scale = this.transform.localScale;
        scale.y = this.sScaleY * this.curScale;
        this.transform.localScale = scale;
        scale = this.transform.localScale;
        scale.z = this.sScaleZ * this.curScale;
        this.transform.localScale = scale;
    }
}
