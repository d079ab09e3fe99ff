using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
	static readonly string[] categories = { "LAKOVI", "PATERNS", "STICKERS", "CIRKONI", "JEWELS" };

	public ShopTests()
	{
		Salon();
	}

	static ShopKarticeManager Shop { get { return Get<ShopKarticeManager>("Polica za kupovinu pozadina"); } }
	static Transform Row(int row) { return Shop.transform.FindChild("Holder kupovina red_" + row); }
	static Transform Slot(int row, int slot) { return Row(row).FindChild("Predmet za kupovinu" + slot); }
	static string Price(Transform slot) { return slot.FindChild("Cena").GetComponent<TextMesh>().text; }
	static Transform Holder(Transform slot) { return slot.FindChild("Item holder"); }
	static bool HasAd(Transform slot) { return Holder(slot).GetComponentInChildren<NativeAdTest>() != null; }
	static int PriceOf(object item) { return item is LakItem l ? l.price : item is PaternItem p ? p.price : item is StikerItem s ? s.price : ((CirkonItem)item).price; }

	static void Open(string category)
	{
		Send("Polica za kupovinu pozadina", "StopOpenCategory");
		Send("Polica za kupovinu pozadina", "OpenCategory", category);
		Program.Frames(10);
	}

	static void Tap(Transform slot)
	{
		Program.Tap(500 + slot.position.x * 100, 500 + (slot.position.y - 10) * 100);
	}

	[Fact]
	public void OpenCategoryFillsFiveRowsWithAdsBesideTheItems()
	{
		foreach (string category in categories)
		{
			Open(category);
			List<object> shown = NativeShopItems.listCurrentModeItems;
			Assert.Equal(ModeManager.listCurrentModeItems, shown.Where(i => i != null));
			Assert.Equal((shown.Count + 2) / 3, Shop.countKartice);
			for (int row = 0; row < 5; row++)
				for (int slot = 0; slot < 3; slot++)
				{
					int index = row % Shop.countKartice * 3 + slot;
					Transform s = Slot(row, slot + 1);
					Assert.Equal(index < shown.Count && shown[index] == null, HasAd(s));
					if (index < shown.Count && shown[index] != null) Assert.Equal(PriceOf(shown[index]) == 0 ? "" : PriceOf(shown[index]).ToString(), Price(s));
					else Assert.Equal("", Price(s));
				}
		}
		Assert.Equal(10, Shop.transform.parent.localPosition.y);

		AnimationState izlazi = Shop.transform.parent.GetComponent<Animation>()["SHOP izlazi"];
		GameObject.Find("Polica za kupovinu pozadina").SendMessage("OpenCategory", "JEWELS");
		Assert.True(izlazi.enabled);
		Program.Frames(20);
		GameObject.Find("Polica za kupovinu pozadina").SendMessage("OpenCategory", "NONE");
		Assert.False(izlazi.enabled);
		Program.Frames(20);
		Assert.Equal("250", Price(Slot(0, 3)));
	}

	[Fact]
	public void AdPlaceholdersStandWhereShopKarticaShowsAds()
	{
		Parser.shopItems["TEST"] = Enumerable.Range(0, 20).Cast<object>().ToList();
		NativeShopItems.SetListCurrentModeItems("TEST");
		Assert.Equal(new[] { 5, 9, 17, 21 }, Enumerable.Range(0, 24).Where(i => NativeShopItems.listCurrentModeItems[i] == null));
		Assert.Equal(24, NativeShopItems.listCurrentModeItems.Count);
	}

	[Fact]
	public void CardNumbersWrapAroundTheCards()
	{
		Open("LAKOVI");
		ShopKartica kartica = Row(0).GetComponent<ShopKartica>();
		kartica.MyCurrentCardNum = -5;
		Assert.Equal(1, kartica.MyCurrentCardNum);
		kartica.MyCurrentCardNum = 7;
		Assert.Equal(1, kartica.MyCurrentCardNum);
	}

	[Fact]
	public void DragMovesAndWrapsTheRowsAndClosesAHolderScrolledOff()
	{
		Open("LAKOVI");
		Tap(Slot(0, 3));
		ShopItem open = ShopKarticeManager.pressedShopItem;
		Assert.True(open.isInBuyMode);
		float y = Row(0).localPosition.y;
		for (int i = 0; i < 2; i++)
		{
			Program.Drag(500, 420, 900);
			Program.Frames(300);
		}
		Assert.True(Row(0).localPosition.y < -2.3f);
		Assert.False(open.isInBuyMode);
		Assert.Null(ShopKarticeManager.pressedShopItem);
		Assert.Equal(2, Row(4).GetComponent<ShopKartica>().MyCurrentCardNum);

		for (int i = 0; i < 2; i++)
		{
			Transform shown = Enumerable.Range(0, 5).Select(Row).First(r => r.localPosition.y > -2 && r.localPosition.y < 2);
			Program.Drag(500, 500 + (shown.position.y - 10) * 100, 20);
			Program.Frames(300);
		}
		Assert.Equal(1, Row(4).GetComponent<ShopKartica>().MyCurrentCardNum);
	}

	[Fact]
	public void TapOpensTheBuyHolderAndTheSecondTapBuysInEveryCategory()
	{
		int money = MyPlayer.myMoney;
		foreach (string category in categories)
		{
			Open(category);
			Transform slot = Enumerable.Range(1, 3).Select(s => Slot(0, s)).First(s => Price(s) != "");
			int price = int.Parse(Price(slot));
			Tap(slot);
			Assert.True(ShopKarticeManager.pressedShopItem.isInBuyMode);
			Assert.Equal(money, MyPlayer.myMoney);
			Tap(slot);
			money -= price;
			Assert.Equal(money, MyPlayer.myMoney);
			Assert.Null(ShopKarticeManager.pressedShopItem);
			Assert.Equal("", Price(slot));
			Assert.Equal("kupljen", slot.GetComponent<SpriteRenderer>().sprite.name);
		}
		Assert.Equal(5, Get<ParticleSystem>("Bljesak Gem kupovina").particleCount);
		Assert.Equal(5, File.ReadAllText(PlayerPrefs.path).Split("kupljen_").Length - 1);
	}

	[Fact]
	public void OneHolderOpensAtATimeAndTooFewCoinsBuyNothing()
	{
		Open("LAKOVI");
		FarbanjeManager farbanje = Get<FarbanjeManager>("Farbanje");
		Tap(Slot(0, 3));
		ShopItem first = ShopKarticeManager.pressedShopItem;
		Tap(Slot(2, 3));
		Assert.False(first.isInBuyMode);
		Assert.Equal("1500", Price(Slot(2, 3)));
		Tap(Slot(2, 3));
		Assert.Null(ShopKarticeManager.pressedShopItem);
		Assert.False(Slot(2, 3).GetComponent<ShopItemLak>().isInBuyMode);
		Assert.Equal(1000, MyPlayer.myMoney);
		Assert.Equal("1500", Price(Slot(2, 3)));
		Assert.Null(farbanje.type);
	}

	[Fact]
	public void OwnedPolishGoesToTheBottle()
	{
		Open("LAKOVI");
		Tap(Slot(0, 2));
		LakItem lak = (LakItem)Parser.shopItems["LAKOVI"][1];
		FarbanjeManager farbanje = Get<FarbanjeManager>("Farbanje");
		Assert.Equal(lak.mainColor, farbanje.color);
		Assert.Equal("glitter", farbanje.type);
		Assert.Equal("Lak_1", farbanje.transform.FindChild("ChinaGlazeLak").GetComponent<MeshFilter>().mesh.name);
		Assert.Equal("Poklopac_1", farbanje.transform.FindChild("poklopac").GetComponent<MeshFilter>().mesh.name);
		Assert.Equal("lorealpoklopac_glitter", farbanje.transform.FindChild("poklopac").GetComponent<Renderer>().material.name);
	}

	[Fact]
	public void OwnedPatternGoesToTheShelfOfTheLastPressedPlace()
	{
		Open("PATERNS");
		Tap(Slot(0, 1));
		Assert.Equal("drugaPolica za kupovinu nova_5", Get<FarbanjeManager>("Farbanje").patern);
		Assert.Equal(new Vector2(0.075f, 0.075f), Get<Renderer>("drugaPolica za kupovinu nova_5").material.GetTextureOffset("_node_2"));
		Parser.lastCirkonPresed = 3;
		Tap(Slot(0, 1));
		Parser.lastCirkonPresed = 0;
		Assert.Equal("Polica za kupovinu nova_5", Get<FarbanjeManager>("Farbanje").patern);
		Assert.Equal(new Color(1, 1, 1), Get<Renderer>("Polica za kupovinu nova_5").material.GetColor("_node_7"));
	}

	[Fact]
	public void OwnedStickerGoesToTheFingerAndTheHand()
	{
		Open("STICKERS");
		Tap(Slot(0, 1));
		Stiker stiker = Get<Stiker>("StikerInterface_0");
		Assert.Equal("stiker_0", GameObject.Find("StikerInterface_0").GetComponent<SpriteRenderer>().sprite.name);
		Assert.Same(stiker.dataItem, Get<StikerManager>("Farbanje").stickers.Single());
	}

	[Fact]
	public void UnlockAllFreesEveryItemAlsoAfterARestart()
	{
		Open("LAKOVI");
		MyPlayer.SetUpUnlockAll();
		Assert.Equal(10, GameObject.Find("Money").transform.localPosition.y);
		for (int row = 0; row < 3; row++)
			for (int slot = 1; slot <= 3; slot++)
				Assert.Equal("", Price(Slot(row, slot)));
		Assert.Equal("kupljen", Slot(2, 3).GetComponent<SpriteRenderer>().sprite.name);
		Launch();
		Assert.All(Parser.shopItems.Values.SelectMany(i => i), i => Assert.Equal(0, PriceOf(i)));
	}

	[Fact]
	public void RefreshClearAndLanguageActOnEveryRow()
	{
		Open("LAKOVI");
		((LakItem)Parser.shopItems["LAKOVI"][2]).price = 0;
		Shop.RefreshKartice();
		Assert.Equal("", Price(Slot(0, 3)));
		Assert.Equal("kupljen", Slot(3, 3).GetComponent<SpriteRenderer>().sprite.name);

		Shop.SetLanguage();
		Program.Frames(2);
		Assert.Equal(LanguageManager.buy, Slot(4, 2).FindChild("BUY holder").GetComponent<TextMesh>().text);

		Shop.ClearKartice();
		Assert.All(Enumerable.Range(0, 5).SelectMany(r => new[] { Slot(r, 1), Slot(r, 2), Slot(r, 3) }), s => Assert.Equal(0, Holder(s).childCount));
	}

	[Fact]
	public void AdSlotsTakePooledAdsAndGiveThemBack()
	{
		Transform pool = GameObject.Find("NativeManager").transform;
		Open("LAKOVI");
		Assert.True(HasAd(Slot(1, 3)));
		Assert.Equal(1, pool.childCount);
		Assert.Equal(2, Count("NativeAdTest.LogImpression"));
		Shop.ClearKartice();
		Assert.Equal(3, pool.childCount);

		while (pool.childCount > 0) pool.GetChild(0).SetParent(null);
		Open("LAKOVI");
		Assert.Equal(0, Holder(Slot(1, 3)).childCount);
	}
}
