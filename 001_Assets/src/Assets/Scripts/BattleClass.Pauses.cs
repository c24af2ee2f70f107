/*
 * Coroutines that stage the battle's timed pauses: a close-up camera on the caster during a spell
 * or item, the particles and sounds after an action, the cleanup when a battle ends, and the
 * poison tick and new turn order at the end of each round. The spell and item coroutines hide
 * combatants standing between the caster and the close-up camera, aim battleCam2, hold the
 * caster's animator bool for a fixed wait, then show those combatants again and apply the action's
 * cost. Both then start PauseForPlayerAttack, which plays the effect and hands control to
 * TurnChanger(myTurn). PauseForRoundEnd rebuilds keyTurnArray and valueTurnArray and calls
 * TurnChanger(0). All of them read and write fields shared across the partial class, mainly
 * keyTurnArray, myTurn, myTurnPoints and the terrain raycast fields.
 */
using UnityEngine;
using System;
using System.Collections;
using TaiPE_Lib;
using System.Xml.Serialization;

public partial class BattleClass : MonoBehaviour
{
	/// <summary>
	/// Frames the combatant at keyTurnArray[myTurn] with battleCam2 and plays the spell animation
	/// on the object tagged myTag for three seconds. It then starts the tiny attack display for
	/// currentSpellEffectPoints on enemyTag, takes currentSpellMPCost from the caster's MP, spends
	/// one turn point and chains into PauseForPlayerAttack for the spell's particles.
	/// </summary>
	private IEnumerator PauseForPlayerSpellAnimation(string spellName, string myTag, string enemyTag, string whatHappened, string effect)
	{ //Spell attacks, heals, or damages enemy in front of the player
		//caster camera
		GameObject tempCaster = GameObject.FindWithTag(keyTurnArray[myTurn]);
		// The camera sits 2 units toward -x, 2 units toward +z and 0.2 units above the caster. For
		// example, a caster at (5, 0, 5) gives a camera at (3, 0.2, 7).
		Vector3 tempPositionC = new Vector3(tempCaster.transform.position.x - 2f, tempCaster.transform.position.y + 0.2f, tempCaster.transform.position.z + 2f);
		Debug.Log("caster: " + tempCaster.transform.position + "; camera: " + tempPositionC);
		this.gameObject.GetComponent<DrawBattleIcons>().TurnOnOffInWorldIcons(false);
		this.gameObject.GetComponent<DrawBattleIcons>().ActivatingAllLights(false);
		GameObject tempPlayer = GameObject.FindWithTag("Player");
		// A combatant is hidden when its x lies between the camera x and the caster x plus 0.2,
		// and its z lies between the caster z minus 0.2 and the camera z. With the caster at (5,
		// 0, 5), a combatant at (4, 0, 6) is hidden, but one at (6, 0, 6) is not, because 6
		// exceeds 5.2. The player is skipped when the player is the caster.
		if(keyTurnArray[myTurn] != "Player")
		{
			//player
			Debug.Log("Player pos: " + tempPlayer.transform.position);
			if(tempPlayer.transform.position.x >= tempPositionC.x)
			{
				if(tempPlayer.transform.position.x <= tempCaster.transform.position.x + 0.2f)
				{
					if(tempPlayer.transform.position.z <= tempPositionC.z)
					{
						if(tempPlayer.transform.position.z >= tempCaster.transform.position.z - 0.2f)
						{
							this.gameObject.GetComponent<DrawBattleIcons>().RenderersOnOff(tempPlayer, false);
						}
					}
				}
			}
		}
		//party
		for(int i = 0; i < currentPartyTags.Length; i++)
		{
			// The caster's own tag is skipped in this loop, so its renderers stay on for the
			// close-up.
			if(keyTurnArray[myTurn] != currentPartyTags[i])
			{
				tempPlayer = GameObject.FindWithTag(currentPartyTags[i]);
				Debug.Log(currentPartyTags[i] + " pos: " + tempPlayer.transform.position);
				if(tempPlayer.transform.position.x >= tempPositionC.x)
				{
					if(tempPlayer.transform.position.x <= tempCaster.transform.position.x + 0.2f)
					{
						if(tempPlayer.transform.position.z <= tempPositionC.z)
						{
							if(tempPlayer.transform.position.z >= tempCaster.transform.position.z - 0.2f)
							{
								this.gameObject.GetComponent<DrawBattleIcons>().RenderersOnOff(tempPlayer, false);
							}
						}
					}
				}
			}
		}
		//enemies
		for(int i = 0; i < currentEnemyTags.Length; i++)
		{
			if(keyTurnArray[myTurn] != currentEnemyTags[i])
			{
				tempPlayer = GameObject.FindWithTag(currentEnemyTags[i]);
				Debug.Log(currentEnemyTags[i] + " pos: " + tempPlayer.transform.position);
				if(tempPlayer.transform.position.x >= tempPositionC.x)
				{
					if(tempPlayer.transform.position.x <= tempCaster.transform.position.x + 0.2f)
					{
						if(tempPlayer.transform.position.z <= tempPositionC.z)
						{
							if(tempPlayer.transform.position.z >= tempCaster.transform.position.z - 0.2f)
							{
								this.gameObject.GetComponent<DrawBattleIcons>().RenderersOnOff(tempPlayer, false);
							}
						}
					}
				}
			}
		}
		// A ray cast straight down from height 50, at the camera's x and z and against MouseMask,
		// finds the ground under the camera. The result is kept in the shared fields terrainHit
		// and terrainHeight.
		Physics.Raycast(new Vector3(tempCaster.transform.position.x - 2f, 50, tempCaster.transform.position.z + 2f), Vector3.down, out terrainHit, 100f, MouseMask);
		terrainHeight = terrainHit.point.y;
		// This keeps the camera at least 0.3 above the ground. With the ground at 1.0 and a camera
		// y of 0.2, the camera is raised to 1.3. Only y changes, so the hide and show tests, which
		// use x and z, are not affected.
		if (tempPositionC.y < (terrainHeight + 0.3f))
		{
			tempPositionC.y = terrainHeight + 0.3f;
		}
		battleCam2.transform.position = tempPositionC;
		// The camera looks at the top of the caster's capsule: its position plus the
		// CapsuleCollider height on y.
		battleCam2.transform.rotation = Quaternion.LookRotation(new Vector3(tempCaster.transform.position.x, tempCaster.transform.position.y + tempCaster.GetComponent<CapsuleCollider>().height, tempCaster.transform.position.z) - battleCam2.transform.position);
		battleCam2.SetActive(true);
		//start animation for caster
		string spellAni = string.Empty;
		string spellSound = string.Empty;
		// Picks the animator bool and the sound for the cast. Spells not listed use IdleCheer and
		// pass an empty sound name.
		switch(spellName)
		{
			case "Borrow":
				spellAni = "IdleCheer";
				spellSound = "sndThiefyBorrow";
				break;
			case "Small Heal":
				spellAni = "WizardPowerUp";
				spellSound = "sndHealerHeal";
				break;
			default:
				spellAni = "IdleCheer"; //default animation is a success
				spellSound = string.Empty;
				break;
		}
		GlobalAudio.GetComponent<GlobalSounds>().PlaySounds(spellSound, true); //play sound file here
		GameObject.FindWithTag(myTag).GetComponent<Animator>().SetBool(spellAni, true);
		//wait
		yield return new WaitForSeconds(3);
		Debug.Log("" + spellName + " spell cast by " + myTag + "animated");
		// The bool set before the wait is cleared on the same object, so the caster leaves the
		// cast animation before the camera is switched off.
		GameObject.FindWithTag(myTag).GetComponent<Animator>().SetBool(spellAni, false);
		battleCam2.SetActive(false);
		// The show pass repeats the hide test with each combatant's current position. A combatant
		// hidden earlier is shown again only if it still lies inside the same x and z box.
		tempPlayer = GameObject.FindWithTag("Player");
		if(keyTurnArray[myTurn] != "Player")
		{
			//player
			if(tempPlayer.transform.position.x >= tempPositionC.x)
			{
				if(tempPlayer.transform.position.x <= tempCaster.transform.position.x + 0.2f)
				{
					if(tempPlayer.transform.position.z <= tempPositionC.z)
					{
						if(tempPlayer.transform.position.z >= tempCaster.transform.position.z - 0.2f)
						{
							this.gameObject.GetComponent<DrawBattleIcons>().RenderersOnOff(tempPlayer, true);
						}
					}
				}
			}
		}
		//party
		for(int i = 0; i < currentPartyTags.Length; i++)
		{
			if(keyTurnArray[myTurn] != currentPartyTags[i])
			{
				tempPlayer = GameObject.FindWithTag(currentPartyTags[i]);
				if(tempPlayer.transform.position.x >= tempPositionC.x)
				{
					if(tempPlayer.transform.position.x <= tempCaster.transform.position.x + 0.2f)
					{
						if(tempPlayer.transform.position.z <= tempPositionC.z)
						{
							if(tempPlayer.transform.position.z >= tempCaster.transform.position.z - 0.2f)
							{
								this.gameObject.GetComponent<DrawBattleIcons>().RenderersOnOff(tempPlayer, true);
							}
						}
					}
				}
			}
		}
		//enemies
		for(int i = 0; i < currentEnemyTags.Length; i++)
		{
			if(keyTurnArray[myTurn] != currentEnemyTags[i])
			{
				tempPlayer = GameObject.FindWithTag(currentEnemyTags[i]);
				if(tempPlayer.transform.position.x >= tempPositionC.x)
				{
					if(tempPlayer.transform.position.x <= tempCaster.transform.position.x + 0.2f)
					{
						if(tempPlayer.transform.position.z <= tempPositionC.z)
						{
							if(tempPlayer.transform.position.z >= tempCaster.transform.position.z - 0.2f)
							{
								this.gameObject.GetComponent<DrawBattleIcons>().RenderersOnOff(tempPlayer, true);
							}
						}
					}
				}
			}
		}
		this.gameObject.GetComponent<DrawBattleIcons>().ActivatingAllLights(true);
		this.gameObject.GetComponent<DrawBattleIcons>().TurnOnOffInWorldIcons(true);
		// Only the effect string "hp" passes true as the last argument of StartTinyAttack. Every
		// other value passes false.
		if(effect == "hp")
			playerChar.GetComponent<DrawBattleIcons>().StartTinyAttack(currentSpellEffectPoints, enemyTag, whatHappened, true);
		else
			playerChar.GetComponent<DrawBattleIcons>().StartTinyAttack(currentSpellEffectPoints, enemyTag, whatHappened, false);
		//adjust caster's MP
		int myMP = 0; 
		// The player's MP lives on CollidePlayer.playerInfo and every other caster's MP on
		// NPCClientSide.charInfo. The cost is subtracted with no floor here, so MP 20 with a cost
		// of 6 becomes 14.
		if(myTag == "Player")
		{
			myMP = GameObject.FindWithTag(myTag).GetComponent<CollidePlayer>().playerInfo.GetCurrentMP();
			myMP = myMP - currentSpellMPCost;
			GameObject.FindWithTag(myTag).GetComponent<CollidePlayer>().playerInfo.ChangeCurrentMP(myMP);
		}
		else
		{
			myMP = GameObject.FindWithTag(myTag).GetComponent<NPCClientSide>().charInfo.GetCurrentMP();
			myMP = myMP - currentSpellMPCost;
			GameObject.FindWithTag(myTag).GetComponent<NPCClientSide>().charInfo.ChangeCurrentMP(myMP);
		}
		// Spends one turn point. ChangeMovePoints receives the counter by reference.
		myTurnPoints--;
		ChangeMovePoints(ref myTurnPoints);
		// Passes the spell name and target so PauseForPlayerAttack can pick the spell's particles.
		// playerTag is left empty, and only the "Attack" case reads it.
		StartCoroutine(PauseForPlayerAttack(true,spellName, enemyTag));
	}

