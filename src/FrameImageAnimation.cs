/*
 * Cycles through a list of transforms as a flipbook, showing one frame at a time by scaling it to
 * one and all others to zero, and advancing after frameInterval seconds of scaled or unscaled
 * time.
 */
using UnityEngine;
using System.Collections.Generic;

public class FrameImageAnimation : MonoBehaviour {

	void Start () {
		if (frames.Count < 1){
			enabled = false;
			return;
		}
		// Starting at -1 makes the first NextFrameState land on index 0.
		currentStateIndex = -1;
		NextFrameState();
	}
	
	void Update () {
		if (ignoreTimeScale) {
			nextLeftTime -= Time.unscaledDeltaTime;
		}else{
			nextLeftTime -= Time.deltaTime;
		}
		if (nextLeftTime <= 0f) {
			NextFrameState();
		}
	}

	[ContextMenu("NextFrameState")]
	public void NextFrameState(){
		// Modulo wraps past the last frame, so with 4 frames index 3 goes to 0.
		SetFrameIndex((currentStateIndex + 1) % frames.Count);
		nextLeftTime = frameInterval;
	}
	public void SetFrameIndex(int targetIndex){
		currentStateIndex = targetIndex;
		for (int i=0; i<frames.Count; i++) {
			frames[i].localScale = Vector3.zero;
		}
		// An out-of-range index such as -1 hides every frame.
		if (targetIndex >= 0 && targetIndex < frames.Count) {
			frames[targetIndex].localScale = Vector3.one;
		}
	}

	[ContextMenu("GetFrames")]
	public void GetFrames(){
		frames.Clear ();
		for (int i=0; i<framesParent.childCount; i++) {
			frames.Add (framesParent.GetChild(i));
		}
		frames.Sort(delegate(Transform a, Transform b) {
			return a.GetSiblingIndex() - b.GetSiblingIndex();
		});
	}

	public bool ignoreTimeScale = false;
	public float frameInterval;
	public float nextLeftTime;
	public int currentStateIndex;
	public Transform framesParent;
	public List<Transform> frames = new List<Transform>();
}
