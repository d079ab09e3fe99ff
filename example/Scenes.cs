/*
 * Builds the menu and salon scenes in code, as Engine.LoadScene calls them, by creating named
 * objects, adding components and wiring the fields that the scene would hold. Obj is the single
 * helper: every object is made by name, under an optional parent, at a local position. The scripts
 * later reach many of these objects through GameObject.Find, for example "NativeManager", "Bljesak
 * Gem kupovina" and "Kreditna kartica", so the names here must match theirs exactly. Salon builds
 * the shop grid of five rows of three slots, and every slot gets one component of each item kind.
 */
using UnityEngine;

/// <summary>
/// The scenes "menu" and "salon" as the Unity editor would hold them, built in code: the objects
/// that the scripts look up, their components, the fields the scene sets, and the clips' events
/// and moves. The camera sees world y 5 to 15 at 100 pixels a unit on a 1000 x 1000 screen.
/// </summary>
public static class Scenes
{
	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0)
	{
		GameObject g = new GameObject(name);
		// Parenting keeps local values, so the position set next is relative to the parent: a
		// child's x and y are offsets from the object it hangs under.
		g.transform.SetParent(parent == null ? null : parent.transform, false);
		g.transform.localPosition = new Vector3(x, y, 0);
		return g;
	}

	public static void Menu()
	{
		// The loader keeps the popups, sounds and main-thread queue across scenes; it is added last,
		// so that a copy from a reloaded menu destroys itself with all of them.
		GameObject paket = Obj("LoadingPaket");
		GameObject alert = Obj("PopupAlert", paket);
		alert.AddComponent<TextMesh>();
		alert.AddComponent<Animation>();
		alert.AddComponent<AlertMessage>();
		Obj("Popup  Log in", paket).AddComponent<Animation>();
		Obj("Loading odvojen", Obj("FacebookHolder", paket)).AddComponent<Animation>();
		GameObject sound = Obj("SoundManager", paket);
		foreach (string s in new[] { "Click", "AddMoney", "Buy" }) Obj(s, sound).AddComponent<AudioSource>();
		Obj("DoOnMainThread", paket).AddComponent<DoOnMainThread>();
		paket.AddComponent<LoadingPaket>();

		GameObject meni = Obj("MENI prvi");
		Obj("Text", Obj("Dugme Back", meni)).AddComponent<TextMesh>();
		GameObject like = Obj("Like", meni);
		Obj("LanguageManager").AddComponent<LanguageManager>();
		Obj("FacebookManager").AddComponent<FacebookManager>();
		Obj("ModeManager").AddComponent<ModeManager>();
		GameObject.Find("FacebookManager").GetComponent<FacebookManager>().SetActiveLikeFacebook(like, true);
	}

	public static void Salon()
	{
		GameObject kamera = Obj("Main Camera");
		kamera.transform.localPosition = new Vector3(0, 10, -10);
		kamera.AddComponent<Camera>();
		kamera.AddComponent<AnimationSaka>();

		GameObject moneyText = Obj("New Text", Obj("Money", null, 3, 14));
		moneyText.AddComponent<TextMesh>();
		moneyText.AddComponent<Animation>()["Kinta odbrojava"].endEvent = "EndEvent";
		moneyText.AddComponent<MoneyText>();

		Texture2D photo = new Texture2D(16, 16);
		// Pixel i sits at column i % 16 and row i / 16, with red rising along the columns and
		// green up the rows; for example, i = 17 gives pixel (1, 1) with colour (1/15, 1/15, 0.5).
		for (int i = 0; i < 256; i++) photo.SetPixel(i % 16, i / 16, new Color(i % 16 / 15f, i / 16 / 15f, 0.5f));
		// The camera is 1000 pixels wide at 100 pixels a unit, so it sees x from -5 to 5, and
		// objects placed at x 100 or 200 stay out of view.
		Obj("Slika", Obj("Photo_0", Obj("PHOTO MODE SHARE", null, 100))).AddComponent<Renderer>().material.mainTexture = photo;
		Obj("New Text", Obj("TextEditor", null, 100)).AddComponent<TextMesh>().text = "My new nails";

		GameObject farbanje = Obj("Farbanje", null, 100);
		FarbanjeManager farbanjeManager = farbanje.AddComponent<FarbanjeManager>();
		farbanje.AddComponent<StikerManager>();
		Bottle(farbanje);
		foreach (string polica in new[] { "Polica za kupovinu nova_5", "drugaPolica za kupovinu nova_5" })
		{
			GameObject shelf = Obj(polica, null, 100);
			shelf.AddComponent<Renderer>();
			shelf.AddComponent<Patern>();
		}
		for (int i = 0; i < 10; i++) Sticker(Obj("StikerInterface_" + i, null, 100));
		GameObject bljesak = Obj("Bljesak Gem kupovina");
		bljesak.AddComponent<ParticleSystem>();
		Obj("Iskre", bljesak).AddComponent<ParticleSystem>();
		Obj("Kreditna kartica", null, 100).AddComponent<Animation>();
		// ShopItemCirkon moves a random ad from this pool into a slot's holder, and clearItem
		// returns it here, so three ads at most are shown at once.
		GameObject pool = Obj("NativeManager", null, 200);
		for (int i = 0; i < 3; i++) Obj("Native_" + i, pool).AddComponent<NativeAdTest>();

		// The templates that the shop's slots copy.
		Bottle(Obj("LAK za instancu", null, 100));
		Obj("Quad", Obj("PaternInstanca", null, 100)).AddComponent<Renderer>();
		Sticker(Obj("StikerInstanca", null, 100));

		// The shop panel comes up to y 10; its five rows ride "SCROLL shopa" from y 2.4 down to -5.6.
		GameObject shop = Obj("SHOP", null, 0, -10);
		AnimationState izlazi = shop.AddComponent<Animation>()["SHOP izlazi"];
		izlazi.Move(new Vector3(0, -10, 0), new Vector3(0, 10, 0));
		izlazi.length = 0.3f;
		GameObject police = Obj("Polica za kupovinu pozadina", shop);
		ShopKarticeManager manager = police.AddComponent<ShopKarticeManager>();
		manager.kamera = kamera;
		manager.speed = 40;
		Sprite spriteCena = new Sprite { name = "cena" }, spriteKupljen = new Sprite { name = "kupljen" };
		for (int r = 0; r < 5; r++)
		{
			GameObject red = Obj("Holder kupovina red_" + r, police);
			red.AddComponent<Animation>()["SCROLL shopa"].Move(new Vector3(0, 2.4f, 0), new Vector3(0, -5.6f, 0));
			for (int s = 1; s <= 3; s++)
			{
				// With s from 1 to 3, the slots sit at x -2, 0 and 2 within their row.
				GameObject slot = Obj("Predmet za kupovinu" + s, red, 2 * s - 4);
				slot.AddComponent<SpriteRenderer>();
				// Slots stand 2 units apart, so the 1.8 wide colliders leave a 0.2 gap between
				// them, which is 20 pixels on screen.
				slot.AddComponent<BoxCollider>().size = new Vector3(1.8f, 1.5f, 1);
				GameObject buy = Obj("BUY holder", slot);
				buy.AddComponent<Animation>();
				buy.AddComponent<TextMesh>();
				GameObject holder = Obj("Item holder", slot);
				holder.AddComponent<Animation>();
				TextMesh cena = Obj("Cena", slot).AddComponent<TextMesh>();
				// The five item components all share this slot's holder, price text, sprites and
				// FarbanjeManager, so whichever kind is shown draws into the same objects.
				ShopItem[] items = { slot.AddComponent<ShopItemLak>(), slot.AddComponent<ShopItemPatern>(), slot.AddComponent<ShopItemStiker>(), slot.AddComponent<ShopItemCirkon>(), slot.AddComponent<ShopItemJewel>() };
				foreach (ShopItem item in items)
				{
					item.itemHolder = holder;
					item.cena = cena;
					item.spriteCena = spriteCena;
					item.spriteKupljen = spriteKupljen;
					item.farbanjeManager = farbanjeManager;
				}
			}
			red.AddComponent<ShopKartica>();
		}
		// Each scene needs its own ModeManager, because its Start sets up the player profile.
		Obj("ModeManager").AddComponent<ModeManager>();
	}

	static void Bottle(GameObject bottle)
	{
		foreach (string part in new[] { "ChinaGlazeLak", "ChinaGlazeStaklo", "poklopac" })
		{
			GameObject g = Obj(part, bottle);
			g.AddComponent<Renderer>();
			g.AddComponent<MeshFilter>();
		}
	}

	static void Sticker(GameObject sticker)
	{
		sticker.AddComponent<SpriteRenderer>();
		sticker.AddComponent<Stiker>();
	}
}
