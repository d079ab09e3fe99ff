using System.Linq;
using System.Reflection;
using System.Threading;
using Facebook.Unity;
using UnityEngine;
using Xunit;

public class PlayerTests : GameTest
{
	static string LoginButton() { return GameObject.Find("Dugme Back").transform.GetChild(0).GetComponent<TextMesh>().text; }
	static float PopupY() { return GameObject.Find("Popup  Log in").transform.localPosition.y; }
	static LakItem Lak(string id) { return Parser.shopItems["LAKOVI"].Cast<LakItem>().First(i => i.idLak == id); }

	[Fact]
	public void StartUpCreatesTheProfileThenLoadsIt()
	{
		Assert.Equal(1000, MyPlayer.myMoney);
		Assert.Equal("guest", PlayerPrefs.GetString("user"));
		Assert.Equal("log in", LoginButton());
		Assert.Equal(1.252f, PopupY());
		Assert.Equal(8, Parser.shopItems["LAKOVI"].Count);

		Assert.True(Parser.buyItem("lak_2", 100));
		Launch();
		Assert.Equal(900, MyPlayer.myMoney);
		Assert.Equal("guest", MyPlayer.myUser);
		Assert.Equal(0, Lak("lak_2").price);
		Assert.Equal(150, Lak("lak_3").price);
	}

	[Fact]
	public void LogInPaysTheBonusOnceAlsoAfterARestart()
	{
		Send("FacebookManager", "UserLogin");
		Assert.Equal("log out", LoginButton());
		Assert.Equal("login successful", Text("PopupAlert"));
		Assert.Equal(19.1f, PopupY());
		Assert.Equal(1200, MyPlayer.myMoney);
		Launch();
		Assert.Equal("log out", LoginButton());

		Send("FacebookManager", "UserLogOut");
		Send("FacebookManager", "AutoLogin");
		Launch(0);
		Send("FacebookManager", "AutoLogin");
		Assert.True(FB.IsLoggedIn);
		Assert.Equal(1200, MyPlayer.myMoney);
	}

	[Fact]
	public void CancelledPlainLoginPromptsAgainAndFailedLoginAlerts()
	{
		Transform popup = GameObject.Find("Popup  Log in").transform;
		popup.localPosition = new Vector3();
		FB.NextLogin = "cancel";
		Send("FacebookManager", "SharePost");
		Assert.Equal(0, PopupY());
		FB.NextLogin = "cancel";
		Send("FacebookManager", "UserLogin");
		Assert.Equal(1.252f, PopupY());

		FB.NextLogin = "error";
		Send("FacebookManager", "UserLogin");
		Assert.Equal("login error", Text("PopupAlert"));
		Assert.Equal(1000, MyPlayer.myMoney);
	}

	[Fact]
	public void LogOutResetsTheButton()
	{
		Send("FacebookManager", "UserLogin");
		Send("FacebookManager", "UserLogOut");
		Assert.False(FB.IsLoggedIn);
		Assert.Equal("log in", LoginButton());
	}

