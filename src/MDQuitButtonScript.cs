using UnityEngine;

/// <summary>
/// A button that sends MainScript CheckScoreSaved, then Quit, then a select sound, in that order.
/// </summary>
public class MDQuitButtonScript : ButtonEvent {
    
    //=====================
    
    public override void Execute(){
        GameObject.Find("MainScript").SendMessage("CheckScoreSaved");
        GameObject.Find("MainScript").SendMessage("Quit");
        GameObject.Find("MainScript").SendMessage("PlayAudio", "Select");
    }
    //=====================

}
