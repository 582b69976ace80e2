/*
 * Shows one of four timer images, hiding all children before enabling the next one. Start shows
 * t_1, and the three public methods switch to t_2, t_3 and t_4. These methods only swap images;
 * when each stage happens is up to the callers.
 */
using UnityEngine;

public class MSTimerScript : MonoBehaviour {
	private GameObject[] t_emotion;
	
	public void Awake () {
		t_emotion = new GameObject[4];
		t_emotion[0] = transform.Find("t_1").gameObject;
		t_emotion[1] = transform.Find("t_2").gameObject;
		t_emotion[2] = transform.Find("t_3").gameObject;
		t_emotion[3] = transform.Find("t_4").gameObject;
	}
	
	public void Start () {
		DisableChild(transform);
		t_emotion[0].active = true;
	}

	public void AfterTwentySecs () {
		DisableChild(transform);
		t_emotion[1].active = true;
	}
	
	public void AfterFortySecs () {
		DisableChild(transform);
		t_emotion[2].active = true;
	}
	
	public void TimesUp () {
		DisableChild(transform);
		t_emotion[3].active = true;
	}
	
	public static void DisableChild (Transform transform) {
		foreach(Transform child in transform)
			child.gameObject.active = false;
	}
}
