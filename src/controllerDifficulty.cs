/*
 * Shows the chosen difficulty as a texture. Each systemControls.actionPressed, when the game is
 * not loading, steps systemGame.difficultyLevel through 0 to 4, and reaches 5 only if
 * hasFinishedGame is set. setDiff picks the matching texture and records it in curDiffLevel.
 * Update also catches changes made elsewhere.
 */
using UnityEngine;

[System.Serializable]
public class controllerDifficulty : MonoBehaviour {
	public Texture txDiff0;
	public Texture txDiff1;
	public Texture txDiff2;
	public Texture txDiff3;
	public Texture txDiff4;
	public Texture txDiff5;
	
	private int curDiffLevel;
		
	public virtual void Start () {
		curDiffLevel = 0;
		setDiff(false);
	}
	
	public virtual void Update () {
	
		if (systemControls.actionPressed == true && systemGame.gameLoading == false)
		{
			systemGame.difficultyLevel ++;
			// Wrap example: 5 goes to 6 and resets to 0; 4 goes to 5, which becomes 0 unless the
			// game was finished.
			if (systemGame.difficultyLevel > 5) {
				systemGame.difficultyLevel = 0;
			} else {
				if (systemGame.difficultyLevel > 4) {
					if (systemGame.hasFinishedGame == false) {				
						Debug.Log("DIFF: #5 denied, game not finished!");
						systemGame.difficultyLevel = 0;
					} else {
						Debug.Log("DIFF: #5 allowed");
					}
				}
			}
			setDiff(true);
			// The flag is consumed here so one press advances only one step.
			systemControls.actionPressed = false;
		}
			
		// Resyncs silently when another script changed the level.
		if (curDiffLevel != systemGame.difficultyLevel) setDiff(false);

	}
	
	public virtual void setDiff (bool snd) {
		
				
		// Levels outside 0 to 5 leave the current texture in place.
		if (systemGame.difficultyLevel == 0) renderer.material.SetTexture("_MainTex", txDiff0);
		else if (systemGame.difficultyLevel == 1) renderer.material.SetTexture("_MainTex", txDiff1);
		else if (systemGame.difficultyLevel == 2) renderer.material.SetTexture("_MainTex", txDiff2);
		else if (systemGame.difficultyLevel == 3) renderer.material.SetTexture("_MainTex", txDiff3);
		else if (systemGame.difficultyLevel == 4) renderer.material.SetTexture("_MainTex", txDiff4);
		else if (systemGame.difficultyLevel == 5) renderer.material.SetTexture("_MainTex", txDiff5);
		
		if (snd == true) audio.Play();
	
		curDiffLevel = systemGame.difficultyLevel;
						
	}
}
