/*
 * Holds per-character settings and reacts to being watched on the surveillance cameras. While the
 * character is shown on the selected camera, aggressionLevel rises and any animation is frozen.
 * Once the camera moves away, an animation picked by a random roll at the start of the stare may
 * play slowly. When the character is not on an open camera, aggression slowly decays toward 0.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class dataAnimatronic : MonoBehaviour
{
    public string animName;

    public string animSide;

    public bool currentlyShown;

    public int stateNumber;

    public int camNumber;

    public int positionNext;

    public int positionNextOpt;

    public int positionNextBrite;

    public string positionConflicts;

    public float stActivityBias;

    public float stStupidityBias;

    public float stKillOdds;

    public float stRetreatOdds;

    public bool isAtLight;

    public bool isAtDoor;

    public bool agrressionStare;

    public float aggressionRate;

    public float aggressionLevel;

    /// <summary>
    /// Start adds systemGame._floorCycles to this when startupPosition is set.
    /// </summary>
    public int minCycles;

    public bool startupPosition;

    public bool hasCustomAudio;

    public AudioClip cAudio01;

    public AudioClip cAudio02;

    public AudioClip cAudio03;

    public bool hasAnimation;

    /// <summary>
    /// Set when the character is caught mid-animation, so the clip restarts from the beginning once
    /// the camera moves away.
    /// </summary>
    private bool resetAnimation;

    /// <summary>
    /// Result of the last setAnimMoving roll; it decides between speed 0.15 and 0 while the
    /// character is unwatched.
    /// </summary>
    private bool kickAnimation;

    public dataAnimatronic()
    {
        this.animName = string.Empty;
        this.animSide = "left";
        this.positionConflicts = string.Empty;
        this.stActivityBias = 1f;
        this.stStupidityBias = 1f;
        this.stKillOdds = 0;
        this.stRetreatOdds = 1f;
        this.aggressionRate = 0.005f;
        this.minCycles = 2;
    }

    public virtual void Start()
    {
        if (startupPosition) {
            this.minCycles += systemGame._floorCycles;
        }
        if (this.hasAnimation) {
            // The clip speed starts at 0, so nothing moves until a roll allows it.
            this.animation[this.animation.clip.name].speed = 0;
        }
    }

    /// <summary>
    /// Rolls a float in [1, 120 - 5 * difficulty) and truncates it to an int; values 1 to 4 turn
    /// the animation on. At difficulty 0 the chance is 4 in 119, about 3.4%. At difficulty 10 the
    /// range is 1 to 70, giving about 5.8%.
    /// </summary>
    public virtual void setAnimMoving()
    {
        if (this.hasAnimation) {
            float diffBonus = systemGame.difficultyLevel * 5;
            int randNum = (int)UnityEngine.Random.Range(1f, 120 - diffBonus);
            if (randNum < 5) {
                Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("ANIM: ", this.name), " creepy moving on "), randNum), "/5 "), (110 - diffBonus)));
                this.kickAnimation = true;
                this.animation.Play();
            } else {
                Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("ANIM: ", this.name), " creepy moving off "), randNum), "/5 "), (110 - diffBonus)));
                this.kickAnimation = false;
                this.animation.Stop();
            }
        }
    }

    public virtual void Update()
    {
        // Watched means a camera number above 0, an open panel, currentlyShown set, and this
        // camera selected. The roll runs once at the start of each stare, guarded by
        // agrressionStare.
        if (this.camNumber > 0 && controllerSurveillance.cameraSystemActive && this.currentlyShown) {
            if (controllerSurveillance.cameraSelected == this.camNumber) {
                if (!this.agrressionStare) {
                    Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(this.animName, " being stared at, doesn't like it one bit! ("), this.aggressionLevel), ")"));
                    this.agrressionStare = true;
                    this.setAnimMoving();
                }
                // Rises by aggressionRate per second while watched; the default 0.005 adds 0.3 per
                // minute.
                this.aggressionLevel += Time.deltaTime * this.aggressionRate;
                if (this.hasAnimation) {
                    // A running animation is frozen the moment the camera lands on it, and marked
                    // for restart.
                    if (this.animation[this.animation.clip.name].speed > 0) {
                        Debug.Log(RuntimeServices.op_Addition(this.animName, " just saw me move!"));
                        this.resetAnimation = true;
                    }
                    this.animation[this.animation.clip.name].speed = 0;
                }
            } else {
                // Unwatched on the camera system: a caught animation restarts from the beginning,
                // then runs at 0.15 speed only if the last roll turned it on.
                this.agrressionStare = false;
                if (this.hasAnimation) {
                    if (this.resetAnimation) {
                        this.animation.Stop();
                        this.resetAnimation = false;
                        this.animation.Play();
                    }
                    if (this.hasAnimation && this.kickAnimation) {
                        this.animation[this.animation.clip.name].speed = 0.15f;
                    } else {
                        this.animation[this.animation.clip.name].speed = 0;
                    }
                }
            }
        } else {
            // Decays at 5% of aggressionRate (0.00025 per second by default). A step can take it
            // just below 0, and the next frame snaps it back to 0.
            this.agrressionStare = false;
            if (!(this.aggressionLevel <= 0)) {
                this.aggressionLevel -= Time.deltaTime * this.aggressionRate * 0.05f;
            } else {
                if (!(this.aggressionLevel >= 0)) {
                    this.aggressionLevel = 0;
                }
            }
        }
    }
}
