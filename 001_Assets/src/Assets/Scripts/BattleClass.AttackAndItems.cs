/*
 * Resolves a single battle action: a weapon attack, a choice of item, or the use of that item. It
 * also ends a turn, a round or a battle, and checks range and line of sight between two tagged
 * objects. Attack and UseItem both accept only a target that is the player or whose tag starts
 * with "e" or "p". They then test InRange and read or write stats on CollidePlayer.playerInfo for
 * the player or NPCClientSide.charInfo for anyone else, sending results to DrawBattleIcons and
 * pause coroutines. ShowItemInfo has to run before UseItem, because it fills currentItemName,
 * currentItemRange and currentItemEffectPoints, which UseItem reads and may overwrite. A
 * successful action spends one of myTurnPoints; refusals and failures spend none.
 */
using System.Collections.Generic;
using TaiPE_Lib;
using System.Linq;
using System;
using UnityEngine;


public partial class BattleClass : MonoBehaviour {

	//simplest function--attacks will be in such a way that only one character takes attack
	public void Attack(string myTag, string enemyTag) {

		//start up combat, pow pow
		bool combatClass = false;
		// enemyTag must be non-empty: when it is not "Player", Substring(0, 1) is taken to read
		// its first letter.
		if (enemyTag == "Player" || enemyTag.Substring(0, 1) == "e" || enemyTag.Substring(0, 1) == "p") {
			combatClass = true;
		}

		int range = 0;
		int weaponNum = 0;

		if (combatClass) {

			// Any attacker other than the player, party member or enemy alike, goes through the
			// hatred check and gets a spoken line before the attack.
			if (myTag != "Player") {
				Debug.Log ("checking for NPC's desires");
				float npcHatesPlayer = ReturnResultHatred (myTag, "Player", false);
				// The second score is looked up by the target's display name, using playerName
				// when the target is the player, not by its tag.
				float npcHatesPerson = ReturnResultHatred (myTag, enemyTag == "Player" ? playerName : GameObject.FindWithTag (enemyTag).GetComponent<NPCClientSide> ().charInfo.GetName (), false);

				Debug.Log ("hates p: " + npcHatesPlayer);
				Debug.Log ("hates npc: " + npcHatesPerson + enemyTag);

				// Worked cases: hatred of the player at 5 refuses, and hatred of the target at -2
				// refuses too. After refusing, ChangeHatred is called toward the player with 1,
				// and the method returns without spending a turn point or starting a pause.
				if (npcHatesPlayer > 4 || npcHatesPerson < -1) {
					playerChar.GetComponent<DrawBattleIcons> ().AddSidebarText (GotSomethingToSay (myTag, "hate", "attacking"), myTag);
					ChangeHatred (myTag, "Player", 1, true);
					Debug.Log ("won't fight for player!");
					return;
				}
				playerChar.GetComponent<DrawBattleIcons> ().AddSidebarText (GotSomethingToSay (myTag, "baseAttack", string.Empty), myTag);
			}

			//get range via my source
			if (myTag == "Player") {
				// The equipped weapon index found here also drives the damage and effect lookups
				// further down.
				weaponNum = playerChar.GetComponent<CollidePlayer> ().playerInfo.GetEquippedWeapon ();
				range = playerChar.GetComponent<CollidePlayer> ().playerInfo.GetWeaponRange (weaponNum);
			} else {
				weaponNum = GameObject.FindWithTag (myTag).GetComponent<NPCClientSide> ().charInfo.GetEquippedWeapon ();
				range = GameObject.FindWithTag (myTag).GetComponent<NPCClientSide> ().charInfo.GetWeaponRange (weaponNum);
			}

			Debug.Log ("checking range using: " + myTag + enemyTag + range);

			// InRange passes only when the target is inside a square around the attacker and
			// nothing else blocks the ray.
			if (InRange (myTag, enemyTag, range)) {
				Debug.Log ("Can attack!");

				int weapDam = 0;
				if (myTag == "Player") {
					weapDam = playerChar.GetComponent<CollidePlayer> ().playerInfo.GetWeaponDamage (weaponNum);
					Debug.Log ("WeapDam: " + weapDam);
					// Strength moves damage by (strength - 50) / 2 in integer arithmetic: strength
					// 70 adds 10, and strength 45 gives -5 / 2 = -2, truncated toward zero.
					weapDam += (playerChar.GetComponent<CollidePlayer> ().playerInfo.GetStrength () - 50) / 2;
					Debug.Log ("WeapDam: " + weapDam);
				} else {
					weapDam = GameObject.FindWithTag (myTag).GetComponent<NPCClientSide> ().charInfo.GetWeaponDamage (weaponNum);
					Debug.Log ("WeapDamAdj: " + weapDam);
					weapDam += (GameObject.FindWithTag (myTag).GetComponent<NPCClientSide> ().charInfo.GetStrength () - 50) / 2;
					Debug.Log ("WeapDamAdj: " + weapDam);
				}

				int enemyHP = 0;

				// damageAmp is a shared field; it is overwritten here from the attacker's own amp
				// in both branches below.
				damageAmp = 1;

				string ampStr = string.Empty;
				if (myTag == "Player") {
					damageAmp = GameObject.FindWithTag ("Player").GetComponent<CollidePlayer> ().playerInfo.GetDamageAmp ();

				} else {
					damageAmp = GameObject.FindWithTag (myTag).GetComponent<NPCClientSide> ().charInfo.GetDamageAmp ();
				}

				// The prefix ends up in the floating text, e.g. "Amped x2 Attacked!"; an amp of
				// exactly 1 adds nothing.
				if (damageAmp != 1) {
					ampStr = "Amped x" + damageAmp + " ";
				} else {
					ampStr = string.Empty;
				}
				Debug.Log ("attacker's amp: " + damageAmp);

				// Worked example: weapon damage 8 and strength 70 give 18, and an amp of 2 makes
				// it 36.
				weapDam *= damageAmp;
				Debug.Log ("damage now: " + weapDam);

				if (enemyTag == "Player") {
					enemyHP = GameObject.FindWithTag (enemyTag).GetComponent<CollidePlayer> ().playerInfo.GetCurrentHP ();
					// HP is not clamped, so it can go below zero. ChangeCurrentHP receives the new
					// absolute value, not a delta.
					enemyHP += -weapDam;
					GameObject.FindWithTag (enemyTag).GetComponent<CollidePlayer> ().playerInfo.ChangeCurrentHP (enemyHP);
					Debug.Log ("ATTACK! with weapon does " + weapDam + " points damage");

				} else {
					enemyHP = GameObject.FindWithTag (enemyTag).GetComponent<NPCClientSide> ().charInfo.GetCurrentHP ();
					enemyHP += -weapDam;
					GameObject.FindWithTag (enemyTag).GetComponent<NPCClientSide> ().charInfo.ChangeCurrentHP (enemyHP);
					// The attacker's tag is appended on every hit, so repeated hits from one
					// attacker add repeated entries.
					GameObject.FindWithTag (enemyTag).GetComponent<NPCClientSide> ().charInfo.whoWoundedMe.Add (myTag);
					Debug.Log (myTag + "wounded " + enemyTag + "!");

					string saysTo = string.Empty;
					if (myTag == "Player") {
						saysTo = myTag;
					} else {
						// Drops the one-letter side prefix so the NPC can speak the name, e.g.
						// "pFighter" becomes "Fighter".
						saysTo = myTag.Substring (1);
					}

					Debug.Log ("saysTo =  " + saysTo);
					//reset flag to see if i've said something already
					alreadySaid = false;

					//get character type, for animal-specific reactions
					myCharType = GameObject.FindWithTag (enemyTag).GetComponent<NPCClientSide> ().charInfo.GetCharType ();

					string iSaid = string.Empty;
					if (myCharType == "humanoid") {
						iSaid = enemyTag.Substring (1) + ": I've been wounded by the " + saysTo + "! I'll remember this ...";
					} else {
						iSaid = enemyTag.Substring (1) + ": (eyes flash menacingly, and growls at " + saysTo + "!";
					}

					// IveSaid holds each sentence the target has already spoken. Because the
					// sentence includes the attacker's name, each attacker triggers it once per
					// target.
					if (GameObject.FindWithTag (enemyTag).GetComponent<NPCClientSide> ().charInfo.IveSaid.Contains (iSaid) == true) {
						alreadySaid = true;
					}

					if (!alreadySaid) {
						playerChar.GetComponent<DrawBattleIcons> ().AddSidebarText (iSaid, enemyTag);
						GameObject.FindWithTag (enemyTag).GetComponent<NPCClientSide> ().charInfo.IveSaid.Add (iSaid);
					}

					Debug.Log ("ATTACK! with weapon does " + weapDam + " points damage");

				}

				// Zero or below counts as dead. The death block records a pre-death position and
				// sets a death animation flag.
				if (enemyHP <= 0) {
					//some way to handle dead NPC

					Vector3 newPos;
					//create new position for dying player
					if (enemyTag == "Player") {
						// myGamePosition gives grid x and z; y keeps the object's current height.
						// The player and party members use "DieStayDown", while enemies use
						// "DieWolfling".
						Vector2 xzPosBeforeDeath = gameObject.GetComponent<DrawBattleIcons> ().myGamePosition ("Player", "Player");
						newPos = new Vector3 (xzPosBeforeDeath.x, GameObject.FindWithTag (enemyTag).transform.position.y, xzPosBeforeDeath.y);
						GameObject.FindWithTag (enemyTag).GetComponent<CollidePlayer> ().playerInfo.ChangeMyPosBeforeDieing (newPos);
						GameObject.FindWithTag (enemyTag).GetComponent<Animator> ().SetBool ("DieStayDown", true);
					} else if (enemyTag.Substring (0, 1) != "e") {//not playerchar, not enemy, gotta be PC
						Vector2 xzPosBeforeDeath = gameObject.GetComponent<DrawBattleIcons> ().myGamePosition (enemyTag, "Party");
						newPos = new Vector3 (xzPosBeforeDeath.x, GameObject.FindWithTag (enemyTag).transform.position.y, xzPosBeforeDeath.y);
						GameObject.FindWithTag (enemyTag).GetComponent<NPCClientSide> ().charInfo.ChangeMyPosBeforeDieing (newPos);
						GameObject.FindWithTag (enemyTag).GetComponent<Animator> ().SetBool ("DieStayDown", true);
					} else {//for enemy
						Vector2 xzPosBeforeDeath = gameObject.GetComponent<DrawBattleIcons> ().myGamePosition (enemyTag, "Enemy");
						newPos = new Vector3 (xzPosBeforeDeath.x, GameObject.FindWithTag (enemyTag).transform.position.y, xzPosBeforeDeath.y);
						GameObject.FindWithTag (enemyTag).GetComponent<NPCClientSide> ().charInfo.ChangeMyPosBeforeDieing (newPos);
						GameObject.FindWithTag (enemyTag).GetComponent<Animator> ().SetBool ("DieWolfling", true);
					}

					Debug.Log ("found enemy position as killed: " + newPos);
				}

				string wepEffect = string.Empty;
				if (myTag == "Player") {
					wepEffect = playerChar.GetComponent<CollidePlayer> ().playerInfo.GetWeaponEffect (weaponNum);
				} else {
					//new status effect added via weapon
					wepEffect = GameObject.FindWithTag (myTag).GetComponent<NPCClientSide> ().charInfo.GetWeaponEffect (weaponNum);
				}
				// "none" means the weapon has no effect; any other string is switched on for the
				// target with 0 as the last argument.
				if (wepEffect != "none") {
					//turn on flag
					SetStatusEffects (enemyTag, wepEffect, true, 0);
				}


				//TRIGGER SCENE DIRECTOR
				if (myTag == "pFighter") {
					Debug.Log ("sorta almost fighter fought!");
					if (btlFrom != string.Empty) {
						Debug.Log ("almost fighter fought!");

						if (btlFrom == "SD1Script") {
							Debug.Log ("fighter fought!");
							GameObject.Find ("SceneDirector").GetComponent<SceneDirector> ().Fought (true);
						}
					}
				}
				Debug.Log ("3217 attack");

				// The floating number is negative damage. One turn point is then spent,
				// ChangeMovePoints receives the count by ref, and the pause coroutine is given the
				// attack details.
				playerChar.GetComponent<DrawBattleIcons> ().StartTinyAttack (-weapDam, enemyTag, ampStr + "Attacked!", true);
				myTurnPoints -= 1;
				ChangeMovePoints (ref myTurnPoints);
				StartCoroutine (PauseForPlayerAttack (true, "Attack", enemyTag, myTag));
			//no attacks available!
			} else {
				Debug.Log ("Can't attack!");
				// An out-of-range or blocked attack only reports failure and spends no turn point.
				playerChar.GetComponent<DrawBattleIcons> ().ChangeAttackStatus ("AttackFailed");
			}
		//, else no attacks are available!	
		} else {
			Debug.Log ("Can't attack! Not a combatant");
			playerChar.GetComponent<DrawBattleIcons> ().ChangeAttackStatus ("AttackFailed");
		}
	}

