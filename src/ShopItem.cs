using UnityEngine;
using System.Collections;

/// <summary>
/// Base of the shop's item slots: the parts the scene sets, the slot's buy holder and its text.
/// </summary>
public abstract class ShopItem : MonoBehaviour
{
	public bool nativeMode;
	public bool isInBuyMode;
	public GameObject itemHolder;
	public TextMesh cena;
	public Sprite spriteCena;
	public Sprite spriteKupljen;
	public FarbanjeManager farbanjeManager;

	public virtual void clikOnMe ()
	{
	}

	public virtual void setShopItem (object item)
	{
	}

	public virtual void Refresh ()
	{
	}

	public virtual void setNativeItem ()
	{
	}

	/// <summary>
	/// Empties the holder and the price.
	/// </summary>
	public virtual void clearItem ()
	{
		for (int i = itemHolder.transform.childCount - 1; i >= 0; i--) {
			Destroy (itemHolder.transform.GetChild (i).gameObject);
		}
		cena.text = string.Empty;
	}

	public void ShowBuyHolder ()
	{
		ShopKarticeManager.pressedShopItem = this;
		isInBuyMode = true;
		transform.FindChild ("BUY holder").GetComponent<Animation> ().PlayFromStart ("Buy izlazi");
	}

	public void HideBuyHolder ()
	{
		isInBuyMode = false;
		transform.FindChild ("BUY holder").GetComponent<Animation> ().SetOnStart ("Buy izlazi");
	}

	private IEnumerator SetLanguage ()
	{
		yield return null;
		transform.FindChild ("BUY holder").GetComponent<TextMesh> ().text = LanguageManager.buy;
	}
}
