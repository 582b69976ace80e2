/*
 * Blinks two sprite-font labels, a name and a score, between yellow and red about every half
 * second. Clicking stops the blinking and asks MainScript for a keyboard prompt, passing the name
 * label. Complete sets both labels red and deactivates the object. SetName and SetScore must both
 * run before the timer first passes 0.5 seconds, because every blink writes to both labels.
 */
using UnityEngine;

public class MDHighScoreAchieveScript : MonoBehaviour {
    
    //=====================
    public string FunctionName;
    private exSpriteFont userName;
    private exSpriteFont score;
    /// <summary>
    /// stopBlink is private and only Execute sets it, so once set, blinking never resumes on this
    /// component.
    /// </summary>
    private bool stopBlink = false;
    //=====================
    private bool red = true;
    private float timer = 0;
    //=====================
    
    public void Execute(){
        stopBlink = true;
        // MainScript receives the name label object itself rather than its text.
        GameObject.Find("MainScript").SendMessage("PromptKeyboard", userName);
    }

    public void OnMouseUpAsButton(){
        Execute();
    }

    public void SetName(exSpriteFont ex){
        userName = ex;
        // The label starts with placeholder text.
        userName.text = "Insert Name";
    }

    public void SetScore(exSpriteFont ex){
        score = ex;
    }

    public void Update(){
        if (!stopBlink && timer > 0.5f){
            if(red){
                BlinkYellow();
                red = false;
            }else{
                BlinkRed();
                red = true;
            }
            // The timer is reset to zero instead of reduced by 0.5, so any excess is dropped and
            // each half-period runs slightly over 0.5 seconds.
            timer = 0;
        }
        // The timer keeps growing after blinking stops, but it is only read while stopBlink is
        // false.
        timer+= Time.deltaTime;
    }

    public void BlinkYellow(){
        // BlinkYellow entered variable to the blink color
        int r = 255;
        // Color is a struct, so each channel is copied out, changed and written back. The top and
        // bottom gradient colours always get the same value, here full red and green with no blue.
        Color c = userName.botColor;
        c.r = r;
        userName.botColor = c;
        Color cT = userName.topColor;
        cT.r = r;
        userName.topColor = cT;

        int g = 255;
        Color c2 = userName.botColor;
        c2.g = g;
        userName.botColor = c2;
        Color cT2 = userName.topColor;
        cT2.g = g;
        userName.topColor = cT2;

        int b = 0;
        Color c3 = userName.botColor;
        c3.b = b;
        userName.botColor = c3;
        Color cT3 = userName.topColor;
        cT3.b = b;
        userName.topColor = cT3;
        
        // The score label gets exactly the same colour as the name label.
        int r2 = 255;
        Color c12 = score.botColor;
        c12.r = r2;
        score.botColor = c12;
        Color cT12 = score.topColor;
        cT12.r = r2;
        score.topColor = cT12;

        int g2 = 255;
        Color c22 = score.botColor;
        c22.g = g2;
        score.botColor = c22;
        Color cT22 = score.topColor;
        cT22.g = g2;
        score.topColor = cT22;

        int b2 = 0;
        Color c32 = score.botColor;
        c32.b = b2;
        score.botColor = c32;
        Color cT32 = score.topColor;
        cT32.b = b2;
        score.topColor = cT32;
    }
    
    public void BlinkRed(){
        // BlinkRed entered variable to the blink color
        int r = 255;
        // Red is full red with green and blue at zero, written to both gradient ends of both
        // labels.
        Color c = userName.botColor;
        c.r = r;
        userName.botColor = c;
        Color cT = userName.topColor;
        cT.r = r;
        userName.topColor = cT;

        int g = 0;
        Color c2 = userName.botColor;
        c2.g = g;
        userName.botColor = c2;
        Color cT2 = userName.topColor;
        cT2.g = g;
        userName.topColor = cT2;

        int b = 0;
        Color c3 = userName.botColor;
        c3.b = b;
        userName.botColor = c3;
        Color cT3 = userName.topColor;
        cT3.b = b;
        userName.topColor = cT3;
        
        int r2 = 255;
        Color c12 = score.botColor;
        c12.r = r2;
        score.botColor = c12;
        Color cT12 = score.topColor;
        cT12.r = r2;
        score.topColor = cT12;

        int g2 = 0;
        Color c22 = score.botColor;
        c22.g = g2;
        score.botColor = c22;
        Color cT22 = score.topColor;
        cT22.g = g2;
        score.topColor = cT22;

        int b2 = 0;
        Color c32 = score.botColor;
        c32.b = b2;
        score.botColor = c32;
        Color cT32 = score.topColor;
        cT32.b = b2;
        score.topColor = cT32;
    }

    public void Complete(){
        // Reset to RED
        int r = 255;
        Color c = userName.botColor;
        c.r = r;
        userName.botColor = c;
        Color cT = userName.topColor;
        cT.r = r;
        userName.topColor = cT;

        int g = 0;
        Color c2 = userName.botColor;
        c2.g = g;
        userName.botColor = c2;
        Color cT2 = userName.topColor;
        cT2.g = g;
        userName.topColor = cT2;

        int b = 0;
        Color c3 = userName.botColor;
        c3.b = b;
        userName.botColor = c3;
        Color cT3 = userName.topColor;
        cT3.b = b;
        userName.topColor = cT3;
        
        int r2 = 255;
        Color c12 = score.botColor;
        c12.r = r2;
        score.botColor = c12;
        Color cT12 = score.topColor;
        cT12.r = r2;
        score.topColor = cT12;

        int g2 = 0;
        Color c22 = score.botColor;
        c22.g = g2;
        score.botColor = c22;
        Color cT22 = score.topColor;
        cT22.g = g2;
        score.topColor = cT22;

        int b2 = 0;
        Color c32 = score.botColor;
        c32.b = b2;
        score.botColor = c32;
        Color cT32 = score.topColor;
        cT32.b = b2;
        score.topColor = cT32;
        
        // Deactivating the object also stops Update, so no later blink overwrites the red just
        // set.
        this.gameObject.active = false;
    }
    
    //=====================
    
}
