/*
 * Turns the object with mouse input, scaled by sensitivity and systemGame.mouseMult, but only
 * while no surveillance camera is open. The axes setting picks yaw and pitch together, yaw only,
 * or pitch only. Pitch accumulates in rotationY, clamped to minimumY..maximumY.
 */
using System;
using UnityEngine;

[Serializable]
public class mouseLook : MonoBehaviour
{
    public RotationAxes axes;

    public float sensitivityX;

    public float sensitivityY;

    public float minimumX;

    public float maximumX;

    public float minimumY;

    public float maximumY;

    public float rotationY;

    public mouseLook()
    {
        this.axes = RotationAxes.MouseXAndY;
        this.sensitivityX = 15f;
        this.sensitivityY = 15f;
        this.minimumX = -360f;
        this.maximumX = 360f;
        this.minimumY = -60f;
        this.maximumY = 60f;
    }

    public virtual void Update()
    {
        if (controllerSurveillance.cameraActive != 0) {
            return;
        }
        if (this.axes == RotationAxes.MouseXAndY) {
            float rotationX = this.transform.localEulerAngles.y + UnityEngine.Input.GetAxis("Mouse X") * this.sensitivityX * systemGame.mouseMult;
            // The yaw angle is read in 0..360. With maximumX 60, a yaw of 250 is pulled to 300 and
            // a yaw of 80 to 60. With the default 360, neither check can match.
            if (rotationX > 200 & rotationX <= 360 - this.maximumX) {
                rotationX = 360 - this.maximumX;
            }
            if (rotationX < 100 & rotationX >= this.maximumX) {
                rotationX = this.maximumX;
            }
            this.rotationY += UnityEngine.Input.GetAxis("Mouse Y") * this.sensitivityY * systemGame.mouseMult;
            this.rotationY = Mathf.Clamp(this.rotationY, this.minimumY, this.maximumY);
            // Pitch is negated so that moving the mouse up tilts the view up.
            this.transform.localEulerAngles = new Vector3(-this.rotationY, rotationX, 0);
        } else {
            if (this.axes == RotationAxes.MouseX) {
                this.transform.Rotate(0, UnityEngine.Input.GetAxis("Mouse X") * this.sensitivityX * systemGame.mouseMult, 0);
            } else {
                this.rotationY += UnityEngine.Input.GetAxis("Mouse Y") * this.sensitivityY * systemGame.mouseMult;
                this.rotationY = Mathf.Clamp(this.rotationY, this.minimumY, this.maximumY);
                this.transform.localEulerAngles = new Vector3(-this.rotationY, this.transform.localEulerAngles.y, 0);
            }
        }
    }

    public virtual void Start()
    {
        // Freezing rotation keeps physics from turning the body against the mouse.
        if (rigidbody) {
            rigidbody.freezeRotation = true;
        }
    }
}
