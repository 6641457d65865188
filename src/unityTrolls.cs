using System;
using UnityEngine; using System.Collections;
using Boo.Lang;

[Serializable]
public class unityTrolls : MonoBehaviour 
{
	// Use this for initialization
	public virtual void Start () 
	{
	
	}
	
	// Update is called once per frame
	public virtual void Update () 
	{
		// Pins local z to 2.5 every frame, overriding anything else that moves it on that axis.
		float fuckOff2 = 2.5f;
		
		Vector3 tmpAttr = transform.localPosition;
		tmpAttr.z = fuckOff2;
		transform.localPosition = tmpAttr;
	}
}
