/*
 * Makes the object drift at random along Y and X, and each axis reverses when its running offset
 * reaches its limit.
 */
using UnityEngine;

[System.Serializable]
public class controllerBalloon : MonoBehaviour
{
	public float bobRate = 0.05f;
	public float bobLimit = 0.30f;
	private float bobActual;
	public float swayRate = 0.30f;
	public float swayLimit = 3.0f;
	private float swayActual;
	private bool swayDir;
	private bool bobDir;
	
	// Use this for initialization
	void Start ()
	{
		bobActual = 0;
		swayActual = 0;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(bobDir) bobUp(); else bobDown();
		if(swayDir) swayUp(); else swayDown();
		
		// Direction flips only after the step, so an offset can pass its limit by one step; both
		// flags start false, so the object first moves down and toward negative X.
		if(bobActual >= bobLimit){ bobDir = false; }else{ if(bobActual <= -bobLimit) bobDir = true; }
		if(swayActual >= swayLimit){ swayDir = false; }else{ if(swayActual <= -swayLimit) swayDir = true; }
	}
	
	public float rndMult(float numval){
		float numret = 0;
    	// Integer Random.Range leaves out the maximum and gives -5 to 19, so the factor runs from
    	// -0.5 to 1.9 in tenths; a negative factor moves the object against its current direction
    	// for that frame.
    	numret = Random.Range(-5,20);
    	numret /= 10;
    	return(numval*numret);
    }
    
    /// <summary>
    /// The counter and the position change by the same amount, so bobActual tracks Y displacement
    /// from the start.
    /// </summary>
    public void bobUp(){
    	float doVal = rndMult(bobRate * Time.deltaTime);
    	bobActual += doVal;
    	float setVal = transform.position.y + doVal;
		transform.position = new Vector3(transform.position.x, setVal, transform.position.z);
    }
    
    public void bobDown(){
    	float doVal = rndMult(bobRate * Time.deltaTime);
    	bobActual -= doVal;
    	float setVal = transform.position.y - doVal;
		transform.position = new Vector3(transform.position.x, setVal, transform.position.z);
    }
    
    public void swayUp(){
    	float doVal = rndMult(swayRate * Time.deltaTime);
    	swayActual += doVal;
    	float setVal = transform.position.x + doVal;
		transform.position = new Vector3(setVal, transform.position.y, transform.position.z);
    }
    
    public void swayDown(){
    	float doVal = rndMult(swayRate * Time.deltaTime);
    	swayActual -= doVal;
    	float setVal = transform.position.x - doVal;
		transform.position = new Vector3(setVal, transform.position.y, transform.position.z);
    }
}
