using UnityEngine;

[System.Serializable]
public class controllerPoster : MonoBehaviour {
    public Texture origTexture;
    public bool restoreTexture = false;

	// Use this for initialization
	public void Start () {
        origTexture = renderer.material.GetTexture("_MainTex");
    }
	
	// Update is called once per frame
	public void Update () {
        // Setting restoreTexture restores it once on the next frame, then clears the flag.
        if(restoreTexture) {
            renderer.material.SetTexture("_MainTex", origTexture);
            restoreTexture = false;
        }
	}
}
