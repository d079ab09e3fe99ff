/*
 * Keeps one persistent Facebook helper alive across scenes and handles SDK start-up, login, photo
 * sharing, opening a page for a coin reward, and canvas payments. Most flows end in SDK callbacks.
 * LoginCallback serves both read and publish logins, and the static flags isLogin and isOpenPage
 * decide whether a successful login stops there or resumes OpenPage or SharePost. PlayerPrefs keys
 * "LogInPrice" and "Like" plus stranica make the login bonus and the page reward one-time, both
 * paid through MyPlayer.AddMoney. UI objects are located with GameObject.Find by exact name, so
 * those scene objects must exist when the methods that use them run.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Facebook.Unity;


public class FacebookManager : MonoBehaviour
{
    /// <summary>
    /// Set only in OnInitComplete; until then AutoLogin defers through callLogin.
    /// </summary>
    private bool isInit;
    private DateTime timeToShowNextElement;
    public static bool Ulogovan = false;
    public static string stranica = string.Empty;
    /// <summary>
    /// Set by OpenPage; OnApplicationPause checks it on resume to decide whether to run CheckLikes.
    /// </summary>
    private static bool otisaoDaLajkuje = false;
    public static string IDstranice = string.Empty;
    private static bool lajkovao = false;
    /// <summary>
    /// Coins CheckLikes pays out; stays 0 until OpenPage sets 120, after first saving the previous
    /// value to PlayerPrefs.
    /// </summary>
    private static int nagrada = 0;
    public static string lokacijaProvere = "Shop";
    /// <summary>
    /// Cleared when otvaranjeStranice starts and set by OnApplicationPause(true), so after its
    /// one-second wait it shows whether another app took focus.
    /// </summary>
    private bool leftApp;
    private GameObject likeFacebook;
    /// <summary>
    /// Remembers an AutoLogin request made before FB.Init finished; OnInitComplete acts on it.
    /// </summary>
    private bool callLogin;
    private static bool isOpenPage;
    /// <summary>
    /// True only when login began through UserLogin; LoginCallback then treats success as plain
    /// login rather than resuming OpenPage or SharePost.
    /// </summary>
    private static bool isLogin = false;
    /// <summary>
    /// Limits SharePost to one publish-permission request per cycle; SharePost clears it again once
    /// permission is found, or after a second pass where it still is not granted.
    /// </summary>
    private bool isAlreadyCallGetPermisson;
    private IEnumerable<string> permissions = new List<string>();

    /// <summary>
    /// u zavisnosti od stringa postavlja tekst na buttonu
    /// </summary>
    /// <param name="isLoginTemp"></param>
    public void SetLoginButtonText(bool isLoginTemp)
    {
        // Does nothing outside the main menu. The button shows the log-out text only when the SDK
        // reports a session and the caller passes true; Start passing a false Ulogovan yields the
        // log-in text.
        GameObject mainMenu = GameObject.Find("MENI prvi");
        if (mainMenu != null)
        {
            if (Facebook.Unity.FB.IsLoggedIn && isLoginTemp)
            {
                LanguageManager.logInStatus = LanguageManager.logOut;
            }
            else
            {
                LanguageManager.logInStatus = LanguageManager.logIn;
            }
            // The text object is the first child of "Dugme Back" under the menu.
            GameObject.Find("LanguageManager").GetComponent<LanguageManager>().SetLogInOut(mainMenu.transform.FindChild("Dugme Back").GetChild(0).gameObject);
        }
    }

    void Awake()
    {
        DontDestroyOnLoad(this.gameObject);

        // Keeps a single instance across scene loads; Destroy takes effect at the end of the
        // frame, so the remaining Awake steps still execute on the duplicate.
        if (FindObjectsOfType(GetType()).Length > 1)
        {
            Destroy(gameObject);
        }

        Parser.readXMLShopItems();
        // OnInitComplete runs when the SDK is ready, and OnHideUnity runs when the SDK shows or
        // hides the game.
        FB.Init(this.OnInitComplete, this.OnHideUnity, null);

        // Read right after FB.Init starts, before OnInitComplete has run, which reads it again.
        if (FB.IsLoggedIn)
        {
            Ulogovan = true;
            Debug.Log("Ulogovan: " + Ulogovan);
        }
        else
        {
            Ulogovan = false;
            Debug.Log("Ulogovan: " + Ulogovan);
        }

        // systemMemorySize is in megabytes; a limit of 1 skips the top mip level, so textures load
        // at half resolution on devices below 650 MB.
        if (SystemInfo.systemMemorySize < 650)
        {
            QualitySettings.masterTextureLimit = 1;
        }
    }

    // Use this for initialization
    void Start()
    {
        SetLoginButtonText(Ulogovan);
    }

    public void SetActiveLikeFacebook(GameObject likeButton, bool flag)
    {
        // A null argument keeps the stored button, which lets CheckLikes hide the remembered
        // button without holding a reference.
        if (likeButton != null) likeFacebook = likeButton;
        if (likeFacebook != null)
        {
            // After OpenPage, stranica is "Stranica", so the key CheckLikes writes ("Like" +
            // stranica) equals "LikeStranica" and keeps the button hidden whatever flag is passed.
            if (PlayerPrefs.HasKey("LikeStranica"))
            {
                likeFacebook.SetActive(false);
            }
            else
            {
                likeFacebook.SetActive(flag);
            }
        }
    }

    private void OnInitComplete()
    {
        Debug.Log("FB.Init completed: Is user logged in? " + FB.IsLoggedIn);
        isInit = true;
        Ulogovan = FB.IsLoggedIn;
        SetLoginButtonText(Ulogovan);
        // Runs a login that AutoLogin requested before initialization finished.
        if (callLogin)
        {
            UserLogin();
        }
        // The login prompt appears only while logged out and before the 200-coin login bonus has
        // been paid.
        if (!FB.IsLoggedIn && !PlayerPrefs.HasKey("LogInPrice"))
        {
            ShowLogInPopUp();
        }
    }

    private void OnHideUnity(bool isGameShown)
    {
        Debug.Log("Is game showing? " + isGameShown);
    }



    public void FacebookLogin()
    {
        // Publish logins in SharePost also overwrite permissions, and both kinds of login report
        // to LoginCallback.
        permissions = new List<string>() { "email" };

        FB.LogInWithReadPermissions(permissions, this.LoginCallback);
    }

    public void AutoLogin()
    {
        if (isInit)
        {
            UserLogin();
        }
        else
        {
            this.callLogin = true;
        }
    }

    /// <summary>
    /// Called on every successful login. The alert and hiding the popup happen each time, but the
    /// bonus is paid only once.
    /// </summary>
    public void SetLogedIn()
    {
        SetLoginButtonText(true);
        // UpdateDataToParse only logs; it runs three seconds later.
        Invoke("UpdateDataToParse", 3);
        Debug.Log("Login successfull");
        GameObject.Find("PopupAlert").GetComponent<AlertMessage>().SetAlertText(LanguageManager.loginSuccesufull);

        HideLogInPopUp();
        // The key is written and saved together with the payment, so the 200 coins are granted
        // once per device.
        if (!PlayerPrefs.HasKey("LogInPrice"))
        {
            MyPlayer.AddMoney(200);
            PlayerPrefs.SetInt("LogInPrice", 1);
            PlayerPrefs.Save();
        }

    }




    public void UserLogin()
    {
        isLogin = true;
        FacebookLogin();
    }

    public void UserLogOut()
    {

        FB.LogOut();
        SetLoginButtonText(false);
    }

    public void LoginCallback(ILoginResult result)
    {
        Debug.Log("LoginCallback");
        // There are three outcomes: an SDK error, no session (treated as cancelled), or success.
        if (result.Error != null)
        {
            Debug.Log("Login error: " + result.Error.ToString());
            GameObject.Find("PopupAlert").GetComponent<AlertMessage>().SetAlertText(LanguageManager.loginError);
        }

        else if (!FB.IsLoggedIn)
        {
            Debug.Log("Login canceled by user");
            // The prompt is shown again only for a cancelled UserLogin, not for a login started by
            // OpenPage or SharePost.
            if (isLogin && !PlayerPrefs.HasKey("LogInPrice"))
            {
                ShowLogInPopUp();
            }

        }

        else
        {
            SetLogedIn();
            // A login started by OpenPage or SharePost resumes that action. The publish-permission
            // request in SharePost also returns here with isOpenPage false, so SharePost runs
            // again and rechecks the granted permissions.
            if (!isLogin)
            {
                if (isOpenPage)
                {
                    OpenPage();
                }
                else
                {
                    SharePost();
                }

            }
        }

    }


    private void UpdateDataToParse()
    {
        Debug.Log("UpdateDataToParse()");
    }

    private void UploadPhotoOnFacebook()
    {

        Transform photoModeShare = GameObject.Find("PHOTO MODE SHARE").transform;
        // Takes the photo from the renderer of Photo_0's first child; the as-cast returns null for
        // any texture that is not a Texture2D, which ends the upload early.
        Texture2D texture = photoModeShare.FindChild("Photo_0").GetChild(0).GetComponent<Renderer>().material.mainTexture as Texture2D;

        if (texture == null)
        {
            Debug.Log("Textura je prazna");
            return;
        }
        byte[] screenshot = texture.EncodeToPNG();
        Debug.Log("Textura je :" + screenshot.Length);

        WWWForm wwwForm = new WWWForm();
        wwwForm.AddBinaryData("photo", screenshot, "screenshoot.png");
        // The caption is the current text of the "New Text" TextMesh under TextEditor.
        wwwForm.AddField("message", GameObject.Find("TextEditor").transform.FindChild("New Text").GetComponent<TextMesh>().text);

        // Posts the PNG as a multipart form. The loading animation starts a frame later and
        // PhotoCallback resets it.
        FB.API("me/photos", HttpMethod.POST, PhotoCallback, wwwForm);
        StartCoroutine("PokreniTockic");
        Debug.Log("UploadPhotoOnFacebook " + GameObject.Find("TextEditor").transform.FindChild("New Text").GetComponent<TextMesh>().text);
    }


    IEnumerator PokreniTockic()
    {
        yield return null;
        GameObject.Find("FacebookHolder").transform.FindChild("Loading odvojen").GetComponent<Animation>().PlayFromStart("Loading vrti dolazi");
    }
    private void PhotoCallback(IGraphResult result)
    {

        if (result.Error == null)
        {
            GameObject.Find("PopupAlert").GetComponent<AlertMessage>().SetAlertText(LanguageManager.postImage);
        }
        else
        {
            Debug.Log("result.Error: " + result.Error.ToString());
            GameObject.Find("PopupAlert").GetComponent<AlertMessage>().SetAlertText(LanguageManager.postError);
        }
        // Resets the loading animation whether or not the post succeeded.
        GameObject.Find("FacebookHolder").transform.FindChild("Loading odvojen").GetComponent<Animation>().SetOnStart("Loading vrti dolazi");
        Debug.Log("PhotoCallback : " + result.ToString());
    }






    public void SharePost()
    {

        // Clearing both flags makes LoginCallback come back to SharePost after any login this call
        // starts.
        isOpenPage = false;
        isLogin = false;
        if (FB.IsLoggedIn)
        {
            // Reads the app's permission list to see whether publish_actions is granted before
            // uploading.
            FB.API("/me/permissions", HttpMethod.GET, delegate(IGraphResult response)
            {

                Debug.Log(response.ToString());

                Dictionary<string, object> dict = Facebook.MiniJSON.Json.Deserialize(response.RawResult) as Dictionary<string, object>;
                // A missing or unparsable response shows the post error and stops.
                if (dict == null || !dict.ContainsKey("data"))
                {
                    GameObject.Find("PopupAlert").GetComponent<AlertMessage>().SetAlertText(LanguageManager.postError);
                    return;
                }
                // Stays true only if no publish_actions entry is in the list; finding the entry
                // clears it whatever its status.
                bool isContainPublishAction = true;
                foreach (Dictionary<string, object> data in ((List<System.Object>)dict["data"]))
                {

                    if (data["permission"].ToString() == "publish_actions")
                    {
                        if (data["status"].ToString() == "granted")
                        {
                            UploadPhotoOnFacebook();
                        }
                        else if (!isAlreadyCallGetPermisson)
                        {
                            // A declined entry triggers one publish login; its callback re-enters
                            // SharePost through LoginCallback.
                            isAlreadyCallGetPermisson = true;
                            permissions = new List<string>() { "publish_actions" };

                            FB.LogInWithPublishPermissions(permissions, this.LoginCallback);
                            return;
                        }
                        else
                        {
                            isAlreadyCallGetPermisson = false;
                        }
                        isContainPublishAction = false;
                        break;
                    }
                }

                // An absent entry is requested once. Otherwise the flag is cleared: after an
                // upload, or after a second pass still without the grant, the next SharePost can
                // ask again.
                if ((isContainPublishAction) && (!isAlreadyCallGetPermisson))
                {
                    isAlreadyCallGetPermisson = true;
                    permissions = new List<string>() { "publish_actions" };
                    FB.LogInWithPublishPermissions(permissions, this.LoginCallback);
                }
                else
                {
                    isAlreadyCallGetPermisson = false;
                }

            }, null);
        }
        else
        {
            FacebookLogin();
        }
    }

    public void OpenPage()
    {

        // Marks this as a page visit so LoginCallback returns here if login is needed first.
        isOpenPage = true;
        isLogin = false;
        if (FB.IsLoggedIn)
        {
            otisaoDaLajkuje = true;
            // Saves the current reward, page id and page name before they are replaced below;
            // CheckLikes deletes these keys.
            PlayerPrefs.SetInt("otisaoDaLajkuje", nagrada);
            PlayerPrefs.SetString("IDstranice", IDstranice);
            PlayerPrefs.SetString("stranica", stranica);
            PlayerPrefs.Save();
            // From here on the reward key is "LikeStranica", matching the key
            // SetActiveLikeFacebook checks.
            stranica = "Stranica";
            IDstranice = "YOUR_PAGE_ID";
            nagrada = 120;

            StartCoroutine(otvaranjeStranice("https://www.facebook.com/pages/Example-Page/YOUR_PAGE_ID"));
        }
        else
        {
            FacebookLogin();
        }
    }

    private IEnumerator otvaranjeStranice(string url)
    {
        leftApp = false;
        // Tries the Facebook app first, using the page id set in OpenPage.
        Application.OpenURL("fb://page/" + IDstranice);
        Debug.Log("poceo da otvara");
        // Waits one second of wall-clock time, yielding each frame, so a switch to the app can
        // pause the game and set leftApp.
        timeToShowNextElement = System.DateTime.Now.AddSeconds(1);

        while (System.DateTime.Now < timeToShowNextElement)
        {
            yield return null;
        }

        if (leftApp)
        {
            leftApp = false;
            Debug.Log("ima facebook aplikaciju trebalo bi");
        }
        else
        {
            // No pause arrived, so the page opens in the browser instead.
            Application.OpenURL(url);
            Debug.Log("nema facebook aplikaciju izgleda, otvara url");
        }
    }


    void OnApplicationPause(bool pauseStatus)
    {

        // On resume after OpenPage, the reward check runs; on pause, leftApp records the switch
        // for otvaranjeStranice.
        if (!pauseStatus)
        {
            Debug.Log("Dodjo od pauzu");
            if (otisaoDaLajkuje)
            {
                CheckLikes();
            }
        }
        else
        {
            leftApp = true;
            if (otisaoDaLajkuje)
            {
                Debug.Log("Trenutno lajkuje...");
            }

        }
    }





    public void CheckLikes()
    {

        // The reward is paid on the first return to the game for the current page key; repeat
        // visits only log.
        if (!PlayerPrefs.HasKey("Like" + stranica))
        {

            Debug.Log("STVARNO LAJKOVAO, TREBA DA SE ISPOSHTUJE!");
            // Removes the values OpenPage saved before its visit.
            if (PlayerPrefs.HasKey("otisaoDaLajkuje"))
            {
                PlayerPrefs.DeleteKey("otisaoDaLajkuje");
                PlayerPrefs.DeleteKey("IDstranice");
                PlayerPrefs.DeleteKey("stranica");
            }
            PlayerPrefs.SetInt("Like" + stranica, 1);
            PlayerPrefs.Save();
            SetActiveLikeFacebook(null, false);
            MyPlayer.AddMoney(nagrada);

        }
        else
        {
            Debug.Log("Vec lajkovao, ne moze 100 puta");
        }
    }



    string buyWhat = string.Empty;
    public void BuyInApp(string what)
    {
        if (FB.IsLoggedIn)
        {
            // Small is the default pack; "medium" and "large" change both the logged count and the
            // tip that selects the product page. Any other value keeps the default.
            int count = 140000;
            string tip = "14000";
            buyWhat = what;
            if (what == "medium")
            {
                count = 2500;
                tip = "2000";
            }
            else if (what == "large")
            {
                count = 6000;
                tip = "6000";
            }
            Debug.Log("Usao u product dialog " + count);
            Debug.Log("URL: https://coins.example/coins" + tip + ".html");

            // Quantity, minimum and maximum are all 1. The request id is a random number from
            // 151111 to 999998, since Random.Range excludes its integer upper bound.
            FB.Canvas.Pay("https://coins.example/coins" + tip + ".html", "purchaseitem", 1, 1, 1, UnityEngine.Random.Range(151111, 999999).ToString(), null, null, ProductDialogResult);
        }

    }


    private void ProductDialogResult(IPayResult result)
    {
        // The payment result is only logged; no coins are added here.
        Debug.Log("izaso u product dialog: " + result.Error + "$$" + result.ToString());

    }

    public void Parse_NewInApps(bool isNewInApps, int coins)
    {
        // Cancels any pending recheck first, so at most one CheckNewInApps runs from this method.
        StopCoroutine("CheckNewInApps");
        if (isNewInApps)
        {
            MyPlayer.AddMoney(coins);
        }
        else
        {
            // With no new purchase, a five-second recheck is scheduled.
            StartCoroutine("CheckNewInApps");
        }
    }

    /// <summary>
    /// Counter that CheckNewInApps decrements after its delay, down to 0 and no lower.
    /// </summary>
    int i = 1;
    private IEnumerator CheckNewInApps()
    {

        yield return new WaitForSeconds(5);

        if (i > 0)
        {
            i--;
        }
    }

    public void ShowLogInPopUp()
    {
        // The popup name contains two spaces and must match the scene exactly.
        Transform logInPopUp = GameObject.Find("Popup  Log in").transform;

        // Uses one on-screen position over the main menu and another elsewhere.
        if (GameObject.Find("MENI prvi") != null)
        {
            logInPopUp.localPosition = new Vector3(-108.92f, 1.252f, 18.944f);
        }
        else
        {
            logInPopUp.localPosition = new Vector3(-167.026f, 1.252f, 6.944f);
        }

        logInPopUp.GetComponent<Animation>().PlayFromStart("Popup reset");
    }
    public void HideLogInPopUp()
    {
        Transform logInPopUp = GameObject.Find("Popup  Log in").transform;
        // Moves the popup to its hidden position and plays the reset clip from its end.
        logInPopUp.localPosition = new Vector3(-108.92f, 19.1f, 27.22f);
        logInPopUp.GetComponent<Animation>().PlayFromEnd("Popup reset");
    }
}
