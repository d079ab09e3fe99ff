using System.Collections.Generic;

/// <summary>
/// The shown category's items as the shop cards read them: a placeholder stands at each index that
/// ShopKartica fills with an ad, so that no item is hidden behind one.
/// </summary>
public static class NativeShopItems {

	public static List<object> listCurrentModeItems = new List<object>();

	public static void SetListCurrentModeItems(string category){
		ModeManager.mode = category;
		Parser.shopItems.TryGetValue(category, out ModeManager.listCurrentModeItems);
		listCurrentModeItems = new List<object>();
		if(ModeManager.listCurrentModeItems == null){
			return;
		}
		foreach(object item in ModeManager.listCurrentModeItems){
			// ShopKartica shows an ad at index i when (i-1) % 4 == 0, but never in a card's middle
			// slot (i % 3 == 1).
			int i = listCurrentModeItems.Count;
			if((i - 1) % 4 == 0 && i % 3 != 1){
				listCurrentModeItems.Add(null);
			}
			listCurrentModeItems.Add(item);
		}
	}
}
