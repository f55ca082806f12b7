/*
 * Turns its object about its local up axis at CONST.PICKUP_ITEM_SPEED degrees per second.
 */
using UnityEngine;

public class Spin : MonoBehaviour {
    private Transform t;

    private void Start() {
        t = transform;
    }

    private void Update() {
        t.Rotate(Vector3.up * Time.deltaTime * CONST.PICKUP_ITEM_SPEED);
    }
}
