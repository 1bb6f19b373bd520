/*
 * Lists one player model's bow and arrow variants along with its camera and dummy arrow. Each
 * activate method hides every variant and then shows the one at the given 1-based number.
 * GamePlayController reads ca_Camera and go_DummyArrow from here.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerConfiguration : MonoBehaviour {

	public static PlayerConfiguration Instance;

	public List<GameObject>ml_Bows;
	public List<GameObject>ml_Arrows;


	[Space]
	public GameObject ca_Camera;
	public GameObject go_DummyArrow;


	void OnEnable(){
		if(Instance==null){
			Instance=this;
		}

	}
	void OnDisable(){
		if(Instance!=null){
			Instance=null;
		}
	}
	public void ActivatingBows(int BowNo){
		for(int i=0;i<ml_Bows.Count;i++){
			ml_Bows [i].SetActive (false);
		}
		// A BowNo of 0 or one past the list size throws.
		ml_Bows [BowNo - 1].SetActive (true);
	}

	public void ActivatingArrow(int ArrowNo){
		for(int i=0;i<ml_Arrows.Count;i++){
			ml_Arrows [i].SetActive (false);
		}
		ml_Arrows [ArrowNo-1].SetActive (true);
	}
}
