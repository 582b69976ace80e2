using UnityEngine;

/// <summary>
/// A button that prints a log line, asks MainScript to pause the game and plays a select sound.
/// </summary>
public class MDPauseButtonScript : ButtonEvent {
    
    //=====================
    
    public override void Execute(){
        print("execute!!");
        GameObject.Find("MainScript").SendMessage("PauseGame");
        GameObject.Find("MainScript").SendMessage("PlayAudio", "Select");
    }
    //=====================

}