	/// <summary>
	/// Works like the spell pause but always uses the IdleThrow animation and a two-second wait. It
	/// uses currentItemEffectPoints and charges no MP. Afterwards it removes currentItemName from
	/// playerChar's availableItems and chains into PauseForPlayerAttack with no spell name.
	/// </summary>
	private IEnumerator PauseForPlayerItemAnimation(string itemName, string myTag, string enemyTag, string whatHappened, string effect)
	{ //Item used, which heals or damages enemy in front of the player
		//caster camera
		GameObject tempCaster = GameObject.FindWithTag(keyTurnArray[myTurn]);
		Vector3 tempPositionC = new Vector3(tempCaster.transform.position.x - 2f, tempCaster.transform.position.y + 0.2f, tempCaster.transform.position.z + 2f);
		Debug.Log("caster: " + tempCaster.transform.position + "; camera: " + tempPositionC);
		this.gameObject.GetComponent<DrawBattleIcons>().TurnOnOffInWorldIcons(false);
		this.gameObject.GetComponent<DrawBattleIcons>().ActivatingAllLights(false);
		GameObject tempPlayer = GameObject.FindWithTag("Player");
		if(keyTurnArray[myTurn] != "Player")
		{
			//player
			Debug.Log("Player pos: " + tempPlayer.transform.position);
			if(tempPlayer.transform.position.x >= tempPositionC.x)
			{
				if(tempPlayer.transform.position.x <= tempCaster.transform.position.x + 0.2f)
				{
					if(tempPlayer.transform.position.z <= tempPositionC.z)
					{
						if(tempPlayer.transform.position.z >= tempCaster.transform.position.z - 0.2f)
						{
							this.gameObject.GetComponent<DrawBattleIcons>().RenderersOnOff(tempPlayer, false);
						}
					}
				}
			}
		}
		//party
		for(int i = 0; i < currentPartyTags.Length; i++)
		{
			if(keyTurnArray[myTurn] != currentPartyTags[i])
			{
				tempPlayer = GameObject.FindWithTag(currentPartyTags[i]);
				Debug.Log(currentPartyTags[i] + " pos: " + tempPlayer.transform.position);
				if(tempPlayer.transform.position.x >= tempPositionC.x)
				{
					if(tempPlayer.transform.position.x <= tempCaster.transform.position.x + 0.2f)
					{
						if(tempPlayer.transform.position.z <= tempPositionC.z)
						{
							if(tempPlayer.transform.position.z >= tempCaster.transform.position.z - 0.2f)
							{
								this.gameObject.GetComponent<DrawBattleIcons>().RenderersOnOff(tempPlayer, false);
							}
						}
					}
				}
			}
		}
		//enemies
		for(int i = 0; i < currentEnemyTags.Length; i++)
		{
			if(keyTurnArray[myTurn] != currentEnemyTags[i])
			{
				tempPlayer = GameObject.FindWithTag(currentEnemyTags[i]);
				Debug.Log(currentEnemyTags[i] + " pos: " + tempPlayer.transform.position);
				if(tempPlayer.transform.position.x >= tempPositionC.x)
				{
					if(tempPlayer.transform.position.x <= tempCaster.transform.position.x + 0.2f)
					{
						if(tempPlayer.transform.position.z <= tempPositionC.z)
						{
							if(tempPlayer.transform.position.z >= tempCaster.transform.position.z - 0.2f)
							{
								this.gameObject.GetComponent<DrawBattleIcons>().RenderersOnOff(tempPlayer, false);
							}
						}
					}
				}
			}
		}
		Physics.Raycast(new Vector3(tempCaster.transform.position.x - 2f, 50, tempCaster.transform.position.z + 2f), Vector3.down, out terrainHit, 100f, MouseMask);
		terrainHeight = terrainHit.point.y;
		if (tempPositionC.y < (terrainHeight + 0.3f))
		{
			tempPositionC.y = terrainHeight + 0.3f;
		}
		battleCam2.transform.position = tempPositionC;
		battleCam2.transform.rotation = Quaternion.LookRotation(new Vector3(tempCaster.transform.position.x, tempCaster.transform.position.y + tempCaster.GetComponent<CapsuleCollider>().height, tempCaster.transform.position.z) - battleCam2.transform.position);
		battleCam2.SetActive(true);
		//start animation for caster
		string itemAni = "IdleThrow";
		string itemSound = string.Empty;
		// The item sound name is empty.
		GlobalAudio.GetComponent<GlobalSounds>().PlaySounds(itemSound, true); //play sound file here
		GameObject.FindWithTag(myTag).GetComponent<Animator>().SetBool(itemAni, true);
		//wait
		yield return new WaitForSeconds(2);
		Debug.Log("" + itemName + " item cast by " + myTag + "animated");
		GameObject.FindWithTag(myTag).GetComponent<Animator>().SetBool(itemAni, false);
		battleCam2.SetActive(false);
		tempPlayer = GameObject.FindWithTag("Player");
		if(keyTurnArray[myTurn] != "Player")
		{
			//player
			if(tempPlayer.transform.position.x >= tempPositionC.x)
			{
				if(tempPlayer.transform.position.x <= tempCaster.transform.position.x + 0.2f)
				{
					if(tempPlayer.transform.position.z <= tempPositionC.z)
					{
						if(tempPlayer.transform.position.z >= tempCaster.transform.position.z - 0.2f)
						{
							this.gameObject.GetComponent<DrawBattleIcons>().RenderersOnOff(tempPlayer, true);
						}
					}
				}
			}
		}
		//party
		for(int i = 0; i < currentPartyTags.Length; i++)
		{
			if(keyTurnArray[myTurn] != currentPartyTags[i])
			{
				tempPlayer = GameObject.FindWithTag(currentPartyTags[i]);
				if(tempPlayer.transform.position.x >= tempPositionC.x)
				{
					if(tempPlayer.transform.position.x <= tempCaster.transform.position.x + 0.2f)
					{
						if(tempPlayer.transform.position.z <= tempPositionC.z)
						{
							if(tempPlayer.transform.position.z >= tempCaster.transform.position.z - 0.2f)
							{
								this.gameObject.GetComponent<DrawBattleIcons>().RenderersOnOff(tempPlayer, true);
							}
						}
					}
				}
			}
		}
		//enemies
		for(int i = 0; i < currentEnemyTags.Length; i++)
		{
			if(keyTurnArray[myTurn] != currentEnemyTags[i])
			{
				tempPlayer = GameObject.FindWithTag(currentEnemyTags[i]);
				if(tempPlayer.transform.position.x >= tempPositionC.x)
				{
					if(tempPlayer.transform.position.x <= tempCaster.transform.position.x + 0.2f)
					{
						if(tempPlayer.transform.position.z <= tempPositionC.z)
						{
							if(tempPlayer.transform.position.z >= tempCaster.transform.position.z - 0.2f)
							{
								this.gameObject.GetComponent<DrawBattleIcons>().RenderersOnOff(tempPlayer, true);
							}
						}
					}
				}
			}
		}
		this.gameObject.GetComponent<DrawBattleIcons>().ActivatingAllLights(true);
		this.gameObject.GetComponent<DrawBattleIcons>().TurnOnOffInWorldIcons(true);
		if(effect == "hp")
			playerChar.GetComponent<DrawBattleIcons>().StartTinyAttack(currentItemEffectPoints, enemyTag, whatHappened, true);
		else
			playerChar.GetComponent<DrawBattleIcons>().StartTinyAttack(currentItemEffectPoints, enemyTag, whatHappened, false);
		myTurnPoints--;
		ChangeMovePoints(ref myTurnPoints);
		// The item is removed from playerChar's list, whichever combatant is at
		// keyTurnArray[myTurn].
		playerChar.GetComponent<CollidePlayer>().playerInfo.availableItems.Remove(currentItemName);
		// With spellName left at its default, no case in PauseForPlayerAttack matches. Only the
		// three-second wait and StopTinyAttack run before the turn changes.
		StartCoroutine(PauseForPlayerAttack(true));
	}
	
