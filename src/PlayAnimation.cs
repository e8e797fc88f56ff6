/*
 * Drives a set of Animators from an on-screen GUI, where each AnimationList entry shows one button
 * for its single state or a row of buttons for its combo steps. A combo button plays that step on
 * every animator and starts a timer. Update counts the timer down, scaled by PlayBackSpeed, and
 * moves on through the remaining steps until the list ends.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class AnimationHolder {
	public string SingleAnim = "Idle";
	public List<MecanimStringCombo> ComboAnimList = new List<MecanimStringCombo>();
}

[System.Serializable]
public class MecanimStringCombo {
	public string AnimName;
	/// <summary>
	/// Seconds the step lasts before Update advances, in playback-scaled time.
	/// </summary>
	public float Length;
}

public class PlayAnimation : MonoBehaviour {
	public List<Animator> AnimatorList 	= new List<Animator>();
	public bool ApplyRootmotion;

	public List<AnimationHolder> AnimationList 		= new List<AnimationHolder>();
	bool PlayingCombo;
	int CurentAnimListIndex;
	int CurrentComboIndex;
	float CurrentTimer;
	public float PlayBackSpeed = 1f;
	public bool BlendCombosSmooth;

	void Start () {
		//if list empty : Load all animators
		if(AnimatorList.Count == 0) {
			// An empty list means every active Animator in the scene is driven.
			Animator[] allAnimators = FindObjectsOfType<Animator>();
			foreach(Animator anim in allAnimators) {
				AnimatorList.Add(anim);
			}
		}

		// Set RootMotion Settings for all
		foreach(Animator anim in AnimatorList) {
			anim.applyRootMotion = ApplyRootmotion;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(!PlayingCombo)
			return;

		// With Length 2 and speed 2, the step ends after about one real second.
		CurrentTimer -= Time.deltaTime * PlayBackSpeed;
		if(CurrentTimer <= 0f) {
			CurrentComboIndex ++;
			// After the last step the combo stops and that state keeps playing.
			if(CurrentComboIndex >= AnimationList[CurentAnimListIndex].ComboAnimList.Count) {
				PlayingCombo = false;
				return;
			}
			else {
				CurrentTimer = AnimationList[CurentAnimListIndex].ComboAnimList[CurrentComboIndex].Length;
			}
		}
		else
			return;

		// set combo animation, once as its step starts
		foreach(Animator anim in AnimatorList) {
			if(BlendCombosSmooth) {
				// 0.15 is a normalized transition duration.
				anim.CrossFade(AnimationList[CurentAnimListIndex].ComboAnimList[CurrentComboIndex].AnimName, 0.15f);
			}
			else {
				anim.Play(AnimationList[CurentAnimListIndex].ComboAnimList[CurrentComboIndex].AnimName);
			}
		}
	}




	void OnGUI() {
		GUILayout.BeginHorizontal();
		GUILayout.Label("AnimSpeed: ", GUILayout.Width(100));
		PlayBackSpeed = GUILayout.HorizontalSlider(PlayBackSpeed, 0f, 5f);

		foreach(Animator anim in AnimatorList) {
			// Applied on every GUI pass, so the slider controls both animator speed and combo
			// timing.
			anim.speed = PlayBackSpeed;
		}				
		GUILayout.EndHorizontal();

		for(int i = 0;i < AnimationList.Count; i ++) {
			if(AnimationList[i].ComboAnimList.Count > 0) {
				GUILayout.BeginHorizontal();
				for(int c = 0; c < AnimationList[i].ComboAnimList.Count; c ++)
				{
					// Highlights the step now playing; the color is reset after each button.
					if(PlayingCombo && c == CurrentComboIndex && CurentAnimListIndex == i)
						GUI.color = Color.yellow;
					if(GUILayout.Button("Play: " + AnimationList[i].ComboAnimList[c].AnimName)) {
						// start combo animation and timer
						PlayingCombo = true;
						CurentAnimListIndex = i;
						CurrentComboIndex = c;
						CurrentTimer = AnimationList[i].ComboAnimList[c].Length;

						foreach(Animator anim in AnimatorList) {
							anim.Play(AnimationList[i].ComboAnimList[c].AnimName);
						}
					}
					GUI.color = Color.white;
				}
				GUILayout.EndHorizontal();
 			}
			else {
				if(GUILayout.Button("Play: " + AnimationList[i].SingleAnim, GUILayout.Width(120))) {
					// Stops any running combo so Update no longer advances it.
					PlayingCombo = false;

					foreach(Animator anim in AnimatorList) {
						anim.Play(AnimationList[i].SingleAnim);
					}	
				}
			}
		}
	}
}
