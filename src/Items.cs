using UnityEngine;

/// <summary>
/// The shop's items as Resources/ShopItems.xml gives them; a price of 0 means free or owned.
/// </summary>
public class LakItem {
	public string idLak;
	public int price;
	public Color mainColor;
	public string type;
	public string meshBocica;
	public string meshPoklopac;
}

public class PaternItem {
	public string idPatern;
	public int price;
	public Color mainColor;
	public int texOffsetX;
	public int texOffsetY;
}

public class StikerItem {
	public string idStiker;
	public int price;
}

public class CirkonItem {
	public string id;
	public int price;
}

public class JewelItem : CirkonItem {
}
