/*
 * Serializable pairing of a UI button with a center position vector.
 */
using System;
using UnityEngine;

[Serializable]
public struct GUI_INFO {
    public UIButton element;
    public Vector3 centerPos;
}