	//executed by DrawBattleIcons, via Update(), via FixedUpdate()
	public void UseItemHover() {
	}

	//click action, through Button "UseItemClick", executed through DrawBattleIcons
	public void ShowItemInfo(string myTag, string itemName) {
		// The selected item is kept in fields because UseItem later reads the name, range and
		// effect points from them, not from its own arguments.
		Debug.Log ("my item tag is: " + myTag + "; item is " + itemName);
		currentItemName = itemName;

		//ItemList is handled in a DIFFERENT fashion, and as a FAR more simple class; make a local "pointer" to such usage
		int[] tempInfo = new int[2];
		// GetItemInfo returns [range, effect points], and the returned array replaces the freshly
		// allocated one.
		tempInfo = gameObject.GetComponent<ItemList> ().GetItemInfo (itemName);

		currentItemRange = tempInfo [0];
		currentItemEffectPoints = tempInfo [1];

		Debug.Log (itemName + ": range, effects (" + currentItemRange + currentItemEffectPoints);

		playerChar.GetComponent<DrawBattleIcons> ().ShowItemInfoClick (true);
		//reflect action info to VC by updating the itemRange function within
		if (currentItemRange > 0) {
			// Only ranged items switch the display into item-range mode, turning movement display
			// off and calling RangeFinder under "ItemRange"; items with range 0 leave the display
			// alone.
			playerChar.GetComponent<DrawBattleIcons> ().ChangeItemWithRange (true);
			playerChar.GetComponent<DrawBattleIcons> ().ChangeDisplayingMovement (false);
			RangeFinder (true, myTag, currentItemRange, "ItemRange");
		}

	}

