/*
 * Runs the end-of-level fade into the overview scene and gives other scripts small setters and
 * getters for the story-progress fields the rest of SceneDirector reads. OnGUI shows or hides the
 * sidebar text from the levelEnding and inBattle state. When the level ends, it turns off the
 * third-person camera and fades in an overview background. It also starts one camera move, then
 * restores the party's emoticons and the Healer's renderers and loads "OverviewMode". MoveCam and
 * MoveCamM tween a transform over several frames, and PlayParticleAnimation spawns an effect on a
 * tagged enemy. The static ChangePersonality finds an NPC by tag and adjusts how it rates the
 * player, one trait at a time, through AINoResult.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;//Queue
using System.Xml; // Use Xml Document class to interact with Xml document

public partial class SceneDirector : MonoBehaviour {

	//fade out text
	void OnGUI(){
		//OnGUI is called more then one per frame. 

		if(!levelEnding && !inBattle && !drawSidebarText){
			// drawSidebarText holds the last state sent to ChangeDrawText, so the text is switched
			// only when the state changes and not on every GUI event. The inBattle test makes this
			// branch and the next one exclusive within one call.
			mySidebarText.GetComponent<ChangeText>().ChangeDrawText(true);
			drawSidebarText = true;
		}

		// Entering a battle hides the sidebar text once; when the battle ends, the branch above
		// shows it again unless the level is ending.
		if(inBattle &&  drawSidebarText){
			mySidebarText.GetComponent<ChangeText>().ChangeDrawText(false);
			drawSidebarText = false;
		}

		// This runs on every GUI event while levelEnding stays true, so each step below guards
		// itself with a flag or with fadeTimer.
		if(levelEnding){
			//disable sidebar text
			if(drawSidebarText){
				// The sidebar is hidden here even outside battle, because the first branch stops
				// showing it once levelEnding is set.
				mySidebarText.GetComponent<ChangeText>().ChangeDrawText(false);
				drawSidebarText = false;
			}

			// The camera is looked up by its object name on every GUI event of the ending.
			GameObject mainCamera = GameObject.Find("Main Camera");

			if (camOn){
				// camOn makes this happen once; with the follow script off, only MoveCam changes
				// the camera transform.
				mainCamera.GetComponent<ThirdPersonCamera>().enabled = false;
				camOn = false;
			}
			//fade out to overview
			if(fadeTimer <= 1f) { 
				// At 60 frames a second, each repaint adds 1/540, so fadeTimer rises by 1 in about
				// nine seconds; it stops growing once it passes 1.
				if(Event.current.type == EventType.Repaint) fadeTimer += Time.deltaTime/9f;	// once a frame: OnGUI runs for each GUI event
			}
			// GUI.color is read, its alpha is set to fadeTimer while that is at most 1, and it is
			// written back, so the texture drawn next fades in; above 1 the alpha is left
			// unchanged.
			tempTextColor = GUI.color;

			if(fadeTimer <= 1f) {
				tempTextColor.a = fadeTimer;
			}
			GUI.color = tempTextColor;

			// The GUI matrix is scaled as if the screen were 1662x781, so the background at offset
			// (-100, -480) keeps the same layout at any resolution; adj of 1 leaves the rect at
			// the texture's own size.
			AutoResize(1662,781);
			float adj = 1;

			GUI.DrawTexture(new Rect(-100* adj,-480f * adj, overviewBG.width*adj, overviewBG.height*adj), overviewBG);
			// Screen.width / Screen.width is 1, so this restores an identity scale for anything
			// drawn after the background.
			AutoResize(Screen.width,Screen.height);
			// The camera move starts once while fadeTimer is still at most 0.9; camZoomStarted
			// keeps later GUI events from starting more coroutines. Between 0.9 and 1 none of
			// these branches does anything.
			if(fadeTimer <= 0.9f){
				if(!camZoomStarted){
					camZoomStarted = true;
					// The target is 5 units up and 5 along world forward from the camera's current
					// spot, and the end rotation looks from that target toward the Player-tagged
					// object. The move takes 5 seconds, which is shorter than the fade.
					StartCoroutine(MoveCam(mainCamera.transform, mainCamera.transform.position, mainCamera.transform.position + 5*Vector3.up + 5*Vector3.forward, mainCamera.transform.rotation, Quaternion.LookRotation( GameObject.FindWithTag("Player").transform.position - (mainCamera.transform.position + 5*Vector3.up + 5*Vector3.forward)), 5.0f));	//reset camera
				}
			}
			else if(mainCamera && fadeTimer ==1f){

			}
			else if(fadeTimer >=1f && !Application.isLoadingLevel){

				// This runs once fadeTimer has passed 1. The isLoadingLevel check stops the
				// repeated GUI events of the same frames from calling LoadLevel again while the
				// overview scene loads.
				ThiefEmoticon.GetComponent<EmoticonController>().TurnOnOff(true, string.Empty, 1, string.Empty);
				BardEmoticon.GetComponent<EmoticonController>().TurnOnOff(true, string.Empty, 1, string.Empty);
				HealerEmoticon.GetComponent<EmoticonController>().TurnOnOff(true, string.Empty, 1, string.Empty);
				FighterEmoticon.GetComponent<EmoticonController>().TurnOnOff(true, string.Empty, 1, string.Empty);
				// The Healer's renderers and all four emoticons are switched back on before the
				// scene change.
				RenderersOnOff(Healer, true);
				GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndScene1BG", false);
				Application.LoadLevel("OverviewMode");
			}
		}
	}
	//end fade


	//note conversation1 if isDone == true
	public void ChangeFinishConversation1(bool isDone = true){
		// isDone defaults to true, so a call with no argument marks the first conversation as
		// finished.
		finishedConversation1 = isDone;
	}//end ChangeFinishConversation1

	/// <summary>
	/// Only positions 1 and 2 map to flags, and any other number is ignored. Because hasCrossed
	/// defaults to true, a call with just the number marks the crossing.
	/// </summary>
	public void CrossedPosition(int posNumber, bool hasCrossed = true){
		switch(posNumber){
			case 1:
				crossedPos1 = hasCrossed;
				break;
			case 2:
				crossedPos2 = hasCrossed;
				break;
			default:
				break;
		}
	}//end CrossedPosition


	/// <summary>
	/// Only position 1 sets a flag; all other numbers do nothing.
	/// </summary>
	public void TouchedArtifact(int posNumber, bool hasTouched = true){
		switch(posNumber){
			case 1:
				artifactTouch1 = hasTouched;
				break;
			default:
				break;
		}
	}//end TouchedArtifact

	/// <summary>
	/// 1 sets riverTouch, 2 sets beyondGear and 3 sets behindStart; any other number changes
	/// nothing.
	/// </summary>
	public void TouchedSceneEdge(int posNumber, bool hasTouched = true){
		switch(posNumber){
			case 1:
				riverTouch = hasTouched;
				break;
			case 2:
				beyondGear = hasTouched;
				break;
			case 3:
				behindStart = hasTouched;
				break;
			default:
				break;
		}
	}//end TouchedSceneEdge

	/// <summary>
	/// Case 3 sets the same flag as case 2. It also stops the wolfling leave timer and resets it to
	/// zero, so a later start counts from the beginning.
	/// </summary>
	public void LeavesConverse(int posNumber, bool hasLeft = true){
		switch(posNumber){
			case 1:
				leavesInitialConverse = hasLeft;
				break;
			case 2:
				leavesWolflingConverse = hasLeft;
				break;
			case 3:
				leavesWolflingConverse = hasLeft;
				leavesWolflingTimerOn = false;
				timerLeavesWolfling = 0.0f;
				break;
			default:
				break;
		}

	}//end LeavesConverse

	public void RenderersOnOff(GameObject partyObject, bool turnOn){
		// GetComponentsInChildren includes partyObject itself but, by default, not inactive
		// children, so renderers under inactive objects keep their current state.
		Renderer[] partyRenderer = partyObject.GetComponentsInChildren<Renderer>();
		foreach(Renderer ChildRender in partyRenderer){
			ChildRender.enabled = turnOn;
		}
	}

	public void DoneWithWolves(bool isDone){
		Debug.Log("DoneWithWolves called");
		// doneWolves is stored as given, so a false here can clear it again.
		doneWolves = isDone;
	}

	public void ExtraThief(int extraThief){
		extraThiefComment = extraThief;
	}

	public void ExtraHealer(int extraHealer){
		extraHealerComment = extraHealer;
	}

	public void BeginThief2(bool beginThief){
		beginThief2ndConverse = beginThief;
	}

	/// <summary>
	/// Only a true argument acts, setting BHNearGearShow to 1 and DoneNGT; false leaves both as
	/// they were, so this call never clears them.
	/// </summary>
	public void BHNearGear(bool showBHNG){
		if(showBHNG){
			BHNearGearShow = 1;
			DoneNGT = true;
		}
	}

	public void NearGearHDone(bool hDone){
		Debug.Log("Healer done called");
		// Unlike BHNearGear, this and the setters below store the bool as given, so they can also
		// reset their flag.
		DoneNGH = hDone;
	}

	public void NearGearBDone(bool bDone){
		DoneNGB = bDone;
	}

	public void BGear(bool bDone){
		bardGear = bDone;
	}

	public void TGear(bool tDone){
		thiefGear = tDone;
	}

	public void FGear(bool fDone){
		fighterGear = fDone;
	}

	public void HGear(bool hDone){
		healerGear = hDone;
	}

	public void BGTouch(bool bDone){
		bardTouchGear = bDone;
	}

	public void TGTouch(bool tDone){
		thiefTouchGear = tDone;
	}

	public void FGTouch(bool fDone){
		fighterTouchGear = fDone;
	}

	public void HGTouch(bool hDone){
		healerTouchGear = hDone;
	}

	public void ShinyH(int plShiny){
		// plusShiny takes the given int as is, with no range check here.
		plusShiny = plShiny;
	}

	public int GetBardBranch(){
		// The four branch getters return reply numbers that are stored elsewhere in the class.
		return bardReply;
	}

	public int GetThiefBranch(){
		return thiefReply;
	}

	public int GetHealerBranch(){
		return healerReply;
	}

	public int GetFighterBranch(){
		return fighterReply;
	}

	public void ThfBrd1(bool thfBrdReply){
		// ThfBrd1 and ThfBrd2 store separate flags, thiefBard1 and thiefBard2, as given.
		thiefBard1 = thfBrdReply;
	}

	public void ThfBrd2(bool thfBrdReply){
		thiefBard2 = thfBrdReply;
	}

	public void HealerCount(){
		// Each call adds one, with no upper limit and no reset in this part of the class.
		healerGo++;
	}

	public void ThiefCount(){
		thiefGo++;
	}

	/// <summary>
	/// The result is the reverse of the flag: 0 when the healer has fought and 1 when not. For
	/// example, after HFought(true) this returns 0.
	/// </summary>
	public int GetHealerFought(){
		if(healerFought)
			return 0;
		return 1;
	}

	/// <summary>
	/// Same mapping for the fighter, set through Fought: true gives 0 and false gives 1.
	/// </summary>
	public int GetFighterFought(){
		if(fighterFought)
			return 0;
		return 1;
	}

	public void OvAdvance(bool goOver){
		goOverview = goOver;
		Debug.Log("goOverview is " + goOverview);

	}

	IEnumerator MoveCam( Transform thisTransform, Vector3 startPos, Vector3 endPos, Quaternion startRot, Quaternion endRot, float time ) {
		float i = 0.0f;
		// rate turns the duration into a step per second. With time 5 at 60 frames a second, i
		// grows by about 0.0033 a frame and reaches 1 after about 300 frames.
		float rate = 1.0f/time;
		while( i < 1.0f ) {
			i += Time.deltaTime * rate;
			
			// Lerp and Slerp clamp their factor to 1, so the last step, where i overshoots 1,
			// lands exactly on endPos and endRot.
			thisTransform.position = Vector3.Lerp( startPos, endPos, i );
			thisTransform.rotation = Quaternion.Slerp( startRot, endRot, i );
			
			// Yielding waits one frame, so the loop advances once per frame by that frame's
			// deltaTime.
			yield return 0;
		}
	}//end move camera

	// the turn of MoveCam, with moving set while it runs: an NPC turned toward the gear walks once it faces it
	IEnumerator MoveCamM( Transform thisTransform, Vector3 startPos, Vector3 endPos, Quaternion startRot, Quaternion endRot, float time ) {
		// moving stays true for the whole turn, because yield return StartCoroutine waits until
		// the nested MoveCam has finished before clearing it.
		moving = true;
		yield return StartCoroutine(MoveCam(thisTransform, startPos, endPos, startRot, endRot, time));
		moving = false;
	}

	public GameObject PlayParticleAnimation(GameObject particleObject, string enemyTag){
		Debug.Log("Playing particles");
		// A new copy is made on every call, and nothing here destroys it; the instance is returned
		// to the caller.
		GameObject particleHit = (GameObject) Instantiate(particleObject);

		// The copy is placed at the center of the collider bounds of the first object found with
		// enemyTag, moved 0.2 units along world forward.
		particleHit.transform.position = GameObject.FindWithTag(enemyTag).transform.collider.bounds.center + 0.2f*Vector3.forward;
		particleHit.SetActive(true);
		//Set children active
		for(int i =0; i < particleHit.transform.childCount; i++){
			// Only direct children are switched on; deeper objects keep their own active flags.
			particleHit.transform.GetChild(i).gameObject.SetActive(true);
		}

		ParticleSystem PS = particleHit.GetComponent<ParticleSystem>();
		if(PS != null){
			if(PS.loop){

			}//note e.g. poison lasts for a while 
		}
		// Returning the instance lets the caller keep or remove effects that last, such as looping
		// ones.
		return particleHit;
	}

	/// <summary>
	/// Every case looks up the NPC by tag again. Most cases rate the fixed name "Player", while the
	/// two "All" cases ask the NPC for the player's name. An unknown effect falls to the default
	/// case and changes nothing.
	/// </summary>
	public static void ChangePersonality(string whichEffect, string NPCTag){
		string NPCName = string.Empty;
		string playerName = string.Empty;
		string playerHeadName = string.Empty;
		switch(whichEffect){
			case "plusPity":
				NPCName = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().charInfo.GetName();
				Debug.Log(NPCName);
				playerName = "Player";
				// plusPity raises sadness, anxiety and condescension by one step each and does not
				// depend on friendship.
				GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "sadness", true);
				GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "anxiety", true);
				GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "condescension", true);
				break;
			case "plusKind":
				NPCName = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().charInfo.GetName();
				playerName = "Player";
				// Friendship is affectionate minus selfishness. Above 2, kind is raised twice;
				// from -3 to 2, once; below -3, not at all. For example, 5 and 1 give 4, so two
				// raises; 0 and 5 give -5, so none.
				int affectionate = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AIReturnResult(playerName, "affectionate", false, true);
				int selfish = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AIReturnResult(playerName, "selfishness", false, true);
				int playerFriendship = affectionate - selfish;
				Debug.Log("my friendship: " + playerFriendship);
				if(playerFriendship > 2){
					GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "kind", true);
					GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "kind", true);
				}
				else if(playerFriendship >= -3){
					GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "kind", true);
				}
				break;
			case "plusLike":
				// plusLike is the same as plusKind and also raises the "kind" trait.
				NPCName = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().charInfo.GetName();
				playerName = "Player";
				affectionate = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AIReturnResult(playerName, "affectionate", false, true);
				selfish = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AIReturnResult(playerName, "selfishness", false, true);
				playerFriendship = affectionate - selfish;
				Debug.Log("my friendship: " + playerFriendship);
				if(playerFriendship > 2){
					GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "kind", true);
					GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "kind", true);
				}
				else if(playerFriendship >= -3){
					GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "kind", true);
				}
				break;
			case "minuKind":
				NPCName = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().charInfo.GetName();
				playerName = "Player";
				affectionate = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AIReturnResult(playerName, "affectionate", false, true);
				selfish = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AIReturnResult(playerName, "selfishness", false, true);
				playerFriendship = affectionate - selfish;
				Debug.Log("my friendship: " + playerFriendship);
				// This mirrors plusKind with lowering. Below -2, kind drops twice; from -2 to 3,
				// once; above 3, not at all. For example, a friendship of 4 leaves kind unchanged.
				if(playerFriendship < -2){
					GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "kind", false);
					GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "kind", false);
				}
				else if(playerFriendship <= 3){
					GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "kind", false);
				}
				break;
			case "minuLike":
				NPCName = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().charInfo.GetName();
				playerName = "Player";
				affectionate = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AIReturnResult(playerName, "affectionate", false, true);
				selfish = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AIReturnResult(playerName, "selfishness", false, true);
				playerFriendship = affectionate - selfish;
				Debug.Log("my friendship: " + playerFriendship);
				// minuLike lowers "kind" with the same limits as minuKind.
				if(playerFriendship < -2){
					GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "kind", false);
					GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "kind", false);
				}
				else if(playerFriendship <= 3){
					GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "kind", false);
				}
				break;
			case "plusAnger":
				NPCName = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().charInfo.GetName();
				playerName = "Player";
				GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "anger", true);
				break;
			case "plusRespect":
				NPCName = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().charInfo.GetName();
				playerName = "Player";
				// Respect lowers distrust and raises kind and helpfulness by one step each.
				GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "distrustful", false);
				GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "kind", true);
				GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "helpfulness", true);
				break;
			case "plusRespectAll":
				// The player's name is taken from the NPC at NPCTag, and then all four party tags
				// are updated with that name.
				playerName = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().GetPlayerName();
				// Each party member is skipped when the Player object's name equals the name
				// tested here, so the character under control does not rate itself.
				if(GameObject.FindWithTag("Player").name != "Healer"){
					GameObject.FindWithTag("pHealer").GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "distrustful", false);
					GameObject.FindWithTag("pHealer").GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "kind", true);
					GameObject.FindWithTag("pHealer").GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "helpfulness", true);
				}
				if(GameObject.FindWithTag("Player").name != "Thief"){
					GameObject.FindWithTag("pThief").GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "distrustful", false);
					GameObject.FindWithTag("pThief").GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "kind", true);
					GameObject.FindWithTag("pThief").GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "helpfulness", true);
				}
				if(GameObject.FindWithTag("Player").name != "Bard"){
					GameObject.FindWithTag("pBard").GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "distrustful", false);
					GameObject.FindWithTag("pBard").GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "kind", true);
					GameObject.FindWithTag("pBard").GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "helpfulness", true);
				}
				if(GameObject.FindWithTag("Player").name != "fighter"){
					GameObject.FindWithTag("pFighter").GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "distrustful", false);
					GameObject.FindWithTag("pFighter").GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "kind", true);
					GameObject.FindWithTag("pFighter").GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "helpfulness", true);
				}
				break;
			case "minuRespect":
				NPCName = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().charInfo.GetName();
				playerName = "Player";
				// This is the reverse of plusRespect: distrust goes up, and kind and helpfulness
				// go down.
				GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "distrustful", true);
				GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "kind", false);
				GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "helpfulness", false);
				break;
			case "minuRespectAll":
				playerName = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().GetPlayerName();
				if(GameObject.FindWithTag("Player").name != "Healer"){
					// The same four-member sweep as plusRespectAll, with every change reversed.
					GameObject.FindWithTag("pHealer").GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "distrustful", true);
					GameObject.FindWithTag("pHealer").GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "kind", false);
					GameObject.FindWithTag("pHealer").GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "helpfulness", false);
				}
				if(GameObject.FindWithTag("Player").name != "Thief"){
					GameObject.FindWithTag("pThief").GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "distrustful", true);
					GameObject.FindWithTag("pThief").GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "kind", false);
					GameObject.FindWithTag("pThief").GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "helpfulness", false);
				}
				if(GameObject.FindWithTag("Player").name != "Bard"){
					GameObject.FindWithTag("pBard").GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "distrustful", true);
					GameObject.FindWithTag("pBard").GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "kind", false);
					GameObject.FindWithTag("pBard").GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "helpfulness", false);
				}
				if(GameObject.FindWithTag("Player").name != "fighter"){
					GameObject.FindWithTag("pFighter").GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "distrustful", true);
					GameObject.FindWithTag("pFighter").GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "kind", false);
					GameObject.FindWithTag("pFighter").GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "helpfulness", false);
				}
				break;
			case "plusTrust":
				NPCName = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().charInfo.GetName();
				playerName = "Player";
				// Trust changes touch only distrustful: plusTrust lowers it and minuTrust raises
				// it.
				GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "distrustful", false);
				break;
			case "minuTrust":
				NPCName = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().charInfo.GetName();
				playerName = "Player";
				GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "distrustful", true);
				break;
			case "plusPityDisrespect":
				NPCName = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().charInfo.GetName();
				playerName = "Player";
				// This combines minuRespect with the three pity traits of plusPity.
				GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "distrustful", true);
				GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "kind", false);
				GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "helpfulness", false);
				GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "sadness", true);
				GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "anxiety", true);
				GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "condescension", true);
				break;
			case "plusAngerDisrespect":
				NPCName = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().charInfo.GetName();
				playerName = "Player";
				// This combines minuRespect with one raise of anger.
				GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "distrustful", true);
				GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "kind", false);
				GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "helpfulness", false);
				GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "anger", true);
				break;
			case "plusKindPity":
				NPCName = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().charInfo.GetName();
				playerName = "Player";
				//player seen as kind
				GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "kind", true);
				//player seen as pitied
				GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "sadness", true);
				//player seen as condescending
				GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "anxiety", true);
				GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "condescension", true);
				break;
			case "plusDiscomfort":
				NPCName = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().charInfo.GetName();
				playerName = "Player";
				//player seen as guilty
				GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "guilt", true);
				GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "distrustful", true);
				GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "anxiety", true);
				break;
			case "plusDisappointment":
				NPCName = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().charInfo.GetName();
				playerName = "Player";
				//player seen as annoying
				GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "annoyedWith", true);
				//player seen as arrogant
				GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "anger", true);
				GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "helpfulness", false);
				break;
			default:
				break;
		}
		// This logs even for an unknown effect, with playerName still empty in that case.
		Debug.Log("changing according to " + whichEffect + ", player name " + playerName);
	}//end change emotion

	// Dialogue.CheckPersonality for the NPC with tag NPCTag; report: the result is recorded in the test data ("VarHolder2")
	private int CheckPersonality(string whichEffect, bool wantChange, string NPCTag, bool posChange, bool report)
	{
		// The AI is looked up before reporting is switched on, so the same object's report is
		// switched on before the check and off after it, and it captures only this one check.
		AICharInfo npcAI = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo;
		if(report)
			npcAI.ReturnStimReport(true);
		// A new Dialogue is made for every check, so no Dialogue state carries over between calls.
		int result = new Dialogue().CheckPersonality(whichEffect, wantChange, NPCTag, posChange);
		if(report)
			npcAI.ReturnStimReport(false);
		return result;
	}

	// scales the GUI drawn after it as if the screen were width x height
	private void AutoResize(int width, int height)
	{
		// The scale per axis is the real screen size over the virtual size. For example, 1920x1080
		// drawn as 1662x781 gives about 1.155 across and 1.383 down, so the aspect ratio is not
		// kept.
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width / (float) width, Screen.height / (float) height, 1.0f));
	}

	public void Fought(bool hasFought){
		// fighterFought and healerFought feed GetFighterFought and GetHealerFought, which reverse
		// them to 0 or 1.
		fighterFought = hasFought;
	}

	public void HFought(bool hasFought){
		healerFought = hasFought;
	}

}
