/*
 * Grows a banner from zero scale with a three-second elastic tween. Two seconds after the tween
 * completes, it sends GameOver to the MainScript object.
 */
using System.Collections;
using UnityEngine;

public class MDTimesUpScript : MonoBehaviour {
	public void Start() {
		transform.localScale = new Vector3(0,0,1);	
		iTween.ScaleTo(gameObject, iTween.Hash("x",1,"y",1, "time",3, "easetype","easeoutelastic","oncomplete","Complete"));
	}
	
	public IEnumerator Complete() {
		yield return new WaitForSeconds(2);
		GameObject.Find("MainScript").SendMessage("GameOver");
	}
}