	/// <summary>
	/// When hasAttacked is true, plays the particles that match spellName on the object tagged
	/// enemyTag, waits three seconds, and stops the tiny attack display. In every case it ends by
	/// calling TurnChanger(myTurn). With hasAttacked false, the turn changes on the coroutine's
	/// first step with no wait.
	/// </summary>
	private IEnumerator PauseForPlayerAttack(bool hasAttacked, string spellName = "", string enemyTag = "", string playerTag = "")
	{
		string gameSound = string.Empty;
		if(hasAttacked)
		{
			switch(spellName)
			{
				case "Amplify":
					PlayParticleAnimation(amplifyParticles, enemyTag, string.Empty);
					break;
				case "Antidote":
					PlayParticleAnimation(antidoteParticles, enemyTag, string.Empty);
					break;
				case "Aura":
					PlayParticleAnimation(auraParticles, enemyTag, string.Empty);
					break;
				case "Borrow":
					PlayParticleAnimation(borrowParticles, enemyTag, string.Empty);
					break;
				case "Burden":
					PlayParticleAnimation(burdenParticles, enemyTag, string.Empty);
					break;
				case "Cumbustible Tango":
					PlayParticleAnimation(tangoParticles, enemyTag, string.Empty);
					break;
				case "Poison":
					PlayParticleAnimation(poisonParticles, enemyTag, string.Empty);
					break;
				case "Radiant Operata":
					PlayParticleAnimation(radiantParticles, enemyTag, string.Empty);
					break;
				case "Resuscitate":
					// The "down" state is read before it is cleared, because the cleared bool can
					// no longer tell whether the target had fallen.
					bool wasDown = GameObject.FindWithTag(enemyTag).GetComponent<Animator>().GetBool("DieStayDown");	// a living target stays where it is
					GameObject.FindWithTag(enemyTag).GetComponent<Animator>().SetBool("DieStayDown", false);
					// Half a second passes between clearing DieStayDown and moving the target
					// back.
					yield return new WaitForSeconds(0.5f);
					// A revived target returns to the position stored before it fell. The player's
					// copy is on CollidePlayer.playerInfo, and a party member's or enemy's copy is
					// on NPCClientSide.charInfo.
					if(wasDown && enemyTag == "Player")
					{
						GameObject.FindWithTag(enemyTag).transform.position = GameObject.FindWithTag(enemyTag).GetComponent<CollidePlayer>().playerInfo.GetMyPosBeforeDieing();
					}
					else if(wasDown)
					{
						GameObject.FindWithTag(enemyTag).transform.position = GameObject.FindWithTag(enemyTag).GetComponent<NPCClientSide>().charInfo.GetMyPosBeforeDieing();
					}
					Debug.Log("new position after revival: " + GameObject.FindWithTag(enemyTag).transform.position);
					PlayParticleAnimation(resuscitateParticles, enemyTag, string.Empty);
					break;
				case "Sedate":
					PlayParticleAnimation(sedateParticles, enemyTag, string.Empty);
					break;
				case "Small Heal":
					// Small Heal is the only case that passes the spell name as the third argument
					// of PlayParticleAnimation. All other cases pass an empty string.
					PlayParticleAnimation(healParticles, enemyTag, spellName);
					break;
				case "Speed":
					PlayParticleAnimation(speedParticles, enemyTag, string.Empty);
					break;
				case "Strength":
					PlayParticleAnimation(strengthParticles, enemyTag, string.Empty);
					break;
				case "Attack":
					// The attacker is identified by its GameObject name, not its tag, and the
					// match is case-sensitive. "fighter" is written in lower case, unlike the
					// other names. Any other name gets the default particles and the sndBardAttack
					// sound.
					switch(GameObject.FindWithTag(playerTag).name)
					{
						case "Bard":
							PlayParticleAnimation(bardAttackParticles, enemyTag, string.Empty);
							gameSound = "sndSideBoxB";
							GlobalAudio.GetComponent<GlobalSounds>().PlaySounds(gameSound, true);
							break;
						case "fighter":
							PlayParticleAnimation(fighterAttackParticles, enemyTag, string.Empty);
							gameSound = "sndSideBoxF";
							GlobalAudio.GetComponent<GlobalSounds>().PlaySounds(gameSound, true);
							break;
						case "Thief":
							PlayParticleAnimation(thiefAttackParticles, enemyTag, string.Empty);
							gameSound = "sndSideBoxT";
							GlobalAudio.GetComponent<GlobalSounds>().PlaySounds(gameSound, true);
							break;
						case "Healer":
							PlayParticleAnimation(healerAttackParticles, enemyTag, string.Empty);
							gameSound = "sndSideBoxH";
							GlobalAudio.GetComponent<GlobalSounds>().PlaySounds(gameSound, true);
							break;
						default:
							PlayParticleAnimation(defaultAttackParticles, enemyTag, string.Empty);
							gameSound = "sndBardAttack"; //default won't happen, but if it does, it will be the Bard's sound
							GlobalAudio.GetComponent<GlobalSounds>().PlaySounds(gameSound, true);
							break;
					}
					break;
			}
			//wait
			yield return new WaitForSeconds(3);
			// Ends the tiny attack display started by the spell or item pause, after the particles
			// have had three seconds.
			playerChar.GetComponent<DrawBattleIcons>().StopTinyAttack();
		}
		// Passes the current turn index to TurnChanger, which decides who acts next.
		TurnChanger(myTurn);
	}
	
