/*
 * Animates the money label, counting from the old balance toward MyPlayer.myMoney one step per
 * restart of the "Kinta odbrojava" clip.
 */
using UnityEngine;

public class MoneyText : MonoBehaviour {

	private int moneyToAdd;
	private int tempMoney = 0;
	private int isAdd = 1;

	void Start () {		
	}
	
	void Update () {		
	}

	public void SetMoneyAnimation(int pare){
		tempMoney = 0;
		// Zero falls to the else branch with moneyToAdd 0, so no step runs.
		if(pare>0){
			moneyToAdd = pare;
			isAdd = 1;
		}else{
			moneyToAdd = -pare;
			isAdd = -1;
		}
		Debug.Log("SetMoneyAnimation :"+pare + " moneyToAdd: "+ moneyToAdd+" isAdd: "+isAdd);	

		this.gameObject.GetComponent<Animation>()["Kinta odbrojava"].speed = 1;

		EndEvent();

	}

	private void EndEvent(){
		if(this.gameObject.GetComponent<Animation>()["Kinta odbrojava"].speed == 1){
			if(tempMoney < moneyToAdd){		
				// Counts up a tenth at a time, at least 1: 250 gives 25 per step, so ten steps.
				tempMoney = tempMoney+Mathf.Max(1, moneyToAdd/10); 
				if(tempMoney>moneyToAdd){
					tempMoney = moneyToAdd;
				}				
				// myMoney already holds the new total: after spending 250 from 1000, isAdd is -1
				// and the first step shows 750+250-25 = 975.
				this.GetComponent<TextMesh>().text = "" + (MyPlayer.myMoney-(isAdd*moneyToAdd) + (isAdd * tempMoney));	
				this.gameObject.GetComponent<Animation>().PlayFromStart("Kinta odbrojava");
			}
		}
		
	}
}
