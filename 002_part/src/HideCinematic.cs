/*
 * Slides the CINEMATIC_TOP and CINEMATIC_BOTTOM children out to local y 5 and -5 over animTime,
 * then destroys the whole game object.
 */
using UnityEngine;

public class HideCinematic : MonoBehaviour {
    public float animTime = 0.5f;
    private GameObject topGO;
    private GameObject bottomGO;

    void Awake() {
        topGO    = Utils.FindChildByName(this.gameObject, "CINEMATIC_TOP");
        bottomGO = Utils.FindChildByName(this.gameObject, "CINEMATIC_BOTTOM");
    }

    void Start() {
        iTween.MoveTo(topGO,    iTween.Hash("y", 5, "islocal", true, "time", this.animTime, "easeType", "linear"));
        iTween.MoveTo(bottomGO, iTween.Hash("y", -5, "islocal", true, "time", this.animTime, "easeType", "linear"));
        // ResetGO runs once the tweens have had animTime to finish.
        Invoke("ResetGO", this.animTime);
    }

    private void ResetGO() {
        Destroy(this.gameObject);
    }
}
