/*
 * Draws a centred store with OnGUI whose six buttons pass a product ID to PlayerData.Buy.
 * Ownership read from PlayerData picks the buy or bought texture, and owned items ignore clicks.
 * While busy, purchase clicks are blocked and a cycling spinner is drawn; the back button notifies
 * MainMenu or Map and hides the store.
 */
using UnityEngine;
[System.Serializable]
public class StoreMenu : MonoBehaviour
{
    public GUISkin storeSkin;
    public bool busy;
    public Texture2D storeBackground;
    public Texture2D buyButton;
    public Texture2D boughtButton;
    public Texture2D backButton;
    public Texture[] busyImages;
    /// <summary>
    /// busyIndex selects the busyImages frame; busyTimer counts down busyTimerInterval seconds
    /// between frames.
    /// </summary>
    private int busyIndex;
    private float busyTimer;
    public float busyTimerInterval;
    public StoreMenu()
    {
    }
    public virtual void  Start()
    {
        string _productIDs = "levelpack,powerpack,multiplayer,deluxe,bfr,steelrain";
    }
    public virtual void  OnGUI()
    {
        UpdateBusy();
        GUI.skin = storeSkin;
        DrawMenu(storeBackground);
    }
    /// <summary>
    /// Sizes the menu to 75% of screen height, keeping the background's aspect, and centres it; a
    /// 1000x750 background on a 1280x800 screen gives an 800x600 rect at (240,100).
    /// </summary>
    public virtual void  DrawMenu(Texture2D background)
    {
        float _backgroundWidth = background.width;
        float _backgroundHeight = background.height;
        float _backgroundAspect = _backgroundWidth / _backgroundHeight;
        float _menuHeight = (Screen.height) * 0.75f;

        Vector2 _menuSize = new Vector2(_menuHeight * _backgroundAspect, _menuHeight);
        Vector2 _menuOffset = new Vector2((Screen.width * 0.5f) - (_menuSize.x * 0.5f), (Screen.height * 0.5f) - (_menuSize.y * 0.5f));
        Rect _storeRect = new Rect(_menuOffset.x, _menuOffset.y, _menuSize.x, _menuSize.y);

        Vector2 _buttonSize = new Vector2(buyButton.width, buyButton.height);
        float _buttonAspect = _buttonSize.x / _buttonSize.y;
        // Buttons are 10% of the menu height, widened by the buy texture's aspect; with a 600-high
        // menu they are 60 high, stacked from y=78 every 72 pixels in one column.
        float _buttonHeight = _menuSize.y * 0.1f;
        Vector2 _buttonSizeDest = new Vector2(_buttonHeight * _buttonAspect, _buttonHeight);

        GUI.BeginGroup(_storeRect);
        GUI.DrawTexture(new Rect(0, 0, _menuSize.x, _menuSize.y), background);

        Vector2 _buttonOffset = new Vector2(0, _buttonHeight * 1.2f);
        Vector2 _buttonStart = new Vector2(_menuSize.x * 0.0475f, _menuSize.y * 0.13f);

        int counter = 0;
        bool _buttonBool = false;
        #region Things
        // _buttonBool true means still for sale: buy texture shown and a click purchases; false
        // shows the bought texture and a click does nothing.
        _buttonBool = PlayerData.maxLevel == 2;
        // GUI.Button is evaluated before !busy, so the button is always drawn, but clicks are
        // ignored while busy.
        if (GUI.Button(new Rect(_buttonStart.x + (_buttonOffset.x * counter), _buttonStart.y + (_buttonOffset.y * counter), _buttonSizeDest.x, _buttonSizeDest.y), (_buttonBool ? buyButton : boughtButton)) && !busy)
        {
            if (_buttonBool)
                BuySomething("levelpack",1);
        }
        counter++;

        _buttonBool = PlayerData.checkPower(10) == 0;
        if (GUI.Button(new Rect(_buttonStart.x + (_buttonOffset.x * counter), _buttonStart.y + (_buttonOffset.y * counter), _buttonSizeDest.x, _buttonSizeDest.y), (_buttonBool ? buyButton : boughtButton)) && !busy)
        {
            if (_buttonBool)
                BuySomething("powerpack",1);
        }
        counter++;

        _buttonBool = !PlayerData.multiplayerUnlocked;
        if (GUI.Button(new Rect(_buttonStart.x + (_buttonOffset.x * counter), _buttonStart.y + (_buttonOffset.y * counter), _buttonSizeDest.x, _buttonSizeDest.y), (_buttonBool ? buyButton : boughtButton)) && !busy)
        {
            if (_buttonBool)
                BuySomething("multiplayer",1);
        }
        counter++;

        _buttonBool = !PlayerData.superPackPurchased;
        if (GUI.Button(new Rect(_buttonStart.x + (_buttonOffset.x * counter), _buttonStart.y + (_buttonOffset.y * counter), _buttonSizeDest.x, _buttonSizeDest.y), (_buttonBool ? buyButton : boughtButton)) && !busy)
        {
            if (_buttonBool)
                BuySomething("deluxe",1);
        }
        counter++;

        // The last two products have no ownership check, so they always show the buy texture.
        if (GUI.Button(new Rect(_buttonStart.x + (_buttonOffset.x * counter), _buttonStart.y + (_buttonOffset.y * counter), _buttonSizeDest.x, _buttonSizeDest.y), buyButton) && !busy)
        {
            BuySomething("bfr",1);
        }
        counter++;
        if (GUI.Button(new Rect(_buttonStart.x + (_buttonOffset.x * counter), _buttonStart.y + (_buttonOffset.y * counter), _buttonSizeDest.x, _buttonSizeDest.y), buyButton) && !busy)
        {
            BuySomething("steelrain",1);
        }        
        #endregion
        // checkPower results for IDs 21 and 20, shown as labels near the menu's right edge.
        int damagePow = PlayerData.checkPower(21);
        int healthPow = PlayerData.checkPower(20);

        Vector2 labelSize = new Vector2(_menuSize.x * 0.15f, _menuSize.x * 0.15f);

        GUI.Label(new Rect(_menuSize.x * 0.9f, _menuSize.y * 0.625f, labelSize.x, labelSize.y),damagePow.ToString());
        GUI.Label(new Rect(_menuSize.x * 0.9f, _menuSize.y * 0.725f, labelSize.x, labelSize.y), healthPow.ToString());
        // Drawn after the product buttons, so the 64x64 spinner sits centred on top of them.
        if(busy)
            DrawBusy(_menuSize*0.5f);
        // The back button stays active while busy, and ExitMenu clears the busy flag.
        Rect backButtonDest = new Rect(_menuSize.x * 0.77f, _menuSize.y * 0.825f, _buttonSizeDest.x, _buttonSizeDest.y);
        if (GUI.Button(backButtonDest, backButton))
            ExitMenu();
        
        GUI.EndGroup();
    }
    public virtual void  ExitMenu()
    {
        // Either menu object may be absent; each one found gets the StoreBackButtonPressed
        // message.
        GameObject _mainMenu = GameObject.Find("MainMenu");
        if (_mainMenu != null)
            _mainMenu.SendMessage("StoreBackButtonPressed");
        GameObject _mapMenu = GameObject.Find("Map");
        if (_mapMenu != null)
            _mapMenu.SendMessage("StoreBackButtonPressed");
        NotBusy();
        PlayerData.HideStore();
    }
    public virtual void  GetBusy()
    {
        busy = true;
    }
    public virtual void  NotBusy()
    {
        busy = false;
    }
    
    /// <summary>
    /// Hands this menu and the arguments to PlayerData.Buy; DrawMenu always passes a quantity of 1.
    /// </summary>
    public virtual void  BuySomething(string productID, int quanity)
    {
        PlayerData.Buy(this, productID, quanity);
    }
    public virtual void  UpdateBusy()
    {
        // When the timer drops below zero it resets to the interval and steps the frame, wrapping
        // the last back to 0; with 4 images: 0,1,2,3,0.
        busyTimer -= Time.deltaTime;
        if (busyTimer < 0)
        {
            busyTimer = busyTimerInterval;
            if (busyIndex < busyImages.Length - 1)
                busyIndex++;
            else
                busyIndex = 0;
        }
    }
    public virtual void  DrawBusy(Vector2 location)
    {
        GUI.DrawTexture(new Rect(location.x - 32, location.y - 32, 64, 64), busyImages[busyIndex]);
    }
    public virtual void  Main()
    {
    }
}
