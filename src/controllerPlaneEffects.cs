/*
 * Controls when this object's renderer becomes visible and fades its material alpha in and out.
 * Start applies first-load rules, may destroy the object, and hides the renderer or zeroes alpha
 * as needed. Update counts down the VR hold, then the render delay, then shows the renderer. While
 * the renderer is enabled, it runs the fade-in and the delayed fade-out.
 */
using UnityEngine;

[System.Serializable]
public class controllerPlaneEffects : MonoBehaviour {
    public bool rendererVRDelay = true;
    public float rendererVRDelayBlock = 4;
    public float rendererVRDelayKill = 12;
    /// <summary>
    /// Seconds spent in the VR hold, counted from the first frame.
    /// </summary>
    private float rvrdTimer;
    
    public float rendererDelay;
    public float rendererDelayAlt;
    private float rdTimer;

    public float alphaDelay;
    /// <summary>
    /// The fade timers only advance while the renderer is enabled, so they start after any render
    /// delay.
    /// </summary>
    private float adTimer;

    public float alphaFadeDelay;
    public float alphaFadeDuration;
    private float afTimer;
    private float afdTimer;
    
    /// <summary>
    /// Read only in Start, and only when systemGame.firstLoad is false.
    /// </summary>
    public bool destroyIfNotFirstLoad;

	// Use this for initialization
	public void Start () {
        rdTimer = 0;
        adTimer = 0;
        afTimer = 0;
        afdTimer = 0;
        
        rvrdTimer = 0;
        
        // On later loads the VR hold is skipped and rendererDelayAlt replaces rendererDelay.
        if(!systemGame.firstLoad) {
            rendererVRDelay = false;
            rendererDelay = rendererDelayAlt;
            if(destroyIfNotFirstLoad)
                Destroy(this.gameObject);
        }
        if(systemGame._isVirtualReality && rendererVRDelay)
            this.renderer.enabled = false;
        
        // The alpha starts at 0 so that the fade-in in Update has somewhere to rise from.
        if(alphaDelay > 0) {
            Color color = renderer.material.color;
            color.a = 0;
            renderer.material.color = color;
        }
        
        if(rendererDelay > 0) {
            renderer.enabled = false;
        }
	}
	
	// Update is called once per frame
	public void Update () {
        if(systemGame._isVirtualReality && rendererVRDelay) {
            rvrdTimer += Time.deltaTime;
            
            // A key only ends the hold once rendererVRDelayBlock seconds have passed. After
            // rendererVRDelayKill seconds the hold ends anyway, and the renderer is shown on a
            // later frame.
            if(Input.anyKey) {
                if(rvrdTimer >= rendererVRDelayBlock) {
                    rendererVRDelay = false;
                }
            }
            
            if(rvrdTimer >= rendererVRDelayKill) {
                rendererVRDelay = false;
            }
        } else if(rendererDelay > 0) {
            rdTimer += Time.deltaTime;
            if(rdTimer > rendererDelay) {
                renderer.enabled = true;
                rendererDelay = 0;
            }
        } else {
            // Once every delay has ended, this turns the renderer back on if anything has disabled
            // it.
            if(!renderer.enabled)
                renderer.enabled = true;
        }
        
        if(renderer.enabled) {
            float alpha;
            Color color;
            if(alphaDelay > 0) {
                adTimer += Time.deltaTime;
                // The alpha rises linearly; with alphaDelay 2 it is 0.25 after 0.5 s. Setting
                // alphaDelay to 0 stops the fade once it reaches full alpha.
                alpha = adTimer / alphaDelay;
                color = renderer.material.color;
                color.a = alpha;
                renderer.material.color = color;
                if(adTimer >= alphaDelay) {
                    alpha = 1;
                    color = renderer.material.color;
                    color.a = alpha;
                    renderer.material.color = color;
                    alphaDelay = 0;
                }
            }
            
            if(alphaFadeDelay > 0) {
                afTimer += Time.deltaTime;
                if(afTimer >= alphaFadeDelay) {
                    afdTimer += Time.deltaTime;
                    // After alphaFadeDelay seconds of being visible, the alpha falls from 1. With
                    // alphaFadeDuration 2 it is 0.75 after 0.5 s, and it ends at 0.
                    alpha = (alphaFadeDuration - afdTimer) / alphaFadeDuration;
                    color = renderer.material.color;
                    color.a = alpha;
                    renderer.material.color = color;
                    if(afdTimer >= alphaFadeDuration) {
                        alpha = 0;
                        color = renderer.material.color;
                        color.a = alpha;
                        renderer.material.color = color;
                        alphaFadeDelay = 0;
                    }
                }
            }
        }
    }
}
