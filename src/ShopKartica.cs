/*
 * Manages one card of three shop slots. Setting MyCurrentCardNum wraps the number into the card
 * count and fills the slots from NativeShopItems.listCurrentModeItems at positions card*thumbCount
 * through card*thumbCount+2, with ads in some outer slots. SetTypeThumb must run first, because it
 * picks the ShopItem subclass each slot uses for the category. SetStartNum sets the first card
 * number from the object name, and Update closes this card's open buy panel once the card moves
 * out of range.
 */
using UnityEngine;
using System.Collections;

public class ShopKartica : MonoBehaviour {

    /// <summary>
    /// Found on the parent in Awake. The card number setter reads countKartice and thumbCount from
    /// it.
    /// </summary>
    private ShopKarticeManager shopKarticaManager;
	public ShopItem shopItem0, shopItem1, shopItem2;
	public NativeAdTest native;

	private int myCurrentCardNum = -1;
	public int MyCurrentCardNum{
		get{return myCurrentCardNum;}
		set{ 
			int previosCardNum = myCurrentCardNum;
			myCurrentCardNum = value;
			//Petlja za set niza ako se krece u minus
			if (myCurrentCardNum < 0) {
				while(myCurrentCardNum<0){
					myCurrentCardNum = shopKarticaManager.countKartice + myCurrentCardNum;
				}
			}else if(myCurrentCardNum >= shopKarticaManager.countKartice){
				myCurrentCardNum = myCurrentCardNum%shopKarticaManager.countKartice;
			}
			
			// Slots are only reloaded when the number changes, or once after SetStartNum forces a
			// reload.
			if (previosCardNum != myCurrentCardNum || isSetStartNum ) {
				if(myCurrentCardNum*shopKarticaManager.thumbCount < NativeShopItems.listCurrentModeItems.Count){
					// Slot 0 shows an ad when card*thumbCount-1 is a multiple of 4. With
					// thumbCount 3, card 3 gives 8, so it shows an ad. Card 0 gives -1, whose C#
					// remainder is -1, so it does not.
					if ((myCurrentCardNum*shopKarticaManager.thumbCount-1) % 4 == 0)
					{
						Debug.Log("NATIVE");
						shopItem0.nativeMode = true;
						shopItem0.setNativeItem();
					}else{
						object item = NativeShopItems.listCurrentModeItems[myCurrentCardNum*shopKarticaManager.thumbCount];
						shopItem0.nativeMode = false;
						shopItem0.setShopItem(item);
					}
				}else{
					shopItem0.clearItem();
				}

				// Slot 1 never switches to ad mode.
				if(myCurrentCardNum*shopKarticaManager.thumbCount+1 < NativeShopItems.listCurrentModeItems.Count){
						object item1 = NativeShopItems.listCurrentModeItems[myCurrentCardNum*shopKarticaManager.thumbCount+1];
						shopItem1.nativeMode = false;
						shopItem1.setShopItem(item1);
					
				}else{
					shopItem1.clearItem();
				}
				
				if(myCurrentCardNum*shopKarticaManager.thumbCount+2 < NativeShopItems.listCurrentModeItems.Count){
					// The same rule applies to slot 2: with thumbCount 3, card 1 gives 3+2-1 = 4,
					// so it shows an ad.
					if ((myCurrentCardNum*shopKarticaManager.thumbCount+2-1) % 4 == 0)
					{
						Debug.Log("NATIVE");
						shopItem2.nativeMode = true;
						shopItem2.setNativeItem();
					}else{
						object item2 = NativeShopItems.listCurrentModeItems[myCurrentCardNum*shopKarticaManager.thumbCount+2];
						shopItem2.nativeMode = false;
						shopItem2.setShopItem(item2);
					}
				}else{
					shopItem2.clearItem();
				}
				isSetStartNum = false;
			}
		}
	}

    private void Awake()
    {
        shopKarticaManager = gameObject.transform.parent.GetComponent<ShopKarticeManager>();
    }

