/*
 * Drives the doctor's face and reports misses to the MainScript object. The first FailDoctor shows
 * the serious face with Penalty 1. The second shows the lose face, shakes the Doctor-tagged object
 * and sends Penalty 1. Any later miss sends Penalty 3 with all faces hidden. SuccessDoctor
 * restores three chances and raises the shared d_check flag, which MSNurseScript reads.
 */
using UnityEngine;

public class MSDoctorScript : MonoBehaviour {
	private int d_chance = 3;
	private GameObject[] d_emotion;
	/// <summary>
	/// This static is shared by all instances. SuccessDoctor sets it to 1, and
	/// MSNurseScript.FailNurse reads it and then resets it to 0.
	/// </summary>
	[System.NonSerialized]
	public static int d_check; //check if doctor used the right treatment
	
	public void Awake () {
		d_emotion = new GameObject[5];
		d_emotion[0] = transform.Find("d_normal").gameObject;
		d_emotion[1] = transform.Find("d_success").gameObject;
		d_emotion[2] = transform.Find("d_serious").gameObject;
		d_emotion[3] = transform.Find("d_lose").gameObject;
		d_emotion[4] = transform.Find("d_ko").gameObject;
	}
	
	public void Start () {
		DisableChild(transform);
		d_emotion[0].active = true;
	}

	public void FailDoctor () {
		d_chance--;
		DisableChild(transform);
		if(d_chance == 2) {
			d_emotion[2].active = true;
			GameObject.Find("MainScript").SendMessage("Penalty", 1);
			}
		else if(d_chance == 1) {
			d_emotion[3].active = true;
			// The shake's time is 120 seconds, so it keeps running long after this call.
			iTween.ShakePosition(GameObject.FindGameObjectWithTag("Doctor"), iTween.Hash("x", 6, "y", 8, "z", 6, "time", 120, "easetype", "spring" ));
			GameObject.Find("MainScript").SendMessage("Penalty", 1);
			}
		else {
			// This is reached once d_chance is 0 or lower; every child is already hidden, so no
			// face shows.
			GameObject.Find("MainScript").SendMessage("Penalty", 3);
			}
	}
	
	public void DoctorKills () {
		DisableChild(transform);
		d_emotion[4].active = true;
	}
	
	public void SuccessDoctor () {
		d_chance = 3;
		DisableChild(transform);
		d_emotion[1].active = true;
		iTween.ShakePosition(GameObject.FindGameObjectWithTag("Doctor"), iTween.Hash("x", 20, "y", 20, "z", 20, "time", .2f, "easetype", "spring" ));
		d_check = 1;
	}
	
	public static void DisableChild (Transform transform) {
		foreach(Transform child in transform)
			child.gameObject.active = false;
	}
}
