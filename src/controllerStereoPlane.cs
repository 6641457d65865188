/*
 * Holds two camera references and a flag; Start and Update are empty.
 */
using UnityEngine;

[System.Serializable]
public class controllerStereoPlane : MonoBehaviour
{
	public GameObject cameraLeft;
	public GameObject cameraRight;
	
	public bool controlPlane = false;
	
	void Start (){}
	
	
	void Update (){}
}
