using UnityEngine;

/// <summary>
/// A button whose Execute override is empty.
/// </summary>
public class MDGameCenterScript : ButtonEvent {
    
    public override void Execute() {
        
    }
}