	/// <summary>
	/// Returns true when the item's effect ran, even if nothing changed ("Already maxed!"). It
	/// returns false on a refusal, a bad target or a target out of range. isEnemyUsing picks the
	/// finishing path and suppresses failure feedback.
	/// </summary>
	public bool UseItem(string myTag, string enemyTag, bool isEnemyUsing = false) {
		//start up combat, pow pow
		bool combatClass = false;
		if (enemyTag == "Player" || enemyTag.Substring(0, 1) == "e" || enemyTag.Substring(0, 1) == "p") {
			combatClass = true;
		}
		if (combatClass) {
			bool withinRange = false;
			// An item with range 0 or less skips InRange entirely, so it reaches any combatant at
			// any distance and through walls.
			if (currentItemRange > 0) {
				if (InRange (myTag, enemyTag, currentItemRange)) {
					withinRange = true;
					Debug.Log ("Can use item!");
				}
			} else { 
				withinRange = true;	
				Debug.Log ("Can use item! No range.");
			}
			if (withinRange) {

				//get item status effect
				string statusEffect = gameObject.GetComponent<ItemList> ().GetItemEffectInfo (currentItemName);
				//cue status text for "no status effect" case
				string statusText = string.Empty;

				//run class
				int enemyHP = 0;
				// The effect name comes from ItemList. A name matching no case leaves statusText
				// empty, and the method still finishes and returns true.
				switch (statusEffect) {

				case "hp":
					// Only party NPCs acting for the player get this check, not the player and not
					// enemy users.
					if (!isEnemyUsing && myTag != "Player" && myTag.Substring (0, 1) == "p") {
						Debug.Log ("checking for " + myTag + " desires");
						float npcHatesPlayer = ReturnResultHatred (myTag, "Player", false);
						float npcHatesPerson = ReturnResultHatred (myTag, enemyTag == "Player" ? playerName : GameObject.FindWithTag (enemyTag).GetComponent<NPCClientSide> ().charInfo.GetName (), false);

						Debug.Log ("hates p: " + npcHatesPlayer);
						Debug.Log ("hates npc: " + npcHatesPerson + enemyTag);

						// A heal is refused if either hatred score is above 4. A damaging item is
						// refused if hatred of the player is above 4 or hatred of the target is
						// below -1. Both refusals return false, spend no turn point and keep the
						// item.
						if (npcHatesPlayer > 4 || npcHatesPerson > 4) {
							if (currentItemEffectPoints > 0) {
								playerChar.GetComponent<DrawBattleIcons> ().AddSidebarText (GotSomethingToSay (myTag, "hate", "healing"), myTag);
								Debug.Log ("won't item heal for player!");
								return false;
							}
						}
						if ((npcHatesPlayer > 4 || npcHatesPerson < -1) && currentItemEffectPoints < 0) {
							if (npcHatesPlayer > 4) {
								playerChar.GetComponent<DrawBattleIcons> ().AddSidebarText (GotSomethingToSay (myTag, "hate", "attacking"), myTag);
							} else {
								// The appended phrase marks a refusal caused by liking the target,
								// not by hating the player.
								playerChar.GetComponent<DrawBattleIcons> ().AddSidebarText (GotSomethingToSay (myTag, "hate", "attacking") + " I like that one too much.", myTag);
							}

							Debug.Log ("won't item damage for player!");
							return false;
						}
					}
						
					
					enemyHP = 0;
					int maxHP = 0;
					if (enemyTag == "Player") {
						enemyHP = GameObject.FindWithTag (enemyTag).GetComponent<CollidePlayer> ().playerInfo.GetCurrentHP ();	
						maxHP = GameObject.FindWithTag (enemyTag).GetComponent<CollidePlayer> ().playerInfo.GetMaxHP ();
						// Heal clamp, e.g. max 40: HP 30 + 15 would pass 40, so the effect becomes
						// 10 and HP becomes 40. HP 40 sets the effect to 0 with "Already maxed!".
						// HP 0 or below changes nothing. The field keeps the reduced value until
						// ShowItemInfo reloads it.
						if (currentItemEffectPoints > 0) {
							if (enemyHP > 0) {
								if (enemyHP + currentItemEffectPoints <= maxHP) {
									enemyHP += currentItemEffectPoints;
									GameObject.FindWithTag (enemyTag).GetComponent<CollidePlayer> ().playerInfo.ChangeCurrentHP (enemyHP);
								} else if (enemyHP == maxHP) {
									currentItemEffectPoints = 0;
									statusText = "Already maxed!";
								} else {
									currentItemEffectPoints = maxHP - enemyHP;
									enemyHP = maxHP;
									GameObject.FindWithTag (enemyTag).GetComponent<CollidePlayer> ().playerInfo.ChangeCurrentHP (enemyHP);
								}
							} else {
								Debug.Log ("Can't heal a dead man! Gotta resuscitate 'em");
							}
						} else if (currentItemEffectPoints < 0) {
							// Damage is not clamped. A target already at 0 or below is left
							// unchanged and marked "Already out!".
							if (enemyHP > 0) {
								enemyHP += currentItemEffectPoints;
								GameObject.FindWithTag (enemyTag).GetComponent<CollidePlayer> ().playerInfo.ChangeCurrentHP (enemyHP);
							} else {
								statusText = "Already out!";
								Debug.Log ("Can't kill a dead man! Well, most of the time ...");
							}
						}
					} else {
						enemyHP = GameObject.FindWithTag (enemyTag).GetComponent<NPCClientSide> ().charInfo.GetCurrentHP ();	
						maxHP = GameObject.FindWithTag (enemyTag).GetComponent<NPCClientSide> ().charInfo.GetMaxHP ();	
						// Same clamping rules as for the player, applied to the NPC's charInfo.
						if (currentItemEffectPoints > 0) {
							if (enemyHP > 0) {
								if (enemyHP + currentItemEffectPoints <= maxHP) {
									enemyHP += currentItemEffectPoints;
									GameObject.FindWithTag (enemyTag).GetComponent<NPCClientSide> ().charInfo.ChangeCurrentHP (enemyHP);
								} else if (enemyHP == maxHP) {
									currentItemEffectPoints = 0;
									statusText = "Already maxed!";
								} else {
									currentItemEffectPoints = maxHP - enemyHP;
									enemyHP = maxHP;
									GameObject.FindWithTag (enemyTag).GetComponent<NPCClientSide> ().charInfo.ChangeCurrentHP (enemyHP);
								}
							} else {
								Debug.Log ("Can't heal a dead man! Gotta resuscitate 'em");
							}
						} else if (currentItemEffectPoints < 0) {
							if (enemyHP > 0) {
								enemyHP += currentItemEffectPoints;
								GameObject.FindWithTag (enemyTag).GetComponent<NPCClientSide> ().charInfo.ChangeCurrentHP (enemyHP);
							} else {
								statusText = "Already out!";
								Debug.Log ("Can't kill a dead man! Well, most of the time ...");
							}
						}
					}
					//set item user speech
					if (currentItemEffectPoints > 0) {
						// A heal on a dead target zeroes the effect and reports "Healing failed!".
						// Only "pHealer" adds a spoken line for a successful heal.
						if (enemyHP > 0) {
							statusText += "Healed!";
							if (myTag == "pHealer") {
								playerChar.GetComponent<DrawBattleIcons> ().AddSidebarText (GotSomethingToSay (myTag, "heal", enemyTag), myTag);
							}
						} else {
							currentItemEffectPoints = 0;
							statusText = "Healing failed!";
						}
					} else if (currentItemEffectPoints < 0) {
						if (enemyHP > 0) {
							statusText += "Damaged!";
						//kill the player	
						} else if (enemyHP <= 0) {
							Vector3 newPos;
							//create new position for dying player
							if (enemyTag == "Player") {
								Vector2 xzPosBeforeDeath = gameObject.GetComponent<DrawBattleIcons> ().myGamePosition ("Player", "Player");
								newPos = new Vector3 (xzPosBeforeDeath.x, GameObject.FindWithTag (enemyTag).transform.position.y, xzPosBeforeDeath.y);
								GameObject.FindWithTag (enemyTag).GetComponent<CollidePlayer> ().playerInfo.ChangeMyPosBeforeDieing (newPos);
								GameObject.FindWithTag (enemyTag).GetComponent<Animator> ().SetBool ("DieStayDown", true);
							} else if (enemyTag.Substring (0, 1) != "e") {//not playerchar, not enemy, gotta be PC
								Vector2 xzPosBeforeDeath = gameObject.GetComponent<DrawBattleIcons> ().myGamePosition (enemyTag, "Party");
								newPos = new Vector3 (xzPosBeforeDeath.x, GameObject.FindWithTag (enemyTag).transform.position.y, xzPosBeforeDeath.y);
								GameObject.FindWithTag (enemyTag).GetComponent<NPCClientSide> ().charInfo.ChangeMyPosBeforeDieing (newPos);
								GameObject.FindWithTag (enemyTag).GetComponent<Animator> ().SetBool ("DieStayDown", true);
							} else {//for enemy
								Vector2 xzPosBeforeDeath = gameObject.GetComponent<DrawBattleIcons> ().myGamePosition (enemyTag, "Enemy");
								newPos = new Vector3 (xzPosBeforeDeath.x, GameObject.FindWithTag (enemyTag).transform.position.y, xzPosBeforeDeath.y);
								GameObject.FindWithTag (enemyTag).GetComponent<NPCClientSide> ().charInfo.ChangeMyPosBeforeDieing (newPos);
								GameObject.FindWithTag (enemyTag).GetComponent<Animator> ().SetBool ("DieWolfling", true);
							}
							Debug.Log ("found enemy position as killed: " + newPos);
						}
					}

					break;
				// Effect points are added as they stand, so negative values weaken; an effect of
				// exactly 0 is still reported as "Weakened!".
				case "strength":
					int currStrength = 0; 
					if (enemyTag == "Player") {
						currStrength = GameObject.FindWithTag (enemyTag).GetComponent<CollidePlayer> ().playerInfo.GetStrength ();
						currStrength += currentItemEffectPoints;
						GameObject.FindWithTag (enemyTag).GetComponent<CollidePlayer> ().playerInfo.ChangeStrength (currStrength);
					} else {
						currStrength = GameObject.FindWithTag (enemyTag).GetComponent<NPCClientSide> ().charInfo.GetStrength ();
						currStrength += currentItemEffectPoints;
						GameObject.FindWithTag (enemyTag).GetComponent<NPCClientSide> ().charInfo.ChangeStrength (currStrength);
					}
					Debug.Log ("strength change: " + currStrength + " to " + (enemyTag == "Player" ? GameObject.FindWithTag (enemyTag).GetComponent<CollidePlayer> ().playerInfo : GameObject.FindWithTag (enemyTag).GetComponent<NPCClientSide> ().charInfo).GetStrength ());
					if (currentItemEffectPoints > 0) {
						statusText = "Strengthened!";
					} else {
						statusText = "Weakened!";
					}
					break;
				// Poison and curative switch the same "poison" flag on and off; "stop" sets
				// "sleep" and passes the item's effect points as the last argument.
				case "poison":
				//turn on flag
					SetStatusEffects (enemyTag, "poison", true, 0);
					statusText = "Poisoned!";
					break;
				case "curative":
				//turn off flag
					SetStatusEffects (enemyTag, "poison", false, 0);
					statusText = "Cured!";
					break;
				case "stop":
				//turn on flag
					SetStatusEffects (enemyTag, "sleep", true, currentItemEffectPoints);
					statusText = "Sleeping!";
					break;
				// HP becomes the larger of current HP and the effect points: HP -3 with 10 gives
				// 10, and HP 25 stays 25. The result is not checked against max HP.
				case "resurrect":
						if (enemyTag == "Player") {
							GameObject.FindWithTag (enemyTag).GetComponent<CollidePlayer> ().playerInfo.ChangeCurrentHP (Mathf.Max (GameObject.FindWithTag (enemyTag).GetComponent<CollidePlayer> ().playerInfo.GetCurrentHP (), currentItemEffectPoints));
						} else {
							GameObject.FindWithTag (enemyTag).GetComponent<NPCClientSide> ().charInfo.ChangeCurrentHP (Mathf.Max (GameObject.FindWithTag (enemyTag).GetComponent<NPCClientSide> ().charInfo.GetCurrentHP (), currentItemEffectPoints));
						}
						statusText = "Back on your feet!";
					break;
				}


			
				// Player-side use continues in the item animation coroutine. Enemy use shows the
				// number at once, passing true only for "hp" items.
				if (!isEnemyUsing) {
					StartCoroutine (PauseForPlayerItemAnimation (currentItemName, myTag, enemyTag, statusText, statusEffect));
				} else {
					if (statusEffect == "hp") {
						playerChar.GetComponent<DrawBattleIcons> ().StartTinyAttack (currentItemEffectPoints, enemyTag, statusText, true);
					} else {
						playerChar.GetComponent<DrawBattleIcons> ().StartTinyAttack (currentItemEffectPoints, enemyTag, statusText, false);
					}
						
					//and then just immediately do the pause stuff (instead of coroutine, animation) for player items also
					myTurnPoints -= 1;
					ChangeMovePoints (ref myTurnPoints);
					// Both the user's and the target's tags must resolve to objects. The user here
					// must have an NPCClientSide, and the used item is removed from its
					// availableItems.
					GameObject.FindWithTag (myTag).GetComponent<NPCClientSide> ().charInfo.availableItems.Remove (currentItemName);
					StartCoroutine (PauseForPlayerAttack (true, string.Empty, string.Empty, string.Empty));

				}

				return true;

			//no items available!
			} else {
				Debug.Log ("Can't use item there!");
			
				// Enemy AI callers get only the false result; the failure status is shown to the
				// player's side alone.
				if (!isEnemyUsing) {
					playerChar.GetComponent<DrawBattleIcons> ().ChangeItemStatus ("ItemFailed");
				}

				return false;
			}
		//, else no items are available!	
		} else {
			Debug.Log ("Can't use item there!");

			if (!isEnemyUsing) {
				playerChar.GetComponent<DrawBattleIcons> ().ChangeItemStatus ("ItemFailed");
			}

			return false;
		}

	}

