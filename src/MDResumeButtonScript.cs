/*
 * A button that resumes the paused game through MainScript and plays a select sound. While held it
 * shows the ButtonDown frame with its renderer disabled, and release restores the ButtonUp frame
 * and shows the renderer again.
 */
using UnityEngine;

public class MDResumeButtonScript : ButtonEvent {
    
    //=====================
    
    public override void OnMouseDown(){
        // set sprite to button down
        index = sp.atlas.GetIndexByName(ButtonDown);
        sp.SetSprite(sp.atlas, index, false);
                
        renderer.enabled = false;
    }
    
    public override void OnMouseUp(){
        // set sprite to button up
        index = sp.atlas.GetIndexByName(ButtonUp);
        sp.SetSprite(sp.atlas, index, false);
        
        renderer.enabled = true;
    }
    
    public override void Execute(){
        GameObject.Find("MainScript").SendMessage("ResumeGame");
        GameObject.Find("MainScript").SendMessage("PlayAudio", "Select");
    }
    //=====================

}
