using UnityEngine;
using System;
using System.Collections.Generic;

public partial class BattleClass: MonoBehaviour
{
	// tries to be lean & mean. (10/15/14)
	private void EnemyAI (string myTag)             // action for a single enemy NPC
	{
		// Runs one action for one enemy per call. Targets are tried in order: hate list, anger
		// totals (if GetAIHateCheck), last target, wounders, pack target, closest. Healing is
		// considered only when the target did not come from hate, and a heal returns early,
		// spending its point on its own path.
		if (myTurnPoints > 0)
		{
			bool hasAttacked = false;
			bool targetSelected = false;

			Debug.Log("enemy " + myTag + " turn! move: " + myTurnPoints);
			canMove = true;
			tagReason = string.Empty;
			GameObject myEnemy = GameObject.FindWithTag(myTag);
			// Read by the "same target" step below and overwritten after an attack or move.
			myPreviousTarget = myEnemy.GetComponent<NPCClientSide>().charInfo.GetPreviousAttack();
			// Never set true in this method, so only IveSaid keeps lines from repeating.
			bool skipVerbalResponses = false;
			myCharType = myEnemy.GetComponent<NPCClientSide>().charInfo.GetCharType();

			// Added for relationships/sentiments
			wontFight = new List<string>();
			afraidToFight = new List<string>();
			float playerSentFear = 0.0f;
			// Indexed like currentPartyTags; partyMember must hold at least as many entries.
			float[] sentFear = new float[currentPartyTags.Length];

			string currentVerbalMessage = string.Empty;

			// Relationships and fear
			if (IsStillAlive(playerChar.tag))
			{
				// Get my current fear levels for the player character
				playerSentFear = ReturnResultFear (myEnemy.tag, playerName);

				// Is the relationship feeling high enough to count as an "afraid" relationship?
				if (playerSentFear > 2)
				{
					// Fear above 2 marks the target as feared; the hate, anger and wounder steps
					// read afraidToFight.
					afraidToFight.Add (playerChar.tag);
					alreadySaid = false;
					if (myCharType == "humanoid")
						currentVerbalMessage = myTag.Substring (1) + ": Oh God, no, it's " + playerName + "!";
					#region Verbal Responses for Animals
					else
						currentVerbalMessage = myTag.Substring (1) + ": (seems afraid of something)";
					#endregion
					// Check and see if I've already commented on this particular instance of dialogue
					if (myEnemy.GetComponent<NPCClientSide> ().charInfo.IveSaid.Contains (currentVerbalMessage))
						alreadySaid = true;

					if (alreadySaid == false && skipVerbalResponses == false)
					{
						playerChar.GetComponent<DrawBattleIcons> ().AddSidebarText (currentVerbalMessage, myEnemy.tag);
						myEnemy.GetComponent<NPCClientSide> ().charInfo.IveSaid.Add (currentVerbalMessage);
					}
				}
				else if (playerSentFear > 0 && playerSentFear <= 2)
				{
					alreadySaid = false;
				}
				else
				{
					alreadySaid = false;
				}

			}

			for (int i = 0; i < currentPartyTags.Length; i++)
			{
				if (IsStillAlive(partyMember[i].tag))
				{
					string currentMemberName = partyMember[i].GetComponent<NPCClientSide>().charInfo.GetName();
					// Gather the feelings for this route
					sentFear[i] = ReturnResultFear (myEnemy.tag, currentMemberName); //The Tag is being compared against

					if (sentFear[i] > 2)
					{
						afraidToFight.Add (partyMember[i].tag);
						alreadySaid = false;
						if (myCharType == "humanoid")
							currentVerbalMessage = myTag.Substring (1) + ": No, not " + currentMemberName + "! I won't do it.";
						#region Verbal Responses for Animals
						else
							currentVerbalMessage = myTag.Substring (1) + ": (seems afraid of something)";
						#endregion
						// Check and see if I've already commented on this particular instance of dialogue
						if (myEnemy.GetComponent<NPCClientSide> ().charInfo.IveSaid.Contains (currentVerbalMessage))
							alreadySaid = true;

						if (alreadySaid == false && skipVerbalResponses == false)
						{
							playerChar.GetComponent<DrawBattleIcons> ().AddSidebarText (currentVerbalMessage, myEnemy.tag);
							myEnemy.GetComponent<NPCClientSide> ().charInfo.IveSaid.Add (currentVerbalMessage);
						}
					}
					else if (sentFear[i] > 0 && sentFear[i] <= 2)
					{
						alreadySaid = false;
					}
					else
					{
						alreadySaid = false;
					}
				}
			}


			// STEP 2: Check my hate
			int s_sentimentExtreme = 0;
			// The first live hated target in hateList order wins. Fear of it below 4 still fights,
			// with a defiant line. Fear of 4 or more gives up and clears targetSelected, but still
			// ends the scan, so later hated targets are not tried this turn.
			foreach (string s in myEnemy.GetComponent<NPCClientSide>().charInfo.hateList)
			{
				if (playerChar.tag == s)
				{
					if (IsStillAlive (playerChar.tag))
					{
						myCurrentTarget = playerChar.tag;
						targetSelected = true;
						if (afraidToFight.Contains (playerChar.tag))
						{
							if (playerSentFear < 4)
							{
								s_sentimentExtreme = 1;
							}
							else
							{
								s_sentimentExtreme = -1;
							}
						}
					}
				}
				else
				{
					for (int a = 0; a < currentPartyTags.Length; a++)
					{
						if (partyMember[a].tag == s)
						{
							if (IsStillAlive (partyMember [a].tag))
							{
								myCurrentTarget = partyMember [a].tag;
								targetSelected = true;
								if (afraidToFight.Contains (partyMember[a].tag))
								{
									if (sentFear[a] < 4)
									{
										s_sentimentExtreme = 1;
									}
									else
									{
										s_sentimentExtreme = -1;
									}
								}
								// Leaves only the party loop; the check below then ends the
								// hateList scan.
								break;
							}
						}
					}
				}

				if (targetSelected == true)
				{
					currentVerbalMessage = string.Empty;
					// Also set when fear cancels the hated target, which keeps the healing step
					// below from running this turn.
					tagReason = "hate";	// for debugging purposes
					Debug.Log ("set to fight the hated " + myCurrentTarget);
					alreadySaid = false;
					string targetName = string.Empty;
					// Player keeps its tag; NPC tags drop the prefix, e.g. "pThief" becomes
					// "Thief".
					if (myCurrentTarget == "Player")
						targetName = myCurrentTarget;
					else
						targetName = myCurrentTarget.Substring(1);
					if (s_sentimentExtreme == 0)
					{
						if (myCharType == "humanoid")
							currentVerbalMessage = myTag.Substring (1) + ": I hate you, "+ targetName+ "! I'll make you one with the ground beneath your feet!";
						#region Verbal Responses for Animals
						else
							currentVerbalMessage = myTag.Substring (1) + ": (eyes flash menacingly while looking at " + targetName + ".";
						#endregion
					}
					else if (s_sentimentExtreme == 1)
					{
						if (myCharType == "humanoid")
							currentVerbalMessage = myTag.Substring (1) + ": You may be frightening, "+targetName+", but I hate you so much!";
						#region Verbal Responses for Animals
						else
							currentVerbalMessage = myTag.Substring (1) + ": (eyes flash menacingly while looking at " + targetName + ".";
						#endregion
					}
					else
					{
						if (myCharType == "humanoid")
							currentVerbalMessage = myTag.Substring (1) + ": No! Not you!";
						#region Verbal Responses for Animals
						else
							currentVerbalMessage = myTag.Substring (1) + ": (seems afraid of something)";
						#endregion
						targetSelected = false;
					}
					// Check and see if I've already commented on this particular instance of dialogue
					if (myEnemy.GetComponent<NPCClientSide> ().charInfo.IveSaid.Contains (currentVerbalMessage))
						alreadySaid = true;

					if (alreadySaid == false && skipVerbalResponses == false)
					{
						playerChar.GetComponent<DrawBattleIcons> ().AddSidebarText (currentVerbalMessage, myEnemy.tag);
						myEnemy.GetComponent<NPCClientSide> ().charInfo.IveSaid.Add (currentVerbalMessage);
					}
					break;
				}
			}   // end: NOT done with hate yet ...

			// Step 3: Check my anger, for those who can have anger relationships with other NPC's ...
			if (!targetSelected && myEnemy.GetComponent<NPCClientSide> ().charInfo.GetAIHateCheck ())
			{
				// The feeling total is anger - kindness + half the jealousy. Example: anger 6,
				// kind 2, jealousy 3 gives 6 - 2 + 1.5 = 5.5, which is above 4, so the hate branch
				// applies.
				int playerAnger = myEnemy.GetComponent<NPCClientSide>().myAICharInfo.AIReturnResult (playerName, "anger", false, true);
				int playerKind = myEnemy.GetComponent<NPCClientSide>().myAICharInfo.AIReturnResult (playerName, "kind", false, true);
				float playerJJealousy = 0.5f * myEnemy.GetComponent<NPCClientSide>().myAICharInfo.AIReturnResult (playerName, "jealousy", false, true);
				float sentAnger = playerAnger - playerKind + playerJJealousy;
				Debug.Log (playerName + " Total: " + sentAnger + " from " + myEnemy.GetComponent<NPCClientSide> ().charInfo.GetName());
				currentVerbalMessage = string.Empty;
				bool shouldntAttack = false;
				if (IsStillAlive (playerChar.tag))
				{
					if (sentAnger > 4)
					{
						if (myCharType == "humanoid")
							currentVerbalMessage = myTag.Substring(1) + ": I really hate you, "+playerName+"!";
						#region Verbal Responses for animals
						else
							currentVerbalMessage = myTag.Substring(1) + ": (eyes flash menacingly while looking at "+ playerName + ".) ";
						#endregion
						if (afraidToFight.Contains (playerChar.tag))
						{
							// Extra: Include the fear in the equation ... it is greater in this case and still convinces them to fight but is vulnerable because of fear
							if (playerSentFear -3 > sentAnger - 5)
							{
								// Fear wins when fear - 3 exceeds total - 5. Example: total 5.5
								// with fear 4 gives 1 > 0.5, so no attack; fear 3 gives 0, so it
								// fights.
								shouldntAttack = true;
								if(myCharType == "humanoid")
									currentVerbalMessage += " But I cannot seem to raise my weapon against you.";
								#region Verbal Responses for animals
								else
									currentVerbalMessage += "(but there is also fear there, lurking in the background)";
								#endregion
							}
							else if (playerSentFear -3 <= sentAnger - 5 && myCharType == "humanoid")
							{
								currentVerbalMessage += " You're frightening, but I'll take you out anyway!";
							}
						}
					}
					else if (sentAnger > 2 && sentAnger <= 4)
					{
					}
					else if (sentAnger > -1 && sentAnger <= 2)
					{
					}
					else if (sentAnger > -3 && sentAnger <= -1)
					{
					}
					else
					{
						// A total of -3 or less means it likes the target too much to fight.
						if (!wontFight.Contains (playerChar.tag))
							wontFight.Add (playerChar.tag);
						if (myCharType == "humanoid")
							currentVerbalMessage = myTag.Substring (1) + ": Oh, wow, it's " + playerName + ". I won't fight you.";
						#region Verbal Responses for animals
						else
							currentVerbalMessage = myTag.Substring (1) + ": (seems to be surprised to see "+ playerName + ")";
						#endregion
					}
					// Speech is checked only while the player lives.
					alreadySaid = false;
					if (myEnemy.GetComponent<NPCClientSide> ().charInfo.IveSaid.Contains (currentVerbalMessage))
						alreadySaid = true;

					if (alreadySaid == false && skipVerbalResponses == false)
					{
						playerChar.GetComponent<DrawBattleIcons> ().AddSidebarText (currentVerbalMessage, myEnemy.tag);
						myEnemy.GetComponent<NPCClientSide> ().charInfo.IveSaid.Add (currentVerbalMessage);
					}
				}

				// One slot per party member, in currentPartyTags order. Totals are computed even
				// for dead members, who are kept out by IsStillAlive below.
				int[] characterAngers = new int[currentPartyTags.Length];
				int[] characterKinds = new int[currentPartyTags.Length];
				float[] characterJealousies = new float[currentPartyTags.Length];
				float[] characterTotals = new float[currentPartyTags.Length];
				bool[] afraidOfOthers = new bool[currentPartyTags.Length];

				for (int q = 0; q < currentPartyTags.Length; q++)
				{
					// Initialize afraid of
					afraidOfOthers[q] = false;

					string currentMemberName = partyMember [q].GetComponent<NPCClientSide> ().charInfo.GetName ();
					characterAngers [q] = myEnemy.GetComponent<NPCClientSide> ().myAICharInfo.AIReturnResult (currentMemberName, "anger", false, true);
					characterKinds [q] = myEnemy.GetComponent<NPCClientSide> ().myAICharInfo.AIReturnResult (currentMemberName, "kind", false, true);
					characterJealousies [q] = 0.5f * myEnemy.GetComponent<NPCClientSide> ().myAICharInfo.AIReturnResult (currentMemberName, "jealousy", false, true);
					characterTotals [q] = characterAngers [q] - characterKinds [q] + characterJealousies [q];
					Debug.Log (partyMember [q].tag + " total values: " + characterTotals[q]);

					if (IsStillAlive (partyMember [q].tag))
					{
						if (characterTotals [q] > 4) // array for the array, where array, array array wonderful array ...sorry, I watched Finding Nemo again.
						{
							if (myCharType == "humanoid")
								currentVerbalMessage = myTag.Substring (1) + ": I really hate you, " + currentMemberName + "!";
							#region Verbal Responses for animals
							else
								currentVerbalMessage = myTag.Substring (1) + ": (eyes flash menacingly while looking at "+ currentMemberName + ".) ";
							#endregion

							if (afraidToFight.Contains (partyMember[q].tag))
							{
								// Extra: Include the fear in the equation ... it is greater in this case and still convinces them to fight but is vulnerable because of fear
								if (sentFear [q] -3 > characterTotals [q] - 5)
								{
									afraidOfOthers [q] = true;
									if(myCharType == "humanoid")
										currentVerbalMessage += " But I cannot seem to raise my weapon against you.";
									#region Verbal Responses for animals
									else
										currentVerbalMessage += "(but there is also fear there, lurking in the background)";
									#endregion
								}
								else if (sentFear [q] -3 <= characterTotals [q] - 5 && myCharType == "humanoid")
								{
									currentVerbalMessage += " Prepare to die!";
								}
							}
						}
						else if (characterTotals [q] > 2 && characterTotals [q] <= 4)
						{
						}
						else if (characterTotals [q] > -1 && characterTotals [q] <= 2)
						{
						}
						else if (characterTotals [q] > -3 && characterTotals [q] <= -1)
						{
						}
						else
						{
							if (!wontFight.Contains (partyMember[q].tag))
								wontFight.Add (partyMember [q].tag);
							if (myCharType == "humanoid")
								currentVerbalMessage = myTag.Substring (1) + ": Cool! It's " + currentMemberName + "! I won't fight you.";
							#region Verbal Responses for animals
							else
								currentVerbalMessage = myTag.Substring (1) + ": (seems to be surprised to see "+ currentMemberName + ")";
							#endregion
						}
						alreadySaid = false;
						if (myEnemy.GetComponent<NPCClientSide> ().charInfo.IveSaid.Contains (currentVerbalMessage))
							alreadySaid = true;

						if (alreadySaid == false && skipVerbalResponses == false)
						{
							playerChar.GetComponent<DrawBattleIcons> ().AddSidebarText (currentVerbalMessage, myEnemy.tag);
							myEnemy.GetComponent<NPCClientSide> ().charInfo.IveSaid.Add (currentVerbalMessage);
						}
					}
				}

				// Now see who we are mad at the most
				float tempVal = sentAnger;
				int tempPos = -1; // -1 means Player, otherwise, it corresponds to party order
				// The baseline is the player's total. A dead, unwilling or too-frightened player
				// drops it to -4 with tempPos -2. tempPos is -2 only while tempVal is -4, so the
				// branches below never index with it.
				if (!IsStillAlive (playerChar.tag))
				{
					tempVal = -4;
					tempPos = -2; // Don't attack; dead body.
				}
				if (wontFight.Exists (s => s == playerChar.tag) || shouldntAttack == true)
				{
					tempVal = -4;
					tempPos = -2;
				}
				// Strict less-than keeps the earlier candidate on ties, and a party member must
				// beat the player's total to replace them.
				for (int i = 0; i < currentPartyTags.Length; i++)
				{
					if (tempVal < characterTotals [i] && IsStillAlive (partyMember [i].tag))
					{
						if (!wontFight.Exists (s => s == partyMember [i].tag))
						{
							if (!afraidOfOthers [i])
							{
								tempVal = characterTotals [i];
								tempPos = i;
							}
						}
					}
				}
				// Above 4 commits to the target. From 2 to 4 only myCurrentTarget is recorded,
				// without targetSelected, so later steps may still replace it.
				if (tempVal > 4)
				{
					if (tempPos == -1)
					{
						myCurrentTarget = playerChar.tag;
						targetSelected = true;
					}
					else
					{
						myCurrentTarget = partyMember [tempPos].tag;
						targetSelected = true;
					}
				}
				else if (tempVal > 2 && tempVal <= 4)
				{
					// they like, but don't hate certain single members or don't like or hate any single members,
					// but their combined like/dislike tops their overall like/dislike of the player ... 
					if (tempPos == -1)
					{
						myCurrentTarget = playerChar.tag;
					}
					else
					{
						myCurrentTarget = partyMember [tempPos].tag;
					}
				}
				else // single side or combination fails their overall feelings toward the player (probably because of their fear)
				{
				}
				alreadySaid2 = false;
				if (myEnemy.GetComponent<NPCClientSide> ().charInfo.IveSaid.Contains (currentVerbalMessage))
					alreadySaid2 = true;
				if (alreadySaid2 == false && skipVerbalResponses == false && currentVerbalMessage != string.Empty)
				{
					playerChar.GetComponent<DrawBattleIcons> ().AddSidebarText (currentVerbalMessage, myEnemy.tag);
					myEnemy.GetComponent<NPCClientSide> ().charInfo.IveSaid.Add (currentVerbalMessage);
				}

				if (targetSelected)
				{
					tagReason = "hate";		// just for debugging
				}
			} // outer if ( ... GetAIHateCheck ... )





			// STEP 3: Check if I have been attacked twice in a row
			if (!targetSelected && myEnemy.GetComponent<NPCClientSide> ().charInfo.GetSameTarget ()) 
			{
				// Reuses the last target only if it is alive and not in wontFight; otherwise the
				// stored target is cleared so it is not retried.
				if (myPreviousTarget != string.Empty && IsStillAlive (myPreviousTarget) && !wontFight.Exists (s => s == myPreviousTarget))
				{
					myCurrentTarget = myPreviousTarget;
					Debug.Log ("Set to fight the same as last round, " + myCurrentTarget);
					targetSelected = true;
					alreadySaid = false;
				}
				else
				{
					myEnemy.GetComponent<NPCClientSide> ().charInfo.ChangePreviousAttack (string.Empty);
				}
			}


			// STEP 4: Check if I have been wounded this combat by someone
			if (!targetSelected && myEnemy.GetComponent<NPCClientSide> ().charInfo.GetWoundedMe ()) 
			{
				Debug.Log ("checking for wounders ...");
				// Scans from the newest wound back, so the most recent live, willing and unfeared
				// wounder is chosen; duplicate entries do no harm.
				if (myEnemy.GetComponent<NPCClientSide> ().charInfo.whoWoundedMe.Count > 0) 
				{
					for (int a = myEnemy.GetComponent<NPCClientSide> ().charInfo.whoWoundedMe.Count - 1; a >= 0; a--) 
					{
						if (playerChar.tag == myEnemy.GetComponent<NPCClientSide> ().charInfo.whoWoundedMe [a]) 
						{
							if (IsStillAlive (playerChar.tag) && !wontFight.Exists (s => s == playerChar.tag))
							{
								if (!afraidToFight.Contains (playerChar.tag))
								{
									myCurrentTarget = playerChar.tag;
									targetSelected = true;
								}
								else
								{
									alreadySaid = false;
								}

							}
						}
						else 
						{
							for (int i = 0; i < currentPartyTags.Length; i++) 
							{
								if (partyMember [i].tag == myEnemy.GetComponent<NPCClientSide> ().charInfo.whoWoundedMe [a]) 
								{
									if (IsStillAlive (partyMember [i].tag) && !wontFight.Exists (s => s == partyMember [i].tag)) 
									{
										if (!afraidToFight.Contains (partyMember [i].tag))
										{
											myCurrentTarget = partyMember [i].tag;
											targetSelected = true;
											// Leaves the party loop only; the check below ends the
											// wound scan.
											break;
										}
										else
										{
											alreadySaid = false;
										}

									}
								}
							}
						}
						if (targetSelected) 
						{
							myPreviousTarget = myCurrentTarget;
							Debug.Log ("set to fight wounder " + myCurrentTarget);
							alreadySaid = false;

							myCharType = GameObject.FindWithTag (myTag).GetComponent<NPCClientSide> ().charInfo.GetCharType ();
							currentVerbalMessage = string.Empty;
							// Verbal Responses
							if (myCharType == "humanoid")
								currentVerbalMessage = myTag.Substring (1) + ": I'll get you for wounding me, " + (myCurrentTarget == playerChar.tag ? playerName : myCurrentTarget.Substring (1)) + "!";
							#region Verbal Responses for Animals
							else
								currentVerbalMessage = myTag.Substring (1) + ": (eyes flash menacingly, and attacks " + (myCurrentTarget == playerChar.tag ? playerName : myCurrentTarget.Substring (1)) + "!";
							#endregion

							// Check and see if I've already commented on this particular instance of dialogue
							if (myEnemy.GetComponent<NPCClientSide> ().charInfo.IveSaid.Contains (currentVerbalMessage))
								alreadySaid = true;

							if (alreadySaid == false && skipVerbalResponses == false)
							{
								playerChar.GetComponent<DrawBattleIcons> ().AddSidebarText (currentVerbalMessage, myEnemy.tag);
								myEnemy.GetComponent<NPCClientSide> ().charInfo.IveSaid.Add (currentVerbalMessage);
							}
							break;
						}
					}
				}
			}

			// STEP 5: Check if I prefer to pack attack ... if so, check to see if another enemy has been fighting the same person
			if (!targetSelected && myEnemy.GetComponent<NPCClientSide> ().charInfo.GetSameAsOthers ()) 
			{
				Debug.Log ("checking for pack mentality ...");
				int bardTotal = 0;
				int thiefTotal = 0;
				int fighterTotal = 0; 
				int healerTotal = 0;
				int playerTotal = 0;
				for (int i = 0; i < currentEnemyTags.Length; i++) 
				{
					if (currentEnemyTags [i] != myEnemy.tag) 
					{
						// Each enemy tag must exist in the scene. Only still-living previous
						// targets of other enemies are counted.
						string otherEnemyTarget = GameObject.FindWithTag (currentEnemyTags [i]).GetComponent<NPCClientSide> ().charInfo.GetPreviousAttack ();
						if (otherEnemyTarget != string.Empty && IsStillAlive(otherEnemyTarget))
						{
							switch (otherEnemyTarget)
							{
							case "pBard":
								bardTotal++;
								break;
							case "pThief":
								thiefTotal++;
								break;
							case "pHealer":
								healerTotal++;
								break;
							case "pFighter":
								fighterTotal++;
								break;
							case "Player":
								playerTotal++;
								break;
							} // end: switch (otherEnemyTarget)
						} // end: if (otherEnemyTarget != string.Empty && IsStillAlive(otherEnemyTarget))
					} // end: if (currentEnemyTags [i] != myEnemy.tag)
				} // end: for (int i = 0; i < currentEnemyTags.Length; i++)
				// Decide who is being fought by "the pack" the most ...

				string indexString = string.Empty;	// added this string to handle ties in the amount of times players are being focused on; let's go with the player first, then the fighter, then others
				int indexInt = 0;
				// On ties, the bard beats the player when its count is above 0; fighter, thief and
				// healer must each beat the best so far. Example: player 2, bard 2, fighter 2
				// picks "pBard"; player 1, fighter 3 picks "pFighter"; all 0 selects nothing.
				if (bardTotal >= playerTotal && bardTotal != 0)
				{
					indexString = "pBard";
					indexInt = bardTotal;
				}
				else
				{
					indexString = "Player";
					indexInt = playerTotal;
				}
				if (fighterTotal > indexInt && fighterTotal != 0)
				{
					indexString = "pFighter";
					indexInt = fighterTotal;
				}
				if (thiefTotal > indexInt && thiefTotal != 0)
				{
					indexString = "pThief";
					indexInt = thiefTotal;
				}
				if (healerTotal > indexInt && healerTotal != 0)
				{
					indexString = "pHealer";
					indexInt = healerTotal;
				}
				if (indexInt > 0)
				{
					myCurrentTarget = indexString;
					targetSelected = true;
				}
			}  // end: "Do we run with the pack?"

			// Step 6: Check and see if I prefer to attack those already hurting (even if I'm not wounding on the round that they have started)
			if (!targetSelected && myEnemy.GetComponent<NPCClientSide> ().charInfo.GetWoundedTarget ()) 
			{
			} 

			// Final: "If by now we haven't decided who to fight, find what our characteristic allows for ..."
			if (!targetSelected && myEnemy.GetComponent<NPCClientSide> ().charInfo.GetClosestTarget ()) 
			{
				Debug.Log ("finding closest target ...");
				// An empty result means none was found, and nothing is selected.
				string closestTarget = FindClosestTarget (myEnemy);
				if (closestTarget == string.Empty)
				{
					alreadySaid = false;
				}
				else
				{
					myCurrentTarget = closestTarget;
					myPreviousTarget = myCurrentTarget;
					Debug.Log ("Set to fight closest enemy, " + myCurrentTarget);
					alreadySaid = false;
					targetSelected = true;
				}
			}
			// Healing is considered only when the target did not come from the hate or anger
			// steps, both of which set tagReason to "hate".
			if (tagReason != "hate")
			{
				// check if other party member(s) is badly hurt ...
				List<string> veryHurtList = new List<string> ();
				for (int q = 0; q < currentEnemyTags.Length; q++) 
				{
					// Very hurt means 0 < HP < 30 and not at max. Example: HP 20 of 25 counts; 25
					// of 25 and 0 do not. The acting enemy is included.
					if (GameObject.FindWithTag (currentEnemyTags [q]).GetComponent<NPCClientSide> ().charInfo.GetCurrentHP () < 30 && GameObject.FindWithTag (currentEnemyTags [q]).GetComponent<NPCClientSide> ().charInfo.GetCurrentHP () >0 && GameObject.FindWithTag (currentEnemyTags [q]).GetComponent<NPCClientSide> ().charInfo.GetMaxHP () != GameObject.FindWithTag (currentEnemyTags [q]).GetComponent<NPCClientSide> ().charInfo.GetCurrentHP ())
					{
						veryHurtList.Add (currentEnemyTags [q]);
						Debug.Log (currentEnemyTags[q]+" is very hurt");
					}
				} 

				// there are enemies who are "badly hurt ..."
				if (veryHurtList.Count > 0) 
				{
					// do I have enough mp/spell to "cast Heal" or do I have item(s) that can be used to "Heal," that is, AIremaining?
					bool haveSpell = false;
					bool haveItem = false;
					if (myEnemy.GetComponent<NPCClientSide> ().charInfo.availableSpells.Contains ("Small Heal")) 
					{
						int enemyTotalMP = myEnemy.GetComponent<NPCClientSide> ().charInfo.GetCurrentMP ();
						int[] spellInfo = new int[3];
						// GetSpellInfo returns [range, effect, MP cost]; only the cost is checked
						// here.
						spellInfo = gameObject.GetComponent<SpellList> ().GetSpellInfo ("Small Heal");
						if (enemyTotalMP >= spellInfo [2])
							haveSpell = true;
					}
					if (myEnemy.GetComponent<NPCClientSide> ().charInfo.availableItems.Contains ("Healing Bandages")) 
					{
						haveItem = true;
					}
					// END: do I have the items and/or spells to "heal?"

					if (haveSpell || haveItem)
					{
						string friendlyTarget = string.Empty;
						// Only allies whose feeling total is below 2 are helped, and the lowest
						// total wins.
						float maxVal = 2;
						// returning numbers that are less than 2 means friendly...
						// then make the enemy decide who "deserves" the heal,  mad people don't help others, no matter how much
						// they may like them...
						if (veryHurtList.Count > 1) 
						{
							// each individual is assessed; if the healer doesn't like him at all, assess the next member
							foreach (string s in veryHurtList) 
							{
								if (s == myTag) 
								{
									string healerName = myEnemy.GetComponent<NPCClientSide> ().charInfo.GetName ();
									int selfishness = myEnemy.GetComponent<NPCClientSide> ().myAICharInfo.AIReturnResult (healerName, "selfishness", false, true);
									Debug.Log ("Selfishness: " + selfishness);
									// The healer helps itself only when selfishness exceeds 2, and
									// then stops looking; otherwise it skips itself.
									if (selfishness > 2)
									{
										friendlyTarget = myTag;
										break;
									}
								}
								else 
								{
									string healersFriend = GameObject.FindWithTag (s).GetComponent<NPCClientSide> ().charInfo.GetName ();
									//since both already met a character out of combat, there will be appropriate sentiments there
									int anger = myEnemy.GetComponent<NPCClientSide> ().myAICharInfo.AIReturnResult (healersFriend, "anger", false, true);
									int kind = myEnemy.GetComponent<NPCClientSide> ().myAICharInfo.AIReturnResult (healersFriend, "kind", false, true);
									float jealousy = 0.5f * myEnemy.GetComponent<NPCClientSide>().myAICharInfo.AIReturnResult (healersFriend, "jealousy", false, true);
									float healerResult = anger - kind + jealousy;
									Debug.Log (s + " liked "+ healerResult);
									if (maxVal > healerResult)
									{
										friendlyTarget = s;
										maxVal = healerResult;	// the most liked so far
									}
								}
							}
							if (friendlyTarget != string.Empty)
							{
								// The spell is preferred. When CastSpell fails, the item is not
								// tried and the turn continues with the chosen target, if any.
								if (haveSpell) 
								{
									currentSpellName = "Small Heal";
									int[] spellInfo = new int[3];
									spellInfo = gameObject.GetComponent<SpellList> ().GetSpellInfo (currentSpellName);
									currentSpellRange = spellInfo [0];
									currentSpellEffectPoints = spellInfo [1];
									currentSpellMPCost = spellInfo [2];
									bool healPerformed = CastSpell (myTag, friendlyTarget, true);

									if (healPerformed) 
									{
										targetSelected = false;
										myEnemy.GetComponent<NPCClientSide> ().charInfo.ChangePreviousAttack (string.Empty);
										return;	// the heal spent the point and goes on with the turn itself
									}
								}
								else if (haveItem) 
								{
									currentItemName = "Healing Bandages";
									int[] itemInfo = new int[2];
									itemInfo = gameObject.GetComponent<ItemList> ().GetItemInfo (currentItemName);
									currentItemRange = itemInfo [0];
									currentItemEffectPoints = itemInfo [1];
									Debug.Log (currentItemName + ": range, effects ("+currentItemRange + currentItemEffectPoints);
									bool healPerformed = UseItem (myTag, friendlyTarget, true); 
									if (healPerformed) 
									{
										targetSelected = false;
										myEnemy.GetComponent<NPCClientSide> ().charInfo.ChangePreviousAttack (string.Empty);
										return;	// the heal spent the point and goes on with the turn itself
									}
								}
							}
						} // end: decide who to save from among several injured people
						else  // else-decide if you really wanna help out the injured 
						{
							// With one hurt ally the healer always helps itself; anyone else needs
							// a total below 2.
							foreach (string s in veryHurtList) 
							{
								if (s == myTag) 
								{
									friendlyTarget = myTag;
									break;

								}
								string healersFriend = GameObject.FindWithTag (s).GetComponent<NPCClientSide> ().charInfo.GetName ();

								int anger = myEnemy.GetComponent<NPCClientSide> ().myAICharInfo.AIReturnResult (healersFriend, "anger", false, true);
								int kind = myEnemy.GetComponent<NPCClientSide> ().myAICharInfo.AIReturnResult (healersFriend, "kind", false, true);
								float jealousy = 0.5f * myEnemy.GetComponent<NPCClientSide>().myAICharInfo.AIReturnResult (healersFriend, "jealousy", false, true);
								float healerResult = anger - kind + jealousy;
								Debug.Log ("Only " + s + " liked " + healerResult);
								if (maxVal > healerResult)
									friendlyTarget = s;
								break;
							}
							if (friendlyTarget != string.Empty) 
							{
								if (haveSpell) 
								{
									currentSpellName = "Small Heal";
									int[] spellInfo = new int[3];
									spellInfo = gameObject.GetComponent<SpellList> ().GetSpellInfo (currentSpellName);
									currentSpellRange = spellInfo [0];
									currentSpellEffectPoints = spellInfo [1];
									currentSpellMPCost = spellInfo [2];
									bool healPerformed = CastSpell (myTag, friendlyTarget, true);

									if (healPerformed) 
									{
										targetSelected = false;
										myEnemy.GetComponent<NPCClientSide> ().charInfo.ChangePreviousAttack (string.Empty);
										return;	// the heal spent the point and goes on with the turn itself
									}
								}
								else if (haveItem) 
								{
									currentItemName = "Healing Bandages";
									int[] itemInfo = new int[2];
									itemInfo = gameObject.GetComponent<ItemList> ().GetItemInfo (currentItemName);
									currentItemRange = itemInfo [0];
									currentItemEffectPoints = itemInfo [1];
									Debug.Log (currentItemName + ": range, effects ("+currentItemRange + currentItemEffectPoints);
									bool healPerformed = UseItem (myTag, friendlyTarget, true); 
									if (healPerformed) 
									{
										targetSelected = false;
										myEnemy.GetComponent<NPCClientSide> ().charInfo.ChangePreviousAttack (string.Empty);
										return;	// the heal spent the point and goes on with the turn itself
									}
								}
							} // end friendly
						} // end deciding only one character or more than one
					} // end: if (hasSPell || hasItem)
					else 
					{
						Debug.Log ("No one's hurt enough");
					}
				} // end is anyone hurt
			} // end final else
			if (targetSelected)
			{
				myEnemy.GetComponent<NPCClientSide> ().charInfo.ChangePreviousAttack (myCurrentTarget);
				// FindWithTag must find the target. HowClose fills the xDif and zDif fields read
				// below, so it has to run before the range test.
				GameObject opponent = GameObject.FindWithTag (myCurrentTarget);
				Debug.Log ("this is my opponent: "+ opponent.tag);
				HowClose (myCurrentTarget, myTag);      // calculates "xDif" and "zDif"
				int equippedWeapon = myEnemy.GetComponent<NPCClientSide> ().charInfo.GetEquippedWeapon ();
				// Range in world units is weapon range × gridSize plus 0.2. Example: gridSize 1
				// and weapon range 2 gives 2.2.
				float weapRange = (gridSize * myEnemy.GetComponent<NPCClientSide> ().charInfo.GetWeaponRange (equippedWeapon)) + .2f; // max weapon range of fighter (10/12)
				Debug.Log ("weapRange: " + weapRange);
				bool foundLine = LineOfSight (weapRange, ref opponent, ref myEnemy);
				Debug.Log ("xDif: " + xDif);
				Debug.Log ("zDif: " + zDif);
				// Same square reach as InRange, plus the line-of-sight result.
				if (foundLine && Math.Abs (xDif) <= weapRange && Math.Abs (zDif) <= weapRange) 
				{
					DoSomeDamage (myEnemy, opponent, equippedWeapon, ref hasAttacked);
				} 
				else 
				{
					Debug.Log ("Not in range ...");

					// Grid cells come from DrawBattleIcons. The opponent is looked up in the party
					// list, and -1 means no cell was found.
					int fromX = playerChar.GetComponent<DrawBattleIcons> ().GetGridX (myEnemy.tag, "Enemy");
					int fromZ = playerChar.GetComponent<DrawBattleIcons> ().GetGridZ (myEnemy.tag, "Enemy");
					int toX = playerChar.GetComponent<DrawBattleIcons> ().GetGridX (opponent.tag, "Party");
					int toZ = playerChar.GetComponent<DrawBattleIcons> ().GetGridZ (opponent.tag, "Party");                    
					int nextX = fromX;	// no step unless a path is found
					int nextZ = fromZ;

					// The mover's and target's cells are freed so the search can start and end on
					// occupied cells; they must be turned back on afterwards.
					TurnOffObstacle (fromX, fromZ);
					TurnOffObstacle (toX, toZ);
					bool found = true;

					// takeTwo means the fallback branch already restored the obstacles and handled
					// movement, so the final block must not do either again.
					bool takeTwo = false;
					if (fromX != -1 && fromZ != -1 && toX != -1 && toZ != -1) 
					{
						found = bfs.FindPath (fromX, fromZ, toX, toZ, ref nextX, ref nextZ);

						if (found == false) 
						{
							Debug.Log ("no path to preferred target ... finding closest viable target ...");
							takeTwo = true;

							// Restored before the retry so FindClosestTarget and the second search
							// see the normal grid.
							TurnOnObstacle (fromX, fromZ);
							TurnOnObstacle (toX, toZ);



							string closestTarget = FindClosestTarget (myEnemy);
							if (closestTarget != string.Empty)
							{
								myCurrentTarget = closestTarget;	// else the preferred target again, which no step reaches
							}
							opponent = GameObject.FindWithTag (myCurrentTarget);
							Debug.Log ("this is my new opponent: " + opponent.tag);
							HowClose (myCurrentTarget, myTag);      // calculates "xDif" and "zDif"
							equippedWeapon = myEnemy.GetComponent<NPCClientSide> ().charInfo.GetEquippedWeapon ();
							weapRange = (gridSize * myEnemy.GetComponent<NPCClientSide> ().charInfo.GetWeaponRange (equippedWeapon)) + .2f; // max weapon range of fighter (10/12)
							Debug.Log ("weapRange: " + weapRange);
							foundLine = LineOfSight (weapRange, ref opponent, ref myEnemy);
							Debug.Log ("xDif: " + xDif);
							Debug.Log ("zDif: " + zDif);
							if (foundLine && Math.Abs (xDif) <= weapRange && Math.Abs (zDif) <= weapRange) 
							{
								DoSomeDamage (myEnemy, opponent, equippedWeapon, ref hasAttacked);
							} 
							else 
							{
								Debug.Log ("Not in range ...");

								fromX = playerChar.GetComponent<DrawBattleIcons> ().GetGridX (myEnemy.tag, "Enemy");
								fromZ = playerChar.GetComponent<DrawBattleIcons> ().GetGridZ (myEnemy.tag, "Enemy");
								toX = playerChar.GetComponent<DrawBattleIcons> ().GetGridX (opponent.tag, "Party");
								toZ = playerChar.GetComponent<DrawBattleIcons> ().GetGridZ (opponent.tag, "Party");                    
								nextX = fromX;
								nextZ = fromZ;

								TurnOffObstacle (fromX, fromZ);
								TurnOffObstacle (toX, toZ);
								found = true;

								if (fromX != -1 && fromZ != -1 && toX != -1 && toZ != -1) 
								{
									found = bfs.FindPath (fromX, fromZ, toX, toZ, ref nextX, ref nextZ);
								}
								Debug.Log ("The next step in the path is: " + nextX + ", " + nextZ);
								TurnOnObstacle (fromX, fromZ);
								TurnOnObstacle (toX, toZ);
								Vector3 oldPos = myEnemy.transform.position;

								// Only one axis moves per step, x first, by one gridSize cell.
								if (fromX < nextX) 
								{
									playerChar.GetComponent<DrawBattleIcons> ().MoveAILeft (myTag, gridSize);
								} 
								else if (fromX > nextX) 
								{
									playerChar.GetComponent<DrawBattleIcons> ().MoveAIRight (myTag, gridSize);
								} 
								else if (fromZ < nextZ) 
								{
									playerChar.GetComponent<DrawBattleIcons> ().MoveAIBackward (myTag, gridSize);
								} 
								else if (fromZ > nextZ) 
								{
									playerChar.GetComponent<DrawBattleIcons> ().MoveAIForward (myTag, gridSize);
								}

							}
						}
					} 
					else 
					{
						Debug.Log ("Error! No valid position found.");
					}

					// When a grid lookup returned -1, nextX and nextZ still equal fromX and fromZ,
					// so no move is made.
					if (!takeTwo) 
					{
						Debug.Log ("The next step in the path is: " + nextX + ", " + nextZ);
						TurnOnObstacle (fromX, fromZ);
						TurnOnObstacle (toX, toZ);
						Vector3 oldPos = myEnemy.transform.position;

						if (fromX < nextX) 
						{
							playerChar.GetComponent<DrawBattleIcons> ().MoveAILeft (myTag, gridSize);
						} 
						else if (fromX > nextX) 
						{
							playerChar.GetComponent<DrawBattleIcons> ().MoveAIRight (myTag, gridSize);
						} 
						else if (fromZ < nextZ) 
						{
							playerChar.GetComponent<DrawBattleIcons> ().MoveAIBackward (myTag, gridSize);
						} 
						else if (fromZ > nextZ) 
						{
							playerChar.GetComponent<DrawBattleIcons> ().MoveAIForward (myTag, gridSize);
						}
					}
				}                                                                           // end else (hate or closest ... not in weap range)
				// Remembered for the "same target" step on this enemy's next action.
				myPreviousTarget = myCurrentTarget;
				targetSelected = false;
			}                                                                               // end if (targetSelected)

			// One point per action, whether it attacked, moved, stood still or found no target.
			myTurnPoints--;                                                                 // subtract a movement point from NPC	
			ChangeMovePoints (ref myTurnPoints);                                                    // update the label

			StartCoroutine (PauseForHumanSake (hasAttacked, myCurrentTarget, myEnemy.tag));		// Why are we pausing here?  We didn't wait for the animations here before ... do we want to wait for the animations?  Seems to work fine w/o waiting for animations.
		}                                                                                 // end if (myTurnPoints > 0)
		else
		{
			// With no points left, control passes to TurnChanger.
			TurnChanger(myTurn);	// changes the turn from enemy to party
		}
	}                                                                                     // end: "EnemyAI function"
}                                                                                         // end: "class BattleClass"
