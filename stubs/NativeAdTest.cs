// Stand-in for the ad SDK's native ad, an ad service that is not on this machine: a pooled ad
// object that only logs its impression.
using UnityEngine;

public class NativeAdTest : MonoBehaviour
{
	public void LogImpression() { Debug.Log("NativeAdTest.LogImpression " + name); }
}
