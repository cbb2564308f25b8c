using UnityEngine;

/// <summary>
/// An album entry; the character model created under it carries the Animation.
/// </summary>
public class AlbumnScrollItem : MonoBehaviour {

	public void DoCharAnimate(ANIM_TYPE at) {
		// A model without an Animation (a placeholder) just stays still.
		Animation anim = GetComponentInChildren<Animation>();
		if (anim != null) {
			anim.Play(at.ToString());
		}
	}
}
