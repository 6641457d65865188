/*
 * Runs a look-activated switch. While the object named mainReticule stays in its trigger, the
 * switch is marked stared at and made fully opaque. Pressing the action then runs processAction,
 * which toggles a light or door flag, plays audio, or opens the surveillance panel. Leaving the
 * trigger fades the switch to 0.3 alpha. Each handled press clears systemControls.actionPressed.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class controllerSwitch : MonoBehaviour
{
    /// <summary>
    /// Handled values are "freddy", "light", "door" and "camera"; any other value does nothing.
    /// </summary>
    public string switchAction;

    /// <summary>
    /// "left" selects the left light or door; any other value, including empty, selects the right.
    /// </summary>
    public string switchSide;

    /// <summary>
    /// When set, looking at the switch does not raise its alpha, so it keeps its faded look.
    /// </summary>
    public bool switchSecret;

    /// <summary>
    /// Set by OnTriggerStay and cleared by OnTriggerExit.
    /// </summary>
    private bool switchStare;

    public controllerSwitch()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        // actionPressed is cleared after handling, so switches whose Update runs later in the same
        // frame see it as false and do not also fire.
        if (this.switchStare && systemControls.actionPressed) {
            if (this.renderer.material.color.a < 1 && !this.switchSecret) {
                Color color = this.renderer.material.color;
                color.a = 1;
                this.renderer.material.color = color;
            }
            Debug.Log(RuntimeServices.op_Addition("Switch action triggered: ", this.name));
            this.processAction();
            systemControls.actionPressed = false;
        } else {
            // Staring without pressing still restores full opacity, so the switch shows as
            // highlighted.
            if (this.switchStare) {
                if (this.renderer.material.color.a < 1 && !this.switchSecret) {
                    Color color = this.renderer.material.color;
                    color.a = 1;
                    this.renderer.material.color = color;
                }
            }
        }
    }

    public virtual void processAction()
    {
        // With no power, or with gameState at 2, the press only writes a log line.
        if (!systemPower.hasPower) {
            Debug.Log(RuntimeServices.op_Addition(this.name, " switch action ignored, you are out of power!"));
        } else {
            if (systemGame.gameState == 2) {
                Debug.Log(RuntimeServices.op_Addition(this.name, " switch action ignored, game is ovah!"));
            } else {
                // The light and door branches flip a shared static flag, so each press toggles
                // between on and off.
                if (switchAction == "freddy") {
                    this.audio.Play();
                } else {
                    if (switchAction == "light") {
                        if (this.switchSide == "left") {
                            if (!systemControls.leftLight) {
                                systemControls.leftLight = true;
                            } else {
                                systemControls.leftLight = false;
                            }
                        } else {
                            if (!systemControls.rightLight) {
                                systemControls.rightLight = true;
                            } else {
                                systemControls.rightLight = false;
                            }
                        }
                    } else {
                        if (switchAction == "door") {
                            if (this.switchSide == "left") {
                                if (!controllerDoor.closeLeftDoor) {
                                    controllerDoor.closeLeftDoor = true;
                                } else {
                                    controllerDoor.closeLeftDoor = false;
                                }
                            } else {
                                if (!controllerDoor.closeRightDoor) {
                                    controllerDoor.closeRightDoor = true;
                                } else {
                                    controllerDoor.closeRightDoor = false;
                                }
                            }
                        } else {
                            // Opens the panel on the last selected camera;
                            // controllerSurveillance.Update picks up the new cameraActive value on
                            // its next run.
                            if (switchAction == "camera") {
                                if (systemPower.hasPower) {
                                    controllerSurveillance.cameraActive = controllerSurveillance.cameraSelected;
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Called every frame while the reticule overlaps this trigger; other colliders are ignored.
    /// </summary>
    public virtual void OnTriggerStay(Collider other)
    {
        if (other.gameObject.name == "mainReticule") {
            if (!this.switchStare) {
                this.switchStare = true;
            }
        }
    }

    /// <summary>
    /// Fades only when alpha is above 0.3. Secret switches fade as well.
    /// </summary>
    public virtual void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name == "mainReticule") {
            if (this.renderer.material.color.a > 0.3f) {
                Color color = this.renderer.material.color;
                color.a = 0.3f;
                this.renderer.material.color = color;
            }
            Debug.Log(RuntimeServices.op_Addition("Stop staring at switch ", this.name));
            this.switchStare = false;
        }
    }
}
