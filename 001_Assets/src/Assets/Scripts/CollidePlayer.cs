using UnityEngine;

public class CollidePlayer : MonoBehaviour {

	public CharacterInfo playerInfo = new CharacterInfo();
	public Texture2D myIcon;
	/// <summary>
	/// Private, and written only through ChangeInCombat.
	/// </summary>
	private bool inCombat = false;

	// true while a battle is on
	public void ChangeInCombat(bool isInCombat)
	{
		inCombat = isInCombat;
	}
}
