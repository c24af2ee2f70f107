/*
 * Spell casting, attack-range preview and movement checks for the battle grid, as part of
 * BattleClass. TerrainHeightDif and AnyObjects judge whether a character may step into a
 * neighbouring square, by terrain height and by grid obstacles or blocking colliders.
 * ShowSpellInfo loads the chosen spell's range, effect points and MP cost into shared fields and
 * shows its range. CastSpell then reads those same fields, so ShowSpellInfo has to run first for
 * each spell. CastSpell applies the effect to the target's player or NPC record, picks the text to
 * show, and hands off to coroutines that play out the result.
 */
using UnityEngine;
using System.Collections.Generic;
using TaiPE_Lib;

public partial class BattleClass : MonoBehaviour 
{
	/// <summary>
	/// Returns false when the height step into the target square is too big. curHeight is moved to
	/// the target square. neighHeight is the square passed through: the character's own square for
	/// one-step moves, or the middle square for two-step moves. For diagonals, neighHeight and
	/// neighHeight2 are the two straight squares beside both start and target.
	/// </summary>
	bool TerrainHeightDif( string moveDirection, string charTag )
	{
		Vector3 curHeight = new Vector3(0, 0, 0);
		Vector3 neighHeight = new Vector3(0, 0, 0);
		Vector3 neighHeight2 = new Vector3(0, 0, 0);
		
		bool isDiagonal = false;
		
		switch( moveDirection ) 
		{
		case "zPlus":
			curHeight = GameObject.FindWithTag(charTag).transform.position;
			neighHeight = curHeight;
			
			curHeight.z += gridSize;
			break;
		case "zMinus":
			curHeight = GameObject.FindWithTag(charTag).transform.position;
			neighHeight = curHeight;
			
			curHeight.z -= gridSize;
			break;
		case "xPlus":
			curHeight = GameObject.FindWithTag(charTag).transform.position;
			neighHeight = curHeight;
			
			curHeight.x += gridSize;
			break;
		case "xMinus":
			curHeight = GameObject.FindWithTag(charTag).transform.position;
			neighHeight = curHeight;
			
			curHeight.x -= gridSize;
			break;
		case "zPlusPlus":
			curHeight = GameObject.FindWithTag(charTag).transform.position;
			neighHeight = curHeight;
			neighHeight.z += gridSize;
						
			curHeight.z += 2*gridSize;
			break;
		case "zMinusMinus":
			curHeight = GameObject.FindWithTag(charTag).transform.position;
			neighHeight = curHeight;
			neighHeight.z -= gridSize;
			
			curHeight.z -= 2*gridSize;
			break;
		case "xPlusPlus":
			curHeight = GameObject.FindWithTag(charTag).transform.position;
			neighHeight = curHeight;
			neighHeight.x += gridSize;
			
			curHeight.x += 2*gridSize;
			break;
		case "xMinusMinus":
			curHeight = GameObject.FindWithTag(charTag).transform.position;
			neighHeight = curHeight;
			neighHeight.x -= gridSize;
			
			curHeight.x -= 2*gridSize;
			break;
		case "zPlusxPlus":
			curHeight = GameObject.FindWithTag(charTag).transform.position;
			neighHeight = curHeight;
			neighHeight2 = curHeight;
			
			neighHeight.z += gridSize;
			neighHeight2.x += gridSize;
			
			curHeight.z += gridSize;
			curHeight.x += gridSize;
			
			isDiagonal = true;
			break;
		case "zMinusxMinus":
			curHeight = GameObject.FindWithTag(charTag).transform.position;
			neighHeight = curHeight;
			neighHeight2 = curHeight;
			
			neighHeight.z -= gridSize;
			neighHeight2.x -= gridSize;
			
			curHeight.z -= gridSize;
			curHeight.x -= gridSize;
			
			isDiagonal = true;
			break;
		case "zPlusxMinus":
			curHeight = GameObject.FindWithTag(charTag).transform.position;
			neighHeight = curHeight;
			neighHeight2 = curHeight;
			
			neighHeight.z += gridSize;
			neighHeight2.x -= gridSize;
			
			curHeight.z += gridSize;
			curHeight.x -= gridSize;
			
			isDiagonal = true;
			break;
		case "zMinusxPlus":
			curHeight = GameObject.FindWithTag(charTag).transform.position;
			neighHeight = curHeight;
			neighHeight2 = curHeight;
			
			neighHeight.z -= gridSize;
			neighHeight2.x += gridSize;
			
			curHeight.z -= gridSize;
			curHeight.x += gridSize;
			
			isDiagonal = true;
			break;
		}
		
		// Rays start at y 50 and reach 100 units down through the MouseMask layers, so only ground
		// between y 50 and -50 is measured; terrainHit is a class field, not a local.
		Physics.Raycast(new Vector3(curHeight.x, 50, curHeight.z), Vector3.down, out terrainHit, 100.0f, MouseMask);
		RaycastHit terrainHit2;
		
		Physics.Raycast(new Vector3(neighHeight.x, 50, neighHeight.z), Vector3.down, out terrainHit2, 100.0f, MouseMask);
		
		// Example: target ground at y 1.3 and the passed square at 0.6 give 0.7, which is above
		// the 0.5 limit, so a straight step is refused.
		float heightDif = Mathf.Abs(terrainHit.point.y - terrainHit2.point.y);
		
		float heightDif2 = 0.0f;
		
		if( isDiagonal )
		{
			// terrainHit2 is reused here; the first difference is already saved in heightDif.
			Physics.Raycast(new Vector3(neighHeight2.x, 50, neighHeight2.z), Vector3.down, out terrainHit2, 100.0f, MouseMask);
		
			heightDif2 = Mathf.Abs(terrainHit.point.y - terrainHit2.point.y);
		}
		
		if( !isDiagonal )
		{
			if( heightDif >	0.5f )
			{
				return false;
			}else{
				return true;
			}
		}else{
			// A diagonal is refused only when both side squares differ from the target by more
			// than 0.5; one side within 0.5 is enough to allow it. The start square itself is not
			// compared on diagonals.
			if( heightDif > 0.5f && heightDif2 > 0.5f )
			{
				return false;
			}else{
				return true;
			}
		}
	}
	/// <summary>
	/// Sets canMove for the square at offset (xPlus, zPlus) from selfTag's grid square, which lies
	/// at tPosition in the world. The grid obstacle test runs only for "Movement" and can set
	/// canMove either way. The collider test afterwards can only set it to false, so for any other
	/// whichCheck the caller's value stands unless a blocker is found.
	/// </summary>
	void AnyObjects( string selfTag, int xPlus, int zPlus, Vector3 tPosition, ref bool canMove, string whichCheck )
	{
		if(whichCheck == "Movement"){
			string testTag = "Player";
			// Only the player is looked up in the "Player" group; every other tag is looked up as
			// "Party".
			if( selfTag != "Player" )
			{
				testTag = "Party";
			}
			
			int gridX = gameObject.GetComponent<DrawBattleIcons>().GetGridX(selfTag, testTag);
			
			int gridZ = gameObject.GetComponent<DrawBattleIcons>().GetGridZ(selfTag, testTag);
			
			int neighGridX = gridX + xPlus;
				
			int neighGridZ = gridZ + zPlus;
			
			// CheckObstacle counts squares outside the grid as blocked, so stepping off an edge is
			// refused here.
			if( bfs.CheckObstacle(neighGridX, neighGridZ) )
			{
				canMove = false;
				Debug.Log("found obstacle!");
			}else{
				canMove = true;
			}
		}
		
		// A radius of 0.45 of a square keeps the sphere inside the tested square's half-width of
		// 0.5. Colliders named "Land" and those carrying the mover's own tag are skipped; only
		// ones named "Cube" or "tree" block.
		Collider[] hitColliders = Physics.OverlapSphere(tPosition, gridSize*0.45f);
		
		if( hitColliders.Length > 0)
		{
			for(int i=0;i<hitColliders.Length;i++)
			{
				if( hitColliders[i].name != "Land" )
				{
					if(hitColliders[i].tag != selfTag)
					{
						switch( hitColliders[i].name )
						{
							case "Cube":
								canMove = false;
								break;
							case "tree":
								canMove = false;
								break;
						}
					}
				}
				
				
			}
		}
	}
	
