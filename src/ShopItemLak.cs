/*
 * Drives one nail polish slot in the shop. setShopItem builds or reuses a bottle model under
 * itemHolder and styles it from a LakItem. clikOnMe runs a two-tap flow: the first tap opens the
 * buy panel, and a later tap, or any tap on a free item, buys it if needed and applies the polish.
 * clearItem and setNativeItem swap the slot between a catalog item and an ad object taken from the
 * NativeManager object, while the static ShopKarticeManager.pressedShopItem marks whichever slot
 * has its buy panel open.
 */
using UnityEngine;


public class ShopItemLak : ShopItem
{
	/// <summary>
	/// Null while the slot is empty or shows an ad, and clikOnMe ignores taps in that state.
	/// </summary>
	private LakItem dataItem;

	public override void clikOnMe ()
	{
		if (!nativeMode) {
			if (dataItem == null) {
				return;
			}
			SoundManager.PlayClick();
			
			// A price of 0 means the item is owned, so owned items are applied on the first tap
			// without opening the buy panel.
			if (isInBuyMode || dataItem.price == 0) {
				
				// The purchase only runs for a nonzero price. When Parser.buyItem returns false,
				// the price stays nonzero, so the apply step below is skipped but the buy panel
				// still closes.
				if (dataItem.price != 0)
				if (Parser.buyItem (dataItem.idLak, dataItem.price)) {

					GameObject.Find("Bljesak Gem kupovina").transform.position = new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y, this.gameObject.transform.position.z-10);
					GameObject.Find("Bljesak Gem kupovina").GetComponent<ParticleSystem>().Emit(1);
					GameObject.Find("Bljesak Gem kupovina").transform.GetChild(0).GetComponent<ParticleSystem>().Emit(100);
					
					GameObject.Find("Kreditna kartica").GetComponent<Animation>().PlayFromStart("Kreditna kartica placa");
					itemHolder.GetComponent<Animation>().PlayFromStart("Kupljen item");
					
					// Zeroing the price marks the item as owned, which lets the check below apply
					// it in the same tap and makes later taps skip the buy panel.
					dataItem.price = 0;
					cena.text = string.Empty;
					
					GetComponent<SpriteRenderer>().sprite = spriteKupljen;
					
					Debug.Log ("Lakovi: FALSE");
				}
					
				ShopKarticeManager.pressedShopItem = null; 
				isInBuyMode = false;
				transform.FindChild("BUY holder").GetComponent<Animation>().SetOnStart("Buy izlazi");
				
				if (dataItem.price == 0) {
					farbanjeManager.ChangeMeshBocica(dataItem, itemHolder.transform.GetChild(0).FindChild("ChinaGlazeLak").GetComponent<Renderer>().material, itemHolder.transform.GetChild(0).FindChild("ChinaGlazeStaklo").GetComponent<Renderer>().material, itemHolder.transform.GetChild(0).FindChild("poklopac").GetComponent<Renderer>().material);
					farbanjeManager.ChangeColor(dataItem.mainColor, dataItem.type);

					base.clikOnMe();
					Debug.Log ("Lakovi: FALSE");
					Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!! Cliknuo sam na thumb Lakovi!");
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
		GameObject instancaLaka;
		// Unity gives instances a (Clone) suffix, so an existing bottle is reused on refresh
		// instead of another one being instantiated.
		if (itemHolder.transform.childCount != 0 && itemHolder.transform.GetChild(0).name == "LAK za instancu(Clone)") {
			instancaLaka = itemHolder.transform.GetChild(0).gameObject;
		} else {
			clearItem();
			instancaLaka = (GameObject)Instantiate (GameObject.Find ("LAK za instancu"));
			instancaLaka.transform.parent = itemHolder.transform;
			instancaLaka.transform.localPosition = new Vector3 (0f, 0.9f, -0.5f);
			instancaLaka.transform.localScale = new Vector3 (0.75f, 0.75f, 0.75f);
		}
		dataItem = (LakItem)item;


		
		if (dataItem.price == 0) {
			cena.text = string.Empty;
			GetComponent<SpriteRenderer>().sprite = spriteKupljen;
		}
		else {
			cena.text = dataItem.price.ToString(); 
			GetComponent<SpriteRenderer>().sprite = spriteCena; 
		}
		
		// The material path is built from the type: for example, type regular loads
		// Material/Lak_regular.
		Material mat_lak = (Material)Resources.Load("Material/Lak_" + dataItem.type);
		instancaLaka.transform.FindChild ("ChinaGlazeLak").GetComponent<Renderer> ().material = mat_lak;
		
		if (dataItem.type == "regular") {
			Material mat_pok = (Material)Resources.Load ("Material/lorealpoklopac_regular_11");
			instancaLaka.transform.FindChild ("poklopac").GetComponent<Renderer> ().material = mat_pok;
		} else {
			Material mat_pok = (Material)Resources.Load ("Material/lorealpoklopac_glitter");
			instancaLaka.transform.FindChild ("poklopac").GetComponent<Renderer> ().material = mat_pok;	
		}
		
		
		
		instancaLaka.transform.FindChild ("ChinaGlazeLak").GetComponent<Renderer> ().material.SetColor("_BaseColor", dataItem.mainColor);
		instancaLaka.transform.FindChild ("ChinaGlazeLak").GetComponent<MeshFilter> ().mesh = Parser.GetMeshLak (dataItem.meshBocica);
		instancaLaka.transform.FindChild ("ChinaGlazeStaklo").GetComponent<MeshFilter> ().mesh = Parser.GetMeshStaklo (dataItem.meshBocica);
		// meshPoklopac is a string, and int.Parse throws if it does not hold a number.
		instancaLaka.transform.FindChild ("poklopac").GetComponent<MeshFilter> ().mesh = Parser.getMeshPoklopca (int.Parse(dataItem.meshPoklopac));


	}

	public override void clearItem ()
	{
		GameObject NativeManager = GameObject.Find("NativeManager");
		dataItem = null;
		if (itemHolder.transform.childCount > 0) {
			Transform child = itemHolder.transform.GetChild (0);
			// An ad object is moved back under NativeManager so that setNativeItem can hand it out
			// again.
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
			// Random.Range with int arguments excludes the upper bound, so any index from 0 to
			// childCount-1 can be picked. Nothing is attached when NativeManager has no children.
			int idInLista = UnityEngine.Random.Range(0, NativeManager.transform.childCount);
			Transform nativeChild = NativeManager.transform.GetChild(idInLista);
			nativeChild.localPosition = new Vector3(0,0,-0.5f);
			nativeChild.SetParent(this.itemHolder.transform, false);
			nativeChild.GetComponentInChildren<NativeAdTest>().LogImpression();
		}
	}
}
