using UnityEngine;

/// <summary>
/// The alert popup: shows a message and plays itself in.
/// </summary>
public class AlertMessage : MonoBehaviour {

	public void SetAlertText(string text){
		GetComponent<TextMesh>().text = text;
		GetComponent<Animation>().PlayFromStart("Alert dolazi");
	}
}
