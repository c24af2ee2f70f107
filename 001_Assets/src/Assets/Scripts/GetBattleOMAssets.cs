using UnityEngine;

// Set-up of the brigand encounter (SceneDirector2Script's Awake): the party menu is put away for
// the battle, and the two brigands get their battle values (the values GetSave gives them).
public class GetBattleOMAssets : MonoBehaviour {

	public void GetInitValues()
	{
		GameObject.Find("MenuInfo").GetComponent<MenuInfo>().ChangeInfoAvailable(false);

		// A brigand whose tag is not in the scene gives null here and is skipped; the other one is
		// still set up.
		GameObject temp = GameObject.FindWithTag("ePlainMan2");
		if(temp){
			InitBrigand(temp, "Benny the Blank", 25, "H7",
				new string[3] {"bare hands", "sword", "bow"}, new int[3] {10, 40, 20}, new int[3] {1, 1, 4}, new string[3] {"none", "none", "poison"}, 2);
		}
		temp = GameObject.FindWithTag("ePlainMan1");
		if(temp){
			// -1 starts The Blank at full HP, while Benny starts at 25 whatever his maximum is.
			InitBrigand(temp, "The Blank", -1, "B7",
				new string[2] {"bare hands", "staff"}, new int[2] {10, 20}, new int[2] {1, 1}, new string[2] {"none", "none"}, 1);
		}
	}

	// startHP -1: start with full HP
	private void InitBrigand(GameObject brigand, string brigandName, int startHP, string initPoint, string[] weapons, int[] damage, int[] range, string[] effect, int equipped)
	{
		CharacterInfo info = new CharacterInfo();
		info.ChangeName(brigandName);
		info.ChangeTag(brigand.tag);
		info.ChangeStrength(60);
		info.ChangeDiscipline(60);
		info.ChangeAgility(50);
		info.ChangeSpeed(50);
		info.ChangemStamina(40);
		int tempHP = info.CalculateMaxHP();
		if(startHP == -1)
			info.ChangeCurrentHP(tempHP);
		else
			info.ChangeCurrentHP(startHP);
		info.ChangeMaxHP(tempHP);
		int tempMP = info.CalculateMaxMP();
		info.ChangeCurrentMP(tempMP);
		info.ChangeMaxMP(tempMP);
		info.ChangeMaxResist(info.CalculateMaxResist());
		info.ChangeMaxMovePoints(2);
		info.ChangeCurrentMovePoints(2);
		info.ChangeBattleInitPoint(initPoint);
		info.ChangeAIHateCheck(true);
		info.ChangeSameTarget(true);
		info.ChangeWoundedMe(true);
		info.ChangeWoundedTarget(true);
		info.ChangeClosestTarget(true);
		info.WeaponsArray(weapons.Length, weapons, damage, range, effect);
		info.SetEquippedWeapon(equipped);
		// Each copy is its own list entry, and a steal in MenuInfo removes one entry at a time, so
		// adding it twice gives two uses.
		info.availableItems.Add("Healing Bandages");
		info.availableItems.Add("Healing Bandages");
		info.availableItems.Add("Antidote Potion");
		info.availableItems.Add("Antidote Potion");
		brigand.GetComponent<NPCClientSide>().charInfo = info;
		// their personality is read in NPCClientSide's Start, after these values
		brigand.GetComponent<NPCClientSide>().enabled = true;
	}
}