	/// <summary>
	/// Zeroes the turn points, writes that zero into the active character (found through
	/// keyTurnArray[myTurn]), and then hands control to TurnChanger.
	/// </summary>
	public void EndTurn() {
		//consider all units spent
		myTurnPoints = 0;

		//save battle points to active character's module
		GameObject battleEnder = GameObject.FindWithTag (keyTurnArray [myTurn]);
		if (keyTurnArray [myTurn] == "Player") {
			battleEnder.GetComponent<CollidePlayer> ().playerInfo.ChangeCurrentMovePoints (myTurnPoints);
		} else {
			battleEnder.GetComponent<NPCClientSide> ().charInfo.ChangeCurrentMovePoints (myTurnPoints);
		}

		//turns change prog-y
		TurnChanger (myTurn);
	}

	private void EndRound() {

		//spaces turn off
		playerChar.GetComponent<DrawBattleIcons> ().ResetLights ("all");

		// All board lights are reset before the round-end pause begins.
		StartCoroutine (PauseForRoundEnd ());
	}

	//resets ready for action key vals
	private void BattleEnd(string whoWon) {

		//turn off lights
		playerChar.GetComponent<DrawBattleIcons> ().DrawBattle (false, playerChar.tag, currentPartyTags, currentEnemyTags);

		// battleInProgress is cleared before the end coroutine starts, right after
		// DrawBattle(false, …) turns off the battle display.
		battleInProgress = false;
		//use local reference to call the fcn employed at global refresh rate (update)
		Debug.Log ("Send to PauseForBattleEnd"); 
		StartCoroutine (PauseForBattleEnd (whoWon));
	}

