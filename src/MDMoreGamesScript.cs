/*
 * Alternates the sprite between the atlas frames named after Texture1 and Texture2 every 2
 * seconds. A click calls AdManager.FreeGame.
 */
using UnityEngine;

public class MDMoreGamesScript : MonoBehaviour {
    
    //=====================
    public Texture2D Texture1;
    public Texture2D Texture2;
    private Texture2D currentTexture;
    private float timer;
    private exSprite sp;
    private int index = -1;
    //=====================
    
    public void Start(){
        currentTexture = Texture1;
        sp = gameObject.GetComponent<exSprite>();
        // The textures are used only for their names, which must match frame names in the sprite's
        // atlas.
        index = sp.atlas.GetIndexByName(currentTexture.name);
        sp.SetSprite(sp.atlas, index, false);
    }

    public void Update(){
        timer += Time.deltaTime;
        if (timer > 2){
            // Subtracting 2 instead of zeroing keeps the leftover time: at 2.1 seconds, the next
            // swap comes 1.9 seconds later.
            timer-=2;            
            SwapTexture();
        }
    }

    public void SwapTexture(){
        if(currentTexture == Texture1) currentTexture = Texture2;
        else currentTexture = Texture1;
                
        index = sp.atlas.GetIndexByName(currentTexture.name);
        sp.SetSprite(sp.atlas, index, false);
    }

    public virtual void OnMouseUpAsButton ()
	{
		AdManager.FreeGame();
	}
    //=====================

}
