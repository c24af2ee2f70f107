/*
 * Holds one character's data for battle and conversations: name, stats with their normal values,
 * HP, MP and move pools, status effects, battle placement, AI switches and a weapon table.
 * Everything is read and written through plain getters and setters, which store values as given
 * with no clamping or checks. The Calculate methods derive maxima from the current stats but store
 * nothing. A caller passes their results to ChangeMaxHP, ChangeMaxMP or ChangeMaxResist.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterInfo {

	// Lists the battle and the conversations fill
	public List<string> availableItems = new List<string>();
	public List<string> availableSpells = new List<string>();
	public List<string> IveSaid = new List<string>();
	public List<string> whoWoundedMe = new List<string>();
	public List<string> hateList = new List<string>();

	// Conversations: which ones this character can have, and which ones were had (1 = had)
	public int[] convsPossible = new int[0];
	public int[] convsHad = new int[0];

	private string myName = string.Empty;
	private string myTag = string.Empty;
	private string charType = "humanoid";

	// Stats and their normal (out of battle) values
	private int strength;
	private int discipline;
	private int agility;
	private int speed;
	private int mStamina;
	/// <summary>
	/// The nml values are separate fields, so changing a current stat in battle leaves its normal
	/// value untouched.
	/// </summary>
	private int nmlStrength;
	private int nmlDiscipline;
	private int nmlAgility;
	private int nmlSpeed;
	private int nmlMStamina;

	// Pools
	private int currentHP;
	private int maxHP;
	private int currentMP;
	private int maxMP;
	private int maxResist;
	private int currentMovePoints;
	private int maxMovePoints;
	/// <summary>
	/// Starts at 1, the neutral multiplier that CastSpell applies to "hp" spell points.
	/// </summary>
	private int damageAmp = 1;

	// Status effects
	private bool poisoned = false;
	private bool asleep = false;
	/// <summary>
	/// A turn count, always written together with asleep by ChangeCurrentSleepEffect.
	/// </summary>
	private int asleepFor = 0;

	// Battle
	private string battleInitPoint = "A1";
	private bool inParty = false;
	/// <summary>
	/// Written by CastSpell when the character is downed: grid x and z, with the model's y.
	/// </summary>
	private Vector3 myPosBeforeDieing = Vector3.zero;
	private string previousAttack = string.Empty;

	// AI switches
	private bool aiHateCheck = false;
	private bool aiClosestTarget = false;
	private bool aiSameAsOthers = false;
	private bool aiSameTarget = false;
	private bool aiWoundedMe = false;
	private bool aiWoundedTarget = false;

	// Weapons
	private string[] weaponNames = new string[0];
	private int[] weaponDamage = new int[0];
	private int[] weaponRange = new int[0];
	private string[] weaponEffect = new string[0];
	private int equippedWeapon = 0;

	public CharacterInfo()
	{
	}

	// Max values come from the current stats
	public int CalculateMaxHP()
	{
		// Integer division rounds each half down: strength 10, discipline 5 and mStamina 7 give 10
		// + 2 + 3 = 15.
		return strength + discipline/2 + mStamina/2;
	}

	public int CalculateMaxMP()
	{
		return mStamina;
	}

	public int CalculateMaxResist()
	{
		// The sum is halved once: discipline 5 and agility 8 give 13/2 = 6.
		return (discipline + agility)/2;
	}

	public void ChangeName(string newName){ myName = newName; }
	public string GetName(){ return myName; }
	public void ChangeTag(string newTag){ myTag = newTag; }
	public void ChangeCharType(string newType){ charType = newType; }
	public string GetCharType(){ return charType; }

	public void ChangeStrength(int amount){ strength = amount; }
	public int GetStrength(){ return strength; }
	public void ChangeNmlStrength(int amount){ nmlStrength = amount; }
	public int GetNmlStrength(){ return nmlStrength; }
	public void ChangeSpeed(int amount){ speed = amount; }
	public int GetSpeed(){ return speed; }
	public void ChangeNmlSpeed(int amount){ nmlSpeed = amount; }
	public int GetNmlSpeed(){ return nmlSpeed; }
	public void ChangeAgility(int amount){ agility = amount; }
	public void ChangeNmlAgility(int amount){ nmlAgility = amount; }
	public void ChangeDiscipline(int amount){ discipline = amount; }
	public void ChangeNmlDiscipline(int amount){ nmlDiscipline = amount; }
	public void ChangemStamina(int amount){ mStamina = amount; }
	public void ChangeNmlMStamina(int amount){ nmlMStamina = amount; }

	/// <summary>
	/// No clamp to 0 or maxHP here; CastSpell caps heals itself before calling this, and damage can
	/// leave HP below 0.
	/// </summary>
	public void ChangeCurrentHP(int amount){ currentHP = amount; }
	public int GetCurrentHP(){ return currentHP; }
	public void ChangeMaxHP(int amount){ maxHP = amount; }
	public int GetMaxHP(){ return maxHP; }
	public void ChangeCurrentMP(int amount){ currentMP = amount; }
	public int GetCurrentMP(){ return currentMP; }
	public void ChangeMaxMP(int amount){ maxMP = amount; }
	public int GetMaxMP(){ return maxMP; }
	public void ChangeMaxResist(int amount){ maxResist = amount; }
	public void ChangeCurrentMovePoints(int amount){ currentMovePoints = amount; }
	public int GetCurrentMovePoints(){ return currentMovePoints; }
	public void ChangeMaxMovePoints(int amount){ maxMovePoints = amount; }
	public int GetMaxMovePoints(){ return maxMovePoints; }
	/// <summary>
	/// Replaces the multiplier rather than multiplying it.
	/// </summary>
	public void ChangeDamageAmp(int amount){ damageAmp = amount; }
	public int GetDamageAmp(){ return damageAmp; }

	public void ChangeCurrentPoisonEffect(bool isPoisoned){ poisoned = isPoisoned; }
	public bool GetCurrentPoisonEffect(){ return poisoned; }
	public void ChangeCurrentSleepEffect(bool isAsleep, int turns)
	{
		asleep = isAsleep;
		asleepFor = turns;
	}
	public bool GetCurrentSleepEffect(){ return asleep; }
	public int GetCurrentSleepEffectLength(){ return asleepFor; }

	public void ChangeBattleInitPoint(string initPoint){ battleInitPoint = initPoint; }
	public string GetBattleInitPoint(){ return battleInitPoint; }
	public void ChangeInParty(bool isInParty){ inParty = isInParty; }
	public bool GetInParty(){ return inParty; }
	public void ChangeMyPosBeforeDieing(Vector3 pos){ myPosBeforeDieing = pos; }
	public Vector3 GetMyPosBeforeDieing(){ return myPosBeforeDieing; }
	public void ChangePreviousAttack(string whoseTag){ previousAttack = whoseTag; }
	public string GetPreviousAttack(){ return previousAttack; }

	public void ChangeAIHateCheck(bool isOn){ aiHateCheck = isOn; }
	public bool GetAIHateCheck(){ return aiHateCheck; }
	public void ChangeClosestTarget(bool isOn){ aiClosestTarget = isOn; }
	public bool GetClosestTarget(){ return aiClosestTarget; }
	public void ChangeSameAsOthers(bool isOn){ aiSameAsOthers = isOn; }
	public bool GetSameAsOthers(){ return aiSameAsOthers; }
	public void ChangeSameTarget(bool isOn){ aiSameTarget = isOn; }
	public bool GetSameTarget(){ return aiSameTarget; }
	public void ChangeWoundedMe(bool isOn){ aiWoundedMe = isOn; }
	public bool GetWoundedMe(){ return aiWoundedMe; }
	public void ChangeWoundedTarget(bool isOn){ aiWoundedTarget = isOn; }
	public bool GetWoundedTarget(){ return aiWoundedTarget; }

	/// <summary>
	/// Copies the first count entries of each input into four new parallel arrays that share one
	/// index. Every input must have at least count entries, or the copy throws
	/// IndexOutOfRangeException. Because the arrays are new, later changes to the inputs don't
	/// reach this record.
	/// </summary>
	public void WeaponsArray(int count, string[] names, int[] damage, int[] range, string[] effect)
	{
		weaponNames = new string[count];
		weaponDamage = new int[count];
		weaponRange = new int[count];
		weaponEffect = new string[count];
		for(int i = 0; i < count; i++)
		{
			weaponNames[i] = names[i];
			weaponDamage[i] = damage[i];
			weaponRange[i] = range[i];
			weaponEffect[i] = effect[i];
		}
	}

	/// <summary>
	/// The index is not checked. The weapon getters index the arrays directly, so they throw before
	/// WeaponsArray has filled them, and for any index at or past count. equippedWeapon starts at
	/// 0.
	/// </summary>
	public void SetEquippedWeapon(int index){ equippedWeapon = index; }
	public int GetEquippedWeapon(){ return equippedWeapon; }
	public string GetWeaponName(int index){ return weaponNames[index]; }
	public int GetWeaponDamage(int index){ return weaponDamage[index]; }
	public int GetWeaponRange(int index){ return weaponRange[index]; }
	public string GetWeaponEffect(int index){ return weaponEffect[index]; }
}
