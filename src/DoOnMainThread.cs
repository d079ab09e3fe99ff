using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Runs the queued actions on the main thread, in the next Update.
/// </summary>
public class DoOnMainThread : MonoBehaviour {

	public static readonly Queue<Action> ExecuteOnMainThread = new Queue<Action>();

	void Update () {
		while(ExecuteOnMainThread.Count > 0){
			ExecuteOnMainThread.Dequeue().Invoke();
		}
	}
}
