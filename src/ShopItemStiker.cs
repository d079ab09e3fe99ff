/*
 * Drives one sticker slot in the shop, using the same two-tap buy flow as the other slot types.
 * setShopItem rebuilds a sticker preview from a StikerItem. Tapping an owned item sets it on the
 * StikerInterface object numbered by Parser.lastCirkonPresed and passes that object's item to
 * StikerManager. clearItem and setNativeItem move ad objects between itemHolder and the
 * NativeManager object.
 */
using System;
using UnityEngine;

public class ShopItemStiker : ShopItem
{	
	private StikerItem dataItem;
	
	public override void clikOnMe()
	{
		if (!nativeMode) {
			if (dataItem == null) {
				return;
			}
			SoundManager.PlayClick();
			
			if (isInBuyMode || dataItem.price == 0) {
				// A failed Parser.buyItem leaves the price nonzero, so the panel closes without
				// applying the sticker.
				if (dataItem.price != 0)
				if (Parser.buyItem (dataItem.idStiker, dataItem.price)) {

					GameObject.Find("Bljesak Gem kupovina").transform.position = new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y, this.gameObject.transform.position.z-10);
					GameObject.Find("Bljesak Gem kupovina").GetComponent<ParticleSystem>().Emit(1);
					GameObject.Find("Bljesak Gem kupovina").transform.GetChild(0).GetComponent<ParticleSystem>().Emit(100);
					
					GameObject.Find("Kreditna kartica").GetComponent<Animation>().PlayFromStart("Kreditna kartica placa");
					itemHolder.GetComponent<Animation>().PlayFromStart("Kupljen item");
					
					dataItem.price = 0;
					cena.text = string.Empty;
					
					GetComponent<SpriteRenderer>().sprite = spriteKupljen;
					
					Debug.Log ("Stiker: FALSE");
					
				}
		
				
				// Closing runs after every purchase branch, so the slot leaves buy mode whether or
				// not the purchase succeeded.
				ShopKarticeManager.pressedShopItem = null; 
				isInBuyMode = false;
				transform.FindChild("BUY holder").GetComponent<Animation>().SetOnStart("Buy izlazi");
				
				if (dataItem.price == 0) {
					
					// The target name is built from the number: for example, lastCirkonPresed 2
					// finds StikerInterface_2.
					GameObject.Find ("StikerInterface_"+Parser.lastCirkonPresed.ToString()).GetComponent<Stiker> ().SetStiker (dataItem);
					if (Parser.isZoomOut) {
						GameObject.Find ("Main Camera").GetComponent<AnimationSaka> ().Target = Parser.lastPrstPresed;
					}
					StikerManager fm = GameObject.Find ("Farbanje").GetComponent<StikerManager> ();
					// AddSticker receives the interface's own dataItem, which is read after
					// SetStiker above has run.
					fm.AddSticker (GameObject.Find ("StikerInterface_"+Parser.lastCirkonPresed.ToString()).GetComponent<Stiker> ().dataItem);
					base.clikOnMe();
					Debug.Log ("Stiker: FALSE");
					Debug.Log ("!!!!!!!!!!!!!!!!!!!!!!!!!!! Cliknuo sam na thumb stiker!");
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
		// clearItem sets dataItem to null, so the field is assigned only after this call.
		clearItem ();
		dataItem = (StikerItem)item;
		
		if (dataItem.price == 0) {
			cena.text = string.Empty;
			GetComponent<SpriteRenderer>().sprite = spriteKupljen;
		}
		else{
			cena.text = dataItem.price.ToString(); 
			GetComponent<SpriteRenderer>().sprite = spriteCena; 
		}
		
		GameObject itemInstantiate = (GameObject)Instantiate (GameObject.Find ("StikerInstanca"));
		itemInstantiate.transform.parent = itemHolder.transform;
		itemInstantiate.transform.localPosition = new Vector3 (0, 0.33f, -0.3f);
		itemInstantiate.transform.localScale = new Vector3 (1.6f, 1.6f, 1.6f);
		// The preview uses the same Stiker component to display the item data.
		itemInstantiate.GetComponent<Stiker> ().SetStiker (dataItem);

	}
	
	public override void clearItem ()
	{
		GameObject NativeManager = GameObject.Find("NativeManager");
		dataItem = null;
		if (itemHolder.transform.childCount > 0) {
			Transform child = itemHolder.transform.GetChild (0);
			// Ad objects go back under NativeManager, where setNativeItem picks them up again.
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
			// The index can be any existing child, so the ad shown varies between calls.
			int idInLista = UnityEngine.Random.Range(0, NativeManager.transform.childCount);
			Transform nativeChild = NativeManager.transform.GetChild(idInLista);
			nativeChild.localPosition = new Vector3(0,0,-0.5f);
			nativeChild.SetParent(this.itemHolder.transform, false);
		}
	}
}
