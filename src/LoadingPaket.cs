/*
 * Keeps its object across scene loads, destroying duplicate copies on Awake.
 */
using UnityEngine;

public class LoadingPaket : MonoBehaviour {

	public void Awake () {
		
		DontDestroyOnLoad(this);
		if(FindObjectsOfType(GetType()).Length > 1){
			Destroy(gameObject);
		}		
	}
}
