/*
 * Decides whether a battle is over and, if not, sets up the turn of the combatant at index myTurn
 * of keyTurnArray. TurnChanger reads HP for the player, the party members and the enemies, then
 * calls BattleEnd with "Game Over", "Defeat!" or "Victory!". Otherwise it zeroes the move points
 * of a dead combatant, runs the sleep countdown and copies the remaining points into myTurnPoints.
 * With points left, a controlled combatant gets a camera move and TakeTurns, while others get the
 * enemy camera. With none left, myTurn advances by one, or EndRound runs after the last index.
 * TakeTurns calls back into TurnChanger when points are gone, so the two methods recurse together
 * to skip combatants that cannot act.
 */
using UnityEngine;

public partial class BattleClass : MonoBehaviour {

	/// <summary>
	/// whoseTurn is an index into keyTurnArray; it is stored in myTurn only when the battle
	/// continues.
	/// </summary>
	void TurnChanger (int whoseTurn) { // turn counter seems finicky ...


		// These strings work as flags: a side becomes "victory" once at least one of its members
		// has HP above zero.
		string partyAlive = "defeat";
		string enemyAlive = "defeat";
		int theHP = 0;

		theHP = playerChar.GetComponent<CollidePlayer>().playerInfo.GetCurrentHP();
		// The player alone keeps the party alive; members are checked only when the player is
		// down. The loop counts by currentPartyTags.Length but reads partyMember, so partyMember
		// needs at least that many entries.
		if (theHP <= 0) {
			for (int p=0; p < currentPartyTags.Length; p++) {
				theHP = partyMember[p].GetComponent<NPCClientSide>().charInfo.GetCurrentHP();
				if (theHP > 0) {
					partyAlive = "victory";
					break;
				}
			}
		} else {
			partyAlive = "victory";
		}
		// There is no break here, so every enemy is read, but the result is the same as stopping
		// at the first living one. allEnemies is indexed by the length of currentEnemyTags.
		for (int e=0; e < currentEnemyTags.Length; e++) {
			theHP = allEnemies[e].GetComponent<NPCClientSide>().charInfo.GetCurrentHP();
			if (theHP > 0) {
				enemyAlive = "victory";
			}
		}
		// Worked case: the player and every member are at 0 HP and one enemy has 5 HP, so
		// partyAlive stays "defeat", enemyAlive is "victory" and the "Defeat!" branch runs. If
		// both sides are down, the result is "Game Over" instead.
		if (partyAlive == "defeat" && enemyAlive == "defeat") {
			Debug.Log("Everybody's dead, Dave");
			BattleEnd("Game Over");
		} else if (partyAlive == "defeat" && enemyAlive == "victory") {
			Debug.Log("Defeat!");
			BattleEnd("Defeat!");
		} else if (partyAlive == "victory" && enemyAlive == "defeat") {
			Debug.Log("Victory!");
			BattleEnd("Victory!");
		} else {
			Debug.Log("Play on ...");

			myTurn = whoseTurn;
			int currentHP = 0;
			// FindWithTag returns the first object with that tag, so each combatant needs its own
			// unique tag.
			GameObject thisCharInfo = GameObject.FindWithTag(keyTurnArray[myTurn]);


			Debug.Log("whose turn: " + keyTurnArray[myTurn]);
			if (keyTurnArray[myTurn] == "Player") {
				currentHP = thisCharInfo.GetComponent<CollidePlayer>().playerInfo.GetCurrentHP();
				Debug.Log("hp: " + currentHP);
				// A dead combatant loses its move points, so its turn falls into the no-points
				// branch below and is skipped.
				if (currentHP <= 0) {
					thisCharInfo.GetComponent<CollidePlayer>().playerInfo.ChangeCurrentMovePoints(0);
				}
				// Placing sleep check here ...
				bool imAsleep = thisCharInfo.GetComponent<CollidePlayer>().playerInfo.GetCurrentSleepEffect();
				int asleepFor = thisCharInfo.GetComponent<CollidePlayer>().playerInfo.GetCurrentSleepEffectLength();
				Debug.Log("Asleep? " + imAsleep + "(for " + asleepFor + "turns");
				// A sleep flag with a length of 0 means the sleep has run out; it is cleared
				// without costing the turn.
				if (imAsleep && asleepFor == 0) {
					imAsleep = false; // it's a little redundant, but okay
					thisCharInfo.GetComponent<CollidePlayer>().playerInfo.ChangeCurrentSleepEffect(false, 0);
				} else if (imAsleep && thisCharInfo.GetComponent<CollidePlayer>().playerInfo.GetCurrentMovePoints() > 0) { // not again when its turn goes on after the sleep took its points
					// Worked case: asleepFor 2 with 3 move points gives a sleep length of 1 and 0
					// points, so the turn ends after the "Asleep ..." message.
					asleepFor = asleepFor - 1;
					thisCharInfo.GetComponent<CollidePlayer>().playerInfo.ChangeCurrentSleepEffect(true, asleepFor);
					thisCharInfo.GetComponent<CollidePlayer>().playerInfo.ChangeCurrentMovePoints(0);
					playerChar.GetComponent<DrawBattleIcons>().StartTinyAttack(0, "Player", "Asleep ...", false);
					// StartCoroutine returns at the coroutine's first yield, so the steps below
					// run without waiting for the pause to end.
					StartCoroutine(PauseForMessage());
				} 
				// Now, going back to everything else ...
				myTurnPoints = thisCharInfo.GetComponent<CollidePlayer>().playerInfo.GetCurrentMovePoints();
			} else {
				// Same steps as the Player branch, but the stats come from NPCClientSide.charInfo.
				currentHP = thisCharInfo.GetComponent<NPCClientSide>().charInfo.GetCurrentHP();
				if (currentHP <= 0) {
					thisCharInfo.GetComponent<NPCClientSide>().charInfo.ChangeCurrentMovePoints(0);
				}
				// Placing sleep check here ...
				bool imAsleep = thisCharInfo.GetComponent<NPCClientSide>().charInfo.GetCurrentSleepEffect();
				int asleepFor = thisCharInfo.GetComponent<NPCClientSide>().charInfo.GetCurrentSleepEffectLength();
				Debug.Log("Asleep? " + imAsleep + "(for " + asleepFor + "turns");
				if (imAsleep && asleepFor == 0) {
					imAsleep = false; // it's a little redundant, but okay
					thisCharInfo.GetComponent<NPCClientSide>().charInfo.ChangeCurrentSleepEffect(false, 0);
				} else if (imAsleep && thisCharInfo.GetComponent<NPCClientSide>().charInfo.GetCurrentMovePoints() > 0) { // not again when its turn goes on after the sleep took its points
					asleepFor = asleepFor - 1;
					thisCharInfo.GetComponent<NPCClientSide>().charInfo.ChangeCurrentSleepEffect(true, asleepFor);
					thisCharInfo.GetComponent<NPCClientSide>().charInfo.ChangeCurrentMovePoints(0);
					playerChar.GetComponent<DrawBattleIcons>().StartTinyAttack(0, keyTurnArray[myTurn], "Asleep ...", false);
					StartCoroutine(PauseForMessage());
				} 
				// Now, back to the show ...
				myTurnPoints = thisCharInfo.GetComponent<NPCClientSide>().charInfo.GetCurrentMovePoints();
				Debug.Log("About to say something ...");
				// Only non-Player combatants post a sidebar line when their turn is set up.
				playerChar.GetComponent<DrawBattleIcons>().AddSidebarText(GotSomethingToSay(keyTurnArray[myTurn],string.Empty,string.Empty), keyTurnArray[myTurn]);
			}
			Debug.Log(keyTurnArray[myTurn] + "movement: " + myTurnPoints);		
			if (myTurnPoints > 0) {
				playerChar.GetComponent<DrawBattleIcons>().ChangeTurnRemain(myTurnPoints);	
				// A combatant is player-controlled if it is the Player or an NPC whose GetInParty
				// is true; the same test decides lights and cameras below.
				if (keyTurnArray[myTurn] == "Player" || GameObject.FindWithTag(keyTurnArray[myTurn]).GetComponent<NPCClientSide>().charInfo.GetInParty()) {
					playerTurn = true;
					// The camera goes to the combatant's x, its y plus 4, and a z 6 grid sizes
					// below originalPosition.z, turning over 1 second. It faces along the line
					// from a point 5 grid sizes back toward originalPosition. Example: gridSize 1
					// and originalPosition.z 0 put the camera at z -6.
					StartCoroutine(MoveCam (batCamContainer.transform, batCamContainer.transform.position, new Vector3(GameObject.FindWithTag(keyTurnArray[myTurn]).transform.position.x, GameObject.FindWithTag(keyTurnArray[myTurn]).transform.position.y + (4f * Vector3.up.y), originalPosition.z - (6f * gridSize)), batCamContainer.transform.rotation, Quaternion.LookRotation(originalPosition - new Vector3(GameObject.FindWithTag(keyTurnArray[myTurn]).transform.position.x, GameObject.FindWithTag(keyTurnArray[myTurn]).transform.position.y + (4f * Vector3.up.y), originalPosition.z - (5f * gridSize))), 1f));
					// TakeTurns runs right away while the camera coroutine is still moving.
					TakeTurns(keyTurnArray[myTurn]);

				} else { 
					playerTurn = false;
					Debug.Log ("MoveCamEnemy called from BattleClass 714");
					// The enemy camera starts only when moving is false, and TakeTurns is not
					// called on this path.
					if (!moving) {
						// Fixed view: 4 units above originalPosition and 5 grid sizes back along
						// z, looking at originalPosition.
						StartCoroutine(MoveCamEnemy(batCamContainer.transform, batCamContainer.transform.position, originalPosition + (4f * Vector3.up) - new Vector3(0, 0, gridSize * 5), batCamContainer.transform.rotation, Quaternion.LookRotation(originalPosition - (originalPosition + (4f * Vector3.up) - new Vector3(0, 0, gridSize * 5))), 1f));
					} 
				}

			} else if (myTurnPoints <= 0) {
				Debug.Log(keyTurnArray[myTurn] + "turn ends");
				// Worked case: with 4 entries in keyTurnArray and myTurn at 3, there is no next
				// index, so EndRound runs.
				if (myTurn < keyTurnArray.Length - 1) {
					if (keyTurnArray[myTurn] == "Player" || GameObject.FindWithTag(keyTurnArray[myTurn]).GetComponent<NPCClientSide>().charInfo.GetInParty()) {
						// Lights are reset only when the turn that is ending belonged to a
						// controlled combatant.
						playerChar.GetComponent<DrawBattleIcons>().ResetLights("all");
					}
					// Put this up here, as a test
					myTurn = myTurn + 1;
					// end test
					Debug.Log("myTurn: " + myTurn);
					// The turn arrow follows the new index before the next combatant is set up.
					playerChar.GetComponent<DrawBattleIcons>().SetTurnArrow(myTurn);
					
					// This branch does not repeat the victory and defeat check; that check runs
					// again only on the next call to TurnChanger.
					thisCharInfo = GameObject.FindWithTag(keyTurnArray[myTurn]);
					if (keyTurnArray[myTurn] == "Player") {
						currentHP = thisCharInfo.GetComponent<CollidePlayer>().playerInfo.GetCurrentHP();
						Debug.Log("hp: " + currentHP);
						if (currentHP <= 0) {
							thisCharInfo.GetComponent<CollidePlayer>().playerInfo.ChangeCurrentMovePoints(0);
						}
						// Placing sleep check here ...
						bool imAsleep = thisCharInfo.GetComponent<CollidePlayer>().playerInfo.GetCurrentSleepEffect();
						int asleepFor = thisCharInfo.GetComponent<CollidePlayer>().playerInfo.GetCurrentSleepEffectLength();
						Debug.Log("Asleep? " + imAsleep + "(for " + asleepFor + "turns");
						if (imAsleep && asleepFor == 0) {
							imAsleep = false; // it's a little redundant, but okay
							thisCharInfo.GetComponent<CollidePlayer>().playerInfo.ChangeCurrentSleepEffect(false, 0);
						} else if (imAsleep) {
							// Unlike the check at the start of a turn, this one has no move-point
							// condition, so any sleep with turns left costs the combatant this
							// turn.
							asleepFor = asleepFor - 1;
							thisCharInfo.GetComponent<CollidePlayer>().playerInfo.ChangeCurrentSleepEffect(true, asleepFor);
							thisCharInfo.GetComponent<CollidePlayer>().playerInfo.ChangeCurrentMovePoints(0);
							playerChar.GetComponent<DrawBattleIcons>().StartTinyAttack(0, "Player", "Asleep ...", false);
							StartCoroutine(PauseForMessage());
						}
						// Now, going back to the show ...
						myTurnPoints = thisCharInfo.GetComponent<CollidePlayer>().playerInfo.GetCurrentMovePoints();
					} else {
						currentHP = thisCharInfo.GetComponent<NPCClientSide>().charInfo.GetCurrentHP();
						if (currentHP <= 0) {
							thisCharInfo.GetComponent<NPCClientSide>().charInfo.ChangeCurrentMovePoints(0);
						}
						// Placing sleep check here ...
						bool imAsleep = thisCharInfo.GetComponent<NPCClientSide>().charInfo.GetCurrentSleepEffect();
						int asleepFor = thisCharInfo.GetComponent<NPCClientSide>().charInfo.GetCurrentSleepEffectLength();
						Debug.Log("Asleep? " + imAsleep + "(for " + asleepFor + "turns");
						if (imAsleep && asleepFor == 0) {
							imAsleep = false; // it's a little redundant, but okay
							thisCharInfo.GetComponent<NPCClientSide>().charInfo.ChangeCurrentSleepEffect(false, 0);
						} else if (imAsleep) {
							asleepFor = asleepFor - 1;
							thisCharInfo.GetComponent<NPCClientSide>().charInfo.ChangeCurrentSleepEffect(true, asleepFor);
							thisCharInfo.GetComponent<NPCClientSide>().charInfo.ChangeCurrentMovePoints(0);
							playerChar.GetComponent<DrawBattleIcons>().StartTinyAttack(0, keyTurnArray[myTurn], "Asleep ...", false);
							StartCoroutine(PauseForMessage());
						} 
						// Now, going back to the show ...
						myTurnPoints = thisCharInfo.GetComponent<NPCClientSide>().charInfo.GetCurrentMovePoints();
						Debug.Log("About to say something ...");
						playerChar.GetComponent<DrawBattleIcons>().AddSidebarText(GotSomethingToSay(keyTurnArray[myTurn],string.Empty,string.Empty), keyTurnArray[myTurn]);
					}
					// The remaining-turn display is updated even when myTurnPoints is 0.
					playerChar.GetComponent<DrawBattleIcons>().ChangeTurnRemain(myTurnPoints);
					if (keyTurnArray[myTurn] == "Player" || GameObject.FindWithTag(keyTurnArray[myTurn]).GetComponent<NPCClientSide>().charInfo.GetInParty()) {
						playerTurn = true;
						StartCoroutine(MoveCam (batCamContainer.transform, batCamContainer.transform.position, new Vector3(GameObject.FindWithTag(keyTurnArray[myTurn]).transform.position.x, GameObject.FindWithTag(keyTurnArray[myTurn]).transform.position.y + (4f * Vector3.up.y), originalPosition.z - (6f * gridSize)), batCamContainer.transform.rotation, Quaternion.LookRotation(originalPosition - new Vector3(GameObject.FindWithTag(keyTurnArray[myTurn]).transform.position.x, GameObject.FindWithTag(keyTurnArray[myTurn]).transform.position.y + (4f * Vector3.up.y), originalPosition.z - (5f * gridSize))), 1f));
						// If the new combatant has no points, TakeTurns calls TurnChanger again
						// with the same index, which runs the outcome check and moves on once
						// more. Sleeping or dead controlled combatants are skipped this way.
						TakeTurns(keyTurnArray[myTurn]);
					} else { 
						playerTurn = false;
						Debug.Log ("MoveCamEnemy called from BattleClass 829");
						StartCoroutine(MoveCamEnemy(batCamContainer.transform, batCamContainer.transform.position, originalPosition + (4f * Vector3.up) - new Vector3(0, 0, gridSize * 5), batCamContainer.transform.rotation, Quaternion.LookRotation(originalPosition - (originalPosition + (4f * Vector3.up) - new Vector3(0, 0, gridSize * 5))), 1f));
						
					}
				} else {
					// The last combatant in keyTurnArray has finished, so the round is closed.
					EndRound();				
				} 
			}
		}
	}

	/// <summary>
	/// Starts the action for myTag using the shared myTurnPoints, or hands control back to
	/// TurnChanger when no points are left.
	/// </summary>
	void TakeTurns (string myTag) {
		if (myTurnPoints > 0) {
			GameObject myInfo = GameObject.FindWithTag(myTag);
			if (myTag == "Player" || GameObject.FindWithTag(myTag).GetComponent<NPCClientSide>().charInfo.GetInParty()) {
				// Controlled combatants get a movement range sized by their remaining move points.
				RangeFinder(false, myTag, myTurnPoints, "Movement");
				// this only works if the Player is taking its turn.
				Debug.Log("player-controlled turn!" + playerTurn + " move: " + myTurnPoints); // this shouldn't be called if turn is not Player
			} else { // Otherwise, for AI, enemies
				Debug.Log("EnemyAI called from BattleClass 882");
				// Non-party NPCs act through EnemyAI instead of a range display.
				EnemyAI(myTag);
			}
		} else { // if the current character has no move left, returns to TurnChanger to move on to the next turn.
			// myTurn is unchanged, but since myTurnPoints is 0, TurnChanger takes its no-points
			// branch and advances. Each skipped combatant adds one level of this recursion.
			TurnChanger(myTurn);
		}
	}
	
}
