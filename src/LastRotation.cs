/*
 * Stores one public float, lastRotationPosZ, and has no behaviour.
 */
using UnityEngine;

public class LastRotation : MonoBehaviour {

	public float lastRotationPosZ;
}
