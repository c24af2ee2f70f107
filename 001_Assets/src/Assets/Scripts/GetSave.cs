/*
 * Fills the character data of each tagged party member, enemy and dummy in the scene with fixed
 * starting values. InitSavedValues looks up one GameObject per known tag. For each one it finds,
 * it writes stats, HP, MP, resist, move points, a battle start point, weapons, spells or items and
 * conversation arrays into the charInfo of that object's NPCClientSide component. Party members
 * and the two plain men get a fresh CharacterInfo first, while Evadne and the wolves have values
 * written into whatever charInfo they already hold. Tags with no object in the scene are skipped,
 * and the private fields are scratch space that each character block overwrites.
 */
using UnityEngine;

public class GetSave : MonoBehaviour 
{
	/// <summary>
	/// Scratch values shared by every block: each block computes a number here and then passes it
	/// to the setters, and the next block overwrites it.
	/// </summary>
	private int tempHP;
	private int tempMP;
	private int tempResist;
    /// <summary>
    /// This initial pair is replaced in the Fighter block before any use, so it never reaches a
    /// WeaponsArray call.
    /// </summary>
    private string[] myWeapons = new string[2] {"bare hands", "anchor"};
    /// <summary>
    /// Parallel to myWeapons: index i of myWeapons, myDamage, myRange and myEffect together
    /// describe one weapon. For example, the Fighter's index 1 is "anchor" with damage 25, range 2
    /// and effect "none".
    /// </summary>
    private int[] myDamage;
    private int[] myRange;
    private string[] myEffect;

