using UnityEngine;

/// <summary>
/// A button that tells MainScript to prepare a new game and plays a select sound.
/// </summary>
public class MDPlayButtonScript : ButtonEvent {
    
    //=====================
    
    public override void Execute(){
        GameObject.Find("MainScript").SendMessage("PlayPrepareGame");
        GameObject.Find("MainScript").SendMessage("PlayAudio", "Select");
    }
    //=====================

}
