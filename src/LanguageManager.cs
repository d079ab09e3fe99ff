using UnityEngine;

/// <summary>
/// The texts of the current language, and the login button that shows the login state.
/// </summary>
public class LanguageManager : MonoBehaviour {

	public static string logIn = "log in";
	public static string logOut = "log out";
	public static string logInStatus = logIn;
	public static string loginSuccesufull = "login successful";
	public static string loginError = "login error";
	public static string postImage = "posted";
	public static string postError = "post error";
	public static string buy = "buy";

	public void SetLogInOut(GameObject textObject){
		textObject.GetComponent<TextMesh>().text = logInStatus;
	}
}
