/*
 * Component, active in edit mode, whose BookVisibility accepts a float and does nothing.
 */
using UnityEngine;

[ExecuteInEditMode]
public class MegaBookVisible : MonoBehaviour {
	public void BookVisibility(float visi) {
	}
}
