/*
 * Draws a centred window with a title, message text and an OK button that destroys the
 * notification object. SetTitle and SetMessage change the text it shows.
 */
using UnityEngine;

public class Notification : MonoBehaviour {
   
    public float width = 320;
    public float height = 240;
    public float scale = 2;
    
    public GUISkin skin;
    public string title = "Default Title";
    public string msg = "Default Message";
    
    public void  OnGUI (){
        GUI.skin = skin;
        // Screens 480 pixels wide or narrower force scale 1, giving a 320x240 window, and it stays
        // 1 afterwards. The default scale of 2 gives 640x480.
        if(Screen.width <= 480)
            scale = 1;
        width = 320 * scale;
        height = 240 * scale;
        Rect wRect = new Rect(Screen.width/2-width/2, Screen.height/2-height/2, width, height);
        
        GUI.Window(0, wRect, DoMyWindow, title);
    }
    
    public void  DoMyWindow (int windowID  ){
        // All offsets are multiplied by scale so the layout grows with the window.
        Rect textRect = new Rect(38.55467f*scale,55.89751f*scale,240*scale,90*scale);        
        GUI.TextArea(textRect,msg);
        Rect buttonRect = new Rect(100*scale, 160*scale, 120*scale, 60*scale);
        if (GUI.Button(buttonRect, "OK"))
            Destroy(this.gameObject);
    }
    
    public void SetTitle(string newTitle){
        title = newTitle;
    }
    
    public void SetMessage(string message){
        msg = message;
    }
}
