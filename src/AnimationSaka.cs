using UnityEngine;

/// <summary>
/// The camera's move to a finger of the hand.
/// </summary>
public class AnimationSaka : MonoBehaviour {

	public GameObject Target;
}
