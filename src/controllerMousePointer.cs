/*
 * Moves this object's local position against mouse motion each frame, like a pointer. Mouse X
 * drives local x, and Mouse Y drives local z, or local y when switchZ is set. Each move is clamped
 * to the range from -minMouse to maxMouse. The step size depends on the axis reading, the rate
 * fields and the shared systemGame.mouseMult.
 */
using UnityEngine;

[System.Serializable]
public class controllerMousePointer : MonoBehaviour {
    /// <summary>
    /// Horizontal and vertical step rates; the vertical step also gets an extra 1.2 factor below.
    /// </summary>
    public float mouseRateX = 8;
    public float mouseRateY = 3;
    /// <summary>
    /// maxMouse is the upper bound and minMouse is the size of the lower bound, so the defaults
    /// keep each moved axis within -12..12.
    /// </summary>
    public float maxMouse = 12;
    public float minMouse = 12;
    
    /// <summary>
    /// Nothing in this class changes it, so it always multiplies the step by 1.
    /// </summary>
    private float mouseMult = 1;
    
    /// <summary>
    /// When false, vertical mouse motion moves local z; when true, it moves local y.
    /// </summary>
    public bool switchZ = false;

    // Use this for initialization
    public void Start () {
	
	}
	
	// Update is called once per frame
	public void Update () {
        // For example, with systemGame.mouseMult at 1 this is 0.015. A Mouse X reading of 0.5 with
        // mouseRateX 8 then moves x by 8 * 0.015 * 0.5 = 0.06.
        float timeFactor = 0.015f * systemGame.mouseMult;
        Vector3 pos;
        
        // Moving the mouse right lowers x and moving it left raises x, using the size of the
        // reading; a zero reading leaves x alone.
        if(Input.GetAxis("Mouse X") > 0) {
            pos = transform.localPosition;
            pos.x = transform.localPosition.x - mouseMult * mouseRateX * timeFactor * Mathf.Abs(Input.GetAxis("Mouse X"));
            transform.localPosition = pos;
        } else if(Input.GetAxis("Mouse X") < 0) {
            pos = transform.localPosition;
            pos.x = transform.localPosition.x + mouseMult * mouseRateX * timeFactor * Mathf.Abs(Input.GetAxis("Mouse X"));
            transform.localPosition = pos;
        }
        
        // The clamp runs after the move, so one large step ends exactly on the bound.
        if(transform.localPosition.x > maxMouse) {
            pos = transform.localPosition;
            pos.x = maxMouse;
            transform.localPosition = pos;
        }
        if(transform.localPosition.x < -minMouse) {
            pos = transform.localPosition;
            pos.x = -minMouse;
            transform.localPosition = pos;
        }
        
        // For example, a Mouse Y reading of 0.5 with mouseRateY 3 moves the chosen axis by 1.2 * 3
        // * 0.015 * 0.5 = 0.027 per frame; upward motion lowers the value.
        if(!switchZ) {
            if(Input.GetAxis("Mouse Y") > 0) {
                pos = transform.localPosition;
                pos.z = transform.localPosition.z - 1.2f * mouseMult * mouseRateY * timeFactor * Mathf.Abs(Input.GetAxis("Mouse Y"));
                transform.localPosition = pos;
            } else if (Input.GetAxis("Mouse Y") < 0) {
                pos = transform.localPosition;
                pos.z = transform.localPosition.z + 1.2f * mouseMult * mouseRateY * timeFactor * Mathf.Abs(Input.GetAxis("Mouse Y"));
                transform.localPosition = pos;
            }
        
            if(transform.localPosition.z > maxMouse) {
                pos = transform.localPosition;
                pos.z = maxMouse;
                transform.localPosition = pos;
            }
            if(transform.localPosition.z < -minMouse) {
                pos = transform.localPosition;
                pos.z = -minMouse;
                transform.localPosition = pos;
            }
        } else {
            if(Input.GetAxis("Mouse Y") > 0) {
                pos = transform.localPosition;
                pos.y = transform.localPosition.y - 1.2f * mouseMult * mouseRateY * timeFactor * Mathf.Abs(Input.GetAxis("Mouse Y"));
                transform.localPosition = pos;
            } else if (Input.GetAxis("Mouse Y") < 0) {
                pos = transform.localPosition;
                pos.y = transform.localPosition.y + 1.2f * mouseMult * mouseRateY * timeFactor * Mathf.Abs(Input.GetAxis("Mouse Y"));
                transform.localPosition = pos;
            }
        
            if(transform.localPosition.y > maxMouse) {
                pos = transform.localPosition;
                pos.y = maxMouse;
                transform.localPosition = pos;
            }
            if(transform.localPosition.y < -minMouse) {
                pos = transform.localPosition;
                pos.y = -minMouse;
                transform.localPosition = pos;
            }
        }
    }
}