	/// <summary>
	/// Runs when a battle ends. On "Victory!" or "Defeat!" it draws texture 2 or 4 and waits four
	/// seconds. On a victory it also notifies the scene director that matches battleWith. Any other
	/// value skips straight to the cleanup, which restores the world view, hides enemies, restores
	/// party stats, revives fallen characters at 1 HP and returns control to the player.
	/// </summary>
	private IEnumerator PauseForBattleEnd(string endBtlType)
	{
		if(endBtlType == "Victory!")
		{//battle won - play victory animation, turn on terrain, turn off camera
			//you won animation
			Debug.Log("Sent to Victory animation");
			GameObject.Find("TextureTools").GetComponent<TextureText>().DrawTexture(2, true, string.Empty, "ENCOUNTER");
			yield return new WaitForSeconds(4); //wait 4 secs, change values = change animation length
			Debug.Log("battleWith: " + battleWith);
			// Only "wolflings" and "brigands" notify a scene director. Any other battleWith value
			// ends the battle with no notification.
			if(battleWith == "wolflings")
			{
				Debug.Log("sent to scenedirector");
				GameObject.Find("SceneDirector").GetComponent<SceneDirector>().DoneWithWolves(true);
			}
			if(battleWith == "brigands")
			{
				Debug.Log("sent to scenedirector2");
				GameObject.Find("SceneDirector2").GetComponent<SceneDirector2Script>().DoneWithBrigands(true);
			}
		}
		else if(endBtlType == "Defeat!")
		{//battle lost - special animation, battle over
			Debug.Log("Sent to Defeat animation [Game Over]");
			GameObject.Find("TextureTools").GetComponent<TextureText>().DrawTexture(4, true, string.Empty, "ENCOUNTER");
			yield return new WaitForSeconds(4);
		}
		//turn off obstacles for battle
		for(int i = 0; i < 8; i++)
		{
			for(int j = 0; j < 8; j++)
			{
				// Clears every cell of an 8 by 8 obstacle grid in bfs, so no battle blockers
				// remain for the next search.
				bfs.SetObstacle(i, j, false);
			}
		}
		GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndBattleBG", false);
		battleCam1.SetActive(false);
		mainCam.SetActive(true);
		//turn off enemies
		for(int i = 0; i < allEnemies.Length; i++)
		{
			// Every child renderer is switched off before the enemy object is deactivated.
			Renderer[] theseRenderers = allEnemies[i].GetComponentsInChildren <Renderer>();
			foreach(Renderer myRenderer in theseRenderers)
			{
				myRenderer.enabled = false;
			}
			allEnemies[i].SetActive(false);
		}
		//turn on party members and reset stats
		playerChar.GetComponent<CollidePlayer>().playerInfo.ChangeCurrentMovePoints(playerChar.GetComponent<CollidePlayer>().playerInfo.GetMaxMovePoints());
		playerChar.GetComponent<CollidePlayer>().playerInfo.ChangeStrength(playerChar.GetComponent<CollidePlayer>().playerInfo.GetNmlStrength());
		playerChar.GetComponent<CollidePlayer>().playerInfo.ChangeSpeed(playerChar.GetComponent<CollidePlayer>().playerInfo.GetNmlSpeed());
		for(int i = 0; i < partyMember.Length; i++)
		{
			partyMember[i].GetComponent<NPCClientSide>().ChangeRenderEmoticon(true);
			partyMember[i].GetComponent<NPCClientSide>().charInfo.ChangeCurrentMovePoints(partyMember[i].GetComponent<NPCClientSide>().charInfo.GetMaxMovePoints());
			partyMember[i].GetComponent<NPCClientSide>().charInfo.ChangeStrength(partyMember[i].GetComponent<NPCClientSide>().charInfo.GetNmlStrength());
			partyMember[i].GetComponent<NPCClientSide>().charInfo.ChangeSpeed(partyMember[i].GetComponent<NPCClientSide>().charInfo.GetNmlSpeed());		
			// Restores collisions between each party member and the player, and between every pair
			// of party members. Each pair is visited twice, once as (i, j) and once as (j, i).
			Physics.IgnoreCollision(partyMember[i].collider, playerChar.collider, false);
			for(int j = 0; j < partyMember.Length; j++)
			{
				if(i != j)
				{
					Physics.IgnoreCollision(partyMember[i].collider, partyMember[j].collider, false);
				}
			}
		}
		//check for deaths
		for(int i = 0; i < partyMember.Length; i++)
		{
			// A fallen member with HP at or below zero, for example -3, comes back with 1 HP and
			// leaves the down animation.
			if(partyMember[i].GetComponent<NPCClientSide>().charInfo.GetCurrentHP() <= 0)
			{
				partyMember[i].GetComponent<NPCClientSide>().charInfo.ChangeCurrentHP(1);
				partyMember[i].GetComponent<Animator>().SetBool("DieStayDown", false);
			}
		}
		// The player gets the same revival: HP at or below zero becomes 1, and DieStayDown is
		// cleared.
		if(playerChar.GetComponent<CollidePlayer>().playerInfo.GetCurrentHP() <= 0)
		{
			playerChar.GetComponent<CollidePlayer>().playerInfo.ChangeCurrentHP(1);
			playerChar.GetComponent<Animator>().SetBool("DieStayDown", false);
		}
		playerChar.GetComponent<CollidePlayer>().ChangeInCombat(false);
		//turn both back on
		playerChar.GetComponent<BotControlScript>().enabled = true;
		playerChar.GetComponent<Animator>().enabled = true;
		// FreezeRotation already covers all three axes, so the extra Y and Z flags change nothing.
		// Position stays free.
		playerChar.rigidbody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezeRotationY | 
			RigidbodyConstraints.FreezeRotationZ;
		// Resets the battle state first, then the battle icon component on the player.
		ResetBattleClass();
		playerChar.GetComponent<DrawBattleIcons>().ResetDrawBattleIcons();
	}
	
