/*
 * Plays this object's background audio while controllerSurveillance.cameraActive equals camNumber,
 * and stops it when the panel switches away or closes.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class contronllerSurveillancePlane : MonoBehaviour
{
    public int camNumber;

    public bool lastActive;

    public AudioClip backgroundAudio;

    public contronllerSurveillancePlane()
    {
        this.camNumber = 1;
    }

    public virtual void Start()
    {
        this.audio.clip = backgroundAudio;
    }

    public virtual void Update()
    {
        bool camisActive = false;
        if (controllerSurveillance.cameraActive == camNumber) {
            camisActive = true;
        }
        // Play and Stop are called only when the match changes, so the clip is not restarted each
        // frame.
        if (!(this.lastActive == camisActive)) {
            if (camisActive) {
                this.audio.Play();
            } else {
                this.audio.Stop();
            }
        }
        this.lastActive = camisActive;
    }
}
