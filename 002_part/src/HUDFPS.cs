/*
 * Shows an average frames-per-second figure in the attached GUIText, refreshed each time
 * updateInterval seconds of frame time have passed.
 */
using UnityEngine;

public class HUDFPS : MonoBehaviour {
    public float updateInterval = 0.5f;

    private float accum = 0;
    private int frames = 0;
    private float timeleft;

    void Start() {
        this.timeleft = this.updateInterval;
    }

    void Update() {
        if (Time.deltaTime == 0f) return;
        this.timeleft -= Time.deltaTime;
        // Adds this frame's rate scaled by timeScale. At deltaTime 1/60 and timeScale 1 this adds
        // 60, and the sum is divided by the frame count at the end of the interval.
        this.accum += Time.timeScale / Time.deltaTime;
        ++this.frames;

        if (this.timeleft <= 0) {
            float fps = this.accum / this.frames;

            guiText.material.color = Color.yellow;

            guiText.text = string.Format(" FPS {0:F2}", fps);

            this.timeleft = this.updateInterval;
            this.accum = 0f;
            this.frames = 0;
        }
    }
}
