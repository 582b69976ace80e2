/*
 * Plays a two-step intro. The Ready child grows from zero scale over 1.5 seconds, then Go grows
 * over 0.5 seconds. Finally MainScript is told to PlayGame and the countdown object destroys
 * itself.
 */
using UnityEngine;

public class MDCountDownScript : MonoBehaviour {
    
    //=====================
    private GameObject[] words;
    //=====================
    
    public void Awake(){
        words = new GameObject[2];
        words[0] = transform.Find("Ready").gameObject;
        words[1] = transform.Find("Go").gameObject;
        MDWaiterScript.DisableChild(transform);
    }
    
    public void Start(){
        words[0].active = true;
        // x and y are reset to zero before each tween so the word grows from nothing, while z
        // stays 1.
        transform.localScale = new Vector3(0,0,1);
        iTween.ScaleTo(this.gameObject, iTween.Hash("x", 1, "y", 1, "time",1.5f, "easetype", "linear", "oncomplete", "TweenGo"));
    }
    
    public void TweenGo(){
        words[0].active = false;
        words[1].active = true;
        transform.localScale = new Vector3(0,0,1);
        iTween.ScaleTo(this.gameObject, iTween.Hash("x", 1, "y", 1, "time",0.5f, "easetype", "linear", "oncomplete", "PlayGame"));
    }
    
    public void PlayGame(){
        GameObject.Find("MainScript").SendMessage("PlayGame");
        Destroy(this.gameObject);
    }
    //=====================
}
