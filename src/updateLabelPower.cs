using System;
using UnityEngine; using System.Collections;
using Boo.Lang;

[Serializable]
public class updateLabelPower : MonoBehaviour
{
	public int lastPower = 0;

	// Use this for initialization
	public virtual void Start () 
	{
	}
	
	// Update is called once per frame
	public virtual void Update () 
	{
		int nowPower = 0;

		// Assumes a 1000 power scale, e.g. 754 shows "75%". Mathf.Round sends halves to even, so
		// 745 shows "74%".
		nowPower = (int)Mathf.Round(systemPower.currentPower/10);

		// Text is written only on change. Since lastPower starts at 0, a 0% reading on the first
		// frame is never written.
		if(nowPower != lastPower)
		{
			((TextMesh)GetComponent(typeof(TextMesh))).text = nowPower+"%"; 
			lastPower = nowPower;
		}
	}
}
