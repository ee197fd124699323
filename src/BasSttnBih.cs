/*
 * Runs one bus stop in a chain of stations. ReactionOn arms the stop and spawns passengers at its
 * spawn points. While the player's car sits inside the trigger, slow and with its door facing the
 * stop, the doors open and passengers walk to the bus; leaving the trigger sends them back. The
 * first passenger taken on through RemovePiple completes the stop and arms nextStation, while a
 * flagLast stop ends the level once the car is empty.
 */
using UnityEngine;
using System.Collections.Generic;
public class BasSttnBih : MonoBehaviour {
	public MarkerBihaviour markStationBih;
	public BasSttnBih nextStation;
	public List<PiplBihaviour> listPiple;
	public Transform[] poss;
	public bool flagOn,flagLast,end;
	public float timerTime;
	public bool complite;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	PiplBihaviour CreatePiple(Transform pos){
		GameObject[] prefsPiple=StorageBihaviour.instance.prefsPiple;
		GameObject createPiple=Instantiate(prefsPiple[Random.Range(0,prefsPiple.Length)],pos.position,pos.rotation);
		PiplBihaviour piple=createPiple.GetComponent<PiplBihaviour>();
		piple.sttn=this;
		return piple;
	}
	public void RemovePiple(PiplBihaviour bih){
		PlayerCar.Instance.newPassengers.Add(bih);
		bih.gameObject.SetActive(false);
		listPiple.Remove(bih);	
		// Only the first boarding after ReactionOn completes the stop; later boardings just move
		// passengers.
		if(!complite){
			complite=true;
			Complite();
			markStationBih.flagComplite=true;
		
		}
		
	}
	void OnTriggerStay(Collider col){
		if(flagOn)
		if(col.tag=="Player"){
			Transform door=col.GetComponent<PlayerCar>().doorPos;
			Rigidbody playerRB=col.GetComponent<Rigidbody>();
			float ang=Vector3.Angle(door.forward,transform.up);
			float stopSpeed=playerRB.velocity.magnitude;
			// && binds tighter than ||, so an already open door keeps this branch on whatever the
			// angle, speed or passenger count.
			if(ang<30 && stopSpeed<2 && listPiple.Count>0 ||gGame.instance.doorisopened){
				gGame.instance.DoorControls(true);
				PlayerCar.Instance.currentStation=this;
				if(!flagLast){
					foreach(PiplBihaviour tmp in listPiple){
						tmp.GoBus();
					}
				}else{
					Complite();
				}
			}else{
				gGame.instance.DoorControls(false);
			}
		}
		
	}
	void OnTriggerExit(Collider col){
		if(col.tag=="Player"){
			foreach(PiplBihaviour tmp in listPiple){
				tmp.GoBack();
			}
		}
	
	}
	public void ReactionOn(){
		complite=false;
		// Zero means this stop leaves the level timer untouched.
		if(timerTime!=0){
			LavelTimerBihaviur.instance.SetTimer(timerTime);
		}
		flagOn=true;
		if(listPiple!=null){
			foreach(PiplBihaviour bih in listPiple){
				Destroy(bih.gameObject);
			}
			listPiple.Clear();
		}else{
			listPiple=new List<PiplBihaviour>();
		}
		for(int i=0;i<poss.Length;i++){
			// With ints, Range returns 0 to 9, so each spawn point gets a passenger four times in
			// ten.
			if(Random.Range(0,10)<4){
				listPiple.Add(CreatePiple(poss[i]));
			}
		}
	}
	public void Complite(){
		if(flagLast && PlayerCar.Instance.people.Count==0){
			print("Next Lavel");
			gGame.instance.DoorControls(false);
			MarkersBihaviour.instance.OffCurrMark();
			LavelPointsBihaviour.instance.NextPoint();
			gGame.instance.Win();
		}
		
		if(nextStation!=null && !flagLast){
			LavelTimerBihaviur.instance.AddBusStationTime();
			print("NextStation On");
			nextStation.ReactionOn();
		}
	}
}
