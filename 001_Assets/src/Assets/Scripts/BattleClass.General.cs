/*
 * Shared battle helpers for BattleClass: they build the party and enemy arrays from scene tags,
 * pick an attack target by distance and raycast line of sight, and apply damage, death poses and
 * status effects. They also adjust and read the AI personality values behind hatred and fear
 * scores, choose dialogue lines, run camera-move coroutines and reset battle state. InParty fills
 * partyMember and currentPartyTags, and FindClosestTarget reads them by the same index, so InParty
 * must run first. DoSomeDamage acts on whatever tag is in myCurrentTarget. GotSomethingToSay
 * consumes the firstTimeThrough flags, which ResetBattleClass re-arms.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using TaiPE_Lib;
public partial class BattleClass : MonoBehaviour
{
    /// <summary>
    /// Routes an effect to the right character record: the "Player" tag goes to
    /// CollidePlayer.playerInfo and any other tag goes to NPCClientSide.charInfo. Effect names
    /// other than "poison" and "sleep" are ignored.
    /// </summary>
    void SetStatusEffects(string whoseTag, string effect, bool effectIsApplied = true, int effectPoints = 0) 
    {
        // An object with this tag must exist in the scene, because both branches dereference
        // tagObject without a null check.
        GameObject tagObject = GameObject.FindWithTag(whoseTag);

        switch (effect) 
        {
            // Poison only toggles on or off, so effectPoints is ignored in this case.
            case "poison":
                    if (whoseTag == "Player") 
                    {
                        tagObject.GetComponent<CollidePlayer> ().playerInfo.ChangeCurrentPoisonEffect (effectIsApplied);
                    } 
                    else 
                    {
                        tagObject.GetComponent<NPCClientSide> ().charInfo.ChangeCurrentPoisonEffect (effectIsApplied);
                    }
            break;

            case "sleep":
                if (whoseTag == "Player") 
                {
                    // Sleep carries a points value only when it is applied; removing it always
                    // passes 0, whatever effectPoints was.
                    if (effectIsApplied)
                    {
						tagObject.GetComponent<CollidePlayer>().playerInfo.ChangeCurrentSleepEffect(effectIsApplied, effectPoints);
                    }
                    else
                    {
						tagObject.GetComponent<CollidePlayer>().playerInfo.ChangeCurrentSleepEffect(effectIsApplied, 0);
                    }
                }
                else if (effectIsApplied)
                {
					// Any non-"Player" tag lands here, so the object must carry an NPCClientSide
					// component.
					tagObject.GetComponent<NPCClientSide>().charInfo.ChangeCurrentSleepEffect(effectIsApplied, effectPoints);
                } 
                else 
                {
					tagObject.GetComponent<NPCClientSide>().charInfo.ChangeCurrentSleepEffect (effectIsApplied, 0);
                }
            break;
        }
    }

    //Filters out the allowable NPCs that can join in the battle
    void InParty() 
    {
        // Two passes over potentialPartyTags: the first counts the tags whose object exists and
        // reports GetInParty, and the second fills the arrays. For example, with 3 potential tags
        // of which 2 qualify, both arrays end up length 2.
        int numInParty = 0;

        for (int idx = 0; idx < potentialNumInParty; idx++) 
        {
			// FindWithTag runs twice per tag, first as the null guard and then for the lookup, so
			// a tag whose object is missing is simply skipped.
			if (GameObject.FindWithTag(potentialPartyTags[idx]) != null && GameObject.FindWithTag(potentialPartyTags[idx]).GetComponent<NPCClientSide>().charInfo.GetInParty()){
                numInParty++;
            }
        }

        Debug.Log("numInParty: " + numInParty);
        // The resize has to happen before the second pass, or the writes at
        // partyMember[numInParty] would run past the array's end.
        Array.Resize(ref partyMember, numInParty);      //Fix the size of the party
        Array.Resize(ref currentPartyTags, numInParty);

        // The counter is reused as the write index for the second pass, so it must restart at
        // zero.
        numInParty = 0;

        for (int i = 0; i < potentialNumInParty; i++) 
        {		
			if(GameObject.FindWithTag(potentialPartyTags[i]) != null && GameObject.FindWithTag(potentialPartyTags[i]).GetComponent<NPCClientSide>().charInfo.GetInParty())
			{
                partyMember[numInParty] = GameObject.FindWithTag(potentialPartyTags[i]);    //Make array of who's in the party
                currentPartyTags[numInParty] = potentialPartyTags[i];                              

                Debug.Log("party member " + numInParty + ": " + partyMember[numInParty].tag);
                numInParty++;
            }
        }
    }

    /// <summary>
    /// Fills allEnemies and currentEnemyTags with a fixed roster chosen by the encountered enemy's
    /// tag. Tags that do not start with "e", or whose group is not listed, leave both arrays and
    /// fleeable unchanged.
    /// </summary>
    void InEnemyGroup(string enemyTag) 
    {
        //If it's an enemy group
        if(enemyTag.Substring(0,1) == "e")
        {
            // Drops the last character to get the group name, so "eWolf2" becomes "eWolf" and
            // "ePlainMan1" becomes "ePlainMan". enemyTag must be non-empty, because Substring(0,1)
            // throws on an empty string.
            switch(enemyTag.Substring(0,enemyTag.Length - 1))
            {
                case "ePlainMan":

                    Array.Resize(ref allEnemies, 2);                      //Change size of allEnemies gameobject array
                    Array.Resize(ref currentEnemyTags, 2);                //Change size of currentEnemiesTags to just hold two indices
                    
                    // The plain-man group is stored with number 2 at index 0 and number 1 at index
                    // 1, so array order does not follow tag numbering here.
                    allEnemies[0] = GameObject.FindWithTag("ePlainMan2");
                    currentEnemyTags[0] =  "ePlainMan2";  
                    Debug.Log ("enemy member " + allEnemies[0].tag);
                    
                    allEnemies[1] = GameObject.FindWithTag("ePlainMan1");
                    currentEnemyTags[1] =  "ePlainMan1";                     
                    Debug.Log ("enemy member " + allEnemies[1].tag);
                    // Both listed groups mark the battle as one the party cannot flee;
                    // CheckFleeable reports this value.
                    fleeable = false;
                    break;

                case "eWolf":

                    Array.Resize(ref allEnemies, 3);                      //Change size of allEnemies gameobject array
                    Array.Resize(ref currentEnemyTags, 3);                //Change size of currentEnemiesTags to just hold three indices
                    
                    allEnemies[0] = GameObject.FindWithTag("eWolf1");
                    currentEnemyTags[0] = "eWolf1";                  //sets wolfling 1 tag to currentEnemyTags[0]
                    Debug.Log ("enemy member " + allEnemies[0].tag);
                    
                    allEnemies[1] = GameObject.FindWithTag("eWolf2");
                    currentEnemyTags[1] = "eWolf2";              //sets wolfling 2 tag to currentEnemyTags[1]
                    Debug.Log ("enemy member " + allEnemies[1].tag);

                    allEnemies[2] = GameObject.FindWithTag("eWolf3");
                    currentEnemyTags[2] = "eWolf3";                  //sets wolfling 3 tag to currentEnemyTags[2]
                    Debug.Log ("enemy member " + allEnemies[2].tag);
                    fleeable = false;
                    break;


            }

        }

    }

    /// <summary>
    /// Casts a ray from tempGO toward a point above tempAttackObj's origin and returns false only
    /// when the first hit within range is something other than the target or the object named
    /// "Land". Both parameters are passed by ref but are only read.
    /// </summary>
    public bool LineOfSight(float range, ref GameObject tempAttackObj, ref GameObject tempGO) 
    {

        if (tempAttackObj.tag == "Player") 
        {
            // For the player the ray aims at half the capsule height, which is roughly the body's
            // middle.
            rayDirection = new Vector3(tempAttackObj.transform.position.x, tempAttackObj.transform.position.y + 0.5f * tempAttackObj.GetComponent<CapsuleCollider>().height, tempAttackObj.transform.position.z) - tempGO.transform.position; 
        } 
        else 
        {
            // Other characters are aimed at the full capsule height above their origin.
            rayDirection = new Vector3(tempAttackObj.transform.position.x, tempAttackObj.transform.position.y + tempAttackObj.GetComponent<CapsuleCollider>().height, tempAttackObj.transform.position.z) - tempGO.transform.position;
        }
        
        RaycastHit hit;
        bool hasSight = true;
        bool blocked = false;
        Debug.DrawRay(tempGO.transform.position, rayDirection, Color.green, 5.0f);
       
        // lyrmsk limits which layers the ray can hit, and range caps its length; callers pass the
        // distance to the target.
        if (Physics.Raycast(tempGO.transform.position, rayDirection, out hit, range, lyrmsk)) 
        {
            Debug.Log("hit: " + hit.collider.gameObject.name);
            // Objects are compared by name, so any other object sharing the target's name also
            // counts as a clear line.
            if (hit.collider.gameObject.name != tempAttackObj.name && hit.collider.gameObject.name != "Land" )
            {
                hasSight = false;
                
                Debug.Log("no line of sight!");
            } 
        } 
        else 
        {
           // A ray that hits nothing within range leaves hasSight true, so an empty path counts as
           // visible.
           Debug.Log("raycast missed everything!");
        }

        return hasSight;

	}

    /// <summary>
    /// Both obstacle methods forward a grid cell to bfs. ResetBattleClass replaces bfs with a new
    /// 8-by-8 instance, so cells set here do not carry over into it.
    /// </summary>
    public void TurnOffObstacle(int offX, int offZ) 
	{
		bfs.SetObstacle(offX, offZ, false);
	}

	public void TurnOnObstacle(int onX, int onZ) 
	{
		bfs.SetObstacle(onX, onZ, true);
	}

    /// <summary>
    /// HP of zero or below counts as dead. The player is read through the cached playerChar field,
    /// and every other tag through a scene lookup that must find an object.
    /// </summary>
    public bool IsStillAlive(string whoseTag) 
    {
        bool stillAlive = true; 

        Debug.Log("tag for living is " + whoseTag);

        if (whoseTag == "Player") 
        {
            Debug.Log(playerChar.GetComponent<CollidePlayer>().playerInfo.GetCurrentHP());
            if (playerChar.GetComponent<CollidePlayer>().playerInfo.GetCurrentHP() <= 0) 
            {
                stillAlive = false;
            }
        } 
        else 
        {
            if (GameObject.FindWithTag(whoseTag).GetComponent<NPCClientSide>().charInfo.GetCurrentHP() <= 0) 
            {
                stillAlive = false;
            }
        }

        return stillAlive;
    }

    /* Change personality traits */

    //If it's a True change, set posChange to true and ChangeAmount greater than 0
    public void ChangeHatred(string TagChar, string NameOpponent, int ChangeAmount, bool posChange)
    {
        // Each iteration nudges the opponent-specific values by one call, so ChangeAmount of 3
        // means three rounds of calls, and zero or a negative amount changes nothing.
        for(int i = 0; i < ChangeAmount; i++)
        {
            GameObject.FindWithTag(TagChar).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(NameOpponent, "anger", posChange);
            Debug.Log("Changed Anger!");
            // Kindness moves opposite to anger and jealousy, so a positive change raises hatred on
            // both sides of the ReturnResultHatred formula.
            GameObject.FindWithTag(TagChar).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(NameOpponent, "kind", !posChange);
            Debug.Log("Changed Kind!");
            GameObject.FindWithTag(TagChar).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(NameOpponent, "jealousy", posChange);
            Debug.Log("Changed Jealousy!");
       }
    }

    //If it's a True change, set toChange to true
    public float ReturnResultHatred(string TagChar, string NameOpponent, bool toChange = false)
    {
        // Each call passes toChange and true through to AIReturnResult; only the anger, kind and
        // jealousy results feed the score.
        int anger =  GameObject.FindWithTag(TagChar).GetComponent<NPCClientSide>().myAICharInfo.AIReturnResult(NameOpponent, "anger", toChange, true);
        int kind = GameObject.FindWithTag(TagChar).GetComponent<NPCClientSide>().myAICharInfo.AIReturnResult(NameOpponent, "kind", toChange, true);
        float jealous = .5f * GameObject.FindWithTag(TagChar).GetComponent<NPCClientSide>().myAICharInfo.AIReturnResult(NameOpponent, "jealousy", toChange, true);

        // Score is anger minus kindness plus half of jealousy. For example, anger 3, kind 1 and
        // jealousy 2 give 3 - 1 + 1 = 3.
        float total = anger - kind + jealous;
        return total;
    }

    public void ChangeFear(string TagChar, string NameOpponent, int ChangeAmount, bool posChange)
    {
        // Anxiety moves with posChange and intimidating moves against it, mirroring how the fear
        // score subtracts one from the other.
        for(int i = 0; i < ChangeAmount; i++)
        {
            GameObject.FindWithTag(TagChar).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(NameOpponent, "anxiety", posChange);
            Debug.Log("Changed Anxiety!");
            GameObject.FindWithTag(TagChar).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(NameOpponent, "intimidating", !posChange);
            Debug.Log("Changed Intimidating!");
        }
    }

    //send NameOpponent = "Player" or "Player" party
    public float ReturnResultFear(string TagChar, string NameOpponent)
    {
        int anxiety =  GameObject.FindWithTag(TagChar).GetComponent<NPCClientSide>().myAICharInfo.AIReturnResult(NameOpponent, "anxiety", false, true);
        int intimidating = GameObject.FindWithTag(TagChar).GetComponent<NPCClientSide>().myAICharInfo.AIReturnResult(NameOpponent, "intimidating", false, true);

        // Integer subtraction happens before the float conversion; anxiety 4 and intimidating 1
        // give 3.
        float total = anxiety - intimidating;
        Debug.Log("returning fear result: " + total);
        return total;
    }

    //Changes personality type and result
    public void ChangeHappy(string TagChar, string NameOpponent, int ChangeAmount, bool posChange)
    {
        // Only happiness is changed, once per loop; GotSomethingToSay reads it when the healer
        // heals.
        for(int i = 0; i < ChangeAmount; i++)
        {
            GameObject.FindWithTag(TagChar).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(NameOpponent, "happiness", posChange);
            Debug.Log("Changed Happiness!");
        }        
    }

    //Changes personality type: the effects are the SceneDirector's
    public void ChangePersonality(string whichEffect, string NPCTag)
    {
        // Pure pass-through to the static SceneDirector method, so effect names such as
        // "plusAngerDisrespect" are interpreted there.
        SceneDirector.ChangePersonality(whichEffect, NPCTag);
    }

    public static bool IsOdd(int value)
    {
        // A C# remainder keeps the sign of the dividend, so -3 % 2 is -1; testing != 0 rather than
        // == 1 makes negative odd values return true.
        return value % 2 != 0;
    }

    public void ResetDatabase()
    {
        // Both resets go through the shared battleAICI object, clearing personalities first and
        // then the player's effects.
        battleAICI.resetPersonalities();
        battleAICI.resetPlayerEffects();

        Debug.Log("Reset!");
    }


    /// <summary>
    /// Coroutine that moves and turns a transform from a start pose to an end pose over about time
    /// seconds, holding moving true while it runs so other code can tell a camera move is in
    /// progress.
    /// </summary>
    IEnumerator MoveCam(Transform thisTransform, Vector3 startPos, Vector3 endPos, Quaternion startRot, Quaternion endRot, float time) 
    {
        moving = true;
        float i = 0.0f;
        float rate = 1.0f / time;

        while (i < 1) 
        {
            // Progress advances by the fraction of the duration that one frame covers; with time 2
            // at 60 frames per second that is about 1/120 per frame, so the loop runs for about
            // 120 frames.
            i += Time.deltaTime * rate;
            // Vector3.Lerp and Quaternion.Slerp clamp t to 0..1, so an overshoot on the last frame
            // still lands exactly on the end pose.
            thisTransform.position = Vector3.Lerp (startPos, endPos, i);
            thisTransform.rotation = Quaternion.Slerp (startRot, endRot, i);
            // Yields once per frame so the move is spread over rendering frames instead of
            // finishing at once.
            yield return 0;
        }
        moving = false;
        
    }

     IEnumerator MoveCamEnemy(Transform thisTransform, Vector3 startPos, Vector3 endPos, Quaternion startRot, Quaternion endRot, float time) 
    {
        moving = true;
        float i = 0.0f;
        float rate = 1.0f / time;

        while (i < 1) 
        {
            i += Time.deltaTime * rate;
            thisTransform.position = Vector3.Lerp (startPos, endPos, i);
            thisTransform.rotation = Quaternion.Slerp (startRot, endRot, i);
            yield return 0;
        }
        moving = false;
        Debug.Log("coming from MoveCamEnemy");
        // The enemy's turn begins only after the camera has arrived, using the tag at the current
        // position in the turn order.
        EnemyAI(keyTurnArray[myTurn]);
        
    }

    public void ChangeNumLinesText(int numLines) 
    {
        numLinesText = numLines;
    }

    /// <summary>
    /// Picks a line for a speaker tag and a situation in extraInfo, sometimes shifting personality
    /// or hatred as a side effect. It returns an empty string when nothing matches.
    /// </summary>
    public string GotSomethingToSay(string whichCharTag, string extraInfo = "", string extraTag = "")
    {
        string moreToSay = string.Empty;
        switch(whichCharTag)
        {
            case "pFighter":
				
				// firstTimeThrough index 0 to 3 maps to fighter, healer, thief and bard; each
				// opening line plays once until ResetBattleClass re-arms the flags.
				if (firstTimeThrough[0]) 
				{
					moreToSay = "Fighter: Let me at them!";
                    firstTimeThrough[0] = false;
				}
                
                // The situation switch runs after the opening line, so a matching situation
                // overwrites that line in the same call.
                switch(extraInfo)
                {
                    case "attemptedBorrow":
                        moreToSay = "Thief: You'd have me steal our communal goods? What kind of person are you?";
					break;    
				}
			break;
				
			case "pHealer":
				
				if (firstTimeThrough[1]) 
				{
					moreToSay = "Healer: I prefer to protect.";
                    firstTimeThrough[1] = false;
				}
                
                switch(extraInfo)
                {
                	case "heal":
	                    GameObject healer = GameObject.FindWithTag(whichCharTag);
	                    int cHHappiness = healer.GetComponent<NPCClientSide>().myAICharInfo.AIReturnResult(playerName, "happiness", false, true);
	                    
	                    // With no other recipient the second value stays at 2, the level that
	                    // counts as neither unhappy nor happy in the checks below.
	                    int extTHappiness = 2;
	                    if((extraTag != "") && (extraTag != "pHealer"))
	                    {
	                        // "Player" maps to playerName; any other tag is looked up and replaced
	                        // by that character's name, so the object must exist.
	                        extTHappiness = healer.GetComponent<NPCClientSide>().myAICharInfo.AIReturnResult(extraTag == "Player" ? playerName : GameObject.FindWithTag(extraTag).GetComponent<NPCClientSide>().charInfo.GetName(), "happiness", false, true);
	                    }
	                    // Checks run in order: self-healing first, then either happiness below 2,
	                    // then either above 2, with 2 and 2 giving the plain line.
	                    if(extraTag == "pHealer")
	                    {
	                        moreToSay = "Healer: Healer, heal thyself!";
	                    }
	                    else if((cHHappiness < 2) || (extTHappiness < 2))
	                    {
	                        // A low value wins over a high one; happiness 3 toward the player with
	                        // 1 toward the target still gives this grudging line.
	                        moreToSay = "Healer: Yeah fine, I'll heal you ...";
	                    }
	                    else if((cHHappiness > 2) || (extTHappiness > 2))
	                    {
	                        moreToSay = "Healer: Tee-hee -x  Leave it to me!";
	                    }
	                    else
	                    {
	                        moreToSay = "Healer: Feel better!";
	                    }
                	break;
				
					case "hate":
						switch(extraTag) 
						{
							case "healing":
								moreToSay = "Healer: Let's see if you can heal yourself.";
							break;	
								
							case "attacking":
								moreToSay = "Healer: No way. Fight your own battles.";
							break;	
						}
					break;
					
					case "moveForward":
	                    // A hatred score below 1 says nothing; 1 or more makes the healer protest
	                    // and changes the healer's personality.
	                    float checkHatred = ReturnResultHatred(whichCharTag, "Player");
	                    
						if(checkHatred < 1){}
	                    else 
						{
	                        ChangePersonality("plusAngerDisrespect", "pHealer");  /* Changes personality type */
	                        moreToSay = "Healer: I said, <i>I <b>prefer</b> to protect.</i>";
	                    }
					break;	
						
					case "baseAttack":
	                    // Thresholds split the score three ways: below -1 is eager, -1 up to below
	                    // 1 is reluctant, and 1 or more complains and raises hatred by one more
	                    // step.
	                    checkHatred = ReturnResultHatred(whichCharTag, "Player");
	                    if(checkHatred < -1)
	                    {
	                        moreToSay = "Healer: For you, I'll fight.";
	                    }
	                    else if(checkHatred < 1)
	                    {
	                        moreToSay = "Healer: All right, but I'd better not get hurt.";
	                    }
	                    else
	                    {
	                        moreToSay = "Healer: But, my beautiful new cape!  It'll get ruined!!";
	                        ChangeHatred(whichCharTag, "Player", 1, true);
	                    }
						// When the battle came from the SD1Script scene, the scene director is
						// told the healer fought, whatever line was chosen.
						if (btlFrom == "SD1Script") GameObject.Find ("SceneDirector").GetComponent<SceneDirector> ().HFought (true);
					break;
						
					case "attacked":
						moreToSay = "Healer: I got singed!  This is YOUR fault!";
                        // Being hit raises the healer's hatred toward the player by one step,
                        // which later feeds the moveForward and baseAttack checks.
                        ChangeHatred(whichCharTag, "Player", 1, true);
					break;
					
					case "attemptedBorrow":
                        ChangePersonality("minuRespect", "pThief");  /* Changes personality type */
						moreToSay = "Thief: You'd have me steal our communal goods? What kind of person are you?";  //Thief
					break;	
				}
			break;	
				
			case "pThief":
				
				if (firstTimeThrough[2]) 
				{
					moreToSay = "Thief: Hey, I like it hot.  Bring on the heat!";
                    firstTimeThrough[2] = false;
				}
                
                switch(extraInfo)
                {
					case "spedUp":
						moreToSay = "Thief: Speedin' things up!";
					break;
					
					case "slowedDown":
						moreToSay = "Thief: Feeling so ... slow.";
					break;
				
					case "attemptedBorrow":
                        ChangePersonality("minuRespect", "pThief");  /* Changes personality type */
						moreToSay = "Thief: You'd have me steal our communal goods? What kind of person are you?";  
					break;	
					
					case "borrowFromSelf":
                        ChangePersonality("minuRespect", "pThief");  /* Changes personality type */
						moreToSay = "Thief: Really? Taking from one hand and giving to the other?";  //Thief
					break;	
						
					case "borrowedItem":
						moreToSay = "Thief: Let me relieve you of that ...";
					break;	

					case "hate":
						moreToSay = "Thief: I don't believe I wish to do that.";
					break;	
				}
			break;	
				
			case "pBard":
				
				if (firstTimeThrough[3]) 
				{
					moreToSay = "Bard: I don't love fighting ... but if I have to ... Let the music slay!";
                    firstTimeThrough[3] = false;
				}
                
                switch(extraInfo)
                {
					case "attemptedBorrow":
                        ChangePersonality("minuRespect", "pThief");  /* Changes personality type */
						moreToSay = "Thief: You'd have me steal our communal goods? What kind of person are you?";  //Bard
					break;	
						
					case "hate":
						moreToSay = "Bard: That's not a song I wish to sing.";
					break;	
				}
			break;	
				
			case "Player":
				// For the player the line depends on the Player object's name, and these name
				// cases are case-sensitive.
				string playerCharName = GameObject.FindWithTag("Player").name;
				switch(playerCharName)
                {
					case "fighter":
						switch(extraInfo)
						{
							case "attemptedBorrow": 
								moreToSay = "[Inner voice] You'd have me steal our communal goods? What am I coming to?";
							break;	
						}
					break;
					
					case "Healer":
						switch(extraInfo)
						{
							case "attemptedBorrow": 
								moreToSay = "[Inner voice] You'd have me steal our communal goods? What am I coming to?";
							break;	
						}
					break;
					
					case "Thief":
						switch(extraInfo)
						{
							case "attemptedBorrow": 
								moreToSay = "[Inner voice] Really? Trying to steal from myself? I must've lost my mind!";
							break;	
						}
					break;
					
					case "Bard":
						switch(extraInfo)
						{
							case "attemptedBorrow": 
								moreToSay = "[Inner voice] You'd have me steal our communal goods? What am I coming to?";
							break;	
						}
					break;
				}
			break;	
		}
		
		// Falls through to string.Empty when no case set a line, so callers receive an empty
		// string rather than null.
		return moreToSay;
        
        
         
    }

    public void BattleWith(string whoWith) 
    {
        // Only stores and logs the opponent; nothing in these helpers reads battleWith except
        // ResetBattleClass, which clears it.
        battleWith = whoWith;
        Debug.Log("battleWith: " + battleWith);
    }

    /// <summary>
    /// Returns per-battle fields to their starting values between battles and deactivates both
    /// battle cameras; the party, enemy arrays and fleeable are left as they are.
    /// </summary>
    public void ResetBattleClass() 
    {
        myCurrentTarget = string.Empty;                                     //Holds who will be this enemy's target
        myPreviousTarget = string.Empty;                                    //After this enemy target has shown who the target is, set previous to the current target
        tinyPlayerAttackOn = false;                                         //If a tiny attack on a playable character is occurring
        timer = 0;                                                          //For a game clock timer (not being used currently)
		
		canMove = true;
		
        gridView = false;                                                   //If displaying the 2-D grid pvc battle layout
        personalView = false;                                               //If displaying the 2-D grid personality battle layout 
        myTurnPoints = 0;
        myMaxTurnPoints = 0;
        playerTurn = false;                                                 //If the player's turn
        battleInProgress = false;                                           //While battle is occurring this is true, else false
        endRound = false;

        // A fresh 8-by-8 search grid replaces the old one, discarding obstacle cells set through
        // TurnOnObstacle.
        bfs = new BestFirstSearch(8, 8);										//Recalculated the shortest path
        roundH = 0;                                                         //The current round of battle
        roundT = 0;                                                         //The total amount of battle rounds that has occurred

        moving = false;                                                     //Determines if the cameras should be switching (class moving)
        tagReason = string.Empty;

        // Re-arms all four opening lines so each party member speaks its first line again in the
        // next battle.
        firstTimeThrough = new bool[4]{true, true, true, true};             //Tracks if the party member has spoken for the FIRST time
        numLinesText = 0;                                                   //Holds how many lines there are in the speech bubble TextArea
        battleWith = string.Empty;
   
        audioVolume = 0;
        volumeOn = false;
	
		
		// Both battle cameras must already be assigned, since SetActive is called on them
		// unconditionally.
		battleCam1.SetActive(false);
		battleCam2.SetActive(false);
		
        Debug.Log("ResetBattleIcons has run!");
    }

    /// <summary>
    /// Reports the flag InEnemyGroup sets.
    /// </summary>
    public bool CheckFleeable() 
    {
        return fleeable;
    }

   //Find which character in the game is closest to the main (aggressive) character
    public string FindClosestTarget(GameObject tempGO) 
    {
        // Picks the nearest target tempGO can see that is alive and not in wontFight or
        // afraidToFight, checking the player first and then each party member. It returns the
        // chosen tag, or an empty string when nobody qualifies.
        string closestTag = string.Empty;
        float closestDistance = 100.0f;     //starting value
        float otherDistance = 100.0f;
        plyrDistance = 100.0f;            //play character priority position
		
		Array.Resize(ref partyDistance, currentPartyTags.Length);

        // The player's distance is the first baseline even when the player is not chosen; an empty
        // closestTag still lets any eligible member win.
        closestDistance = Vector3.Distance(GameObject.FindWithTag("Player").transform.position, tempGO.transform.position);

        bool hasLofSight = LineOfSight(closestDistance, ref playerChar, ref tempGO);
        Debug.Log(playerChar.tag + " is " + closestDistance + " and LOS: " + hasLofSight);
        // Eligible means visible, alive and not listed in wontFight. A visible player who is
        // afraid to fight is skipped but resets alreadySaid.
        if (hasLofSight && IsStillAlive(playerChar.tag) && !wontFight.Exists(s => s == playerChar.tag))
        {
            if (!afraidToFight.Contains(playerChar.tag))
            {
                closestTag = "Player";
                plyrDistance = closestDistance;
            }
            else
            {
                alreadySaid = false;
            }
        }
        else
        {
            closestTag = string.Empty;
        }
        
        for (int i = 0; i < currentPartyTags.Length; i++) 
        {
            hasLofSight = false;

            otherDistance = Vector3.Distance(partyMember[i].transform.position, tempGO.transform.position);
            hasLofSight = LineOfSight(otherDistance, ref partyMember[i], ref tempGO);
            Debug.Log(partyMember[i].tag + " is " + otherDistance + " and LOS: " + hasLofSight);
            if (hasLofSight && IsStillAlive(partyMember[i].tag) && !wontFight.Exists(s => s == partyMember[i].tag))
            {
                // partyDistance is index-aligned with partyMember and currentPartyTags, so InParty
                // must have run before this loop.
                partyDistance[i] = otherDistance;
                // Example: the player at 5 without sight leaves the tag empty, member A at 7 is
                // taken because the tag is empty, then member B at 6 wins because 6 < 7.
                if (otherDistance < closestDistance || closestTag == string.Empty)
                {
                    if (!afraidToFight.Contains(partyMember[i].tag))
                    {
                       closestDistance = otherDistance;
                        closestTag = partyMember[i].tag;
                    }
                    else
                    {
                        alreadySaid = false;
                    }
                }
            }

        }

        // Returns "Player", a party tag or string.Empty; plyrDistance keeps 100 unless the player
        // was chosen.
        return closestTag;
    }

    //Apply damage to player or enemy and play associated animation
    public void DoSomeDamage(GameObject tempGO, GameObject tempAttackObj, int weaponIndex, ref bool attacked) 
    {
        // Damage comes from the attacker tempGO's weapon at weaponIndex, and the victim is
        // whatever tag is in myCurrentTarget.
        int weaponDamage = tempGO.GetComponent<NPCClientSide>().charInfo.GetWeaponDamage(weaponIndex);
        int hpAfterAttack = 0;
        string weaponEffect = "";

        if (myCurrentTarget == "Player") 
        {
            hpAfterAttack = playerChar.GetComponent<CollidePlayer>().playerInfo.GetCurrentHP();
            weaponEffect = tempGO.GetComponent<NPCClientSide>().charInfo.GetWeaponEffect(weaponIndex);
            // HP is not clamped, so 10 HP hit for 14 is stored as -4, which IsStillAlive still
            // treats as dead.
            hpAfterAttack -= weaponDamage;
            playerChar.GetComponent<CollidePlayer>().playerInfo.ChangeCurrentHP(hpAfterAttack);
        } 
        else 
        {

            hpAfterAttack = tempAttackObj.GetComponent<NPCClientSide>().charInfo.GetCurrentHP();
            weaponEffect = tempGO.GetComponent<NPCClientSide>().charInfo.GetWeaponEffect(weaponIndex);
            hpAfterAttack -= weaponDamage;
            tempAttackObj.GetComponent<NPCClientSide>().charInfo.ChangeCurrentHP(hpAfterAttack); 
        }

		// On a kill the body's grid position is saved and a death animation flag is set on the
		// target.
		if(hpAfterAttack <= 0)
		{
			Vector3 killPos;
			if(myCurrentTarget == "Player")
			{
				Vector2 deadPlayer = gameObject.GetComponent<DrawBattleIcons>().myGamePosition("Player", "Player");	
				// The x and z of the saved position come from the battle grid position, and y is
				// kept from the object's current height.
				killPos = new Vector3(deadPlayer.x, playerChar.transform.position.y, deadPlayer.y);
				playerChar.GetComponent<CollidePlayer>().playerInfo.ChangeMyPosBeforeDieing(killPos);			//Save the dead bodies position
				GameObject.FindWithTag(myCurrentTarget).GetComponent<Animator>().SetBool("DieStayDown", true); 
			}
			else if(myCurrentTarget.Substring(0,1) != "e")
			{
				Vector2 deadParty = gameObject.GetComponent<DrawBattleIcons>().myGamePosition(myCurrentTarget, "Party");
				killPos = new Vector3(deadParty.x, tempAttackObj.transform.position.y, deadParty.y);
				tempAttackObj.GetComponent<NPCClientSide>().charInfo.ChangeMyPosBeforeDieing(killPos);
				GameObject.FindWithTag(myCurrentTarget).GetComponent<Animator>().SetBool("DieStayDown", true); 
			}
			else
			{
				Vector2 deadEnemy = gameObject.GetComponent<DrawBattleIcons>().myGamePosition(myCurrentTarget, "Enemy");
				killPos = new Vector3(deadEnemy.x, tempAttackObj.transform.position.y, deadEnemy.y);
				tempAttackObj.GetComponent<NPCClientSide>().charInfo.ChangeMyPosBeforeDieing(killPos);
				// Tags starting with "e" are enemies and use the "DieWolfling" animator flag
				// instead of "DieStayDown".
				GameObject.FindWithTag(myCurrentTarget).GetComponent<Animator>().SetBool("DieWolfling", true); 
			}
			
			Debug.Log("found position as killed: " + killPos);
		}

        if (weaponEffect != "none") 
        {
            // Effects are applied with 0 points, so a sleep effect from a weapon carries no points
            // value.
            SetStatusEffects(myCurrentTarget, weaponEffect, true, 0);
        }

		Debug.Log("6630 attack");
		// The popup gets the damage as a negative number, so 4 damage shows as -4.
		playerChar.GetComponent<DrawBattleIcons>().StartTinyAttack(-weaponDamage, myCurrentTarget, "Attacked!", true);
		// Reports the hit back through the ref parameter.
		attacked = true;
		
		if(myCurrentTarget != "Player"){
			// Non-player targets react through GotSomethingToSay with "attacked"; the line depends
			// on the tag and may be empty or an opening line.
			playerChar.GetComponent<DrawBattleIcons>().AddSidebarText(GotSomethingToSay(myCurrentTarget, "attacked"), myCurrentTarget);
		}

        Debug.Log("ATTACK! with weapon does " + weaponDamage + " points damage");
    }


    //Play a certain particle animation based upon what it currently enemyTag row position shows
    public GameObject PlayParticleAnimation(GameObject particleObject, string enemyTag, string spellName = "") 
    {
        // Each call makes a new copy of the prefab, and nothing here destroys it, so the returned
        // object stays in the scene.
        GameObject currentParticle = (GameObject)Instantiate(particleObject);                                               //Instantiate the prepared gameObject (for use later)

		// The heal effect sits half a unit higher and is turned 90 degrees about z; every other
		// spell uses the plain offset below.
		if (spellName == "Small Heal") 
		{
			currentParticle.transform.position = (GameObject.FindWithTag(enemyTag).transform).collider.bounds.center + 0.2f * Vector3.forward + 0.5f * Vector3.up;
			currentParticle.transform.Rotate(0.0f,0.0f,90.0f);
		} 
		else 
		{
			// Placed at the center of the tagged object's collider bounds, nudged 0.2 forward in
			// world space.
			currentParticle.transform.position = (GameObject.FindWithTag(enemyTag).transform).collider.bounds.center + 0.2f * Vector3.forward; 
		}
       
         
         currentParticle.SetActive(true);                                                                                    //Turn on the gameObject in the scene
          
         // Only direct children are activated; deeper descendants keep their own active state.
         for (int i = 0; i < currentParticle.transform.childCount; i++) 
         {
              currentParticle.transform.GetChild(i).gameObject.SetActive(true);                                               //Turn on the particle child (hierachy) - if there are any
         }
      
         ParticleSystem particleSyst = currentParticle.GetComponent<ParticleSystem>();                                       //Get this particle animation's system
      
         if (particleSyst != null && particleSyst.loop) 
         {

         } 

         // Returns the instance so the caller can control or remove it later.
         return currentParticle;

    }

}
