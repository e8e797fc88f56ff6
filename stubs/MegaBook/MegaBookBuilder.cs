// Stand-in for the MegaBook page-turning book: a page list, the current page and the turn time.
using System;
using System.Collections.Generic;
using UnityEngine;

// One page of the book; the page's mesh and textures are not modelled.
[Serializable]
public class MegaBookPage {
}

public class MegaBookBuilder : MonoBehaviour {
	public List<MegaBookPage> pages = new List<MegaBookPage>();

	float page;
	float turnTime = 1f;

	// For tests: the time the last page turn was given.
	public float TurnTime { get { return turnTime; } }

	public int GetCurrentPage() {
		return (int)page;
	}

	// The page is kept at once, clamped to the page list; force (jump without turning) changes nothing here.
	public void SetPage(float newPage, bool force = false) {
		page = Mathf.Clamp(newPage, 0f, Mathf.Max(0, pages.Count - 1));
	}

	public void SetTurnTime(float time) {
		turnTime = time;
	}
}
