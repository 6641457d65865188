/*
 * Builds the night label once at start from static game counters and writes it to this object's
 * TextMesh, adding a difficulty suffix for levels 0 to 5; any other level leaves just "Night #n".
 */
using System;
using UnityEngine; using System.Collections;
using Boo.Lang;

[Serializable]
public class updateLabelNight : MonoBehaviour 
{
	
	// Use this for initialization
	public virtual void Start () 
	{
		String tmpNight = "Night #"+systemGame._nightCount;

		switch(systemGame.difficultyLevel)
		{
			case 0: tmpNight += " (Easy #"+systemGame._nightCountD+")"; break;
			case 1: tmpNight += " (Normal #"+systemGame._nightCountD+")";  break;
			case 2: tmpNight += " (Medium #"+systemGame._nightCountD+")"; break;
			case 3: tmpNight += " (Hard #"+systemGame._nightCountD+")"; break;
			case 4: tmpNight += " (Ultra #"+systemGame._nightCountD+")"; break;
			case 5: {

					tmpNight += " (Custom Night #"+systemGame._nightCountD;
					 
					// Counts how many of the eight custom night settings sit at 20.
					int twentyCount = 0;

					if (systemCustomNight.puBoAct==20) twentyCount ++;
					if (systemCustomNight.puBoAI==20) twentyCount ++;
					if (systemCustomNight.puChAct==20) twentyCount ++;
					if (systemCustomNight.puChAI==20) twentyCount ++;
					if (systemCustomNight.puFrAct==20) twentyCount ++;
					if (systemCustomNight.puFrAI==20) twentyCount ++;
					if (systemCustomNight.puFxAct==20) twentyCount ++;	
					if (systemCustomNight.puNmAct==20) twentyCount ++;
					
					// With a stored value of 2, this shows "All-20 #3".
					if (twentyCount==8) tmpNight += "; All-20 #"+(systemGame._nightCountDMax+1);
					// Closes the bracket opened above, with or without the All-20 part.
					tmpNight += ")";

				
			} break;
		}

		((TextMesh)GetComponent(typeof(TextMesh))).text = tmpNight; 
	}
	
	// Update is called once per frame
	public virtual void Update () 
	{
	
	}
}
