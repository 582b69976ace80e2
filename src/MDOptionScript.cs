using UnityEngine;

/// <summary>
/// A button that opens the option screen through MainScript and plays a select sound.
/// </summary>
public class MDOptionScript : ButtonEvent {
    
    //=====================
    public override void Execute(){
        GameObject.Find("MainScript").SendMessage("OptionScreen");
        GameObject.Find("MainScript").SendMessage("PlayAudio", "Select");
    }
    //=====================

}
