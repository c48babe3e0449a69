// Stand-in for NGUI's TweenScale: animates nothing. Forward shows at full scale with the objects under it
// active (a popup's content shows); reverse shrinks to nothing.
using UnityEngine;

public class TweenScale : MonoBehaviour
{
	public void PlayForward()
	{
		transform.localScale = Vector3.one;
		foreach (Transform child in transform) child.gameObject.SetActive(true);
	}

	public void PlayReverse() { transform.localScale = Vector3.zero; }
}