	/// <summary>
	/// Runs one independent block per tag in a fixed order, and no block reads another's results.
	/// Every block calls GetComponent&lt;NPCClientSide&gt;() on the found object, so each tagged
	/// object is expected to carry that component.
	/// </summary>
	public void InitSavedValues (){
		//set info for fighter
		GameObject temp;
		// FindWithTag returns one active object with the tag, or null when there is none.
		temp = GameObject.FindWithTag("pFighter");
		// The UnityEngine.Object bool conversion is false for null or a destroyed object, so a
		// missing Fighter skips the whole block.
		if(temp){
			// Replacing charInfo discards any values the Fighter held before, so every later
			// setter in this block starts from a new CharacterInfo.
			temp.GetComponent<NPCClientSide>().charInfo = new CharacterInfo();
			
			// The tag passed here matches the one used to find the object.
			temp.GetComponent<NPCClientSide>().charInfo.ChangeName("Fighter");
			temp.GetComponent<NPCClientSide>().charInfo.ChangeTag( "pFighter" );
			
			// Base stats come first, in the order strength, discipline, agility, speed, mStamina.
			temp.GetComponent<NPCClientSide>().charInfo.ChangeStrength(75);
			temp.GetComponent<NPCClientSide>().charInfo.ChangeDiscipline(60);
			temp.GetComponent<NPCClientSide>().charInfo.ChangeAgility(40);
			temp.GetComponent<NPCClientSide>().charInfo.ChangeSpeed(50);
			temp.GetComponent<NPCClientSide>().charInfo.ChangemStamina(10);
			
			// The Nml setters get the same numbers as the plain stat setters, so both sets start
			// equal for this character.
			temp.GetComponent<NPCClientSide>().charInfo.ChangeNmlStrength(75);
			temp.GetComponent<NPCClientSide>().charInfo.ChangeNmlDiscipline(60);
			temp.GetComponent<NPCClientSide>().charInfo.ChangeNmlAgility(40);
			temp.GetComponent<NPCClientSide>().charInfo.ChangeNmlSpeed(50);
			temp.GetComponent<NPCClientSide>().charInfo.ChangeNmlMStamina(10);
			
			// Current HP is fixed at 100 here and does not depend on the maximum computed on the
			// next line.
			temp.GetComponent<NPCClientSide>().charInfo.ChangeCurrentHP(100);
			// The value CalculateMaxHP returns is passed straight to ChangeMaxHP and kept in
			// tempHP until the next block.
			tempHP = temp.GetComponent<NPCClientSide>().charInfo.CalculateMaxHP();
			temp.GetComponent<NPCClientSide>().charInfo.ChangeMaxHP(tempHP);
			
			// The one computed MP value is written to both current and max, so the Fighter starts
			// with full MP.
			tempMP = temp.GetComponent<NPCClientSide>().charInfo.CalculateMaxMP();
			temp.GetComponent<NPCClientSide>().charInfo.ChangeCurrentMP(tempMP);
			temp.GetComponent<NPCClientSide>().charInfo.ChangeMaxMP(tempMP);
			
			// Only the maximum resist is set; no current resist setter is called here.
			tempResist = temp.GetComponent<NPCClientSide>().charInfo.CalculateMaxResist();
			temp.GetComponent<NPCClientSide>().charInfo.ChangeMaxResist(tempResist);
			
			// Max and current move points are both set to 2, so the character starts with a full
			// move allowance.
			temp.GetComponent<NPCClientSide>().charInfo.ChangeMaxMovePoints(2);
			temp.GetComponent<NPCClientSide>().charInfo.ChangeCurrentMovePoints(2);
			
			// Each character gets a fixed battle start point string: B1, F1, D1 and H1 for the
			// party, H7 and B7 for the plain men, and H7, F7 and C7 for the wolves.
			temp.GetComponent<NPCClientSide>().charInfo.ChangeBattleInitPoint("B1");
			
			temp.GetComponent<NPCClientSide>().charInfo.ChangeInParty(true);

			// New arrays are built instead of editing the old ones, so arrays handed to an earlier
			// WeaponsArray call are never changed by a later block.
			myWeapons = new string[2] {"bare hands", "anchor"};
            myDamage = new int[2] { 10, 25 };
            myRange = new int[2] { 1, 2 };
            myEffect = new string[2] { "none", "none" };

            // The first argument is the weapon count and matches the length of all four arrays,
            // here 2.
            temp.GetComponent<NPCClientSide>().charInfo.WeaponsArray(2, myWeapons, myDamage, myRange, myEffect);
            // The index points into the arrays just passed: 1 selects "anchor", the second entry.
            temp.GetComponent<NPCClientSide>().charInfo.SetEquippedWeapon(1); //start with an anchor
			// The log reads the weapon name back at the same index that was equipped.
			Debug.Log("The Fighter is fighting with his " + temp.GetComponent<NPCClientSide>().charInfo.GetWeaponName(1));

			// Spells are appended in order to availableSpells of the fresh CharacterInfo.
			temp.GetComponent<NPCClientSide>().charInfo.availableSpells.Add("Burden");
            temp.GetComponent<NPCClientSide>().charInfo.availableSpells.Add("Strength");
			
			//deal with convos
			if(GameObject.FindWithTag("Player").name == "Healer"){
				// Reached when the Player-tagged object is named Healer. The conversation count
				// depends on the player's name: Healer and Bard give eight, Thief gives seven, and
				// any other name leaves convsPossible unset. This branch needs a Player-tagged
				// object whenever the Fighter exists, because its name is read directly.
				temp.GetComponent<NPCClientSide>().charInfo.convsPossible = new int[8] {1,2,3,4,5,6,7,8};
				// A new int array is zero-filled and has the same length as convsPossible, so each
				// entry lines up with one possible conversation.
				temp.GetComponent<NPCClientSide>().charInfo.convsHad = new int[8];
			}
			else if(GameObject.FindWithTag("Player").name == "Thief"){
				// With a Thief player, the Fighter has seven possible conversations, numbered 1 to
				// 7.
				temp.GetComponent<NPCClientSide>().charInfo.convsPossible = new int[7] {1,2,3,4,5,6,7};
				temp.GetComponent<NPCClientSide>().charInfo.convsHad = new int[7];
			}
			else if(GameObject.FindWithTag("Player").name == "Bard"){
				// A Bard player gives the same eight conversations as a Healer player.
				temp.GetComponent<NPCClientSide>().charInfo.convsPossible = new int[8] {1,2,3,4,5,6,7,8};
				temp.GetComponent<NPCClientSide>().charInfo.convsHad = new int[8];
			}

		}

		//find healer
		temp = GameObject.FindWithTag("pHealer");
		// The Healer block follows the same steps as the Fighter block, with its own numbers.
		if(temp){
			Debug.Log("Found Healer");
			// A fresh CharacterInfo here, as in the Fighter block, means re-running the method
			// rebuilds the Healer from scratch.
			temp.GetComponent<NPCClientSide>().charInfo = new CharacterInfo();
			
			temp.GetComponent<NPCClientSide>().charInfo.ChangeName("Healer");
			temp.GetComponent<NPCClientSide>().charInfo.ChangeTag("pHealer");
			
			temp.GetComponent<NPCClientSide>().charInfo.ChangeStrength(40);
			temp.GetComponent<NPCClientSide>().charInfo.ChangeDiscipline(67);
			temp.GetComponent<NPCClientSide>().charInfo.ChangeAgility(55);
			temp.GetComponent<NPCClientSide>().charInfo.ChangeSpeed(60);
			temp.GetComponent<NPCClientSide>().charInfo.ChangemStamina(50);
			
			temp.GetComponent<NPCClientSide>().charInfo.ChangeNmlStrength(40);
			temp.GetComponent<NPCClientSide>().charInfo.ChangeNmlDiscipline(67);
			temp.GetComponent<NPCClientSide>().charInfo.ChangeNmlAgility(55);
			temp.GetComponent<NPCClientSide>().charInfo.ChangeNmlSpeed(60);
			temp.GetComponent<NPCClientSide>().charInfo.ChangeNmlMStamina(50);

			// Unlike the Fighter, the Healer's current HP is the computed maximum, so she starts
			// at full HP.
			tempHP = temp.GetComponent<NPCClientSide>().charInfo.CalculateMaxHP();
			// Current and max both get tempHP, so the two are equal right after this block.
			temp.GetComponent<NPCClientSide>().charInfo.ChangeCurrentHP(tempHP);
			temp.GetComponent<NPCClientSide>().charInfo.ChangeMaxHP(tempHP);
			
			tempMP = temp.GetComponent<NPCClientSide>().charInfo.CalculateMaxMP();
			temp.GetComponent<NPCClientSide>().charInfo.ChangeCurrentMP(tempMP);
			temp.GetComponent<NPCClientSide>().charInfo.ChangeMaxMP(tempMP);
			
			tempResist = temp.GetComponent<NPCClientSide>().charInfo.CalculateMaxResist();
			temp.GetComponent<NPCClientSide>().charInfo.ChangeMaxResist(tempResist);
			
			temp.GetComponent<NPCClientSide>().charInfo.ChangeMaxMovePoints(2);
			temp.GetComponent<NPCClientSide>().charInfo.ChangeCurrentMovePoints(2);
			
			// F1 is the Healer's battle start point.
			temp.GetComponent<NPCClientSide>().charInfo.ChangeBattleInitPoint("F1");
			
			temp.GetComponent<NPCClientSide>().charInfo.ChangeInParty(true);

			// The Healer has a single weapon, so every array here has length 1.
			myWeapons = new string[1]{"bare hands"};
            myDamage = new int[1] { 10 };
            myRange = new int[1] { 1 };
            myEffect = new string[1] { "none" };

            temp.GetComponent<NPCClientSide>().charInfo.WeaponsArray(1, myWeapons, myDamage, myRange, myEffect);
			// Index 0 is the only valid index for a one-entry weapon list.
			temp.GetComponent<NPCClientSide>().charInfo.SetEquippedWeapon(0); //start with bare hands
			Debug.Log("She's fighting with her " + temp.GetComponent<NPCClientSide>().charInfo.GetWeaponName(0));

			// Five spells are added, more than any other party member gets here.
			temp.GetComponent<NPCClientSide>().charInfo.availableSpells.Add("Small Heal");
            temp.GetComponent<NPCClientSide>().charInfo.availableSpells.Add("Poison");
            temp.GetComponent<NPCClientSide>().charInfo.availableSpells.Add("Antidote");
            temp.GetComponent<NPCClientSide>().charInfo.availableSpells.Add("Sedate");
            temp.GetComponent<NPCClientSide>().charInfo.availableSpells.Add("Resuscitate");
			
			//deal with convos
			temp.GetComponent<NPCClientSide>().charInfo.convsPossible = new int[8] {1,2,3,4,5,6,7,8};
			// The Healer's conversations do not depend on the player's name; she always gets
			// eight.
			temp.GetComponent<NPCClientSide>().charInfo.convsHad = new int[8];
		}

		//find thief
		temp = GameObject.FindWithTag("pThief");
		if(temp){
			// Thief block: same sequence as the Healer, with full HP and MP from the computed
			// maxima.
			temp.GetComponent<NPCClientSide>().charInfo = new CharacterInfo();
			
			temp.GetComponent<NPCClientSide>().charInfo.ChangeName("Thief");
			temp.GetComponent<NPCClientSide>().charInfo.ChangeTag("pThief");
			
			// Agility 70 here ties with the Bard for the highest among the party values set in
			// this method.
			temp.GetComponent<NPCClientSide>().charInfo.ChangeStrength(55);
			temp.GetComponent<NPCClientSide>().charInfo.ChangeDiscipline(60);
			temp.GetComponent<NPCClientSide>().charInfo.ChangeAgility(70);
			temp.GetComponent<NPCClientSide>().charInfo.ChangeSpeed(60);
			temp.GetComponent<NPCClientSide>().charInfo.ChangemStamina(20);
			
			temp.GetComponent<NPCClientSide>().charInfo.ChangeNmlStrength(55);
			temp.GetComponent<NPCClientSide>().charInfo.ChangeNmlDiscipline(60);
			temp.GetComponent<NPCClientSide>().charInfo.ChangeNmlAgility(70);
			temp.GetComponent<NPCClientSide>().charInfo.ChangeNmlSpeed(60);
			temp.GetComponent<NPCClientSide>().charInfo.ChangeNmlMStamina(20);

			tempHP = temp.GetComponent<NPCClientSide>().charInfo.CalculateMaxHP();
			temp.GetComponent<NPCClientSide>().charInfo.ChangeCurrentHP(tempHP);
			temp.GetComponent<NPCClientSide>().charInfo.ChangeMaxHP(tempHP);
			
			tempMP = temp.GetComponent<NPCClientSide>().charInfo.CalculateMaxMP();
			temp.GetComponent<NPCClientSide>().charInfo.ChangeCurrentMP(tempMP);
			temp.GetComponent<NPCClientSide>().charInfo.ChangeMaxMP(tempMP);
			
			tempResist = temp.GetComponent<NPCClientSide>().charInfo.CalculateMaxResist();
			temp.GetComponent<NPCClientSide>().charInfo.ChangeMaxResist(tempResist);
			
			temp.GetComponent<NPCClientSide>().charInfo.ChangeMaxMovePoints(2);
			temp.GetComponent<NPCClientSide>().charInfo.ChangeCurrentMovePoints(2);
			
			temp.GetComponent<NPCClientSide>().charInfo.ChangeBattleInitPoint("D1");
			
			temp.GetComponent<NPCClientSide>().charInfo.ChangeInParty(true);

			// Both weapons have range 1, so switching between them changes only the name and the
			// damage (10 to 20).
			myWeapons = new string[2]{"bare hands", "hooks"};
            myDamage = new int[2] { 10, 20 };
            myRange = new int[2] { 1, 1 };
            myEffect = new string[2] { "none", "none" };

            temp.GetComponent<NPCClientSide>().charInfo.WeaponsArray(2, myWeapons, myDamage, myRange, myEffect);
			// Index 1 equips "hooks".
			temp.GetComponent<NPCClientSide>().charInfo.SetEquippedWeapon(1); //start with hooks
			Debug.Log("The Thief is fighting with his " + temp.GetComponent<NPCClientSide>().charInfo.GetWeaponName(1));

			temp.GetComponent<NPCClientSide>().charInfo.availableSpells.Add("Borrow");
            temp.GetComponent<NPCClientSide>().charInfo.availableSpells.Add("Speed");
			
			//deal with convos
			temp.GetComponent<NPCClientSide>().charInfo.convsPossible = new int[7] {1,2,3,4,5,6,7};
			// Seven conversations for the Thief, with a matching zero-filled seven-entry convsHad.
			temp.GetComponent<NPCClientSide>().charInfo.convsHad = new int[7];
		}

		//find bard
		temp = GameObject.FindWithTag("pBard");
		if(temp){
			// Bard block: same pattern, with the Bard's own stats and four spells.
			temp.GetComponent<NPCClientSide>().charInfo = new CharacterInfo();
			
			temp.GetComponent<NPCClientSide>().charInfo.ChangeName("Bard");
			temp.GetComponent<NPCClientSide>().charInfo.ChangeTag("pBard");
			
			temp.GetComponent<NPCClientSide>().charInfo.ChangeStrength(50);
			temp.GetComponent<NPCClientSide>().charInfo.ChangeDiscipline(60);
			temp.GetComponent<NPCClientSide>().charInfo.ChangeAgility(70);
			temp.GetComponent<NPCClientSide>().charInfo.ChangeSpeed(50);
			temp.GetComponent<NPCClientSide>().charInfo.ChangemStamina(40);
			
			temp.GetComponent<NPCClientSide>().charInfo.ChangeNmlStrength(50);
			temp.GetComponent<NPCClientSide>().charInfo.ChangeNmlDiscipline(60);
			temp.GetComponent<NPCClientSide>().charInfo.ChangeNmlAgility(70);
			temp.GetComponent<NPCClientSide>().charInfo.ChangeNmlSpeed(50);
			temp.GetComponent<NPCClientSide>().charInfo.ChangeNmlMStamina(40);

			tempHP = temp.GetComponent<NPCClientSide>().charInfo.CalculateMaxHP();
			temp.GetComponent<NPCClientSide>().charInfo.ChangeCurrentHP(tempHP);
			temp.GetComponent<NPCClientSide>().charInfo.ChangeMaxHP(tempHP);
			
			tempMP = temp.GetComponent<NPCClientSide>().charInfo.CalculateMaxMP();
			temp.GetComponent<NPCClientSide>().charInfo.ChangeCurrentMP(tempMP);
			temp.GetComponent<NPCClientSide>().charInfo.ChangeMaxMP(tempMP);
			
			tempResist = temp.GetComponent<NPCClientSide>().charInfo.CalculateMaxResist();
			temp.GetComponent<NPCClientSide>().charInfo.ChangeMaxResist(tempResist);
			
			temp.GetComponent<NPCClientSide>().charInfo.ChangeMaxMovePoints(2);
			temp.GetComponent<NPCClientSide>().charInfo.ChangeCurrentMovePoints(2);
			
			temp.GetComponent<NPCClientSide>().charInfo.ChangeBattleInitPoint("H1");
			
			temp.GetComponent<NPCClientSide>().charInfo.ChangeInParty(true);

			// The second weapon, named "hang", has damage 20 and range 1.
			myWeapons = new string[2]{"bare hands", "hang"};
            myDamage = new int[2] { 10, 20 };
            myRange = new int[2] { 1, 1 };
            myEffect = new string[2] { "none", "none" };

            temp.GetComponent<NPCClientSide>().charInfo.WeaponsArray(2, myWeapons, myDamage, myRange, myEffect);
			temp.GetComponent<NPCClientSide>().charInfo.SetEquippedWeapon(1); //start with hang
			Debug.Log("The Bard is fighting with his " + temp.GetComponent<NPCClientSide>().charInfo.GetWeaponName(1));

			// Spell names are added exactly as written here, and any lookup elsewhere by name
			// would have to match this spelling.
			temp.GetComponent<NPCClientSide>().charInfo.availableSpells.Add("Amplify");
            temp.GetComponent<NPCClientSide>().charInfo.availableSpells.Add("Harmony");
            temp.GetComponent<NPCClientSide>().charInfo.availableSpells.Add("Cumbustible Tango");
            temp.GetComponent<NPCClientSide>().charInfo.availableSpells.Add("Radiant Operata");
			
			//deal with convos
			temp.GetComponent<NPCClientSide>().charInfo.convsPossible = new int[8] {1,2,3,4,5,6,7,8};
			temp.GetComponent<NPCClientSide>().charInfo.convsHad = new int[8];
		}

		//find a plain man 2
		temp = GameObject.FindWithTag("ePlainMan2");
		if(temp){
			// Enemy block: a fresh CharacterInfo, but without the Nml stat setters and without
			// ChangeInParty, which the party blocks call.
			temp.GetComponent<NPCClientSide>().charInfo = new CharacterInfo();
			
			// The display name differs from the tag, and both are set separately.
			temp.GetComponent<NPCClientSide>().charInfo.ChangeName("Benny the Blank");
			temp.GetComponent<NPCClientSide>().charInfo.ChangeTag("ePlainMan2");
			
			// Only the five base stats are set here; the Nml copies stay at whatever the new
			// CharacterInfo starts with.
			temp.GetComponent<NPCClientSide>().charInfo.ChangeStrength(60);
			temp.GetComponent<NPCClientSide>().charInfo.ChangeDiscipline(60);
			temp.GetComponent<NPCClientSide>().charInfo.ChangeAgility(50);
			temp.GetComponent<NPCClientSide>().charInfo.ChangeSpeed(50);
			temp.GetComponent<NPCClientSide>().charInfo.ChangemStamina(40);
			
			tempHP = temp.GetComponent<NPCClientSide>().charInfo.CalculateMaxHP();
			// Current HP is fixed at 25 while max HP comes from CalculateMaxHP, so this enemy
			// starts below the computed maximum whenever that maximum is above 25.
			temp.GetComponent<NPCClientSide>().charInfo.ChangeCurrentHP(25);
			temp.GetComponent<NPCClientSide>().charInfo.ChangeMaxHP(tempHP);
			
			tempMP = temp.GetComponent<NPCClientSide>().charInfo.CalculateMaxMP();
			temp.GetComponent<NPCClientSide>().charInfo.ChangeCurrentMP(tempMP);
			temp.GetComponent<NPCClientSide>().charInfo.ChangeMaxMP(tempMP);
			
			tempResist = temp.GetComponent<NPCClientSide>().charInfo.CalculateMaxResist();
			temp.GetComponent<NPCClientSide>().charInfo.ChangeMaxResist(tempResist);
			
			temp.GetComponent<NPCClientSide>().charInfo.ChangeMaxMovePoints(2);
			temp.GetComponent<NPCClientSide>().charInfo.ChangeCurrentMovePoints(2);
			
			temp.GetComponent<NPCClientSide>().charInfo.ChangeBattleInitPoint("H7");
			
			// Five AI flags are all switched on for this enemy; the wolves below set the same
			// group differently.
			temp.GetComponent<NPCClientSide>().charInfo.ChangeAIHateCheck( true );
			temp.GetComponent<NPCClientSide>().charInfo.ChangeSameTarget( true );
			temp.GetComponent<NPCClientSide>().charInfo.ChangeWoundedMe( true );
			temp.GetComponent<NPCClientSide>().charInfo.ChangeWoundedTarget( true );
			temp.GetComponent<NPCClientSide>().charInfo.ChangeClosestTarget( true );

			// Three weapons, and the bow at index 2 has the longest range (4) and the only
			// non-"none" effect.
			myWeapons = new string[3] {"bare hands", "sword", "bow"};
            myDamage = new int[3] { 10, 40, 20 };
            myRange = new int[3] { 1, 1, 4 };
            // The effect strings line up with the weapon names: "poison" belongs to the bow.
            myEffect = new string[3] { "none", "none", "poison" };

            temp.GetComponent<NPCClientSide>().charInfo.WeaponsArray(3, myWeapons, myDamage, myRange, myEffect);
            temp.GetComponent<NPCClientSide>().charInfo.SetEquippedWeapon(2); //start with bow
			Debug.Log("She's fighting with her " + temp.GetComponent<NPCClientSide>().charInfo.GetWeaponName(2));

			// Each Add appends one entry, so the list ends up holding two "Healing Bandages" and
			// two "Antidote Potion" entries.
			temp.GetComponent<NPCClientSide>().charInfo.availableItems.Add("Healing Bandages");
            temp.GetComponent<NPCClientSide>().charInfo.availableItems.Add("Healing Bandages");
            temp.GetComponent<NPCClientSide>().charInfo.availableItems.Add("Antidote Potion");
            temp.GetComponent<NPCClientSide>().charInfo.availableItems.Add("Antidote Potion");
		}

		//find a plain man 1
		temp = GameObject.FindWithTag("ePlainMan1");
		if(temp){
			// Second plain enemy: a fresh CharacterInfo with the same stats as the first.
			temp.GetComponent<NPCClientSide>().charInfo = new CharacterInfo();
			
			temp.GetComponent<NPCClientSide>().charInfo.ChangeName("The Blank");
			temp.GetComponent<NPCClientSide>().charInfo.ChangeTag("ePlainMan1");
			
			temp.GetComponent<NPCClientSide>().charInfo.ChangeStrength(60);
			temp.GetComponent<NPCClientSide>().charInfo.ChangeDiscipline(60);
			temp.GetComponent<NPCClientSide>().charInfo.ChangeAgility(50);
			temp.GetComponent<NPCClientSide>().charInfo.ChangeSpeed(50);
			temp.GetComponent<NPCClientSide>().charInfo.ChangemStamina(40);
			
			// Unlike ePlainMan2, this enemy's current HP is the computed maximum, so it starts at
			// full HP.
			tempHP = temp.GetComponent<NPCClientSide>().charInfo.CalculateMaxHP();
			temp.GetComponent<NPCClientSide>().charInfo.ChangeCurrentHP(tempHP);
			temp.GetComponent<NPCClientSide>().charInfo.ChangeMaxHP(tempHP);
			
			tempMP = temp.GetComponent<NPCClientSide>().charInfo.CalculateMaxMP();
			temp.GetComponent<NPCClientSide>().charInfo.ChangeCurrentMP(tempMP);
			temp.GetComponent<NPCClientSide>().charInfo.ChangeMaxMP(tempMP);
			
			tempResist = temp.GetComponent<NPCClientSide>().charInfo.CalculateMaxResist();
			temp.GetComponent<NPCClientSide>().charInfo.ChangeMaxResist(tempResist);
			
			temp.GetComponent<NPCClientSide>().charInfo.ChangeMaxMovePoints(2);
			temp.GetComponent<NPCClientSide>().charInfo.ChangeCurrentMovePoints(2);
			
			// B7 is this enemy's battle start point.
			temp.GetComponent<NPCClientSide>().charInfo.ChangeBattleInitPoint("B7");

            temp.GetComponent<NPCClientSide>().charInfo.ChangeAIHateCheck(true);
            temp.GetComponent<NPCClientSide>().charInfo.ChangeSameTarget(true);
            temp.GetComponent<NPCClientSide>().charInfo.ChangeWoundedMe(true);
            temp.GetComponent<NPCClientSide>().charInfo.ChangeWoundedTarget(true);
            temp.GetComponent<NPCClientSide>().charInfo.ChangeClosestTarget(true);

			// Two weapons; index 1 equips the staff (damage 20, range 1).
			myWeapons = new string[2]{"bare hands", "staff"};
            myDamage = new int[2] { 10, 20 };
            myRange = new int[2] { 1, 1 };
            myEffect = new string[2] { "none", "none" };

            temp.GetComponent<NPCClientSide>().charInfo.WeaponsArray(2, myWeapons, myDamage, myRange, myEffect);
            temp.GetComponent<NPCClientSide>().charInfo.SetEquippedWeapon(1); //start with staff
			Debug.Log("He's fighting with his " + temp.GetComponent<NPCClientSide>().charInfo.GetWeaponName(1));

			// The same four items as ePlainMan2, again two of each.
			temp.GetComponent<NPCClientSide>().charInfo.availableItems.Add("Healing Bandages");
            temp.GetComponent<NPCClientSide>().charInfo.availableItems.Add("Healing Bandages");
            temp.GetComponent<NPCClientSide>().charInfo.availableItems.Add("Antidote Potion");
            temp.GetComponent<NPCClientSide>().charInfo.availableItems.Add("Antidote Potion");
		}

		//dummy evadne
		temp = GameObject.FindWithTag("dEvadne");
		// No new CharacterInfo is created here, so the dEvadne object must already hold a non-null
		// charInfo, and values not set below keep whatever they had.
		if(temp){
			// Name and tag are written into the existing charInfo.
			temp.GetComponent<NPCClientSide>().charInfo.ChangeName("Evadne");
			temp.GetComponent<NPCClientSide>().charInfo.ChangeTag("dEvadne");
			
			// HP and MP are set as fixed numbers (150 and 50) rather than from the Calculate
			// methods, and current equals max for both.
			temp.GetComponent<NPCClientSide>().charInfo.ChangeCurrentHP(150);
			temp.GetComponent<NPCClientSide>().charInfo.ChangeMaxHP(150);
			
			temp.GetComponent<NPCClientSide>().charInfo.ChangeCurrentMP(50);
			temp.GetComponent<NPCClientSide>().charInfo.ChangeMaxMP(50);
			
			temp.GetComponent<NPCClientSide>().charInfo.ChangeMaxMovePoints(2);
			temp.GetComponent<NPCClientSide>().charInfo.ChangeCurrentMovePoints(2);
			
			// Speed is the only stat set for Evadne; the other base stats are left as they were.
			temp.GetComponent<NPCClientSide>().charInfo.ChangeSpeed(100);
			
			temp.GetComponent<NPCClientSide>().charInfo.ChangeBattleInitPoint("H7");

			// Evadne gets the same three weapons as ePlainMan2, again starting with the bow at
			// index 2.
			myWeapons = new string[3]{"bare hands", "sword", "bow"};
            myDamage = new int[3] { 10, 40, 20 };
            myRange = new int[3] { 1, 1, 4 };
            myEffect = new string[3] { "none", "none", "poison" };

            temp.GetComponent<NPCClientSide>().charInfo.WeaponsArray(3, myWeapons, myDamage, myRange, myEffect);
			temp.GetComponent<NPCClientSide>().charInfo.SetEquippedWeapon(2); //start with bow
			Debug.Log("She's fighting with her " + temp.GetComponent<NPCClientSide>().charInfo.GetWeaponName(2));
			//deal with convos
			temp.GetComponent<NPCClientSide>().charInfo.convsPossible = new int[1]{1};
			// One possible conversation, with a one-entry convsHad to match, replacing whatever
			// arrays the charInfo held.
			temp.GetComponent<NPCClientSide>().charInfo.convsHad = new int[1];
		}

        //wolf 1 AI memory
        temp = GameObject.FindWithTag("eWolf1");
        // The three wolf blocks write into an existing charInfo, so each wolf object must already
        // have one, and fields not set here keep their previous values.
        if (temp)
        {
            // The display name differs from the tag only in letter case.
            temp.GetComponent<NPCClientSide>().charInfo.ChangeName("Wolf1");
            temp.GetComponent<NPCClientSide>().charInfo.ChangeTag("eWolf1");
            // Current HP 10 against max HP 60, so each wolf starts well below its maximum.
            temp.GetComponent<NPCClientSide>().charInfo.ChangeCurrentHP(10);
            temp.GetComponent<NPCClientSide>().charInfo.ChangeMaxHP(60);
            temp.GetComponent<NPCClientSide>().charInfo.ChangeCurrentMP(10);
            temp.GetComponent<NPCClientSide>().charInfo.ChangeMaxMP(10);
            // Wolves get 3 move points, one more than every other character set up in this method.
            temp.GetComponent<NPCClientSide>().charInfo.ChangeMaxMovePoints(3);
            temp.GetComponent<NPCClientSide>().charInfo.ChangeCurrentMovePoints(3);
            temp.GetComponent<NPCClientSide>().charInfo.ChangeSpeed(100);
            temp.GetComponent<NPCClientSide>().charInfo.ChangeBattleInitPoint("H7");
            // Only the wolves have their char type set, here to "animal".
            temp.GetComponent<NPCClientSide>().charInfo.ChangeCharType("animal");

            // A single weapon entry, so index 0 is the only one that can be equipped.
            myWeapons = new string[1] { "teeth and claws" };
            myDamage = new int[1] { 20 };
            myRange = new int[1] { 1 };
            myEffect = new string[1] { "none" };

            // The count 1 matches the one-entry arrays built just above.
            temp.GetComponent<NPCClientSide>().charInfo.WeaponsArray(1, myWeapons, myDamage, myRange, myEffect);
            temp.GetComponent<NPCClientSide>().charInfo.SetEquippedWeapon(0);
            // The log uses the object's tag rather than a fixed name, so it names whichever wolf
            // is being set up.
            Debug.Log(temp.tag + " is fighting with its " + temp.GetComponent<NPCClientSide>().charInfo.GetWeaponName(0));

            temp.GetComponent<NPCClientSide>().charInfo.ChangeAIHateCheck(true);
            // SameTarget is off for the wolves but on for the plain men.
            temp.GetComponent<NPCClientSide>().charInfo.ChangeSameTarget(false);
            temp.GetComponent<NPCClientSide>().charInfo.ChangeWoundedMe(true);
            // Only the wolves call ChangeSameAsOthers, and they set it to true.
            temp.GetComponent<NPCClientSide>().charInfo.ChangeSameAsOthers(true);
            temp.GetComponent<NPCClientSide>().charInfo.ChangeWoundedTarget(true);
            temp.GetComponent<NPCClientSide>().charInfo.ChangeClosestTarget(true);
            // Add appends to the existing list, and this charInfo is not recreated here, so every
            // call of InitSavedValues adds one more "Small Heal" entry.
            temp.GetComponent<NPCClientSide>().charInfo.availableSpells.Add("Small Heal");
        }
        //wolf 2 AI memory
        temp = GameObject.FindWithTag("eWolf2");
        // Wolf2 block: identical to Wolf1 except for the name, the tag and the F7 start point.
        if (temp)
        {
            temp.GetComponent<NPCClientSide>().charInfo.ChangeName("Wolf2");
            temp.GetComponent<NPCClientSide>().charInfo.ChangeTag("eWolf2");
            temp.GetComponent<NPCClientSide>().charInfo.ChangeCurrentHP(10);
            temp.GetComponent<NPCClientSide>().charInfo.ChangeMaxHP(60);
            temp.GetComponent<NPCClientSide>().charInfo.ChangeCurrentMP(10);
            temp.GetComponent<NPCClientSide>().charInfo.ChangeMaxMP(10);
            temp.GetComponent<NPCClientSide>().charInfo.ChangeMaxMovePoints(3);
            temp.GetComponent<NPCClientSide>().charInfo.ChangeCurrentMovePoints(3);
            temp.GetComponent<NPCClientSide>().charInfo.ChangeSpeed(100);
            temp.GetComponent<NPCClientSide>().charInfo.ChangeBattleInitPoint("F7");
            temp.GetComponent<NPCClientSide>().charInfo.ChangeCharType("animal");

            myWeapons = new string[1] { "teeth and claws" };
            myDamage = new int[1] { 20 };
            myRange = new int[1] { 1 };
            myEffect = new string[1] { "none" };

            temp.GetComponent<NPCClientSide>().charInfo.WeaponsArray(1, myWeapons, myDamage, myRange, myEffect);
            temp.GetComponent<NPCClientSide>().charInfo.SetEquippedWeapon(0);
            Debug.Log(temp.tag + " is fighting with its " + temp.GetComponent<NPCClientSide>().charInfo.GetWeaponName(0));

            temp.GetComponent<NPCClientSide>().charInfo.ChangeAIHateCheck(true);
            temp.GetComponent<NPCClientSide>().charInfo.ChangeSameTarget(false);
            temp.GetComponent<NPCClientSide>().charInfo.ChangeWoundedMe(true);
            temp.GetComponent<NPCClientSide>().charInfo.ChangeSameAsOthers(true);
            temp.GetComponent<NPCClientSide>().charInfo.ChangeWoundedTarget(true);
            temp.GetComponent<NPCClientSide>().charInfo.ChangeClosestTarget(true);
            temp.GetComponent<NPCClientSide>().charInfo.availableSpells.Add("Small Heal");
        }
        //wolf 3 AI memory
        temp = GameObject.FindWithTag("eWolf3");
        // Wolf3 block: identical to Wolf1 except for the name, the tag and the C7 start point.
        if (temp)
        {
            temp.GetComponent<NPCClientSide>().charInfo.ChangeName("Wolf3");
            temp.GetComponent<NPCClientSide>().charInfo.ChangeTag("eWolf3");
            temp.GetComponent<NPCClientSide>().charInfo.ChangeCurrentHP(10);
            temp.GetComponent<NPCClientSide>().charInfo.ChangeMaxHP(60);
            temp.GetComponent<NPCClientSide>().charInfo.ChangeCurrentMP(10);
            temp.GetComponent<NPCClientSide>().charInfo.ChangeMaxMP(10);
            temp.GetComponent<NPCClientSide>().charInfo.ChangeMaxMovePoints(3);
            temp.GetComponent<NPCClientSide>().charInfo.ChangeCurrentMovePoints(3);
            temp.GetComponent<NPCClientSide>().charInfo.ChangeSpeed(100);
            temp.GetComponent<NPCClientSide>().charInfo.ChangeBattleInitPoint("C7");
            temp.GetComponent<NPCClientSide>().charInfo.ChangeCharType("animal");

            myWeapons = new string[1] { "teeth and claws" };
            myDamage = new int[1] { 20 };
            myRange = new int[1] { 1 };
            myEffect = new string[1] { "none" };

            temp.GetComponent<NPCClientSide>().charInfo.WeaponsArray(1, myWeapons, myDamage, myRange, myEffect);
            temp.GetComponent<NPCClientSide>().charInfo.SetEquippedWeapon(0);
            Debug.Log(temp.tag + " is fighting with its " + temp.GetComponent<NPCClientSide>().charInfo.GetWeaponName(0));

            temp.GetComponent<NPCClientSide>().charInfo.ChangeAIHateCheck(true);
            temp.GetComponent<NPCClientSide>().charInfo.ChangeSameTarget(false);
            temp.GetComponent<NPCClientSide>().charInfo.ChangeWoundedMe(true);
            temp.GetComponent<NPCClientSide>().charInfo.ChangeSameAsOthers(true);
            temp.GetComponent<NPCClientSide>().charInfo.ChangeWoundedTarget(true);
            temp.GetComponent<NPCClientSide>().charInfo.ChangeClosestTarget(true);
            temp.GetComponent<NPCClientSide>().charInfo.availableSpells.Add("Small Heal");
        }

	}

	/// <summary>
	/// The body is empty, so Unity's per-frame Update calls do nothing for this component.
	/// </summary>
	void Update(){}
}
