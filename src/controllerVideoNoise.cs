/*
 * Jitters the texture offset of a noise overlay to imitate video static, choosing new random X and
 * Y offsets on separate timers. The offsets are reapplied every frame between picks. A public
 * tempAlphaIncrease briefly raises the plane's alpha above its starting value and decays at
 * tempAlphaDecay per second, even while the renderer is disabled.
 */
using System;
using UnityEngine;

[Serializable]
public class controllerVideoNoise : MonoBehaviour
{
    /// <summary>
    /// Seconds between Y offset picks, 0.1 by default.
    /// </summary>
    public float noiseYFlickerRate;

    public float noiseYFlickerFloor;

    public float noiseYFlickerCeil;

    private float noiseYFlickerCount;

    /// <summary>
    /// Seconds between X offset picks, 0.5 by default; a value of 0 or less stops X from changing.
    /// </summary>
    public float noiseXFlickerRate;

    public float noiseXFlickerFloor;

    public float noiseXFlickerCeil;

    private float noiseXFlickerCount;

    public float tempAlphaIncrease;

    public float tempAlphaDecay;

    /// <summary>
    /// Read only when alphaOff is false; otherwise it stays 0, so a temporary boost is added to 0.
    /// </summary>
    private float origAlpha;

    /// <summary>
    /// When set, the noise animates whatever the material's alpha is.
    /// </summary>
    public bool alphaOff;

    /// <summary>
    /// Last chosen offsets, reapplied every frame until the next pick.
    /// </summary>
    public float lastX;

    public float lastY;

    public controllerVideoNoise()
    {
        this.noiseYFlickerRate = 0.1f;
        this.noiseYFlickerFloor = -3f;
        this.noiseYFlickerCeil = 3f;
        this.noiseXFlickerRate = 0.5f;
        this.noiseXFlickerFloor = -0.3f;
        this.noiseXFlickerCeil = 0.3f;
        this.tempAlphaDecay = 0.05f;
    }

    public virtual void Start()
    {
        if (!alphaOff) {
            this.origAlpha = this.renderer.material.color.a;
        }
    }

    public virtual void Update()
    {
        float randNumX = 0;
        float randNumY = 0;
        bool animateNoise = false;
        // With the alpha check on, the noise only moves while the material's alpha is above 0.
        if (!alphaOff) {
            if (!(this.renderer.material.color.a <= 0)) {
                animateNoise = true;
            }
        } else {
            animateNoise = true;
        }
        if (this.renderer.enabled) {
            if (animateNoise) {
                this.noiseYFlickerCount += Time.deltaTime;
                this.noiseXFlickerCount += Time.deltaTime;
                // The range is scaled up by 100 and back down, so the defaults -3..3 become
                // -300..300 and then -3..3. Y has no positive-rate check, so a rate of 0 picks a
                // new Y every frame.
                if (this.noiseYFlickerCount >= this.noiseYFlickerRate) {
                    randNumY = UnityEngine.Random.Range(this.noiseYFlickerFloor * 100, this.noiseYFlickerCeil * 100);
                    this.lastY = randNumY / 100;
                    this.noiseYFlickerCount = 0;
                }
                if (this.noiseXFlickerCount >= this.noiseXFlickerRate && this.noiseXFlickerRate > 0) {
                    randNumX = UnityEngine.Random.Range(this.noiseXFlickerFloor * 100, this.noiseXFlickerCeil * 100);
                    this.lastX = randNumX / 100;
                    this.noiseXFlickerCount = 0;
                }
                this.renderer.material.SetTextureOffset("_MainTex", new Vector2(this.lastX, this.lastY));
            }
            // Alpha is the starting alpha plus the remaining boost; a boost of 0.2 at the default
            // decay of 0.05 per second runs out in 4 seconds.
            if (this.tempAlphaIncrease > 0) {
                Color color = this.renderer.material.color;
                color.a = this.origAlpha + this.tempAlphaIncrease;
                this.renderer.material.color = color;
                this.tempAlphaIncrease -= Time.deltaTime * this.tempAlphaDecay;
            }
        } else {
            // A boost set while the plane is hidden runs out on the same schedule.
            if (this.tempAlphaIncrease > 0) {
                this.tempAlphaIncrease -= Time.deltaTime * this.tempAlphaDecay;
            }
        }
    }
}
