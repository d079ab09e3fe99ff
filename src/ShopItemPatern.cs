/*
 * Drives one pattern slot in the shop, using the same two-tap buy flow as the other slot types.
 * setShopItem always clears the slot and instantiates a fresh swatch from a PaternItem. Tapping an
 * owned item applies it to one of two shelf objects, chosen by Parser.lastCirkonPresed. clearItem
 * and setNativeItem move ad objects between itemHolder and the NativeManager object.
 */
using UnityEngine;

public class ShopItemPatern : ShopItem
{
	private PaternItem dataItem;

	public override void clikOnMe()
	{
		if (!nativeMode) {
			// dataItem is null for an empty or ad slot, so the tap is ignored.
			if (dataItem == null)
				return;
			
			SoundManager.PlayClick();
			if (isInBuyMode || dataItem.price == 0) {
				// Only a nonzero price triggers Parser.buyItem. A failed purchase leaves the price
				// nonzero, so the apply step is skipped while the buy panel still closes.
				if (dataItem.price != 0)
				if (Parser.buyItem (dataItem.idPatern, dataItem.price)) {
					GameObject.Find("Bljesak Gem kupovina").transform.position = new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y, this.gameObject.transform.position.z-10);
					GameObject.Find("Bljesak Gem kupovina").GetComponent<ParticleSystem>().Emit(1);
					GameObject.Find("Bljesak Gem kupovina").transform.GetChild(0).GetComponent<ParticleSystem>().Emit(100);
					
					GameObject.Find("Kreditna kartica").GetComponent<Animation>().PlayFromStart("Kreditna kartica placa");
					itemHolder.GetComponent<Animation>().PlayFromStart("Kupljen item");
					
					dataItem.price = 0;
					cena.text = string.Empty;
					
					GetComponent<SpriteRenderer>().sprite = spriteKupljen;
					
					Debug.Log ("Patern: FALSE");
				}
					

				ShopKarticeManager.pressedShopItem = null; 
				isInBuyMode = false;
				transform.FindChild("BUY holder").GetComponent<Animation>().SetOnStart("Buy izlazi");
				
				if (dataItem.price == 0) {
					// A value of 3 picks the first shelf object and any other value picks the
					// second. The same choice is repeated for FarbanjeManager.SetPatern below.
					if (Parser.lastCirkonPresed == 3) {
						GameObject.Find ("Polica za kupovinu nova_5").GetComponent<Patern> ().SetPatern (dataItem);
					} else {
						GameObject.Find ("drugaPolica za kupovinu nova_5").GetComponent<Patern> ().SetPatern (dataItem);
					}
					// When zoomed out, the camera's AnimationSaka target is set to
					// Parser.lastPrstPresed.
					if (Parser.isZoomOut) {
						GameObject.Find ("Main Camera").GetComponent<AnimationSaka> ().Target = Parser.lastPrstPresed;
					}
					FarbanjeManager fm = GameObject.Find ("Farbanje").GetComponent<FarbanjeManager> ();
					if (Parser.lastCirkonPresed == 3) {
						fm.SetPatern ("Polica za kupovinu nova_5");
					} else {
						fm.SetPatern ("drugaPolica za kupovinu nova_5");
					}
					base.clikOnMe();
					Debug.Log ("Patern: FALSE");
					Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!! Cliknuo sam na thumb patern!");
				}
			} else if (ShopKarticeManager.pressedShopItem == null) {
				ShowBuyHolder();			
			} else  if (ShopKarticeManager.pressedShopItem != this) {
				ShopKarticeManager.pressedShopItem.HideBuyHolder();
				ShowBuyHolder();
			}
		}
	}

	public override void setShopItem(object item)
	{
		base.setShopItem(item);
		// clearItem sets dataItem to null, so the cast below must come after it. Refresh still
		// works because the item is already held in the argument.
		clearItem ();
		dataItem = (PaternItem)item;
		
		if (dataItem.price == 0) {
			cena.text = string.Empty;
			GetComponent<SpriteRenderer>().sprite = spriteKupljen;
		}
		else{
			cena.text = dataItem.price.ToString(); 
			GetComponent<SpriteRenderer>().sprite = spriteCena; 
		}
		
		// A new swatch is instantiated on every call, including each Refresh.
		GameObject itemInstantiate = (GameObject)Instantiate (GameObject.Find ("PaternInstanca"));
		itemInstantiate.transform.parent = itemHolder.transform;
		itemInstantiate.transform.localPosition = new Vector3 (0, 0.4f, 0);
		itemInstantiate.transform.FindChild ("Quad").GetComponent<Renderer> ().material.SetColor ("_node_7", dataItem.mainColor);
		itemInstantiate.transform.FindChild ("Quad").GetComponent<Renderer> ().material.SetTextureScale ("_node_2", new Vector2 (0.1f, 0.1f));	//Size patterna
		// Each offset step is 0.25 plus a 0.075 margin: for example, texOffsetX 2 gives
		// 0.25*2+0.075 = 0.575 on x.
		itemInstantiate.transform.FindChild ("Quad").GetComponent<Renderer> ().material.SetTextureOffset ("_node_2", new Vector2(0.25f * dataItem.texOffsetX + 0.075f, 0.25f * dataItem.texOffsetY + 0.075f));

	}

	public override void clearItem ()
	{
		GameObject NativeManager = GameObject.Find("NativeManager");
		dataItem = null;
		if (itemHolder.transform.childCount > 0) {
			Transform child = itemHolder.transform.GetChild (0);
			// An ad object is returned under NativeManager so that it stays available to
			// setNativeItem.
			if (child.GetComponentInChildren<NativeAdTest> () != null) {
				child.SetParent (NativeManager.transform, false);
			}
		}
		base.clearItem ();
		GetComponent<SpriteRenderer> ().sprite = spriteCena;
	}

	public override void Refresh()
	{
		Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!! Refresujemo item cirkon!");
		if (!nativeMode) {
			if (dataItem != null) {
				setShopItem (dataItem);
			}
		}
	}

	public override void setNativeItem ()
	{
		base.setNativeItem();
		GameObject NativeManager = GameObject.Find("NativeManager");
		clearItem ();
		if (NativeManager.transform.childCount > 0) {
			// Any NativeManager child may be chosen. If there are none, the slot stays empty after
			// clearItem.
			int idInLista = UnityEngine.Random.Range(0, NativeManager.transform.childCount);
			Transform nativeChild = NativeManager.transform.GetChild(idInLista);
			nativeChild.localPosition = new Vector3(0,0,-0.5f);
			nativeChild.SetParent(this.itemHolder.transform, false);
		}
	}
}
