/*
 * Drives the patient's face, shaking and pain sounds, which are played by sending PlayAudio to the
 * MainScript object. Each FailPatient lowers p_chance. The first miss gives a mild pain sound, the
 * serious face and a small shake. The second gives a stronger sound, the lose face and a larger
 * shake. Later misses leave every face hidden. SuccessPatient restores three chances, and
 * PatientDies shows the ko face with a death sound.
 */
using UnityEngine;

public class MSPatientScript : MonoBehaviour {
	private int p_chance = 3;
	private GameObject[] p_emotion;
	
	public void Awake () {
		p_emotion = new GameObject[5];
		p_emotion[0] = transform.Find("p_normal").gameObject;
		p_emotion[1] = transform.Find("p_success").gameObject;
		p_emotion[2] = transform.Find("p_serious").gameObject;
		p_emotion[3] = transform.Find("p_lose").gameObject;
		p_emotion[4] = transform.Find("p_ko").gameObject;
	}
	
	public void Start () {
		DisableChild(transform);
		p_emotion[0].active = true;
	}

	public void FailPatient () {
		p_chance--;
		DisableChild(transform);
		if(p_chance == 2) {
			// Random.Range(1,4) excludes 4, so the clip name ends in 1, 2 or 3.
			GameObject.Find("MainScript").SendMessage("PlayAudio", "SFXQuitePain" + Random.Range(1, 4));
			p_emotion[2].active = true;
			// The shake's time is 120 seconds, so it lasts well beyond this call.
			iTween.ShakePosition(GameObject.FindGameObjectWithTag("Patient"), iTween.Hash("x", 4, "y", 4, "z", 4, "time", 120, "easetype", "spring" ));
			}
		else if(p_chance == 1) {
			// Random.Range(1,6) gives a suffix from 1 to 5.
			GameObject.Find("MainScript").SendMessage("PlayAudio", "SFXVeryPain" + Random.Range(1, 6));
			p_emotion[3].active = true;
			iTween.ShakePosition(GameObject.FindGameObjectWithTag("Patient"), iTween.Hash("x", 6, "y", 6, "z", 6, "time", 120, "easetype", "spring" ));
			}
	}
	
	public void PatientDies () {
		DisableChild(transform);
		GameObject.Find("MainScript").SendMessage("PlayAudio", "SFXDies" + Random.Range(1, 4));
		p_emotion[4].active = true;
	}
	
	public void SuccessPatient () {
		// Resetting to 3 means the next failure starts again at the serious stage.
		p_chance = 3;
		DisableChild(transform);
		p_emotion[1].active = true;
	}
	
	public static void DisableChild (Transform transform) {
		foreach(Transform child in transform)
			child.gameObject.active = false;
	}
}
