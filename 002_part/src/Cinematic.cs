/*
 * Animates this object's scale as (0, y, 0), with y moving between 1 and 0 over actionTime
 * seconds; Start begins with a shrink from 1 to 0.
 */
using UnityEngine;

public class Cinematic : MonoBehaviour {

	public float actionTime = 3.0f;
	private bool doAction = false;
	private bool wideIn = true;
	private float timeLeft = 0f;
	private float targetValue = 0f;
	private float deltaY = 0f;
	
	// Use this for initialization
	void Start () 
	{	
		SendMessage("DoWideIn");
	}
	
	// Update is called once per frame
	void Update () 
	{
		
		if (doAction) {
			timeLeft -= Time.deltaTime;
			if (timeLeft >= 0) {
				if (wideIn) {
					// Fraction of the time left: actionTime 3 with 1.5 s remaining gives 0.5, so
					// the shrink is at half height and the grow at 1 - 0.5.
					deltaY = (timeLeft / actionTime);
					deltaY = Mathf.Clamp01(deltaY);
					transform.localScale = new Vector3(0, deltaY, 0);
				} else {
					deltaY = (timeLeft / actionTime);
					deltaY = Mathf.Clamp01(deltaY);
					transform.localScale = new Vector3(0, 1 - deltaY, 0);
				}
			} else {
				// Snaps to the exact end value once time runs out; with actionTime 0 this happens
				// on the first Update.
				transform.localScale = new Vector3(0, targetValue, 0);
				doAction = false;
			}
			
		}
	}
	
	public void DoWideIn()
	{
		doAction = true;
		wideIn = true;
		targetValue = 0.0f;
		timeLeft = actionTime;
		transform.localScale = new Vector3(0, 1, 0);
	}
	
	public void DoWideOut()
	{
		doAction = true;
		wideIn = false;
		targetValue = 1.0f;
		timeLeft = actionTime;
		transform.localScale = new Vector3(0, 0, 0);
	}
}