	/// <summary>
	/// Waits one second and then until moving is false. It then takes 5 HP from each poisoned
	/// combatant, rolls a new turn value for everyone, refills move points and restarts turns from
	/// the top of the new order.
	/// </summary>
	private IEnumerator PauseForRoundEnd()
	{ //End of each round [battle], tick off each character's wounds if they are poisoned, sort out turn order
		yield return new WaitForSeconds(1);
		while (moving) yield return null; // the camera's move to the round's last turn ends first, or the next round's enemy start is dropped
		//poison wound
		bool poisoned = playerChar.GetComponent<CollidePlayer>().playerInfo.GetCurrentPoisonEffect();
		if(poisoned)
		{
			// Poison takes a flat 5 HP with no floor here, so HP 3 becomes -2.
			int tempCurrentHP = playerChar.GetComponent<CollidePlayer>().playerInfo.GetCurrentHP();
			tempCurrentHP = tempCurrentHP - 5;
			playerChar.GetComponent<CollidePlayer>().playerInfo.ChangeCurrentHP(tempCurrentHP);
		}
		for(int i = 0; i < currentPartyTags.Length; i++)
		{
			// partyMember is indexed by position in currentPartyTags, so it needs at least as many
			// entries as that array.
			poisoned = partyMember[i].GetComponent<NPCClientSide>().charInfo.GetCurrentPoisonEffect();
			if(poisoned)
			{
				int tempCurrentHP = partyMember[i].GetComponent<NPCClientSide>().charInfo.GetCurrentHP();
				tempCurrentHP = tempCurrentHP - 5;
				partyMember[i].GetComponent<NPCClientSide>().charInfo.ChangeCurrentHP(tempCurrentHP);
			}
		}
		for(int i = 0; i < currentEnemyTags.Length; i++)
		{
			// allEnemies is indexed the same way, by position in currentEnemyTags.
			poisoned = allEnemies[i].GetComponent<NPCClientSide>().charInfo.GetCurrentPoisonEffect();
			if(poisoned)
			{
				int tempCurrentHP = allEnemies[i].GetComponent<NPCClientSide>().charInfo.GetCurrentHP();
				tempCurrentHP = tempCurrentHP - 5;
				allEnemies[i].GetComponent<NPCClientSide>().charInfo.ChangeCurrentHP(tempCurrentHP);
			}
		}
		// One slot for the player plus one for each party member and each enemy. For example, 2
		// party members and 3 enemies give 6 slots.
		int totlNumCombat = 1 + currentPartyTags.Length + currentEnemyTags.Length;
		valueTurnArray = new int[totlNumCombat];
		keyTurnArray = new string[totlNumCombat];
		Debug.Log("total number of combatants: " + totlNumCombat);
		// A turn value is speed plus rnd.Next(0, 10), which returns 0 to 9. A speed of 12
		// therefore gives a value from 12 to 21. Move points are refilled to the maximum at the
		// same time.
		valueTurnArray[0] = playerChar.GetComponent<CollidePlayer>().playerInfo.GetSpeed();
		turnMod = rnd.Next(0, 10);
		valueTurnArray[0] = valueTurnArray[0] + turnMod;
		keyTurnArray[0] = playerChar.tag;
		int tpoints = playerChar.GetComponent<CollidePlayer>().playerInfo.GetMaxMovePoints();
		playerChar.GetComponent<CollidePlayer>().playerInfo.ChangeCurrentMovePoints(tpoints);
		int ij = 1;
		for(int i = 0; i < currentPartyTags.Length; i++)
		{
			valueTurnArray[ij] = partyMember[i].GetComponent<NPCClientSide>().charInfo.GetSpeed();
			turnMod = rnd.Next(0, 10);
			valueTurnArray[ij] = valueTurnArray[ij] + turnMod;
			keyTurnArray[ij] = partyMember[i].tag;
			tpoints = partyMember[i].GetComponent<NPCClientSide>().charInfo.GetMaxMovePoints();
			partyMember[i].GetComponent<NPCClientSide>().charInfo.ChangeCurrentMovePoints(tpoints);
			ij++;
		}
		for(int i = 0; i < currentEnemyTags.Length; i++)
		{
			valueTurnArray[ij] = allEnemies[i].GetComponent<NPCClientSide>().charInfo.GetSpeed();
			turnMod = rnd.Next(0, 10);
			valueTurnArray[ij] = valueTurnArray[ij] + turnMod;
			keyTurnArray[ij] = allEnemies[i].tag;
			tpoints = allEnemies[i].GetComponent<NPCClientSide>().charInfo.GetMaxMovePoints();
			allEnemies[i].GetComponent<NPCClientSide>().charInfo.ChangeCurrentMovePoints(tpoints);
			ij++;
		}
		// Array.Sort orders the values ascending and moves each key with its value. Reversing both
		// arrays puts the highest value first. For example, values {15, 9, 20} with keys {Player,
		// A, B} sort to {9, 15, 20} with {A, Player, B}, then reverse to {20, 15, 9} with {B,
		// Player, A}. Array.Sort is not stable, so the order of tied values is not fixed.
		Array.Sort(valueTurnArray, keyTurnArray);
		Array.Reverse(keyTurnArray);
		Array.Reverse(valueTurnArray);
		Debug.Log("key0: " + keyTurnArray[0] + ", value0: " + valueTurnArray[0]);
		Debug.Log("key1: " + keyTurnArray[1] + ", value1: " + valueTurnArray[1]);
		Debug.Log("key2: " + keyTurnArray[2] + ", value2: " + valueTurnArray[2]);
		Debug.Log("key3: " + keyTurnArray[3] + ", value3: " + valueTurnArray[3]);
		// Rebuilds the turn icons from the new order, starting at index 0.
		playerChar.GetComponent<DrawBattleIcons>().SetBattleIcons(ref valueTurnArray, ref keyTurnArray, 0);
		TextRounds.textOn = false;
		//go to TurnChanger for the next turn
		TurnChanger(0);
	}
	
	/// <summary>
	/// Only stores the flag in gridView.
	/// </summary>
	public void ReturnToGrid(bool gridView1) //can be used as a way to reset values...
	{
		gridView = gridView1;
	}
	
	/// <summary>
	/// Only stores the flag in personalView.
	/// </summary>
	public void ReturnToPersonal(bool personalView1) //can be used as a way to reset values...
	{
		personalView = personalView1;
	}
	
	/// <summary>
	/// Stores the x and z distance from oneTag's object to anotherTag's object in the shared fields
	/// xDif and zDif. Height is ignored. For example, from (2, _, 3) to (5, _, 1) gives xDif 3 and
	/// zDif -2.
	/// </summary>
	private void HowClose(string oneTag, string anotherTag)
	{
		tempOneX = GameObject.FindWithTag(oneTag).transform.position.x;
		tempOneZ = GameObject.FindWithTag(oneTag).transform.position.z;
		tempOtherX = GameObject.FindWithTag(anotherTag).transform.position.x;
		tempOtherZ = GameObject.FindWithTag(anotherTag).transform.position.z;
		xDif = tempOtherX - tempOneX;
		zDif = tempOtherZ - tempOneZ;
	}
}
