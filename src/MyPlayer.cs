/*
 * Holds the player's money, user name and update strings as static state, loaded from and saved to
 * PlayerPrefs. SetPlayer runs per scene: in the first menu it seeds or loads the values, elsewhere
 * it binds moneyText, which SetMyMoney needs for any label update. AddMoney and SpentMoney change
 * myMoney, then save and show it. The three SetMy methods queue their writes on DoOnMainThread
 * instead of writing at once.
 */
using UnityEngine;

public static class MyPlayer {

	public static int isFirstStart;
	public static bool isInPhotoMode = false;
	
	public static int myMoney;
	public static string myUser;
	public static string myDataUpdateParseList;
	public static string myDataUpdateAt;
	public static GameObject moneyText;

	public static bool isUnlockAll;
	
	public static void SetPlayer() {
		if(GameObject.Find("MENI prvi") == null){
			moneyText = GameObject.Find("Money").transform.FindChild("New Text").gameObject;
			moneyText.GetComponent<TextMesh>().text = "" + MyPlayer.myMoney;
		}else{
			// GetInt returns 0 when the key is absent, so a new install takes the seeding branch.
			isFirstStart = PlayerPrefs.GetInt("isFirstStartPlayer");
			
			if(isFirstStart==0){
				myMoney = 1000;
				
				myUser = "guest";
				myDataUpdateParseList = "clear";
				
				PlayerPrefs.SetInt("isFirstStartPlayer",1);
				// Keys end with the user name, so these write dataUpdateParseguest and
				// dataUpdate_guest.
				PlayerPrefs.SetString("dataUpdateParse"+MyPlayer.myUser,"clear");
				PlayerPrefs.SetString("user","guest");
				PlayerPrefs.SetString("dataUpdate_"+MyPlayer.myUser,"-");
				PlayerPrefs.Save();
			}else{
				myMoney = PlayerPrefs.GetInt("myMoney");
				
				// The user is read first because the next two keys are built from it.
				myUser = PlayerPrefs.GetString("user");
				myDataUpdateParseList =	PlayerPrefs.GetString("dataUpdateParse"+MyPlayer.myUser);
				myDataUpdateAt = PlayerPrefs.GetString("dataUpdate_"+MyPlayer.myUser);

				Parser.SetFreeItems();	

				Debug.Log("START-------------------------------------------- !!!"+MyPlayer.myUser+" !!! "+MyPlayer.myDataUpdateParseList);
			}
			// Saves the money; the label is skipped because this branch only runs when MENI prvi
			// exists.
			SetMyMoney(0);
		}
	}

	public static void SetUpUnlockAll(){
		
		PlayerPrefs.SetInt("unlockAll",1);
		PlayerPrefs.Save();
		isUnlockAll = true;

		Parser.SetFreeItems();	

		GameObject money = GameObject.Find("Money");

		if(money!=null){
			money.transform.localPosition = new Vector3(money.transform.localPosition.x,10,money.transform.localPosition.z);
			GameObject.Find("Polica za kupovinu pozadina").GetComponent<ShopKarticeManager>().RefreshKartice();
		}
	}
	
	public static void SetMyMoney(int pare){		
		Debug.Log("Pauza");
		// Saves myMoney as callers left it, so they must change it before calling.
		PlayerPrefs.SetInt("myMoney", myMoney);
		PlayerPrefs.Save();
		
		if(GameObject.Find("MENI prvi") == null){
			
			// Zero shows the balance at once; a signed change goes to MoneyText, which counts from
			// the old balance.
			if(pare==0){
					moneyText.GetComponent<TextMesh>().text = "" + MyPlayer.myMoney;
			}else{
				moneyText.GetComponent<MoneyText>().SetMoneyAnimation(pare);	
			}
		}
		
		
	}
	
	public static void AddMoney(int pare){		
		myMoney = myMoney + pare;
		SetMyMoney(pare);
		SoundManager.PlayAddMoney();
	}
	
	public static void SpentMoney(int pare){
		myMoney = myMoney - pare;		
		SetMyMoney(-pare);
		SoundManager.PlayBuy();
	}

	public static bool isEnoughMoney(int pare){
		// An exact balance passes: 1000 against a price of 1000 leaves 0 and returns true.
		if((MyPlayer.myMoney-pare)<0){
			return false;
		}else{
			return true;
		}
	}


	public static void SetMyUser() {
		// The queued action reads myUser when it runs, not when it was queued; the same holds for
		// the keys below.
		DoOnMainThread.ExecuteOnMainThread.Enqueue(() => {			
			Debug.Log(".............................................................SetMyUser : "+MyPlayer.myUser);
			PlayerPrefs.SetString("user",MyPlayer.myUser);			
			PlayerPrefs.Save();
		});
	}
	public static void SetMyDataUpdateParse() {
		DoOnMainThread.ExecuteOnMainThread.Enqueue(() => {			
			PlayerPrefs.SetString("dataUpdateParse"+MyPlayer.myUser,MyPlayer.myDataUpdateParseList);
			PlayerPrefs.Save();
			
			Debug.Log("-------------------------------------------- !!!"+MyPlayer.myUser+" !!! "+MyPlayer.myDataUpdateParseList);
		});		
	}

	public static void SetMyDataUpdateAt() {
		DoOnMainThread.ExecuteOnMainThread.Enqueue(() => {			
			PlayerPrefs.SetString("dataUpdate_"+MyPlayer.myUser,MyPlayer.myDataUpdateAt);
			PlayerPrefs.Save();
			
			Debug.Log("dataUpdate_-------------------------------------------- !!!"+MyPlayer.myUser+" !!! "+MyPlayer.myDataUpdateAt);
		});
	}

}