	private bool InRange(string myTag, string enemyTag, int range) {

		GameObject me = GameObject.FindWithTag(myTag);
		Vector3 pos = me.transform.position;
		Vector3 enemyPos = GameObject.FindWithTag(enemyTag).transform.position;
		bool inRange = false;
		// Box test: the target must be strictly within range * gridSize + 0.3 on both x and z, so
		// diagonals count. With range 2 and gridSize 1, each axis allows up to 2.3.
		if (me.transform.position.x + range * gridSize + .3f > enemyPos.x && me.transform.position.x - range * gridSize - .3f < enemyPos.x) {
			Debug.Log ("passed range test x");
			if (me.transform.position.z + range * gridSize + .3f > enemyPos.z && me.transform.position.z - range * gridSize - .3f < enemyPos.z) {
				Debug.Log ("passed range test z");

				inRange = true;
				if(myTag == "Player") {
					// The ray is aimed from a raised point, half the capsule height for the player
					// and 0.5 for others, but the cast below starts at the unraised transform
					// position.
					rayDirection = (enemyPos - new Vector3(me.transform.position.x, me.transform.position.y + .5f * me.GetComponent<CapsuleCollider>().height, me.transform.position.z));
				} else {
					rayDirection = (enemyPos - new Vector3(me.transform.position.x, me.transform.position.y + .5f, me.transform.position.z));
				}
				RaycastHit hit;
				//last bit is just to fix short ones out of range
				if (Physics.Raycast (me.transform.position, rayDirection, out hit, range)) {
					Debug.Log ("hit: " + hit.collider.gameObject.name);
					// A hit blocks sight unless the collider's object has the target's name or is
					// named "Land"; the match is by name, not by object.
					if (hit.collider.gameObject.name != GameObject.FindWithTag (enemyTag).name && hit.collider.gameObject.name != "Land") {
						inRange = false;
						Debug.Log ("no line of sight!");
					}
				}
				
			} else {
				// Computed only for the log; it does not affect the result.
				float zShouldBe = me.transform.position.z + range*gridSize + .3f;
				Debug.Log ("failed ... z positions: " + zShouldBe + " " + enemyPos.z);
			}
		} else {
			Debug.Log ("failed ... x positions: " + me.transform.position.x + GameObject.FindWithTag(enemyTag).transform.position.x);
		}

		return inRange;
	}

}
