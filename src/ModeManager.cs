using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One in each scene: starts the player's profile and holds the shop category shown.
/// </summary>
public class ModeManager : MonoBehaviour {

	public static string mode;
	public static List<object> listCurrentModeItems;

	void Start () {
		MyPlayer.SetPlayer();
	}
}
