using UnityEngine;

/// <summary>
/// A sticker as shown: keeps its item and shows its sprite from Resources/Stikeri.
/// </summary>
public class Stiker : MonoBehaviour {

	public StikerItem dataItem;

	public void SetStiker(StikerItem item){
		dataItem = item;
		GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("Stikeri/" + item.idStiker);
	}
}
