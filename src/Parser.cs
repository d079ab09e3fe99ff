using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

/// <summary>
/// Reads the shop's items from Resources/ShopItems.xml, one list per category, records what the
/// player buys and loads the bottles' meshes.
/// </summary>
public static class Parser {

	// A bought item is recorded in PlayerPrefs under this prefix and its id.
	private const string boughtKey = "kupljen_";

	public static Dictionary<string, List<object>> shopItems = new Dictionary<string, List<object>>();

	// Set by the hand's code, which is not part of this project; their defaults stand.
	public static int lastCirkonPresed;
	public static bool isZoomOut;
	public static GameObject lastPrstPresed;

	public static void readXMLShopItems(){
		shopItems.Clear();
		XmlDocument xml = new XmlDocument();
		xml.LoadXml(((TextAsset)Resources.Load("ShopItems")).text);
		foreach(XmlElement category in xml.DocumentElement.ChildNodes){
			List<object> items = new List<object>();
			foreach(XmlElement item in category.ChildNodes){
				items.Add(readItem(category.Name, item));
			}
			shopItems[category.Name] = items;
		}
	}

	private static object readItem(string category, XmlElement e){
		string id = e.GetAttribute("id");
		int price = int.Parse(e.GetAttribute("price"));
		switch(category){
		case "LAKOVI":
			return new LakItem { idLak = id, price = price, mainColor = readColor(e), type = e.GetAttribute("type"), meshBocica = e.GetAttribute("meshBocica"), meshPoklopac = e.GetAttribute("meshPoklopac") };
		case "PATERNS":
			return new PaternItem { idPatern = id, price = price, mainColor = readColor(e), texOffsetX = int.Parse(e.GetAttribute("texOffsetX")), texOffsetY = int.Parse(e.GetAttribute("texOffsetY")) };
		case "STICKERS":
			return new StikerItem { idStiker = id, price = price };
		case "CIRKONI":
			return new CirkonItem { id = id, price = price };
		default:
			return new JewelItem { id = id, price = price };
		}
	}

	// The colour is written as hex RRGGBB.
	private static Color readColor(XmlElement e){
		int rgb = Convert.ToInt32(e.GetAttribute("color"), 16);
		return new Color((rgb >> 16 & 255) / 255f, (rgb >> 8 & 255) / 255f, (rgb & 255) / 255f);
	}

	/// <summary>
	/// With enough coins the price is spent and the item recorded as bought; else nothing happens.
	/// </summary>
	public static bool buyItem(string id, int price){
		if(!MyPlayer.isEnoughMoney(price)){
			return false;
		}
		MyPlayer.SpentMoney(price);
		PlayerPrefs.SetInt(boughtKey + id, 1);
		PlayerPrefs.Save();
		return true;
	}

	/// <summary>
	/// Bought items, or every item once everything is unlocked, get price 0.
	/// </summary>
	public static void SetFreeItems(){
		bool unlockAll = PlayerPrefs.GetInt("unlockAll") == 1;
		foreach(LakItem item in shopItems["LAKOVI"]){
			if(unlockAll || PlayerPrefs.HasKey(boughtKey + item.idLak)) item.price = 0;
		}
		foreach(PaternItem item in shopItems["PATERNS"]){
			if(unlockAll || PlayerPrefs.HasKey(boughtKey + item.idPatern)) item.price = 0;
		}
		foreach(StikerItem item in shopItems["STICKERS"]){
			if(unlockAll || PlayerPrefs.HasKey(boughtKey + item.idStiker)) item.price = 0;
		}
		foreach(CirkonItem item in shopItems["CIRKONI"].Concat(shopItems["JEWELS"])){
			if(unlockAll || PlayerPrefs.HasKey(boughtKey + item.id)) item.price = 0;
		}
	}

	public static Mesh GetMeshLak(string id){
		return (Mesh)Resources.Load("Mesh/Lak_" + id);
	}

	public static Mesh GetMeshStaklo(string id){
		return (Mesh)Resources.Load("Mesh/Staklo_" + id);
	}

	public static Mesh getMeshPoklopca(int id){
		return (Mesh)Resources.Load("Mesh/Poklopac_" + id);
	}
}
