/*
 * On scene start, creates the mediation manager and initializes the plugin with AD_UNIT_ID; Update
 * does nothing.
 */
using UnityEngine;

public class testSceneManager : MonoBehaviour {
	private RRAdNetworkMediationManager adNetworkMediationManager;
	
	// Use this for initialization
	void Start () {
		adNetworkMediationManager = new RRAdNetworkMediationManager();
		adNetworkMediationManager.init(testConstants.AD_UNIT_ID);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
