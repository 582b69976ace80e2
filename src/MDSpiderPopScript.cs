/*
 * Spawns a spider at a random x above the play area and tweens it down to y 345 in half a second.
 * Complete waits one second and tweens it back up to 505. Complete2 then destroys it, and a click
 * destroys it at any point. About half the spawns set cash to false and switch to the spider-time
 * sprite; the rest keep their default sprite.
 */
using System.Collections;
using UnityEngine;

public class MDSpiderPopScript : MonoBehaviour {
	private bool cash;
	public void Awake () {
		// Random.Range(65,170) returns an x from 65 to 169.
		int ranX = Random.Range(65,170);
		
		// Returns 0 or 1, so cash is true for about half the spawns.
		int type = Random.Range(0,2);
		if(type == 0)
			cash = true;
		else
			cash = false;
		
		SetTexture();
		
		transform.position = new Vector3(ranX, 505,500);
		
		iTween.MoveTo(this.gameObject, iTween.Hash("y", 345, "time", .5f, "oncomplete", "Complete"));
	}
	
	public IEnumerator Complete() {
		yield return new WaitForSeconds(1);
		iTween.MoveTo(this.gameObject, iTween.Hash("y", 505, "time", .5f, "oncomplete", "Complete2"));
	}
	
	public void Complete2() {
		Destroy(this.gameObject);
	}
	
	public void OnMouseDown () {
		Destroy(this.gameObject);
	}
	
	public void SetTexture() {
		exSprite sprite = this.GetComponent<exSprite>();
		int index = -1;
		
		if(cash == false) {
			index = sprite.atlas.GetIndexByName("mamak_spider_time");
			sprite.SetSprite(sprite.atlas,index,false);
			return;
		}
	}
}
