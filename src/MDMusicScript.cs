/*
 * A music toggle whose toggled state is the inverse of MainScript's background-music flag. Execute
 * sends SetBGM and a feedback sound.
 */
using UnityEngine;

public class MDMusicScript : ToggleButtonEvent {
    
    //=====================
    public override void Start(){
        if(!GameObject.Find("MainScript").GetComponent<MDMainScript>().GetBGM()) ToggledBoolean = true;
        else ToggledBoolean = false;
                
    }
    
    public override void Execute(){
        // Toggled means music is off. A true value sends SetBGM false with Deselect, and a false
        // value sends true with Select.
        if(ToggledBoolean) {
            GameObject.Find("MainScript").SendMessage("SetBGM", false);
            GameObject.Find("MainScript").SendMessage("PlayAudio", "Deselect");
        }
        else {
            GameObject.Find("MainScript").SendMessage("SetBGM", true);
            GameObject.Find("MainScript").SendMessage("PlayAudio", "Select");
        }
    }

    //=====================
}
