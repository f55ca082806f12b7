/*
 * Sends targetMessage to targetListener on every frame with a touch, secondary touch or held key,
 * so input that is held sends it repeatedly.
 */
using UnityEngine;

public class TouchToSkip : MonoBehaviour {
    public GameObject targetListener;
    public string targetMessage;

    void Update() {
        if (Input.touchCount > 0 || AndroidInput.touchCountSecondary > 0 || Input.anyKey || PowerVInput.anykey) {
            Skip();
        }
    }

    public void Skip() {
        targetListener.SendMessage(targetMessage);
    }
}
