/*
 * Tracks money earned this level: Pay adds the current bus's ride price, Crash subtracts
 * crashPrice, and each change goes to the shop count and the on-screen text, which is floored at
 * zero.
 */
using UnityEngine;
using UnityEngine.UI;
public class GameController : MonoBehaviour {

	public static GameController instance;
	public Text textMoney;
	int currLavelMoney;
	int lastSaveMoney;
	public int crashPrice=200;
	void Awake(){
		instance=this;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	public void AddMoney(int i){
		currLavelMoney+=i;
		MagazinController.instance.countMoney=currLavelMoney;
		if(currLavelMoney<0)currLavelMoney=0;
		textMoney.text=currLavelMoney.ToString();
	}
	public void Pay (){
		AddMoney(MagazinController.instance.purchases[MagazinController.iterBus].ridePrice);
	}
	public void Crash(){
		AddMoney(-crashPrice);
	}
}
