/*
 * Serializable message priority levels, P1 through P9, nine in all.
 */
using System;

[Serializable]
public enum UIMSGPriority
{
    P1,
    P2,
    P3,
    P4,
    P5,
    P6,
    P7,
    P8,
    P9
}
