using UnityEngine;

public class CollisionTest : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void OnCollisionEnter(Collision collision) 
	{
		print ("Collision Enter:" + collision.gameObject);
	}
	
	void OnTriggerEnter(Collider other) {
		print ("OnTriggerEnter:" + other.name);
    }
}