	public void CastSpellHover(string myTag)
	{
	}
	
	//show scroll and icons
	public void ShowSpellInfo(string myTag, string spellName)
	{
		// Fills currentSpellName, currentSpellRange, currentSpellEffectPoints and
		// currentSpellMPCost, which CastSpell reads later. The caster's MP is taken from
		// CollidePlayer for the player and from NPCClientSide for everyone else.
		Debug.Log("my spell tag is: " + myTag);
		currentSpellName = spellName;
		
		int curMP = 0;
		
		if( myTag == "Player" )
		{
			curMP = GameObject.FindWithTag(myTag).GetComponent<CollidePlayer>().playerInfo.GetCurrentMP();
		}else{
			curMP = GameObject.FindWithTag(myTag).GetComponent<NPCClientSide>().charInfo.GetCurrentMP();
		}
		
		int[] spellInfo = new int[3];
		
		// GetSpellInfo's array is read as range, effect points, MP cost, in that order; it
		// replaces the array created above.
		spellInfo = gameObject.GetComponent<SpellList>().GetSpellInfo(spellName);
				 
		currentSpellRange = spellInfo[0];
		currentSpellEffectPoints = spellInfo[1];
		currentSpellMPCost = spellInfo[2];
		
		Debug.Log(spellName + ": range, effects, cost (" + currentSpellRange + currentSpellEffectPoints + currentSpellMPCost);
		
		// The MP test only decides which status the icons show; nothing is returned, and the spell
		// fields stay set either way.
		if( currentSpellMPCost > curMP )
		{
			//set warning, in case player misses closed spell list
			playerChar.GetComponent<DrawBattleIcons>().ChangeSpellStatus("MPFailed");
		}else{
			playerChar.GetComponent<DrawBattleIcons>().ShowSpellInfoClick(true);
		}
		
		// A spell with range above 0 swaps the movement display for a spell-range display around
		// the caster; range 0 shows none.
		if( currentSpellRange > 0 )
		{
			playerChar.GetComponent<DrawBattleIcons>().ChangeSpellWithRange(true);
				
			playerChar.GetComponent<DrawBattleIcons>().ChangeDisplayingMovement(false);
			RangeFinder(true, myTag, currentSpellRange, "SpellRange");
				
			Debug.Log("range: " + currentSpellRange);
		}
	}
	
