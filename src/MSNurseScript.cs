/*
 * Moves the nurse's face through two failure stages. The first FailNurse shows the serious face,
 * and any further failures show the lose face. A doctor success, signalled through
 * MSDoctorScript.d_check, starts the sequence over at serious. SuccessNurse only shows the success
 * face and leaves the stage flags alone.
 */
using UnityEngine;

public class MSNurseScript : MonoBehaviour {
	private int n_chance;
	private GameObject[] n_emotion;
	private int n_failCondition;
	private int n_seriousCondition;

	/// <summary>
	/// n_seriousCondition keeps its default of 0, so with n_failCondition at 1 the first failure
	/// takes the serious branch.
	/// </summary>
	public MSNurseScript () {
		n_chance = 3;
		n_failCondition = 1;
	}
	
	public void Awake () {
		n_emotion = new GameObject[4];
		n_emotion[0] = transform.Find("n_normal").gameObject;
		n_emotion[1] = transform.Find("n_success").gameObject;
		n_emotion[2] = transform.Find("n_serious").gameObject;
		n_emotion[3] = transform.Find("n_lose").gameObject;
	}	
	
	public void Start () {
		DisableChild(transform);
		n_emotion[0].active = true;
	}

	public void FailNurse () {
		DisableChild(transform);
		// A doctor success since the last FailNurse restores the starting flags, so this failure
		// shows serious again instead of lose.
		if (MSDoctorScript.d_check == 1) {
			n_failCondition = 1;
			n_seriousCondition = 0;
			}
		
		if (n_failCondition == 1 && n_seriousCondition == 0) {
			n_emotion[2].active = true;
			n_failCondition = 0;
			n_seriousCondition = 1;
		} else if (n_failCondition == 0 && n_seriousCondition == 1) {
			n_emotion[3].active = true;
			}	
			
		// Clearing the flag means only the first FailNurse after each doctor success gets the
		// reset.
		MSDoctorScript.d_check = 0;
	}
	
	public void SuccessNurse () {
		DisableChild(transform);
		n_emotion[1].active = true;
	}
	
	public static void DisableChild (Transform transform) {
		foreach(Transform child in transform)
			child.gameObject.active = false;
	}
}
