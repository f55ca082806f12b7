/*
 * Snaps the CINEMATIC_TOP and CINEMATIC_BOTTOM children to local y 2 and -2, then tweens both to y
 * 0 over animTime. Afterwards it removes only this component, so the bars stay in place.
 */
using UnityEngine;

public class ShowCinematic : MonoBehaviour {
    public float animTime = 0.5f;
    private GameObject topGO;
    private GameObject bottomGO;

    void Awake() {
        topGO    = Utils.FindChildByName(this.gameObject, "CINEMATIC_TOP");
        bottomGO = Utils.FindChildByName(this.gameObject, "CINEMATIC_BOTTOM");
    }

    void Start() {
        // The start height is set explicitly, so the slide-in always begins from the same offset.
        topGO.transform.localPosition = new Vector3(topGO.transform.localPosition.x, 2f, topGO.transform.localPosition.z);
        iTween.MoveTo(topGO, iTween.Hash("y", 0, "islocal", true, "time", this.animTime, "easeType", "linear"));
        
        bottomGO.transform.localPosition = new Vector3(bottomGO.transform.localPosition.x, -2f, bottomGO.transform.localPosition.z);
        iTween.MoveTo(bottomGO, iTween.Hash("y", 0, "islocal", true, "time", this.animTime, "easeType", "linear"));
        Invoke("ResetGO", this.animTime);
    }

    private void ResetGO() {
        // This removes the script, not the game object; HideCinematic destroys the whole object
        // instead.
        Destroy(this);
    }
}
