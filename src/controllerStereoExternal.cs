using UnityEngine;

[System.Serializable]
public class controllerStereoExternal : MonoBehaviour
{
	public RenderTexture rt;

	void Start (){}
	
	
	void Update ()
	{
		if (Input.GetKeyDown(KeyCode.Alpha9))
		{
			// Each press releases the last render texture, creates a new 256x256 one and makes
			// it the active render target.
			if (rt != null) rt.Release();
			rt = new RenderTexture(256,256,16, RenderTextureFormat.ARGB32);
			rt.Create();
			RenderTexture.active = rt;
			Debug.Log("Uniturd's useless shit again");
		}
	}
}
