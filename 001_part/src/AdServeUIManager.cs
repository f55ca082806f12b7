/*
 * Menu scene that makes sure an ad system object exists, then shows a button list where each
 * button loads the demo scene for one app.
 */
using UnityEngine;
using Prime31;

public class AdServeUIManager : MonoBehaviourGUI
{

	GameObject adGO;
	
	/// <summary>
	/// Creates the AdGo object with an RRAndroidAdSystemOld component only while
	/// RRAdSystemOld.INSTANCE is null.
	/// </summary>
	void Start () {
		if( RRAdSystemOld.INSTANCE == null ){
			adGO = new GameObject("AdGo");
			adGO.AddComponent<RRAndroidAdSystemOld>();
		}
	}
	
	void OnGUI(){
		beginColumn();		
		if( GUILayout.Button( "DMC1" ) )
		{
			Application.LoadLevel( "AdServeDemoDMC1" );
		}
		
		if( GUILayout.Button( "DMC2" ) )
		{
			Application.LoadLevel( "AdServeDemoDMC2" );
		}
		
		if( GUILayout.Button( "SP1" ) )
		{
			Application.LoadLevel( "AdServeDemoSP1" );
		}
		if( GUILayout.Button( "SP2" ) )
		{
			Application.LoadLevel( "AdServeDemoSP2" );
		}
		if( GUILayout.Button( "HK" ) )
		{
			Application.LoadLevel( "AdServeDemoHK" );
		}
		// endColumn(true) ends the first button column and starts a second, so DMSO and TestApp
		// sit beside the others.
		endColumn(true);
		if( GUILayout.Button( "DMSO" ) )
		{
			Application.LoadLevel( "AdServeDemoDMSO" );
		}
		if( GUILayout.Button( "TestApp" ) )
		{
			Application.LoadLevel( "AdServeDemoTestApp" );
		}
		endColumn();
	}
}
