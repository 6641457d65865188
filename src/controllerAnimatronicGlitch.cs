using UnityEngine;

[System.Serializable]
public class controllerAnimatronicGlitch : MonoBehaviour
{
	public bool playAnim = false;
	private bool playingAnim = false;
	
    // Use this for initialization
    void Start ()
    {
		playingAnim = false;
    }
    
    // Update is called once per frame
    void Update ()
	{
		// Plays once each time playAnim turns true. Clearing playAnim re-arms the next play.
		if(playAnim && !playingAnim){
			animation.Play();
			playingAnim = true;
		}
		if(!playAnim){
			if(playingAnim) playingAnim = false;
		}
    }
}
