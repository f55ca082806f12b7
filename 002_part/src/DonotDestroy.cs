/*
 * Keeps this game object alive across scene loads from Awake onward.
 */
using UnityEngine;

public class DonotDestroy : MonoBehaviour {

	void Awake () {
        DontDestroyOnLoad(gameObject);
    }
}
