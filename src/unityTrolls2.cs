using System;
using UnityEngine; using System.Collections;
using Boo.Lang;

[Serializable]
public class unityTrolls2 : MonoBehaviour 
{
	// Use this for initialization
	public virtual void Start () 
	{
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
		// Pins local y to 1.3 every frame, overriding anything else that moves it on that axis.
		float fuckOff2 = 1.3f;

		Vector3 tmpAttr = transform.localPosition;
		tmpAttr.y = fuckOff2;
		transform.localPosition = tmpAttr;
	}
}
