/*
 * Serializable choice of mouse axes: X and Y, X only, or Y only.
 */
using UnityEngine;

[System.Serializable]
public enum Axes
{
    MouseXandY,
    MouseX,
    MouseY
}
