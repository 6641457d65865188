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
			// Each press creates a new 256x256 render texture and makes it the active render
			// target.
			rt = new RenderTexture(256,256,16, RenderTextureFormat.ARGB32);
			rt.Create();
			RenderTexture.active = rt;
			Debug.Log("Uniturd's useless shit again");
		}
	}
	
	
	public void  Main (){}
}
