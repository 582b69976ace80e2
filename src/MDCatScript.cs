/*
 * Shows the face that matches the remaining blunder chances: 3 shows the normal face, 2 the
 * serious one and 1 or less the losing one. FailBin lowers the count and SuccessBin resets it to 3
 * and shows the success face. A click sends Throw to MainScript.
 */
using UnityEngine;
using System.Collections;

public class MDCatScript : ButtonEvent {
    
    //=====================
    private int b_chance = 3; // blunder chance
    private GameObject[] b_emotion;
    //=====================
    
    public override void Awake(){
        // Children are looked up by name. Indices 0 to 3 are face expressions, and 4 is the mouth,
        // which only Throw turns on.
        b_emotion = new GameObject[5];
        b_emotion[0] = transform.Find("b_normal").gameObject;
        b_emotion[1] = transform.Find("b_success").gameObject;
        b_emotion[2] = transform.Find("b_serious").gameObject;
        b_emotion[3] = transform.Find("b_lose").gameObject;
        b_emotion[4] = transform.Find("mouth").gameObject;
    }
    
    public override void OnMouseDown(){
        // The throw fires on press rather than release. The exit and release handlers below are
        // overridden to do nothing.
        Execute();    
    }
    
    public override void OnMouseExit(){
        // do nothing
    }
    
    public override void OnMouseUpAsButton(){
        // do nothing
    }
    
    public override void Start(){
        DisableChild(transform); // disable all expression
        if(b_chance == 3) b_emotion[0].active = true;
        else if(b_chance == 2) b_emotion[2].active = true;
        else if(b_chance <= 1) b_emotion[3].active = true;
    }
    
    public override IEnumerator Throw(){
        // At chance 2 the serious face is swapped for the normal one during the throw and put back
        // afterwards. At 3 the normal face simply stays.
        if(b_chance == 2){
            b_emotion[2].active = false;
            b_emotion[0].active = true;
        }
        yield return new WaitForSeconds(0.35f);
        // The mouth stays visible until the next DisableChild call hides every child.
        b_emotion[4].active = true;
        yield return new WaitForSeconds(1);
        if(b_chance == 2) b_emotion[2].active = true;
        else if(b_chance <= 1) b_emotion[3].active = true;
    }
    
    public override void FailBin(){
        // From 3, one fail gives 2 and the serious face, and a second gives 1 and the losing face.
        // Further fails go below 1 and still show the losing face.
        b_chance--;
        DisableChild(transform);
        if(b_chance == 2) b_emotion[2].active = true;
        else if(b_chance <= 1) b_emotion[3].active = true;
    }
    
    public override void SuccessBin(){
        b_chance = 3;
        DisableChild(transform);
        b_emotion[1].active = true;
    }
    
    public static void DisableChild(Transform transform){
        // Iterating a Transform visits only its direct children.
        foreach(Transform t in transform){
            t.gameObject.active = false;
        }
    }
    
    public override void Execute(){
        GameObject.Find("MainScript").SendMessage("Throw");
    }
    //=====================
}
