/*
 * Spawns a sprite below the view at one of two random x positions and tweens it up. After a
 * one-second pause it tweens back down and destroys itself; a click destroys it at once. The cash
 * flag is chosen at random, and only a false value makes SetTexture switch to another atlas frame.
 */
using UnityEngine;
using System.Collections;

public class MDCatPopScript : MonoBehaviour {
	
	//=====================
	private bool cash = false;
	//=====================

	public void Awake(){
		// Integer Random.Range excludes its upper bound, so rand is 0 or 1 and each side has an
		// even chance.
		int rand = Random.Range(0,2);
		int x;
		
		if(rand == 0){
			// move to left
			x = -155;
		}else{
			// move to right
			x = 180;
		}
		
		int type = Random.Range(0,2);
		// cash must be set before SetTexture runs, because SetTexture reads it to pick the frame.
		if(type == 0) cash = true;
		else cash = false;
		
		SetTexture();
		
		this.transform.position = new Vector3(x,-250,500);
		// When the rise ends, iTween calls Complete by name, and Complete starts the sink that
		// ends in Complete2.
		iTween.MoveTo(this.gameObject, iTween.Hash("y",-70, "time",0.5f, "oncomplete", "Complete"));
	}
	
	public IEnumerator Complete(){
		yield return new WaitForSeconds(1);
		iTween.MoveTo(this.gameObject, iTween.Hash("y",-250, "time",0.5f, "oncomplete", "Complete2"));
	}
	
	public void Complete2(){
		Destroy(this.gameObject);
	}
	
	public void OnMouseDown(){
		Destroy(this.gameObject);
	}
	
	public void SetTexture(){
		exSprite sp = GetComponent<exSprite>();
		
		int index = -1;
		
		if(!cash){
			// time
			index = sp.atlas.GetIndexByName("mamak_cat_time");
			sp.SetSprite(sp.atlas, index, false);
		}
	}
}
