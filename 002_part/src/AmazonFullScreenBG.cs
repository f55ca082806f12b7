/*
 * Wires the close button to OnCloseAd, which destroys this whole game object.
 */
using UnityEngine;

public class AmazonFullScreenBG : MonoBehaviour {
	
    public UIButton m_closeButton;

   void Start () {
	   m_closeButton.scriptWithMethodToInvoke = this;
	   m_closeButton.methodToInvoke = "OnCloseAd";
	}

	void OnCloseAd () {
	   Destroy(gameObject);
	}
}
