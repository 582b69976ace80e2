/*
 * Spins the LoadingCat object through a full turn every 4 seconds and keeps this screen alive
 * across scene loads. Each destroy coroutine waits a random 1.4 to 2.6 seconds, sends MainScript
 * either Ready or GameOverScreen, and removes the screen.
 */
using UnityEngine;
using System.Collections;

public class MDLoadingScreenScript : MonoBehaviour {
    
    //=====================
    public void Start(){
        // iTween passes values from 0 to 360 to UpdateRotation every update, and the loop type
        // restarts at 0 after each pass.
        iTween.ValueTo(this.gameObject, iTween.Hash("from", 0, "to", 360, "time", 4, "onupdate", "UpdateRotation", "looptype", "loop"));
        DontDestroyOnLoad(this.gameObject);
    }

    public void UpdateRotation(float value){
    	Vector3 vec = new Vector3(0,0,value);
    	Quaternion rot = GameObject.Find("LoadingCat").transform.rotation;
    	// The x and y angles are set to zero as well, so only a z spin remains.
    	rot.eulerAngles = vec;
    	GameObject.Find("LoadingCat").transform.rotation = rot;
    }

    public IEnumerator DestroyGameObjectPlay(){
        yield return new WaitForSeconds(UnityEngine.Random.Range(1.4f, 2.6f));
        GameObject.Find("MainScript").SendMessage("Ready");
        Destroy(this.gameObject);
    }
    
    public IEnumerator DestroyGameObjectGO(){
        yield return new WaitForSeconds(UnityEngine.Random.Range(1.4f, 2.6f));
        GameObject.Find("MainScript").SendMessage("GameOverScreen");
        Destroy(this.gameObject);
    }
        
    //=====================
}