	public void SetTypeThumb(string category){
		shopItem0 = null;
		shopItem1 = null;
		shopItem2 = null;

		Debug.Log ("category = " + category);
		switch (category)
		{
		case "CIRKONI":
			shopItem0 = transform.FindChild("Predmet za kupovinu1").GetComponent<ShopItemCirkon>();
			shopItem1 = transform.FindChild("Predmet za kupovinu2").GetComponent<ShopItemCirkon>();
			shopItem2 = transform.FindChild("Predmet za kupovinu3").GetComponent<ShopItemCirkon>();
			break;
		case "JEWELS":
			shopItem0 = transform.FindChild("Predmet za kupovinu1").GetComponent<ShopItemJewel>();
			shopItem1 = transform.FindChild("Predmet za kupovinu2").GetComponent<ShopItemJewel>();
			shopItem2 = transform.FindChild("Predmet za kupovinu3").GetComponent<ShopItemJewel>();
			break;
		case "LAKOVI":
			shopItem0 = transform.FindChild("Predmet za kupovinu1").GetComponent<ShopItemLak>();
			shopItem1 = transform.FindChild("Predmet za kupovinu2").GetComponent<ShopItemLak>();
			shopItem2 = transform.FindChild("Predmet za kupovinu3").GetComponent<ShopItemLak>();
			break;
		case "STICKERS":
			shopItem0 = transform.FindChild("Predmet za kupovinu1").GetComponent<ShopItemStiker>();
			shopItem1 = transform.FindChild("Predmet za kupovinu2").GetComponent<ShopItemStiker>();
			shopItem2 = transform.FindChild("Predmet za kupovinu3").GetComponent<ShopItemStiker>();
			break;
		case "PATERNS":
			shopItem0 = transform.FindChild("Predmet za kupovinu1").GetComponent<ShopItemPatern>();
			shopItem1 = transform.FindChild("Predmet za kupovinu2").GetComponent<ShopItemPatern>();
			shopItem2 = transform.FindChild("Predmet za kupovinu3").GetComponent<ShopItemPatern>();
			break;
			
		}
	}

	public void SetLanguage(){
		if (shopItem0 == null) {
			SetTypeThumb(ModeManager.mode);
		}
		shopItem0.StartCoroutine ("SetLanguage");
		shopItem1.StartCoroutine ("SetLanguage");
		shopItem2.StartCoroutine ("SetLanguage");
	}
	
	public void ClearThumb(){
		shopItem0.clearItem ();
		shopItem1.clearItem ();
		shopItem2.clearItem ();
	}
	
	public void RefreshThumb(){
		shopItem0.Refresh ();
		shopItem1.Refresh ();
		shopItem2.Refresh ();
	}
	
	void Start () 
	{
	}


    public IEnumerator SetStartNum(float wait)
    {
        yield return new WaitForSeconds(wait);
        while (shopKarticaManager==null)
        {
            yield return null;
        }
        // Resetting to -1 and raising isSetStartNum makes the setter reload the slots even if the
        // parsed number matches.
        myCurrentCardNum = -1;
		isSetStartNum = true;
        // The card number is the part after the first underscore in the object name. A name
        // without an underscore, or with a non-numeric part there, makes this throw.
        string[] imena = gameObject.name.Split(new string[] { "_" }, System.StringSplitOptions.None);
        MyCurrentCardNum = int.Parse(imena[1]);
    }

    private bool isSetStartNum;
    
	// Update is called once per frame
	void Update () {
        if (shopItem0 != null &&  shopItem1 != null && shopItem2 != null && ShopKarticeManager.pressedShopItem!=null)
        {
            // Outside a local y range of -2.3 to 3, the card counts as scrolled away, and any open
            // buy panel of its slots is hidden.
            if (this.transform.localPosition.y > 3 || this.transform.localPosition.y < -2.3f)
            {
                if (ShopKarticeManager.pressedShopItem == shopItem0 || ShopKarticeManager.pressedShopItem == shopItem1 || ShopKarticeManager.pressedShopItem == shopItem2)
                {
                    ShopKarticeManager.pressedShopItem.HideBuyHolder();
                    ShopKarticeManager.pressedShopItem = null;
                }
            }
        }
	}

}
