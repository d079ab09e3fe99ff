using UnityEngine;

/// <summary>
/// Shop slot for a rhinestone, bought through its buy holder as the other slots are. Where a bought
/// one goes on the hand is not part of this project, so buying it applies nothing more.
/// </summary>
public class ShopItemCirkon : ShopItem
{
	private CirkonItem dataItem;

	public override void clikOnMe ()
	{
		if (nativeMode || dataItem == null) {
			return;
		}
		SoundManager.PlayClick ();
		if (isInBuyMode || dataItem.price == 0) {
			if (dataItem.price != 0 && Parser.buyItem (dataItem.id, dataItem.price)) {
				GameObject bljesak = GameObject.Find ("Bljesak Gem kupovina");
				bljesak.transform.position = new Vector3 (transform.position.x, transform.position.y, transform.position.z - 10);
				bljesak.GetComponent<ParticleSystem> ().Emit (1);
				bljesak.transform.GetChild (0).GetComponent<ParticleSystem> ().Emit (100);
				GameObject.Find ("Kreditna kartica").GetComponent<Animation> ().PlayFromStart ("Kreditna kartica placa");
				itemHolder.GetComponent<Animation> ().PlayFromStart ("Kupljen item");
				dataItem.price = 0;
				cena.text = string.Empty;
				GetComponent<SpriteRenderer> ().sprite = spriteKupljen;
			}
			ShopKarticeManager.pressedShopItem = null;
			HideBuyHolder ();
		} else if (ShopKarticeManager.pressedShopItem == null) {
			ShowBuyHolder ();
		} else if (ShopKarticeManager.pressedShopItem != this) {
			ShopKarticeManager.pressedShopItem.HideBuyHolder ();
			ShowBuyHolder ();
		}
	}

	public override void setShopItem (object item)
	{
		clearItem ();
		dataItem = (CirkonItem)item;
		cena.text = dataItem.price == 0 ? string.Empty : dataItem.price.ToString ();
		GetComponent<SpriteRenderer> ().sprite = dataItem.price == 0 ? spriteKupljen : spriteCena;
	}

	/// <summary>
	/// An ad in the holder goes back to NativeManager's pool before the holder is emptied.
	/// </summary>
	public override void clearItem ()
	{
		dataItem = null;
		if (itemHolder.transform.childCount > 0 && itemHolder.transform.GetChild (0).GetComponentInChildren<NativeAdTest> () != null) {
			itemHolder.transform.GetChild (0).SetParent (GameObject.Find ("NativeManager").transform, false);
		}
		base.clearItem ();
		GetComponent<SpriteRenderer> ().sprite = spriteCena;
	}

	public override void Refresh ()
	{
		if (!nativeMode && dataItem != null) {
			setShopItem (dataItem);
		}
	}

	public override void setNativeItem ()
	{
		clearItem ();
		Transform pool = GameObject.Find ("NativeManager").transform;
		if (pool.childCount > 0) {
			pool.GetChild (Random.Range (0, pool.childCount)).SetParent (itemHolder.transform, false);
		}
	}
}
