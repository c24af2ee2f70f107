/*
 * Draws a 140-pixel texture at the screen point one unit above this object while texture 1 is
 * switched on. Update refreshes the point each frame and OnGUI draws there.
 */
using UnityEngine;

public class TestOnGUI : MonoBehaviour {

	public Texture2D myTexture;
	private Transform myObject;
	private Vector3 npcPosition;
	private bool drawTexture1 = false;

	void Start () {
		myObject = gameObject.transform;
	}
	
	void Update () {
		npcPosition = Camera.main.WorldToScreenPoint(myObject.position + 1f * Vector3.up);
		// WorldToScreenPoint measures y from the bottom of the screen, GUI from the top, so y is
		// flipped. On a 1080-high screen, 900 becomes 180.
		npcPosition.y = Screen.height - npcPosition.y;
	}
	
	void OnGUI ()
	{
		if (drawTexture1)
			GUI.DrawTexture(new Rect(npcPosition.x, npcPosition.y, 140, 140), myTexture); 
	}

	public void DrawTexture(int texNum, bool isToDraw)
	{
		// Only texture number 1 is handled; any other number changes nothing.
		switch (texNum)
		{
		case 1:
			drawTexture1 = isToDraw;
			break;
		default:
			break;
			
		}
	}
}