	[Fact]
	public void SharePostLogsInAsksPublishOnceAndPostsThePhoto()
	{
		Salon();
		Send("FacebookManager", "SharePost");
		Send("FacebookManager", "SharePost");
		Assert.Equal(2, FB.photos.Count);
		Assert.Equal("My new nails", FB.photos[0].fields["message"]);
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, FB.photos[0].data["photo"].Take(4));
		Assert.Equal(1, Count("FB login asked for publish_actions"));
		Assert.Equal("posted", Text("PopupAlert"));
		AnimationState spinner = GameObject.Find("Loading odvojen").GetComponent<Animation>()["Loading vrti dolazi"];
		Assert.Equal(0, spinner.speed);
		Assert.Equal(0, spinner.normalizedTime);
	}

	[Fact]
	public void RefusedPublishPermissionIsNotAskedAgainInALoop()
	{
		Salon();
		Send("FacebookManager", "UserLogin");
		FB.NextLogin = "cancel";
		Send("FacebookManager", "SharePost");
		FB.NextLogin = "cancel";
		Send("FacebookManager", "SharePost");
		Program.Frames(20);
		Assert.Equal(2, Count("FB login asked for publish_actions"));
		Assert.Empty(FB.photos);
	}

	[Fact]
	public void FailedPostShowsThePostError()
	{
		Salon();
		Send("FacebookManager", "SharePost");
		GameObject.Find("FacebookManager").SendMessage("SharePost");
		Send("FacebookManager", "UserLogOut");
		Assert.Single(FB.photos);
		Assert.Equal("post error", Text("PopupAlert"));
	}

	[Fact]
	public void OpenPageFallsBackToTheWebAndRewardsTheLikeOnce()
	{
		GameObject like = GameObject.Find("Like");
		Send("FacebookManager", "UserLogin");
		Send("FacebookManager", "OpenPage");
		for (int i = 0; i < 2; i++)
		{
			Engine.Pause(true);
			Engine.Pause(false);
		}
		Thread.Sleep(1100);
		Program.Frames(2);
		Assert.Equal(1, Count("OpenURL fb://page/YOUR_PAGE_ID"));
		Assert.Equal(0, Count("OpenURL https://www.facebook.com/pages/Example-Page/YOUR_PAGE_ID"));
		Assert.Equal(1320, MyPlayer.myMoney);
		Assert.True(PlayerPrefs.HasKey("LikeStranica"));
		Get<FacebookManager>("FacebookManager").SetActiveLikeFacebook(like, true);
		Assert.False(like.activeSelf);

		Send("FacebookManager", "OpenPage");
		Thread.Sleep(1100);
		Program.Frames(2);
		Assert.Equal(1, Count("OpenURL https://www.facebook.com/pages/Example-Page/YOUR_PAGE_ID"));
	}

	[Fact]
	public void BuyInAppAsksCanvasPayOnlyLoggedInAndGetsNothingUnpaid()
	{
		Send("FacebookManager", "BuyInApp", "medium");
		Assert.Equal(0, Count("Canvas.Pay"));
		Send("FacebookManager", "UserLogin");
		Send("FacebookManager", "BuyInApp", "medium");
		Send("FacebookManager", "BuyInApp", "large");
		Send("FacebookManager", "BuyInApp", "small");
		Assert.Equal(1, Count("Canvas.Pay https://coins.example/coins2000.html"));
		Assert.Equal(1, Count("Canvas.Pay https://coins.example/coins6000.html"));
		Assert.Equal(1, Count("Canvas.Pay https://coins.example/coins14000.html"));
		Assert.Equal(1200, MyPlayer.myMoney);
	}

	[Fact]
	public void NewInAppsAddCoinsOrReplaceThePendingRecheck()
	{
		FacebookManager manager = Get<FacebookManager>("FacebookManager");
		FieldInfo checks = typeof(FacebookManager).GetField("i", BindingFlags.NonPublic | BindingFlags.Instance);
		manager.Parse_NewInApps(true, 300);
		Assert.Equal(1300, MyPlayer.myMoney);

		manager.Parse_NewInApps(false, 0);
		Program.Frames(150);
		manager.Parse_NewInApps(false, 0);
		Program.Frames(150);
		Assert.Equal(1, checks.GetValue(manager));
		Program.Frames(100);
		Assert.Equal(0, checks.GetValue(manager));
	}

	[Fact]
	public void MoneyIsSavedAndTheSalonTextCountsToIt()
	{
		Salon();
		MyPlayer.AddMoney(250);
		Assert.Equal("1025", Text("New Text"));
		Program.Frames(100);
		Assert.Equal("1250", Text("New Text"));
		MyPlayer.SpentMoney(1250);
		Program.Frames(100);
		Assert.Equal("0", Text("New Text"));
		Assert.Equal(0, PlayerPrefs.GetInt("myMoney"));
		Assert.True(MyPlayer.isEnoughMoney(0));
		Assert.False(MyPlayer.isEnoughMoney(1));
		MyPlayer.AddMoney(5);
		Program.Frames(100);
		Assert.Equal("5", Text("New Text"));
	}

	[Fact]
	public void ProfileSyncSavesOnTheNextFrameWithTheUserThen()
	{
		MyPlayer.myUser = "ana";
		MyPlayer.myDataUpdateParseList = "lista";
		MyPlayer.myDataUpdateAt = "juce";
		MyPlayer.SetMyUser();
		MyPlayer.SetMyDataUpdateParse();
		MyPlayer.SetMyDataUpdateAt();
		MyPlayer.myUser = "mara";
		Assert.Equal("guest", PlayerPrefs.GetString("user"));
		Program.Frames(1);
		Assert.Equal("mara", PlayerPrefs.GetString("user"));
		Assert.Equal("lista", PlayerPrefs.GetString("dataUpdateParsemara"));
		Assert.Equal("juce", PlayerPrefs.GetString("dataUpdate_mara"));
	}

	[Fact]
	public void ReloadedMenuKeepsOneFacebookManagerAndLoader()
	{
		Engine.LoadScene(Scenes.Menu);
		Program.Frames(2);
		Assert.Single(Object.FindObjectsOfType(typeof(FacebookManager)));
		Assert.Single(Object.FindObjectsOfType(typeof(LoadingPaket)));
		Assert.NotNull(GameObject.Find("PopupAlert"));
	}

	[Fact]
	public void ExtensionsReturnTheComponentOrNull()
	{
		GameObject g = new GameObject("g");
		TextMesh text = g.AddComponent<TextMesh>();
		Assert.Same(text, g.TextMesh());
		Assert.Same(text, g.transform.TextMesh());
		Assert.Null(g.Animator());
		Assert.Null(g.transform.SpriteRenderer());
	}
}
