/*
 * A back button that plays a deselect sound. It returns to the title when the game state is Title,
 * and otherwise closes the sound options.
 */
using UnityEngine;

public class MDOptionBackButtonScript : ButtonEvent {
    
    //=====================
    public override void Execute(){
    	GameObject.Find("MainScript").SendMessage("PlayAudio", "Deselect");
    	if(GameObject.Find("MainScript").GetComponent<MDMainScript>().GameState == Status.Title)
	    	GameObject.Find("MainScript").SendMessage("TitleScreen");
	    else GameObject.Find("MainScript").SendMessage("CloseSoundOption");
	}
    //=====================

}
