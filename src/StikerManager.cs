using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The stickers put on the hand.
/// </summary>
public class StikerManager : MonoBehaviour {

	public List<StikerItem> stickers = new List<StikerItem>();

	public void AddSticker(StikerItem item){
		stickers.Add(item);
	}
}
