/*
 * Draws the main menu background texture at two thirds of its size, centered on the screen, on
 * every GUI event. Start records the screen size, its center and the ratios of that size to a
 * 1680×800 reference.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {

    public Texture2D mainMenuBG;
    private int whichTexture;
    private float fadeTimer;
    private bool increase = true;
    private float timeOnScreen = 1.5f;
    private bool leaveMeOn;
    private bool skipFade;

    private float timerOverall;

    Vector2 centerScreen = new Vector2();
    Vector2 screenSize = new Vector2();
    float widthRatio;
    float heightRatio;

    Color tempTextColor = new Color();
    Color tempLeaveOnColor = new Color();

    int textLineNumber = -4;

    // Use this for initialization
    void Start()
    {
        // Screen.width and Screen.height are integers, so the halves are rounded down before they
        // are stored; a width of 1025 gives 512.
        centerScreen.x = Screen.width / 2;
        centerScreen.y = Screen.height / 2;

        screenSize.x = Screen.width;
        screenSize.y = Screen.height;

        Debug.Log("screen width: " + screenSize.x);
        Debug.Log("screen height: " + screenSize.y);

        // For example, a 1920×800 screen gives a widthRatio of about 1.143 and a heightRatio of
        // 1.0.
        widthRatio = screenSize.x / 1680f;
        heightRatio = screenSize.y / 800f;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnGUI()
    {
        // The size is the texture's own size times two thirds, not scaled to the screen. A
        // 1200×900 texture is drawn at 800×600, starting 400 left of and 300 above the screen
        // center, so it stays centered.
        GUI.DrawTexture(new Rect(Screen.width / 2 - mainMenuBG.width / 3, 
            Screen.height / 2 - mainMenuBG.height / 3,
            mainMenuBG.width*2/3,
            mainMenuBG.height*2/3),
            mainMenuBG);
    }
}