	/// <summary>
	/// Returns true when the spell took place, and false when the target is not a combatant, is out
	/// of range, or a party member refuses. isEnemyUsing true means an NPC turn, where MP is paid
	/// and the turn advanced here. With false, the follow-up is left to
	/// PauseForPlayerSpellAnimation.
	/// </summary>
	public bool CastSpell(string myTag, string enemyTag, bool isEnemyUsing = false)
	{
		//check if player or NPC controlled side is being attacked
		
		bool combatClass = false;
		
		// Only "Player" and tags starting with "e" or "p" can be targeted; anything else falls
		// through to SpellFailed.
		if( enemyTag == "Player" )
		{
			combatClass = true;
		}else if( enemyTag.Substring(0,1) == "e" )
		{
			combatClass = true;
		}else if( enemyTag.Substring(0,1) == "p" )
		{
			combatClass = true;
		}
		
		
		if( combatClass )
		{
			bool attackCanBeDone = false;
			
			// Range 0 means no distance check at all.
			if( currentSpellRange > 0 )
			{
				//check distance between objects
				if( InRange(myTag, enemyTag, currentSpellRange) )
				{
					attackCanBeDone = true;
					Debug.Log("Can use ranged spell!");
				}
			}else{
				attackCanBeDone = true;
				Debug.Log("Can use spell! No range.");
			}
			
			if( attackCanBeDone )
			{
				// The effect type read from SpellList picks the case below. A type with no case,
				// or "harmony", changes nothing and leaves displayEffect empty.
				string spellEffect = gameObject.GetComponent<SpellList>().GetSpellEffectInfo(currentSpellName);
				
				string displayEffect = string.Empty;
				
				switch( spellEffect )
				{
					case "hp":
						
						//this part is used, if an npc is selectecting a target to cast a spell on
						//if they hate the player/target, they would refuse to heal them, otherwise casting a health spell lowers the npc's mood towards the player/target
						if( !isEnemyUsing && myTag != "Player" && myTag.Substring(0,1) == "p" )
						{
							Debug.Log("checking for " + myTag + " desires");
							float myHate = ReturnResultHatred(myTag, "Player", false);
							
							float myHateX = ReturnResultHatred(myTag, enemyTag == "Player" ? playerName : GameObject.FindWithTag(enemyTag).GetComponent<NPCClientSide>().charInfo.GetName(), false);
							
							Debug.Log("hates p: " + myHate);
							
							Debug.Log("hates npc: " + myHateX + enemyTag);
						
							if( myHate > 4 || myHateX > 4 )
							{
								if( currentSpellEffectPoints > 0 )
								{
									playerChar.GetComponent<DrawBattleIcons>().AddSidebarText(GotSomethingToSay(myTag, "hate", "healing"), myTag);
									Debug.Log("won't cast heal for player!");
									return false;
								}
							}
							
							if( myHate > 4 || myHateX < -1 )
							{
								if( currentSpellEffectPoints < 0 )
								{
									if( myHate > 4 )
									{
										playerChar.GetComponent<DrawBattleIcons>().AddSidebarText(GotSomethingToSay(myTag, "hate", "attacking"), myTag);
									}else{
										playerChar.GetComponent<DrawBattleIcons>().AddSidebarText(GotSomethingToSay(myTag, "hate", "attacking") + " I like that one too much.", myTag);
									}
						Debug.Log("won't cast damage for player!");
								return false;
								}
							}
						}
						//end of npc-healing deserter part
						
						int currentHP = 0;
						int maxHP = 0;
						
						// damageAmp is reset to 1 before reading the caster's own amp.
						damageAmp = 1;
						
						if( myTag == "Player" )
						{
							damageAmp = GameObject.FindWithTag("Player").GetComponent<CollidePlayer>().playerInfo.GetDamageAmp();
						}else{
							damageAmp = GameObject.FindWithTag(myTag).GetComponent<NPCClientSide>().charInfo.GetDamageAmp();
						}
						
						if( damageAmp != 1 )
						{
							displayEffect = "Amped x" + damageAmp + " ";
						}else{
							displayEffect = string.Empty;
						}
						Debug.Log("caster's amp: " + damageAmp);
						// The field itself is multiplied, so it keeps the amped value until
						// ShowSpellInfo reloads it; example: 4 healing points with amp 2 become 8.
						currentSpellEffectPoints *= damageAmp;
						
						if( enemyTag == "Player" )
						{
							currentHP = GameObject.FindWithTag(enemyTag).GetComponent<CollidePlayer>().playerInfo.GetCurrentHP();
							maxHP = GameObject.FindWithTag(enemyTag).GetComponent<CollidePlayer>().playerInfo.GetMaxHP();
							
							if( currentSpellEffectPoints > 0 )
							{
								if( currentHP > 0 )
								{
									// Heals are capped at maxHP, and the points are cut to what
									// was really healed. Example: HP 8 of 10 with 5 points gives
									// HP 10 and points 2. HP already at 10 gives points 0 and
									// "Already maxed!". A target at 0 HP or below is not healed.
									if( (currentHP + currentSpellEffectPoints) <= maxHP )
									{
										currentHP += currentSpellEffectPoints;
										GameObject.FindWithTag(enemyTag).GetComponent<CollidePlayer>().playerInfo.ChangeCurrentHP(currentHP);
									}else if( currentHP == maxHP ){
										currentSpellEffectPoints = 0;
										displayEffect = "Already maxed!";
									}else{
										currentSpellEffectPoints = maxHP - currentHP;
										currentHP = maxHP;
										GameObject.FindWithTag(enemyTag).GetComponent<CollidePlayer>().playerInfo.ChangeCurrentHP(currentHP);
									}
								}else{
									Debug.Log("Can't heal a dead man! Gotta resuscitate 'em");
								}
							}else if( currentSpellEffectPoints < 0 )
							{
								// Damage is not floored, so HP can go below 0; a target already at
								// 0 or below is left alone and marked "Already out!".
								if( currentHP > 0 )
								{
									currentHP += currentSpellEffectPoints;
									GameObject.FindWithTag(enemyTag).GetComponent<CollidePlayer>().playerInfo.ChangeCurrentHP(currentHP);
								}else{
									displayEffect = "Already out!";
									Debug.Log("Can't kill a dead man! Well, most of the time ...");
								}
							}
							
						}else{
							currentHP = GameObject.FindWithTag(enemyTag).GetComponent<NPCClientSide>().charInfo.GetCurrentHP();
							maxHP = GameObject.FindWithTag(enemyTag).GetComponent<NPCClientSide>().charInfo.GetMaxHP();
							
							if( currentSpellEffectPoints > 0 )
							{
								if( currentHP > 0 )
								{
									if( (currentHP + currentSpellEffectPoints) <= maxHP )
									{
										currentHP += currentSpellEffectPoints;
										GameObject.FindWithTag(enemyTag).GetComponent<NPCClientSide>().charInfo.ChangeCurrentHP(currentHP);
									}else if( currentHP == maxHP ){
										currentSpellEffectPoints = 0;
										displayEffect = "Already maxed!";
									}else{
										currentSpellEffectPoints = maxHP - currentHP;
										currentHP = maxHP;
										GameObject.FindWithTag(enemyTag).GetComponent<NPCClientSide>().charInfo.ChangeCurrentHP(currentHP);
									}
								}else{
									Debug.Log("Can't heal a dead man! Gotta resuscitate 'em");
								}
							}else if( currentSpellEffectPoints < 0 )
							{
								if( currentHP > 0 )
								{
									currentHP += currentSpellEffectPoints;
									GameObject.FindWithTag(enemyTag).GetComponent<NPCClientSide>().charInfo.ChangeCurrentHP(currentHP);
								}else{
									displayEffect = "Already out!";
									Debug.Log("Can't kill a dead man! Well, most of the time ...");
								}
							}
						}
						
						// Picks the final text from the sign of the points; any amp prefix is kept
						// by appending. A heal on a downed target ends with 0 points and "Healing
						// failed!".
						if( currentSpellEffectPoints > 0 )
						{
							if( currentHP > 0 )
							{
								displayEffect += "Healed!";
								if( myTag == "pHealer" )
								{
									playerChar.GetComponent<DrawBattleIcons>().AddSidebarText(GotSomethingToSay(myTag, "heal", enemyTag), myTag);
								}
							}else{
								currentSpellEffectPoints = 0;
								displayEffect = "Healing failed!";
							}
							
						}else if( currentSpellEffectPoints < 0 ){
							if( currentHP > 0 )
							{
								displayEffect += "Damaged!";
							}else if( currentHP <= 0 )
							{
								// Reached when damage takes HP to 0 or below, and also for an
								// "Already out!" target. The position saved before death takes x
								// and z from DrawBattleIcons and y from the model. The death
								// animation then starts: "DieWolfling" for tags starting with "e",
								// "DieStayDown" otherwise.
								Vector3 myPosition = new Vector3(0,0,0);
								
								if( enemyTag == "Player" )
								{
									Vector2 xzPosBeforeDeath = gameObject.GetComponent<DrawBattleIcons>().myGamePosition("Player", "Player");
									myPosition = new Vector3(xzPosBeforeDeath.x, GameObject.FindWithTag(enemyTag).transform.position.y, 
											xzPosBeforeDeath.y);
									
									GameObject.FindWithTag(enemyTag).GetComponent<CollidePlayer>().playerInfo.ChangeMyPosBeforeDieing(myPosition);
									
									GameObject.FindWithTag(enemyTag).GetComponent<Animator>().SetBool("DieStayDown", true);
								}else if( enemyTag.Substring(0,1) != "e" )
								{
									Vector2 xzPosBeforeDeath = gameObject.GetComponent<DrawBattleIcons>().myGamePosition(enemyTag, "Party");
									myPosition = new Vector3(xzPosBeforeDeath.x, GameObject.FindWithTag(enemyTag).transform.position.y, 
											xzPosBeforeDeath.y);
									
									GameObject.FindWithTag(enemyTag).GetComponent<NPCClientSide>().charInfo.ChangeMyPosBeforeDieing(myPosition);
									
									GameObject.FindWithTag(enemyTag).GetComponent<Animator>().SetBool("DieStayDown", true);
								}else{
									Vector2 xzPosBeforeDeath = gameObject.GetComponent<DrawBattleIcons>().myGamePosition(enemyTag, "Enemy");
									myPosition = new Vector3(xzPosBeforeDeath.x, GameObject.FindWithTag(enemyTag).transform.position.y, 
											xzPosBeforeDeath.y);
									
									GameObject.FindWithTag(enemyTag).GetComponent<NPCClientSide>().charInfo.ChangeMyPosBeforeDieing(myPosition);
									
									GameObject.FindWithTag(enemyTag).GetComponent<Animator>().SetBool("DieWolfling", true);
								}
								Debug.Log("found enemy position as killed: " + myPosition);
							}
						}
								
						break;
					case "strength":
						int curStr = 0;
						
						if( enemyTag == "Player" )
						{
							curStr = GameObject.FindWithTag(enemyTag).GetComponent<CollidePlayer>().playerInfo.GetStrength();
							// Points are added with no limit, so negative points lower the stat; 0
							// points still shows "Weakened!".
							curStr += currentSpellEffectPoints;
							GameObject.FindWithTag(enemyTag).GetComponent<CollidePlayer>().playerInfo.ChangeStrength(curStr);
						}else{
							curStr = GameObject.FindWithTag(enemyTag).GetComponent<NPCClientSide>().charInfo.GetStrength();
							curStr += currentSpellEffectPoints;
							GameObject.FindWithTag(enemyTag).GetComponent<NPCClientSide>().charInfo.ChangeStrength(curStr);
						}
						Debug.Log("strength change: " + curStr + " to " + (enemyTag == "Player" ? GameObject.FindWithTag(enemyTag).GetComponent<CollidePlayer>().playerInfo : GameObject.FindWithTag(enemyTag).GetComponent<NPCClientSide>().charInfo).GetStrength());
						if( currentSpellEffectPoints > 0 )
						{
							displayEffect = "Strengthened!";
						}else{
							displayEffect = "Weakened!";
						}
						
						break;
					case "speed":
						int curSpeed = 0;
						
						if( enemyTag == "Player" )
						{
							curSpeed = GameObject.FindWithTag(enemyTag).GetComponent<CollidePlayer>().playerInfo.GetSpeed();
							// Same pattern as strength; only "pThief" comments on being sped up or
							// slowed down.
							curSpeed += currentSpellEffectPoints;
							GameObject.FindWithTag(enemyTag).GetComponent<CollidePlayer>().playerInfo.ChangeSpeed(curSpeed);
						}else{
							curSpeed = GameObject.FindWithTag(enemyTag).GetComponent<NPCClientSide>().charInfo.GetSpeed();
							curSpeed += currentSpellEffectPoints;
							GameObject.FindWithTag(enemyTag).GetComponent<NPCClientSide>().charInfo.ChangeSpeed(curSpeed);
						}
						Debug.Log("speed change: " + curSpeed + " to " + (enemyTag == "Player" ? GameObject.FindWithTag(enemyTag).GetComponent<CollidePlayer>().playerInfo : GameObject.FindWithTag(enemyTag).GetComponent<NPCClientSide>().charInfo).GetSpeed());
						if( currentSpellEffectPoints > 0 )
						{
							displayEffect = "Faster!";
							
							if( enemyTag == "pThief" )
							{
								playerChar.GetComponent<DrawBattleIcons>().AddSidebarText(GotSomethingToSay(enemyTag, "spedUp", string.Empty), enemyTag);
							}
							
						}else{
							displayEffect = "Slow down!";
							
							if( enemyTag == "pThief" )
							{
								playerChar.GetComponent<DrawBattleIcons>().AddSidebarText(GotSomethingToSay(enemyTag, "slowedDown", string.Empty), enemyTag);
							}
						}
						
						break;
					case "poison":
						
						SetStatusEffects(enemyTag, "poison", true, 0);
						displayEffect = "Poisoned!";

						break;
					case "curative":
						
						SetStatusEffects(enemyTag, "poison", false, 0);
						displayEffect = "Cured!";
						
						break;
					case "stop":
						
						
						// The effect points are passed on as the sleep length.
						SetStatusEffects(enemyTag, "sleep", true, currentSpellEffectPoints);
						displayEffect = "Sleeping!";
						
						
						break;
					case "resurrect":
						
						if( enemyTag == "Player" )
						{
							// Sets HP to the larger of current HP and the points, so it never
							// lowers HP: HP 0 with 5 points gives 5, and HP 7 stays 7. maxHP is
							// not checked here.
							GameObject.FindWithTag(enemyTag).GetComponent<CollidePlayer>().playerInfo.ChangeCurrentHP(Mathf.Max(GameObject.FindWithTag(enemyTag).GetComponent<CollidePlayer>().playerInfo.GetCurrentHP(), currentSpellEffectPoints));
						}else{
							GameObject.FindWithTag(enemyTag).GetComponent<NPCClientSide>().charInfo.ChangeCurrentHP(Mathf.Max(GameObject.FindWithTag(enemyTag).GetComponent<NPCClientSide>().charInfo.GetCurrentHP(), currentSpellEffectPoints));
						}
						displayEffect = "Back on your feet!";
						
						break;
					case "steal":
									
						// The player and other party members only say a line, and stealing from
						// oneself gets its own line; only other targets lose an item.
						if( enemyTag == "Player" || (enemyTag.Substring(0,1) == "p" && enemyTag != myTag) )
						{
							playerChar.GetComponent<DrawBattleIcons>().AddSidebarText(GotSomethingToSay(enemyTag, "attemptedBorrow", string.Empty), "pThief");
						}else if( enemyTag == myTag ){
							//steal from self fail response
							playerChar.GetComponent<DrawBattleIcons>().AddSidebarText(GotSomethingToSay(enemyTag, "borrowFromSelf", string.Empty), enemyTag);
						}else{
							GameObject tempObject = GameObject.FindWithTag(enemyTag);
							
							if( tempObject.GetComponent<NPCClientSide>().charInfo.availableItems.Count > 0 )
							{
								
								// rndItem.Next(count) gives an index from 0 to count-1. The item
								// always goes to the player's list, whoever cast the spell.
								int randomItem = rndItem.Next(tempObject.GetComponent<NPCClientSide>().charInfo.availableItems.Count);
							
								string itemBorrowed = tempObject.GetComponent<NPCClientSide>().charInfo.availableItems[randomItem];
								
								Debug.Log("Borrowed " + itemBorrowed);
	
								tempObject.GetComponent<NPCClientSide>().charInfo.availableItems.Remove( itemBorrowed );
								
								playerChar.GetComponent<CollidePlayer>().playerInfo.availableItems.Add( itemBorrowed );
								
								displayEffect = itemBorrowed + " borrowed ";

								//add sidebar text
								playerChar.GetComponent<DrawBattleIcons>().AddSidebarText(GotSomethingToSay(myTag, "borrowedItem", itemBorrowed), enemyTag);
							}else{
								displayEffect = "Nothing to borrow!";
							}
						}
						
						break;
					case "increase":
						//boost power of a spell
						if( enemyTag == "Player" )
						{
							// The amp is replaced by the points, not multiplied; later "hp" spells
							// by this character multiply their points by it.
							GameObject.FindWithTag("Player").GetComponent<CollidePlayer>().playerInfo.ChangeDamageAmp(currentSpellEffectPoints);
						}else{
							GameObject.FindWithTag(enemyTag).GetComponent<NPCClientSide>().charInfo.ChangeDamageAmp(currentSpellEffectPoints);
						}
						displayEffect = "Amplified!";
						
						break;
					case "harmony":
						
						break;
				}
			
				// From here on the spell counts as cast, even when its effect was "Already maxed!"
				// or "Nothing to borrow!".
				if( !isEnemyUsing )
				{
					StartCoroutine(PauseForPlayerSpellAnimation(currentSpellName, myTag, enemyTag, displayEffect, spellEffect));

				}else{
					//npc is casting spell

					if( spellEffect == "hp" )
					{
						playerChar.GetComponent<DrawBattleIcons>().StartTinyAttack(currentSpellEffectPoints, enemyTag, 
						displayEffect, true);
					}else{
						playerChar.GetComponent<DrawBattleIcons>().StartTinyAttack(currentSpellEffectPoints, enemyTag, 
						displayEffect);
					}

					//npc lose mp, my turn over
					int currentMP = 0;
					
					currentMP = GameObject.FindWithTag(myTag).GetComponent<NPCClientSide>().charInfo.GetCurrentMP();

					// MP is paid only on this NPC path, with no floor at 0. Then one turn point is
					// spent and passed to ChangeMovePoints.
					currentMP -= currentSpellMPCost;
					
					GameObject.FindWithTag(myTag).GetComponent<NPCClientSide>().charInfo.ChangeCurrentMP(currentMP);

					myTurnPoints--;
					
					ChangeMovePoints(ref myTurnPoints);

					StartCoroutine(PauseForPlayerAttack(true, currentSpellName, enemyTag));


				}
				
				return true;
				
			}else{
				Debug.Log("Can't use spell there!");
				playerChar.GetComponent<DrawBattleIcons>().ChangeSpellStatus("SpellFailed");
				return false;
			}
			
		}else{
			Debug.Log("Can't use spell there!");
			playerChar.GetComponent<DrawBattleIcons>().ChangeSpellStatus("SpellFailed");
			return false;
		}
	}
	
	public void AttackHover(string myTag)
	{
		// Previews the equipped weapon's reach with the same RangeFinder used for spells, marked
		// "AttackRange". The weapon index and range table come from the same character record.
		int weaponRange = 0;
		
		if( myTag == "Player" )
		{
			int curWeapon = playerChar.GetComponent<CollidePlayer>().playerInfo.GetEquippedWeapon();
			weaponRange = playerChar.GetComponent<CollidePlayer>().playerInfo.GetWeaponRange(curWeapon);
		}else{
			int curWeapon = GameObject.FindWithTag(myTag).GetComponent<NPCClientSide>().charInfo.GetEquippedWeapon();
			weaponRange = GameObject.FindWithTag(myTag).GetComponent<NPCClientSide>().charInfo.GetWeaponRange(curWeapon);
		}
		
		RangeFinder(true, myTag, weaponRange, "AttackRange");
	}
}
