/*
 * Drives the opening scene once per fixed step, branching on thisClass so that the chosen
 * character is the player and the other three act as NPCs with dialogue icons. Each stage is a
 * block guarded by flags or small counters, many of which are only read here; a block does its
 * work and flips its own guard, so it runs once or runs each step until a later flag takes over.
 * The stages run in order: wake-up and first talk, two merge crossings, a timed talk window at the
 * gear, the artifact sequence ending in the wolfling battle, and post-battle talks leading to
 * levelEnding. The order of talks is steered through NPCClientSide.MarkDialogs, because
 * changeNPCCollision starts the first conversation whose convsHad entry is still 0 (or the last
 * one if all before it are had), and through which EmoticonController icons are active.
 */
using UnityEngine;

public partial class SceneDirector : MonoBehaviour 
{
	/// <summary>
	/// Time.deltaTime read inside FixedUpdate gives the fixed step, so every timer here advances by
	/// that step. At Unity's default of 0.02 s, the 10 s near-gear timeout takes 500 calls and the
	/// 31 s artifact sequence about 1550.
	/// </summary>
	void FixedUpdate () 
	{
		// sidebar text timer
		if (runSideTextTimer)
		{
			// Every block that posts sidebar text sets sideTextTimer to 0 and runSideTextTimer to
			// true, so the newest message always gets the full sideTextTimeLength before the whole
			// sidebar is cleared. With a length of 5 and 0.02 s steps, that is about 250 calls.
			sideTextTimer += Time.deltaTime;
			if (sideTextTimer > sideTextTimeLength)
			{
				// Stopping the timer here is what lets the look-around stage post its second text,
				// since that text waits for runSideTextTimer to be false.
				runSideTextTimer = false;
				sideTextTimer = 0;
				mySidebarText.GetComponent<ChangeText>().ClearSidebarText();
			}
		}
		
		// The scene loop is started on the first fixed step, and isPlayingBGM keeps it from
		// restarting on each step. The artifact sequence stops it and the post-battle block starts
		// it again.
		if (!isPlayingBGM)
		{
			GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndScene1BG",true);
			isPlayingBGM = true;
		}
		
		// Fighter starting descriptions
		if (thisClass == "fighter")
		{
			// Fighter is the player in this branch, with Healer, Thief and Bard as NPCs.
			// timePassedSince only grows, so the stages below are chosen by elapsed time: under 2
			// s, 2 to 4 s, and 4 s onward. The last stage stays selected for the rest of the
			// scene. This branch has no repositioning step; the other branches move their player
			// into the Fighter's starting spot instead.
			timePassedSince += Time.deltaTime;
			if (timePassedSince < 2)	// wake up
			{
				// These Speed values are written on every step of the first 2 s. The Fighter's
				// animator gets 0.25 while the others get 0.3.
				animH.SetFloat("Speed",0.3f);
				animT.SetFloat("Speed",0.3f);
				animB.SetFloat("Speed",0.3f);
				animF.SetFloat("Speed",0.25f);
			}
			else if (timePassedSince < 4)	// walk around
			{
				// text1Set makes this fire on the first step at or past 2 s. sideTextTimeLength is
				// not set here, so the line is cleared after whatever length the field already
				// holds.
				if (!text1Set)
				{
					mySidebarText.GetComponent<ChangeText>().AddSidebarText("[inner voice] Where am I?","pFighter");
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxF",true);
					text1Set = true;
					sideTextTimer = 0;
					runSideTextTimer = true;
				}
				// Only the Healer walks (Speed 0.1, Direction -1) for the whole 2 to 4 s window.
				// It is the character the others turn to face, and the first to speak below.
				animH.SetFloat("Speed",0.1f);
				animH.SetFloat("Direction",-1);
				// The other three keep a slow 0.11 walk only from 2 s to 2.5 s, then stand still
				// for the rest of the window.
				if (timePassedSince < 2.5f)
				{
					animF.SetFloat("Speed",0.11f);
					animT.SetFloat("Speed",0.11f);
					animB.SetFloat("Speed",0.11f);
				}
				else
				{
					animF.SetFloat("Speed",0);
					animT.SetFloat("Speed",0);
					animB.SetFloat("Speed",0);
				}
			}
			else		// look around
			{
				// From 4 s on, the Healer's walk values are zeroed on every step, so its animator
				// holds Speed 0 and Direction 0 for the rest of the scene.
				animH.SetFloat("Speed",0);
				animH.SetFloat("Direction",0);
				// With rotateSpeed 5 and a 0.02 s step, each Slerp below uses t = 0.1 and closes a
				// tenth of the remaining angle. That gives about 65% of the turn after 10 steps
				// and 99% after 44.
				float rotateSpeed = 5f;
				// The second text waits until the first line has been cleared by the sidebar
				// timer, so it appears on the first step after that clear. Its 20 s length leaves
				// time to read all three lines.
				if ((!text2Set) && (!runSideTextTimer))
				{
					mySidebarText.GetComponent<ChangeText>().AddSidebarText("[inner voice] Where am I?","pFighter");
					mySidebarText.GetComponent<ChangeText>().AddSidebarText("\n[inner voice] And who are these people? I kinda remember ... Healer, Bard, Thief ... but ...","pFighter");
					mySidebarText.GetComponent<ChangeText>().AddSidebarText("\n[Click or press space when flashing arrow appears in speech boxes]","default");
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxF",true);
					text2Set = true;
					sideTextTimeLength = 20;
					sideTextTimer = 0;
					runSideTextTimer = true;
				}
				// This else-if chain runs at most one branch per step, in order: face the Healer,
				// show the first icons once, then show follow-up icons as earlier ones are used.
				// An icon's activeSelf turns false when EmoticonController.OnMouseDown or
				// FinishedConversation switches it off. So !activeSelf here means that talk has
				// started or is over, or that the icon was never switched on.
				if (!finishedConversation1)
				{
					// Until finishedConversation1 is set, the three faces are eased toward the
					// Healer on every step. This method only reads that flag and never sets it.
					Quaternion lookRotation = Quaternion.LookRotation(Healer.transform.position-Fighter.transform.position);
					Fighter.transform.rotation = Quaternion.Slerp(Fighter.transform.rotation, lookRotation, rotateSpeed * Time.deltaTime);
					lookRotation = Quaternion.LookRotation(Healer.transform.position-Thief.transform.position);
					Thief.transform.rotation = Quaternion.Slerp(Thief.transform.rotation, lookRotation, rotateSpeed * Time.deltaTime);
					lookRotation = Quaternion.LookRotation(Healer.transform.position-Bard.transform.position);
					Bard.transform.rotation = Quaternion.Slerp(Bard.transform.rotation, lookRotation, rotateSpeed * Time.deltaTime);
				}
				else if (!displayedEmoticons)
				{
					// After the first talk this branch fires once, guarded by displayedEmoticons.
					// It records a test marker, runs a personality check, shows two icons, turns
					// the menu info on, and posts a 5 s hint.
					testData.GetComponent<TestDataStorage>().AddListRef("afterHConverse");
					CheckPersonality("checFAnger",false,"pHealer",true,true);
					// The Thief icon carries 'SD1Script', so when its talk ends
					// NPCClientSide.FinishedConversation calls back into this director. The Bard
					// icon passes an empty sender, so its talk ends without notifying anyone.
					ThiefEmoticon.GetComponent<EmoticonController>().TurnOnOff(true,"SD1Script",1);
					BardEmoticon.GetComponent<EmoticonController>().TurnOnOff(true,"",1);
					displayedEmoticons = true;
					GameObject.Find("MenuInfo").GetComponent<MenuInfo>().ChangeInfoAvailable(true);
					mySidebarText.GetComponent<ChangeText>().ClearSidebarText();
					mySidebarText.GetComponent<ChangeText>().AddSidebarText("[Click the dialogue icons to talk!]","default");
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxF",true);
					sideTextTimeLength = 5;
					sideTextTimer = 0;
					runSideTextTimer = true;
				}
				else if ((!ThiefEmoticon.activeSelf) && (!BardEmoticon.activeSelf) && 
						(!displayedDelayedEmoticon) && (beginThief2ndConverse))
				{
					// This branch needs both first icons used and beginThief2ndConverse set.
					// Marking the Thief's conversation 0 as had makes changeNPCCollision skip it,
					// so the next Thief talk opens at convsPossible[1] unless index 1 is also
					// marked.
					Debug.Log("showing thief second speech");
					Thief.GetComponent<NPCClientSide>().MarkDialogs(0,true);
					ThiefEmoticon.GetComponent<EmoticonController>().TurnOnOff(true,"SD1Script",1);
					displayedDelayedEmoticon = true;
				}
				else if ((!ThiefEmoticon.activeSelf) && displayedDelayedEmoticon && (!thief2ndConverse))
				{
					// This follows the branch above. Once the re-shown Thief icon is used, the
					// Healer's conversation 0 is marked had and its icon returns; thief2ndConverse
					// stops the branch from repeating.
					Debug.Log("showing healer second speech");
					Healer.GetComponent<NPCClientSide>().MarkDialogs(0,true);
					HealerEmoticon.GetComponent<EmoticonController>().TurnOnOff(true,"SD1Script",1);
					thief2ndConverse = true;
				}
				else if (extraThiefComment == 1)
				{
					// extraThiefComment is a small counter: at 1 the extra talk is due, and this
					// branch moves it to 2 once the icon is up. Marking index 1 as had moves the
					// Thief on to convsPossible[2], provided index 0 is also had. The fourth
					// argument is stored as the icon's extraTag.
					Thief.GetComponent<NPCClientSide>().MarkDialogs(1,true);
					ThiefEmoticon.GetComponent<EmoticonController>().TurnOnOff(true,"SD1Script",1,"pHealer");
					extraThiefComment = 2;
				}
				else if (extraHealerComment == 1)
				{
					// The Healer's extra talk follows the same counter pattern. Its icon passes an
					// empty sender, so this talk does not report back to the director.
					Healer.GetComponent<NPCClientSide>().MarkDialogs(1,true);
					HealerEmoticon.GetComponent<EmoticonController>().TurnOnOff(true,"",1);
					extraHealerComment = 2;
				}
				
				if (!startedConversation1)
				{
					// This runs on the first look-around step, in the same step as whichever chain
					// branch ran. It opens the first talk without a click, doing what
					// EmoticonController.OnMouseDown does: freeze the player, tell DrawDialogue
					// who is speaking, and call changeNPCCollision with 'SD1Script' so the end of
					// the talk reaches this director.
					startedConversation1 = true;
					Fighter.GetComponent<KeepStill>().ChangeMotion(true);
					Fighter.GetComponent<DrawDialogue>().WhichCharacter("pHealer");
					Debug.Log("Sender: SceneDirector");
					// changeNPCCollision ignores this call while the Healer is already talking. It
					// takes its start entry from the Healer icon's GetStartEntry, which defaults
					// to 1.
					GameObject.FindWithTag("pHealer").GetComponent<NPCClientSide>().changeNPCCollision("Healer","Player",true,"pHealer","SD1Script");
				}
			}
			
			// first converse ends early
			if ((leavesInitialConverse) && (startedConversation1))
			{
				// The penalty applies only if at least one icon is still up, meaning some talk was
				// left unheard. If all three were used, leavesInitialConverse stays set and
				// nothing happens until the second crossing clears it. All three NPCs gain anger
				// and disrespect, and each NPC whose icon is still showing also loses kindness.
				if ((ThiefEmoticon.activeSelf) || (BardEmoticon.activeSelf) || (HealerEmoticon.activeSelf))
				{
					// some characters leave, change pers.
					mySidebarText.GetComponent<ChangeText>().ClearSidebarText();
					ChangePersonality("plusAngerDisrespect","pHealer");
					ChangePersonality("plusAngerDisrespect","pThief");
					ChangePersonality("plusAngerDisrespect","pBard");
					if (ThiefEmoticon.activeSelf)
						ChangePersonality("minuKind","pThief");
					if (HealerEmoticon.activeSelf)
						ChangePersonality("minuKind","pHealer");
					if (BardEmoticon.activeSelf)
						ChangePersonality("minuKind","pBard");
					
					mySidebarText.GetComponent<ChangeText>().AddSidebarText("Healer: Really? You can't stay with us for a conversation?","pHealer");
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxH",true);
					sideTextTimeLength = 5;
					sideTextTimer = 0;
					runSideTextTimer = true;
					// Clearing the flag after the penalty makes it a one-shot for each time
					// leavesInitialConverse is set.
					leavesInitialConverse = false;
				}
			}
			
			// comments that say go on
			if (behindStart)
			{
				mySidebarText.GetComponent<ChangeText>().ClearSidebarText();
				// Random.Range with int bounds excludes the upper bound, so whichText is 0, 1 or 2
				// with equal odds and every branch below can be reached.
				int whichText = Random.Range(0,3);
				if (whichText == 0)
				{
					mySidebarText.GetComponent<ChangeText>().AddSidebarText("Healer: We just came from there! Let's not go back.","pHealer");
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxH",true);
				}
				else if (whichText == 1)
				{
					mySidebarText.GetComponent<ChangeText>().AddSidebarText("Thief: The shiny object is in <i>front</i> of us.","pThief");
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxT",true);
				}
				else if (whichText == 2)
				{
					mySidebarText.GetComponent<ChangeText>().AddSidebarText("Bard: The way forward is not, in this case, the way back.","pBard");
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxB",true);
				}
				sideTextTimeLength = 5;
				sideTextTimer = 0;
				runSideTextTimer = true;
				// behindStart is a one-shot trigger. It is cleared here, so each time it is set
				// again a fresh random line is chosen and shown for 5 s.
				behindStart = false;
			}
			
			// if touched the river tile
			if (riverTouch)
			{
				mySidebarText.GetComponent<ChangeText>().ClearSidebarText();
				// This uses the same one-shot pattern as behindStart: one of three lines at
				// random, 5 s on the sidebar, then the flag is cleared.
				int whichWord = Random.Range(0,3);
				if (whichWord == 0)
				{
					mySidebarText.GetComponent<ChangeText>().AddSidebarText("Healer: So there's this big interesting artifact here and you're trying to commit suicide in the river?","pHealer");
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxH",true);
				}
				else if (whichWord == 1)
				{
					mySidebarText.GetComponent<ChangeText>().AddSidebarText("Thief: Hold fast, my friend. I’m not sure any of us can swim.","pThief");
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxT",true);
				}
				else if (whichWord == 2)
				{
					mySidebarText.GetComponent<ChangeText>().AddSidebarText("Bard: The song of the river is best heard from the shore.","pBard");
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxB",true);
				}
				sideTextTimeLength = 5;
				sideTextTimer = 0;
				runSideTextTimer = true;
				riverTouch = false;
			}
			
			// if go beyond gear tile without NPCs
			if (beyondGear)
			{
				mySidebarText.GetComponent<ChangeText>().ClearSidebarText();
				// All three outcomes post the same Healer line and sound, so the random pick has
				// no visible effect in this branch.
				int whichWord = Random.Range(0,3);
				if (whichWord == 0)
				{
					mySidebarText.GetComponent<ChangeText>().AddSidebarText("Healer: Hold on, there. One shiny object at a time.","pHealer");
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxH",true);
				}
				else if (whichWord == 1)
				{
					mySidebarText.GetComponent<ChangeText>().AddSidebarText("Healer: Hold on, there. One shiny object at a time.","pHealer");
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxH",true);
				}
				else if (whichWord == 2)
				{
					mySidebarText.GetComponent<ChangeText>().AddSidebarText("Healer: Hold on, there. One shiny object at a time.","pHealer");
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxH",true);
				}
				sideTextTimeLength = 5;
				sideTextTimer = 0;
				runSideTextTimer = true;
				beyondGear = false;
			}
			
			// start merge sequence
			if ((crossedPos1) && (!doneCrossing1))
			{
				// First crossing, run once through doneCrossing1. The sidebar wording depends only
				// on whether any icon is still showing, that is, whether any talk was skipped.
				if ((ThiefEmoticon.activeSelf) || (BardEmoticon.activeSelf) || (HealerEmoticon.activeSelf))
				{
					mySidebarText.GetComponent<ChangeText>().ClearSidebarText();
					mySidebarText.GetComponent<ChangeText>().AddSidebarText("Healer: Fine, we'll go with you to the gear. But you really should listen to us.","pHealer");
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxH",true);
					mySidebarText.GetComponent<ChangeText>().AddSidebarText("\n[The others merge with you for overland journeys]","default");
					sideTextTimeLength = 5;
					sideTextTimer = 0;
					runSideTextTimer = true;
				}
				else
				{
					mySidebarText.GetComponent<ChangeText>().ClearSidebarText();
					mySidebarText.GetComponent<ChangeText>().AddSidebarText("\n[The others merge with you for overland journeys]","default");
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxF",true);
					sideTextTimeLength = 5;
					sideTextTimer = 0;
					runSideTextTimer = true;
				}
				
				// These marks choose the Thief's next conversation, because changeNPCCollision
				// starts the first index whose convsHad entry is 0. With the icon still up and no
				// extra comment shown, indices 0 to 2 are reopened, so the next talk is
				// convsPossible[0]. With the icon up after the extra comment, only index 1 is
				// reopened.
				if (ThiefEmoticon.activeSelf)
				{
					if (extraThiefComment != 2)
					{
						Thief.GetComponent<NPCClientSide>().MarkDialogs(0,false);	// talked
						Thief.GetComponent<NPCClientSide>().MarkDialogs(1,false);	// go conv.
						Thief.GetComponent<NPCClientSide>().MarkDialogs(2,false);
					}
					else
					{
						Thief.GetComponent<NPCClientSide>().MarkDialogs(1,false);	// go conv.
					}
				}
				else
				{
					if (extraThiefComment != 2)
					{
						// The icon has been used and there was no extra comment: indices 0 and 1
						// are had and 2 is open, so the next Thief talk is convsPossible[2].
						Thief.GetComponent<NPCClientSide>().MarkDialogs(0,true);	// talked
						Thief.GetComponent<NPCClientSide>().MarkDialogs(1,true);	// go dialog
						Thief.GetComponent<NPCClientSide>().MarkDialogs(2,false);	// after gear dialog
					}
					else
					{
						// After the extra comment, indices 0 and 1 may already be had. Marking 2
						// as well moves the Thief to the first open index from 3 on.
						Thief.GetComponent<NPCClientSide>().MarkDialogs(2,true);	// after gear dialog
					}
				}
				// At this point the Bard has only index 0 to settle. An icon still showing reopens
				// it; a used icon marks it had.
				if (BardEmoticon.activeSelf)
				{
					Bard.GetComponent<NPCClientSide>().MarkDialogs(0,false);	// talked
				}
				else
				{
					Bard.GetComponent<NPCClientSide>().MarkDialogs(0,true);	// talked
				}
				// The Healer's index 0 is left as it stands. With the icon still up,
				// extraHealerComment 0 reopens 1 and 2, 1 reopens only 2, and 2 marks both had.
				// With the icon used, index 1 is had in every case, and index 2 is had only when
				// the extra talk was shown.
				if (HealerEmoticon.activeSelf)
				{
					if (extraHealerComment == 0)
					{
						Healer.GetComponent<NPCClientSide>().MarkDialogs(1,false);	// go dialog
						Healer.GetComponent<NPCClientSide>().MarkDialogs(2,false);	// after gear dialog
					}
					else if (extraHealerComment == 1)
					{
						Healer.GetComponent<NPCClientSide>().MarkDialogs(1,true);	// go dialog
						Healer.GetComponent<NPCClientSide>().MarkDialogs(2,false);	// after gear dialog
					}
					else if (extraHealerComment == 2)
					{
						Healer.GetComponent<NPCClientSide>().MarkDialogs(1,true);	// go dialog
						Healer.GetComponent<NPCClientSide>().MarkDialogs(2,true);	// after gear dialog
					}
					
				}
				else
				{
					if (extraHealerComment == 0)
					{
						Healer.GetComponent<NPCClientSide>().MarkDialogs(1,true);	// go dialog
						Healer.GetComponent<NPCClientSide>().MarkDialogs(2,false);	// after gear dialog
					}
					else if (extraHealerComment == 1)
					{
						Healer.GetComponent<NPCClientSide>().MarkDialogs(1,true);	// go dialog
						Healer.GetComponent<NPCClientSide>().MarkDialogs(2,false);	// after gear dialog
					}
					else if (extraHealerComment == 2)
					{
						Healer.GetComponent<NPCClientSide>().MarkDialogs(1,true);	// go dialog
						Healer.GetComponent<NPCClientSide>().MarkDialogs(2,true);	// after gear dialog
					}
				}			
				// From here on the three NPC bodies are no longer kinematic, so physics moves
				// them.
				Thief.rigidbody.isKinematic = false;
				Healer.rigidbody.isKinematic = false;
				Bard.rigidbody.isKinematic = false;
				// The first talk's trigger sphere is switched off, which keeps that talk from
				// being started again.
				if (initConverseSphere.activeSelf)		// destroy converse sphere
				{
					initConverseSphere.SetActive(false);
				}
				if (!displayedDelayedEmoticon)
				{
					displayedDelayedEmoticon = true;  // make sure didn't initiate talk loop
				}
				
				Debug.Log("NPCs merge with player!");
				// The NPCs and all three icons are passed to RenderersOnOff with false. The NPCs
				// and the Thief icon get true at the second crossing, and the Bard and Healer
				// icons get true when BHNearGearShow reaches 1.
				RenderersOnOff(Thief,false);
				RenderersOnOff(Healer,false);
				RenderersOnOff(Bard,false);
				RenderersOnOff(ThiefEmoticon,false);
				RenderersOnOff(HealerEmoticon,false);
				RenderersOnOff(BardEmoticon,false);
				doneCrossing1 = true;
			}
			
			// start 2nd merge sequence
			if ((crossedPos2) && (!doneCrossing2))
			{
				// Second crossing, run once. leavesInitialConverse is cleared so the penalty for
				// leaving the first talk cannot fire after this point.
				if (leavesInitialConverse)
				{
					leavesInitialConverse = false;
				}
				// The offsets use world axes, not the Fighter's facing. Subtracting Vector3.back *
				// 2 adds 2 on z, and subtracting Vector3.left * 2 adds 2 on x. So the Thief lands
				// at Fighter + (2, 0, 2), the Bard at + (0, 0, 4), and the Healer at + (-2, 0, 2).
				Thief.transform.position = Fighter.transform.position-(Vector3.back)*2.0f-(Vector3.left)*2.0f;
				Thief.transform.rotation = Fighter.transform.rotation;
				Bard.transform.position = Fighter.transform.position-(Vector3.back)*4.0f;
				Bard.transform.rotation = Fighter.transform.rotation;
				Healer.transform.position = Fighter.transform.position-(Vector3.back)*2.0f-(Vector3.right)*2.0f;			
				Healer.transform.rotation = Fighter.transform.rotation;
				
				// This block runs only once, so each NPC gets a single Slerp step from the
				// Fighter's rotation toward the gear, which is 10% of the way at a 0.02 s step.
				float rotateSpeed = 5f;
				Quaternion lookRotation = Quaternion.LookRotation(Gear.transform.position-Thief.transform.position);
				Thief.transform.rotation = Quaternion.Slerp(Thief.transform.rotation, lookRotation, rotateSpeed * Time.deltaTime);
				lookRotation = Quaternion.LookRotation(Gear.transform.position-Bard.transform.position);
				Bard.transform.rotation = Quaternion.Slerp(Bard.transform.rotation, lookRotation, rotateSpeed * Time.deltaTime);
				lookRotation = Quaternion.LookRotation(Gear.transform.position-Healer.transform.position);
				Healer.transform.rotation = Quaternion.Slerp(Healer.transform.rotation, lookRotation, rotateSpeed * Time.deltaTime);
				
				RenderersOnOff(Thief,true);
				RenderersOnOff(Healer,true);
				RenderersOnOff(Bard,true);
				// Only the Thief icon is restored here. The Bard and Healer icons wait for
				// BHNearGearShow to reach 1.
				RenderersOnOff(ThiefEmoticon,true);
				
				mySidebarText.GetComponent<ChangeText>().ClearSidebarText();
				mySidebarText.GetComponent<ChangeText>().AddSidebarText("Healer: Hey! Wait!",Healer.tag);
				GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxH",true);
				mySidebarText.GetComponent<ChangeText>().AddSidebarText("Thief: Whoa!",Thief.tag);
				GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxT",true);
				sideTextTimeLength = 3;
				sideTextTimer = 0;
				runSideTextTimer = true;
				doneCrossing2 = true;
			}
			
			// when arrived at gear to let speak
			if (doneCrossing2)
			{
				if (!displayedEmoticon2)
				{
					// displayedEmoticon2 makes this a one-time step: the Thief icon goes up with
					// 'SD1Script' and the 10 s near-gear timer starts.
					ThiefEmoticon.GetComponent<EmoticonController>().TurnOnOff(true,"SD1Script",1);
					NGTimerOn = true;
					displayedEmoticon2 = true;
				}
				// reset to 0 if pressed NG then chose conversation (choose other)
				if ((BHNearGearShow == 0) && (displayedEmoticon2) && (!ThiefEmoticon.activeSelf))
				{
					// In state 0, once the Thief icon is used, the timer is held at 0 on every
					// step. The timeout therefore counts only time during which the icon is
					// waiting.
					NGTimerOn = false;
					nearGearTimer = 0;
				}

				// BHNearGearShow works as a state number. At 1 it shows the Bard and Healer icons
				// and restarts the timer, moving to 2. At 2 it waits for either near-gear talk to
				// finish, moving to 3. At 3 it waits for both, moving to 4. The 10 s timeout sets
				// 5. No branch here moves it off 0, and from 4 the only way out is the timeout.
				if (BHNearGearShow == 1)
				{
					RenderersOnOff(HealerEmoticon,true);
					RenderersOnOff(BardEmoticon,true);
					BardEmoticon.GetComponent<EmoticonController>().TurnOnOff(true,"SD1Script",1);
					HealerEmoticon.GetComponent<EmoticonController>().TurnOnOff(true,"SD1Script",1);
					NGTimerOn = true;
					BHNearGearShow = 2;
				}
				else if (BHNearGearShow == 2)
				{
					// While either icon is in use, the timer is held at 0. The check below runs
					// after this hold in the same step, so when DoneNGB or DoneNGH turns true the
					// timer restarts from 0 rather than from an old count.
					if ((!BardEmoticon.activeSelf) || (!HealerEmoticon.activeSelf))
					{
						NGTimerOn = false;
						nearGearTimer = 0;
					}
					if ((DoneNGB) || (DoneNGH))
					{
						NGTimerOn = true;
						BHNearGearShow = 3;
					}
				}
				else if (BHNearGearShow == 3)
				{
					// In state 3 the hold needs both icons used. If one is still showing, the
					// timer keeps counting toward the timeout.
					if ((!BardEmoticon.activeSelf) && (!HealerEmoticon.activeSelf))
					{
						NGTimerOn = false;
						nearGearTimer = 0;
					}
					if ((DoneNGB) && (DoneNGH))
					{
						NGTimerOn = true;
						BHNearGearShow = 4;
					}
				}
			}
			
			// see if should go to interactions
			if (NGTimerOn)
			{
				// The timeout fires after 10 s of counting without a reset. It sets one
				// conversation per NPC based on which icons are still up, then forces a follow-up
				// talk through the Healer icon.
				nearGearTimer += Time.deltaTime;
				if (nearGearTimer >= 10f)
				{
					// If the Thief icon is still up, the first near-gear talk never happened, so
					// Thief 3, Bard 1 and Healer 3 are all reopened. In the later cases, a
					// still-showing Bard icon reopens Bard 1, and a still-showing Healer icon
					// reopens Healer 3 only when the Bard icon is used. For example, Bard up and
					// Healer used gives Thief 3 had, Bard 1 open and Healer 3 had.
					if (ThiefEmoticon.activeSelf)
					{
						Thief.GetComponent<NPCClientSide>().MarkDialogs(3,false);
						Bard.GetComponent<NPCClientSide>().MarkDialogs(1,false);
						Healer.GetComponent<NPCClientSide>().MarkDialogs(3,false);
					}
					else if ((BardEmoticon.activeSelf) && (!HealerEmoticon.activeSelf))
					{
						Thief.GetComponent<NPCClientSide>().MarkDialogs(3,true);
						Bard.GetComponent<NPCClientSide>().MarkDialogs(1,false);
						Healer.GetComponent<NPCClientSide>().MarkDialogs(3,true);
					}
					else if ((!BardEmoticon.activeSelf) && (HealerEmoticon.activeSelf))
					{
						Thief.GetComponent<NPCClientSide>().MarkDialogs(3,true);
						Bard.GetComponent<NPCClientSide>().MarkDialogs(1,true);
						Healer.GetComponent<NPCClientSide>().MarkDialogs(3,false);
					}
					else if ((BardEmoticon.activeSelf) && (HealerEmoticon.activeSelf))
					{
						Thief.GetComponent<NPCClientSide>().MarkDialogs(3,true);
						Bard.GetComponent<NPCClientSide>().MarkDialogs(1,false);
						Healer.GetComponent<NPCClientSide>().MarkDialogs(3,false);
					}
					else
					{
						Thief.GetComponent<NPCClientSide>().MarkDialogs(3,true);
						Bard.GetComponent<NPCClientSide>().MarkDialogs(1,true);
						Healer.GetComponent<NPCClientSide>().MarkDialogs(3,true);
					}
					// Only the Healer icon is left up, with 'SD1Script' so its talk reports back.
					// State 5 tells the post-battle block that these marks have already been made.
					BardEmoticon.GetComponent<EmoticonController>().TurnOnOff(false,"",1);
					ThiefEmoticon.GetComponent<EmoticonController>().TurnOnOff(false,"",1);
					HealerEmoticon.GetComponent<EmoticonController>().TurnOnOff(true,"SD1Script",1);
					mySidebarText.GetComponent<ChangeText>().ClearSidebarText();
					mySidebarText.GetComponent<ChangeText>().AddSidebarText("Bard: Please, we want to talk.",Bard.tag);
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxB",true);
					sideTextTimeLength = 3;
					sideTextTimer = 0;
					runSideTextTimer = true;
					nearGearTimer = 0;
					NGTimerOn = false;
					BHNearGearShow = 5;
				}
			}
			
			// show Bard emoticon
			if (bardGear)
			{
				// bardGear and thiefGear are one-shot requests to show an icon, and each is
				// cleared as soon as it is served.
				BardEmoticon.GetComponent<EmoticonController>().TurnOnOff(true,"SD1Script",1);
				bardGear = false;
			}
			
			// show Thief emoticon
			if (thiefGear)
			{
				ThiefEmoticon.GetComponent<EmoticonController>().TurnOnOff(true,"SD1Script",1);
				thiefGear = false;
			}
			
			// move Bard to gear
			if (bardTouchGear)
			{
				// While bardTouchGear holds, a new MoveCam coroutine starts on every step to turn
				// the Fighter toward the Bard over 0.1. Its start and end positions are the same,
				// so only the rotation differs.
				Quaternion lookRot = Quaternion.LookRotation(Bard.transform.position-Fighter.transform.position);
				StartCoroutine(MoveCam(Fighter.transform,Fighter.transform.position,Fighter.transform.position,Fighter.transform.rotation,lookRot,0.1f));
				if (!cortneStarted)
				{
					// The Bard's own turn toward the gear uses MoveCamM and starts only once,
					// because cortneStarted is never cleared in this method.
					cortneStarted = true;
					Vector3 gearPos = Gear.transform.position;
					// Using the gear's position at the Bard's height keeps the look direction
					// level, so the Bard turns without tilting.
					gearPos.y = Bard.transform.position.y;
					lookRot = Quaternion.LookRotation(gearPos-Bard.transform.position);
					StartCoroutine(MoveCamM(Bard.transform,Bard.transform.position,Bard.transform.position,Bard.transform.rotation,lookRot,1));
				}
				
				if (!moving)
				{
					// The Bard walks at Speed 0.3 on every step that moving is false.
					animB.SetFloat("Speed",0.3f);
				}
				if (artifactTouch1)
				{
					// This block runs before the artifact block in the same step. Clearing
					// fighterRespect here means the plusRespectAll bonus there is skipped whenever
					// an NPC was sent to the gear.
					animB.SetFloat("Speed",0);
					bardTouchGear = false;
					fighterRespect = false;
				}
			}
			
			// move Thief to gear
			if (thiefTouchGear)
			{
				// This is the Thief's version of the Bard block above: a MoveCam turn for the
				// Fighter on every step, a single level MoveCamM turn toward the gear, and a walk
				// until artifactTouch1 is set.
				Quaternion lookRot = Quaternion.LookRotation(Thief.transform.position-Fighter.transform.position);
				StartCoroutine(MoveCam(Fighter.transform,Fighter.transform.position,Fighter.transform.position,Fighter.transform.rotation,lookRot,0.1f));
				if (!cortneStarted)
				{
					cortneStarted = true;
					Vector3 gearPos = Gear.transform.position;
					gearPos.y = Thief.transform.position.y;
					lookRot = Quaternion.LookRotation(gearPos-Thief.transform.position);
					StartCoroutine(MoveCamM(Thief.transform,Thief.transform.position,Thief.transform.position,Thief.transform.rotation,lookRot,1));
				}
				
				if (!moving)
				{
					animT.SetFloat("Speed",0.3f);
				}
				if (artifactTouch1)
				{
					animT.SetFloat("Speed",0);
					thiefTouchGear = false;
					fighterRespect = false;
				}
			}
			
			// started artifact touch 
			if ((artifactTouch1) && (!hasTouched1))
			{
				// This block runs on every step from artifactTouch1 until hasTouched1 is set at
				// the start of the battle. The Healer's respect bonus is given at most once,
				// because fighterRespect is cleared right after.
				if (fighterRespect)
				{
					ChangePersonality("plusRespectAll","pHealer");
					fighterRespect = false;
				}
				// The player is frozen and the texture at index whichGearText is drawn on every
				// step. A click or a space press advances the index.
				Fighter.GetComponent<KeepStill>().ChangeMotion(true);
				GameObject.Find("TextureTools").GetComponent<TextureText>().
					DrawTexture(whichGearText,true,"","ENCOUNTER");
				
				if (!startArrowFlash)
				{
					startArrowFlash = true;
				}
				// Both running timers are stopped, so neither can clear the sidebar nor fire the
				// near-gear timeout during the sequence.
				if (runSideTextTimer)
				{
					sideTextTimer = 0;
					runSideTextTimer = false;
				}
				if (NGTimerOn)
				{
					nearGearTimer = 0;
					NGTimerOn = false;
				}
				if (!clearedText)
				{
					// The sidebar is cleared once at the start. Because its timer stays off, the
					// timed lines below pile up until the battle clears them.
					mySidebarText.GetComponent<ChangeText>().ClearSidebarText();
					clearedText = true;
				}
				// The outer test needs more than 5 s, and the else-if chain posts at most one line
				// per step, each line once through artiConvoDone. timeAfterGear is increased after
				// this test, so a line shows on the first step past its mark; the 8 s Bard line,
				// for example, appears about one step after 8 s.
				if (timeAfterGear > 5f)
				{
					if ((timeAfterGear >= 5f) && (!artiConvoDone[0]))  // what is that noise?
					{
						mySidebarText.GetComponent<ChangeText>().AddSidebarText("Healer: What is that noise?","pHealer");
						GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxH",true);
						GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxT",true);
						GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxB",true);
						artiConvoDone[0] = true;
					}				
					else if ((timeAfterGear >= 8f) && (!artiConvoDone[1]))  // single song
					{
						mySidebarText.GetComponent<ChangeText>().AddSidebarText("Bard: Not noise. A single, shrill song. A wail? A cry of distant memory?","pBard");
						artiConvoDone[1] = true;
					}				
					else if ((timeAfterGear >= 13f) && (!artiConvoDone[2]))  // irritating
					{
						mySidebarText.GetComponent<ChangeText>().AddSidebarText("Thief: If they’re all like this, I’m not trying to dig them up and carry them. Too noisy.","pThief");
						artiConvoDone[2] = true;
					}				
					else if ((timeAfterGear >= 18f) && (!artiConvoDone[3]))  // you OK
					{
						mySidebarText.GetComponent<ChangeText>().AddSidebarText("Healer: Fighter? You OK? Fighter?","pHealer");
						artiConvoDone[3] = true;
					}				
					else if ((timeAfterGear >= 20f) && (!artiConvoDone[4]))  // lost in song
					{
						mySidebarText.GetComponent<ChangeText>().AddSidebarText("Bard: I think he's lost in the song","pBard");
						artiConvoDone[4] = true;
					}				
					else if ((timeAfterGear >= 24f) && (!artiConvoDone[5]))  // uh oh
					{
						mySidebarText.GetComponent<ChangeText>().AddSidebarText("Thief: Uh oh.","pThief");
						artiConvoDone[5] = true;
					}				
					else if ((timeAfterGear >= 25.5f) && (!artiConvoDone[6]))  // uh oh?
					{
						mySidebarText.GetComponent<ChangeText>().AddSidebarText("Healer: Uh oh? What do you ... ohhhh. What are those?","pHealer");
						artiConvoDone[6] = true;
					}				
					else if ((timeAfterGear >= 27.5f) && (!artiConvoDone[7]))  // wolfs
					{
						mySidebarText.GetComponent<ChangeText>().AddSidebarText("Bard: Wolf mumble mumble","pBard");
						artiConvoDone[7] = true;
					}				
					else if ((timeAfterGear >= 29f) && (!artiConvoDone[8]))  // what?
					{
						mySidebarText.GetComponent<ChangeText>().AddSidebarText("Thief: What?","pThief");
						artiConvoDone[8] = true;
					}				
					else if ((timeAfterGear >= 30f) && (!artiConvoDone[9]))  // battle
					{
						mySidebarText.GetComponent<ChangeText>().AddSidebarText("Bard: Wolflings!","pBard");
						artiConvoDone[9] = true;
					}
				}
				
				// One click or one space press advances whichGearText by one, because both flags
				// are cleared here. startArrowFlash goes false for this step and is switched back
				// on at the top of the next.
				if ((clickedMouse) || (pressedSpace))
				{
					whichGearText++;
					pressedSpace = false;
					clickedMouse = false;
					startArrowFlash = false;
				}
				// The menu info is turned off on every step of the sequence, not just once.
				GameObject.Find("MenuInfo").GetComponent<MenuInfo>().ChangeInfoAvailable(false);
				
				// The scene loop is stopped and the artifact loop started once. The artifact loop
				// is stopped again when the battle begins.
				if(!isPlayingMystObj)
				{
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndScene1BG",false);
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndMysticalObj",true);
					isPlayingMystObj = true;
				}
				
				timeAfterGear += Time.deltaTime;
				
				// The battle starts at 31 s, one second after the 30 s line. Setting hasTouched1
				// ends this block for good, and inBattle lets the post-battle block grant its
				// respect only once.
				if(timeAfterGear >= 31)
				{
					// launch battle at bard position
					RenderersOnOff(Wolf1,true);
					RenderersOnOff(Wolf2,true);
					RenderersOnOff(Wolf3,true);
					GameObject.Find("MenuInfo").GetComponent<MenuInfo>().ChangeInfoAvailable(false);
					Fighter.GetComponent<KeepStill>().ChangeMotion(false);
					// The battle is started on the object tagged Player with 'SD1Script' as the
					// sender, at the position of the MarkerBattlePosition1 object.
					GameObject.FindWithTag("Player").GetComponent<BattleClass>().BeginBattle("eWolf1",GameObject.Find("MarkerBattlePosition1").transform.position,"AMBUSHED","SD1Script");
					GameObject.FindWithTag("Player").GetComponent<BattleClass>().BattleWith("wolflings");
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndMysticalObj",false);
					mySidebarText.GetComponent<ChangeText>().ClearSidebarText();
					inBattle = true;
					hasTouched1 = true;
					
					GameObject.Find("TextureTools").GetComponent<TextureText>().
						DrawTexture(5,false,"","ENCOUNTER");
					GameObject.Find("TextureTools").GetComponent<TextureText>().
						DrawTexture(6,false,"","ENCOUNTER");
					GameObject.Find("TextureTools").GetComponent<TextureText>().
						DrawTexture(7,false,"","ENCOUNTER");
					GameObject.Find("TextureTools").GetComponent<TextureText>().
						DrawTexture(8,false,"","ENCOUNTER");
				}
			}
			
			// after battle
			if (doneWolves)
			{
				// doneWolves is only read in this method. inBattle makes the Healer's respect
				// bonus a one-shot, given on the first step after the battle.
				if (inBattle)
				{
					ChangePersonality("plusRespectAll","pHealer");
					inBattle = false;
				}
				
				if (!playAfterWolves)
				{
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndScene1BG",true);
					playAfterWolves = true;
				}
				
				// The post-battle trigger sphere is switched on and the gear sphere switched off.
				// Both checks run on every step but change state only once.
				if (!wolflingConverseSphere.activeSelf)
				{
					wolflingConverseSphere.SetActive(true);
				}
				if (gearSphere.activeSelf)
				{
					gearSphere.SetActive(false);
				}
				
				// displayedEmoticon3 makes this the single first pass of the chain below. The
				// marks choose each NPC's next talk, and the path depends on whether the near-gear
				// timeout has already run.
				if (!displayedEmoticon3)
				{
					GameObject.Find("MenuInfo").GetComponent<MenuInfo>().ChangeInfoAvailable(true);
					// State 5 means the timeout already settled Thief 3, Bard 1 and Healer 3. Only
					// the next indices, Thief 4, Bard 2 and Healer 4, are set here from which
					// icons are still up.
					if (BHNearGearShow == 5)
					{
						// some didn't get to talk
						if (ThiefEmoticon.activeSelf)
						{
							Thief.GetComponent<NPCClientSide>().MarkDialogs(4,false);	// to overview
						}
						else
						{
							Thief.GetComponent<NPCClientSide>().MarkDialogs(4,true);	// to overview
						}
						if (BardEmoticon.activeSelf)
						{
							Bard.GetComponent<NPCClientSide>().MarkDialogs(2,false);	// to overview
						}
						else
						{
							Bard.GetComponent<NPCClientSide>().MarkDialogs(2,true);	// to overview
						}
						if (HealerEmoticon.activeSelf)
						{
							Healer.GetComponent<NPCClientSide>().MarkDialogs(4,false);	// to overview
						}
						else
						{
							Healer.GetComponent<NPCClientSide>().MarkDialogs(4,true);	// to overview
						}
					}
					else
					{
						// show menu items, end speak, if didn't speak
						// thief choice
						if (ThiefEmoticon.activeSelf)
						{
							// Without the timeout, the near-gear marks are made now using the same
							// table the timeout uses. Afterward, Thief 4, Bard 2 and Healer 4 are
							// reopened in every case.
							Thief.GetComponent<NPCClientSide>().MarkDialogs(3,false);	// to overview
							Bard.GetComponent<NPCClientSide>().MarkDialogs(1,false);	// to overview
							Healer.GetComponent<NPCClientSide>().MarkDialogs(3,false);	// to overview
						}
						else if ((BardEmoticon.activeSelf) && (!HealerEmoticon.activeSelf))
						{
							Thief.GetComponent<NPCClientSide>().MarkDialogs(3,true);	// to overview
							Bard.GetComponent<NPCClientSide>().MarkDialogs(1,false);	// to overview
							Healer.GetComponent<NPCClientSide>().MarkDialogs(3,true);	// to overview
						}
						else if ((!BardEmoticon.activeSelf) && (HealerEmoticon.activeSelf))
						{
							Thief.GetComponent<NPCClientSide>().MarkDialogs(3,true);	// to overview
							Bard.GetComponent<NPCClientSide>().MarkDialogs(1,true);	// to overview
							Healer.GetComponent<NPCClientSide>().MarkDialogs(3,false);	// to overview
						}
						else if ((BardEmoticon.activeSelf) && (HealerEmoticon.activeSelf))
						{
							Thief.GetComponent<NPCClientSide>().MarkDialogs(3,true);	// to overview
							Bard.GetComponent<NPCClientSide>().MarkDialogs(1,false);	// to overview
							Healer.GetComponent<NPCClientSide>().MarkDialogs(3,false);	// to overview
						}
						else
						{
							Thief.GetComponent<NPCClientSide>().MarkDialogs(3,true);	// to overview
							Bard.GetComponent<NPCClientSide>().MarkDialogs(1,true);	// to overview
							Healer.GetComponent<NPCClientSide>().MarkDialogs(3,true);	// to overview
						}
						Thief.GetComponent<NPCClientSide>().MarkDialogs(4,false);	// thief leave w/ Bard and Healer
						Bard.GetComponent<NPCClientSide>().MarkDialogs(2,false);	
						Healer.GetComponent<NPCClientSide>().MarkDialogs(4,false);	
					}
					
					
					// The reply counters restart at 0 for the post-battle talks. The thiefBard and
					// healerGo branches below set them to 1 or 2.
					bardReply = 0;
					thiefReply = 0;
					healerReply = 0;
					
					// The Thief and Bard icons go up with an empty sender, so those talks end
					// without calling back here. The Healer icon stays off until both have been
					// used.
					ThiefEmoticon.GetComponent<EmoticonController>().TurnOnOff(true,"",1);
					BardEmoticon.GetComponent<EmoticonController>().TurnOnOff(true,"",1);
					HealerEmoticon.GetComponent<EmoticonController>().TurnOnOff(false,"",1);
					displayedEmoticon3 = true;
				}
				
				// Healer talk after Thief and Bard
				else if ((!ThiefEmoticon.activeSelf) && (!BardEmoticon.activeSelf) && (!displayedDelayedEmoticon2))	// see if show leave-talk w/ Healer
				{
					// Once both icons are used, the Healer's leave-talk opens with 'SD1Script'.
					// displayedDelayedEmoticon2 makes this a one-time step.
					HealerEmoticon.GetComponent<EmoticonController>().TurnOnOff(true,"SD1Script",1);
					displayedDelayedEmoticon2 = true;
				}
				else if (thiefBard1)	// thief talked w/ Bard 1st time
				{
					// After the first Thief and Bard talk, both icons reopen, now reporting back,
					// at start entries 8 and 2. EmoticonController passes these to
					// changeNPCCollision as the first dialogue entry.
					bardReply = 1;
					thiefReply = 1;
					
					ThiefEmoticon.GetComponent<EmoticonController>().TurnOnOff(true,"SD1Script",8);
					BardEmoticon.GetComponent<EmoticonController>().TurnOnOff(true,"SD1Script",2);
					thiefBard1 = false;
				}
				else if (thiefBard2)	// thief talked w/ Bard 2nd time
				{
					// This is the second round of the same exchange. It uses the same entries but
					// sets both reply counters to 2.
					bardReply = 2;
					thiefReply = 2;
					
					ThiefEmoticon.GetComponent<EmoticonController>().TurnOnOff(true,"SD1Script",8);
					BardEmoticon.GetComponent<EmoticonController>().TurnOnOff(true,"SD1Script",2);
					thiefBard2 = false;
				}
				
				else if (healerGo == 2)	// healer talked after conversation
				{
					// healerGo at 2 reopens the Healer icon at entry 41 and sets the request back
					// to 0.
					healerReply = 1;
					HealerEmoticon.GetComponent<EmoticonController>().TurnOnOff(true,"SD1Script",41);
					healerGo = 0;
				}
				
				// finished merge thief sequence to overview
				else if (goOverview)
				{
					// The last marks reopen index 5 for the Thief and Healer, or index 3 for the
					// Bard, for any NPC whose icon is still up. Then levelEnding is raised and the
					// menu is turned off. goOverview is not cleared here, so this branch repeats
					// on every step that no earlier branch takes.
					if (ThiefEmoticon.activeSelf)
					{
						Thief.GetComponent<NPCClientSide>().MarkDialogs(5,false);	// to overview
					}
					else
					{
						Thief.GetComponent<NPCClientSide>().MarkDialogs(5,true);	// to overview
					}
					if (BardEmoticon.activeSelf)
					{
						Bard.GetComponent<NPCClientSide>().MarkDialogs(3,false);	// to overview
					}
					else
					{
						Bard.GetComponent<NPCClientSide>().MarkDialogs(3,true);	// to overview
					}
					if (HealerEmoticon.activeSelf)
					{
						Healer.GetComponent<NPCClientSide>().MarkDialogs(5,false);	// to overview
					}
					else
					{
						Healer.GetComponent<NPCClientSide>().MarkDialogs(5,true);	// to overview
					}
					levelEnding = true;
					GameObject.Find("MenuInfo").GetComponent<MenuInfo>().ChangeInfoAvailable(false);
				}
				
				if ((leavesWolflingConverse) && (displayedEmoticon3))
				{
					// Leaving the post-battle talk applies the same penalties as leaving the first
					// talk, once, and also starts the leave timer. Requiring displayedEmoticon3
					// stops this from firing before the post-battle icons exist.
					if ((ThiefEmoticon.activeSelf) || (BardEmoticon.activeSelf) || (HealerEmoticon.activeSelf))
					{
						mySidebarText.GetComponent<ChangeText>().ClearSidebarText();
						ChangePersonality("plusAngerDisrespect","pHealer");
						ChangePersonality("plusAngerDisrespect","pThief");
						ChangePersonality("plusAngerDisrespect","pBard");
						if (ThiefEmoticon.activeSelf)
							ChangePersonality("minuKind","pThief");
						if (HealerEmoticon.activeSelf)
							ChangePersonality("minuKind","pHealer");
						if (BardEmoticon.activeSelf)
							ChangePersonality("minuKind","pBard");
						
						mySidebarText.GetComponent<ChangeText>().AddSidebarText("Healer: Really? You can't stay with us for a conversation?","pHealer");
						GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxH",true);
						sideTextTimeLength = 5;
						sideTextTimer = 0;
						runSideTextTimer = true;
						leavesWolflingConverse = false;
						leavesWolflingTimerOn = true;
					}
				}
				if (leavesWolflingTimerOn)
				{
					// On the first step past 10 s, all three NPCs lose respect and a parting line
					// is posted, with the sidebar timer off so the line stays. Past 15 s the timer
					// resets and goOverview is set. So leaving at time t gives the line at about t
					// + 10 s and the overview marks at about t + 15 s.
					timerLeavesWolfling += Time.deltaTime;
					if (timerLeavesWolfling > 10)
					{
						if (!timerLWHasRun)
						{
							// timerLWHasRun is not cleared when this timer ends. A second leave
							// would therefore skip the penalty and the line, and reach goOverview
							// past 15 s.
							sideTextTimer = 0;
							runSideTextTimer = false;
								ChangePersonality("minuRespect","pHealer");
								ChangePersonality("minuRespect","pThief");
								ChangePersonality("minuRespect","pBard");
								
								mySidebarText.GetComponent<ChangeText>().ClearSidebarText();
								mySidebarText.GetComponent<ChangeText>().AddSidebarText("Healer: Fine. We've decided it's time to move on anyway.","pHealer");
								GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxH",true);
							timerLWHasRun = true;
						}
						else if ((timerLWHasRun) && (timerLeavesWolfling > 15))
						{
							timerLeavesWolfling = 0;
							leavesWolflingTimerOn = false;
							goOverview = true;
						}
					}
				}
			}
		}
		
		// Healer starting descriptions
		else if (thisClass == "healer")
		{
			// Healer is the player in this branch, with Fighter, Thief and Bard as NPCs, and the
			// Thief speaks first. The one-time swap puts the Healer in the Fighter's start spot,
			// the Fighter in the Thief's, and the Thief in the Healer's, so the player starts
			// where the Fighter branch's player starts.
			if (!alreadyPositioned)
			{
				Vector3 saveFighter = Fighter.transform.position;
				Vector3 saveHealer = Healer.transform.position;
				Vector3 saveThief = Thief.transform.position;
				Fighter.transform.position = saveThief;
				Thief.transform.position = saveHealer;
				Healer.transform.position = saveFighter;
				alreadyPositioned = true;
			}
			
			timePassedSince += Time.deltaTime;
			if (timePassedSince < 2)	// wake up
			{
				animH.SetFloat("Speed",0.3f);
				animT.SetFloat("Speed",0.3f);
				animB.SetFloat("Speed",0.3f);
				animF.SetFloat("Speed",0.25f);
			}
			else if (timePassedSince < 4)	// walk around
			{
				if (!text1Set)
				{
					// This shows once at 2 s, as in the Fighter branch, but with the Healer's
					// inner voice and sound.
					mySidebarText.GetComponent<ChangeText>().AddSidebarText("[inner voice] Where am I?","pHealer");
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxH",true);
					text1Set = true;
					runSideTextTimer = true;
				}
				// The Thief walks in this window, because it is the character the others turn to
				// face and the first to speak.
				animT.SetFloat("Speed",0.1f);
				animT.SetFloat("Direction",-1);
				if (timePassedSince < 2.5f)
				{
					animH.SetFloat("Speed",0.11f);
					animF.SetFloat("Speed",0.11f);
					animB.SetFloat("Speed",0.11f);
				}
				else
				{
					animH.SetFloat("Speed",0);
					animF.SetFloat("Speed",0);
					animB.SetFloat("Speed",0);
				}
			}
			else		// look around
			{
				animT.SetFloat("Speed",0);
				animT.SetFloat("Direction",0);
				float rotateSpeed = 5f;
				// The second text again waits for the first line to be cleared, then holds for 20
				// s.
				if ((!text2Set) && (!runSideTextTimer))
				{
					mySidebarText.GetComponent<ChangeText>().AddSidebarText("[inner voice] Where am I?","pHealer");
					mySidebarText.GetComponent<ChangeText>().AddSidebarText("[inner voice] And who are these people? I kinda remember ... Fighter, Bard, Thief ... but ...","pHealer");
					mySidebarText.GetComponent<ChangeText>().AddSidebarText("\n[Click or press space when flashing arrow appears in speech boxes]","default");
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxH",true);
					text2Set = true;
					sideTextTimeLength = 20;
					runSideTextTimer = true;
				}
				if (!finishedConversation1)
				{
					// Until the first talk ends, the Fighter, Healer and Bard are eased toward the
					// Thief at t = 0.1 per step.
					Quaternion lookRotation = Quaternion.LookRotation(Thief.transform.position-Fighter.transform.position);
					Fighter.transform.rotation = Quaternion.Slerp(Fighter.transform.rotation, lookRotation, rotateSpeed * Time.deltaTime);
					lookRotation = Quaternion.LookRotation(Thief.transform.position-Healer.transform.position);
					Healer.transform.rotation = Quaternion.Slerp(Healer.transform.rotation, lookRotation, rotateSpeed * Time.deltaTime);
					lookRotation = Quaternion.LookRotation(Thief.transform.position-Bard.transform.position);
					Bard.transform.rotation = Quaternion.Slerp(Bard.transform.rotation, lookRotation, rotateSpeed * Time.deltaTime);
				}
				else if (!displayedEmoticons)
				{
					// The Fighter icon reports back when its talk ends; the Bard icon has an empty
					// sender. Unlike the Fighter and Thief branches, there is no test marker and
					// no personality check here.
					FighterEmoticon.GetComponent<EmoticonController>().TurnOnOff(true,"SD1Script",1);
					BardEmoticon.GetComponent<EmoticonController>().TurnOnOff(true,"",1);
					displayedEmoticons = true;
					GameObject.Find("MenuInfo").GetComponent<MenuInfo>().ChangeInfoAvailable(true);
					mySidebarText.GetComponent<ChangeText>().ClearSidebarText();
					mySidebarText.GetComponent<ChangeText>().AddSidebarText("[Click the dialogue icons to talk!]","default");
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxH",true);
					sideTextTimeLength = 5;
					sideTextTimer = 0;
					runSideTextTimer = true;
				}
				else if ((!FighterEmoticon.activeSelf) && (!BardEmoticon.activeSelf) && 
						(!displayedDelayedEmoticon))
				{
					// Once both first icons are used, the Thief's conversation 0 is marked had and
					// its icon returns. This chain has no follow-up Healer branch and no
					// extra-comment branches.
					Debug.Log("showing thief second speech");
					Thief.GetComponent<NPCClientSide>().MarkDialogs(0,true);
					ThiefEmoticon.GetComponent<EmoticonController>().TurnOnOff(true,"SD1Script",1);
					displayedDelayedEmoticon = true;
				}
				
				
				// Start talking to 1st person
				if (!startedConversation1)
				{
					// The first talk opens with the Thief, sent from 'SD1Script', in the same way
					// as the Fighter branch opens with the Healer.
					startedConversation1 = true;
					Healer.GetComponent<KeepStill>().ChangeMotion(true);
					Healer.GetComponent<DrawDialogue>().WhichCharacter("pThief");
					Debug.Log("Sender: SceneDirector");
					GameObject.FindWithTag("pThief").GetComponent<NPCClientSide>().changeNPCCollision("Thief","Player",true,"pThief","SD1Script");
				}
			}
			
			// first converse ends early
			if ((leavesInitialConverse) && (startedConversation1))
			{
				// This is the same early-leave penalty, with the Fighter taking the Healer's place
				// among the NPCs, and the Thief's line posted instead.
				if ((ThiefEmoticon.activeSelf) || (BardEmoticon.activeSelf) || (FighterEmoticon.activeSelf))
				{
					// some characters leave, change pers.
					mySidebarText.GetComponent<ChangeText>().ClearSidebarText();
					ChangePersonality("plusAngerDisrespect","pFighter");
					ChangePersonality("plusAngerDisrespect","pThief");
					ChangePersonality("plusAngerDisrespect","pBard");
					if (ThiefEmoticon.activeSelf)
						ChangePersonality("minuKind","pThief");
					if (FighterEmoticon.activeSelf)
						ChangePersonality("minuKind","pFighter");
					if (BardEmoticon.activeSelf)
						ChangePersonality("minuKind","pBard");
					mySidebarText.GetComponent<ChangeText>().AddSidebarText("Thief: Running away is not talking!","pThief");
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxT",true);
					sideTextTimeLength = 5;
					sideTextTimer = 0;
					runSideTextTimer = true;
					leavesInitialConverse = false;
				}
			}
			
			// comments that say go on
			if (behindStart)
			{
				mySidebarText.GetComponent<ChangeText>().ClearSidebarText();
				// One of three lines is chosen at random, with the Fighter taking the Healer's
				// slot from the Fighter branch.
				int whichText = Random.Range(0,3);
				if (whichText == 0)
				{		
					mySidebarText.GetComponent<ChangeText>().AddSidebarText("Fighter: We just came from there! Let's not go back.","pFighter");
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxF",true);
				}
				else if (whichText == 1)
				{		
					mySidebarText.GetComponent<ChangeText>().AddSidebarText("Thief: The shiny object is in <i>front</i> of us.","pThief");
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxT",true);
				}
				else if (whichText == 2)
				{		
					mySidebarText.GetComponent<ChangeText>().AddSidebarText("Bard: The way forward is not, in this case, the way back.","pBard");
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxB",true);
				}
				sideTextTimeLength = 5;
				sideTextTimer = 0;
				runSideTextTimer = true;
				behindStart = false;
			}
			
			// if touched the river tile
			if (riverTouch)
			{
				mySidebarText.GetComponent<ChangeText>().ClearSidebarText();
				int whichWord = Random.Range(0,3);
				if (whichWord == 0)
				{
					mySidebarText.GetComponent<ChangeText>().AddSidebarText("Fighter: The water is best seen from a boat.","pFighter");
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxF",true);
				}
				else if (whichWord == 1)
				{
					mySidebarText.GetComponent<ChangeText>().AddSidebarText("Thief: Hold fast, my friend. I’m not sure any of us can swim.","pThief");
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxT",true);
				}
				else if (whichWord == 2)
				{
					mySidebarText.GetComponent<ChangeText>().AddSidebarText("Bard: The song of the river is best heard from the shore.","pBard");
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxB",true);
				}
				sideTextTimeLength = 5;
				sideTextTimer = 0;
				runSideTextTimer = true;
				riverTouch = false;
			}
			
			// if go beyond gear tile without NPCs
			if (beyondGear)
			{
				mySidebarText.GetComponent<ChangeText>().ClearSidebarText();
				// All three outcomes post the same Thief line here, so the random pick has no
				// visible effect.
				int whichWord = Random.Range(0,3);
				if (whichWord == 0)
				{
					mySidebarText.GetComponent<ChangeText>().AddSidebarText("Thief: Hold on, there. One shiny object at a time.","pThief");
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxT",true);
				}
				else if (whichWord == 1)
				{
					mySidebarText.GetComponent<ChangeText>().AddSidebarText("Thief: Hold on, there. One shiny object at a time.","pThief");
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxT",true);
				}
				else if (whichWord == 2)
				{
					mySidebarText.GetComponent<ChangeText>().AddSidebarText("Thief: Hold on, there. One shiny object at a time.","pThief");
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxT",true);
				}
				sideTextTimeLength = 5;
				sideTextTimer = 0;
				runSideTextTimer = true;
				beyondGear = false;
			}
			
			// start merge sequence
			if ((crossedPos1) && (!doneCrossing1))
			{
				// First crossing for the Healer branch, run once. The sidebar wording again
				// depends on whether any icon is still up.
				if ((ThiefEmoticon.activeSelf) || (BardEmoticon.activeSelf) || (FighterEmoticon.activeSelf))
				{
					mySidebarText.GetComponent<ChangeText>().ClearSidebarText();
					mySidebarText.GetComponent<ChangeText>().AddSidebarText("Thief: Sure, we'll go with you to the gear. But it'd be nice if you'd listen to us.","pThief");
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxT",true);
					mySidebarText.GetComponent<ChangeText>().AddSidebarText("\n[The others merge with you for overland journeys]","default");
					sideTextTimeLength = 5;
					sideTextTimer = 0;
					runSideTextTimer = true;
				}
				else
				{
					mySidebarText.GetComponent<ChangeText>().ClearSidebarText();
					mySidebarText.GetComponent<ChangeText>().AddSidebarText("\n[The others merge with you for overland journeys]","default");
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxH",true);
					sideTextTimeLength = 5;
					sideTextTimer = 0;
					runSideTextTimer = true;
				}
				
				// The Thief's index 0 is marked had either way. Index 1 stays open only if the
				// icon is still up, in which case the next Thief talk is convsPossible[1];
				// otherwise the next talk is the first open index from 2 on.
				if (ThiefEmoticon.activeSelf)
				{
					Thief.GetComponent<NPCClientSide>().MarkDialogs(0,true);	// talked
					Thief.GetComponent<NPCClientSide>().MarkDialogs(1,false);	// go dialog
				}
				else
				{
					Thief.GetComponent<NPCClientSide>().MarkDialogs(0,true);	// talked
					Thief.GetComponent<NPCClientSide>().MarkDialogs(1,true);	// go dialog
				}
				// The Bard and the Fighter each settle only index 0 here: reopened if the icon is
				// still up, had if it was used.
				if (BardEmoticon.activeSelf)
				{
					Bard.GetComponent<NPCClientSide>().MarkDialogs(0,false);	// talked
				}
				else
				{
					Bard.GetComponent<NPCClientSide>().MarkDialogs(0,true);	// talked
				}
				if (FighterEmoticon.activeSelf)
				{
					Fighter.GetComponent<NPCClientSide>().MarkDialogs(0,false);	// talked
				}
				else
				{
					Fighter.GetComponent<NPCClientSide>().MarkDialogs(0,true);	// talked
				}
				// The NPC bodies stop being kinematic and the first talk's sphere is switched off,
				// as in the Fighter branch.
				Thief.rigidbody.isKinematic = false;
				Fighter.rigidbody.isKinematic = false;
				Bard.rigidbody.isKinematic = false;
				if (initConverseSphere.activeSelf)		// destroy converse sphere
				{
					initConverseSphere.SetActive(false);
				}
				if (!displayedDelayedEmoticon)
				{
					// This closes the chain branch that would show the Thief's second speech once
					// the NPCs have merged.
					displayedDelayedEmoticon = true;  // make sure didn't initiate talk loop in SD1
				}
				
				Debug.Log("NPCs merge with player!");
				// The NPCs and their icons are passed to RenderersOnOff with false. The NPCs and
				// the Thief icon are passed true at the second crossing.
				RenderersOnOff(Thief,false);
				RenderersOnOff(Fighter,false);
				RenderersOnOff(Bard,false);
				RenderersOnOff(ThiefEmoticon,false);
				RenderersOnOff(FighterEmoticon,false);
				RenderersOnOff(BardEmoticon,false);
				
				doneCrossing1 = true;
			}
			
			
			
			// start 2nd merge sequence
			if ((crossedPos2) && (!doneCrossing2))
			{
				if (leavesInitialConverse)
				{
					leavesInitialConverse = false;
				}
				// World-axis offsets from the Healer: the Thief lands at + (2, 0, 2), the Bard at
				// + (0, 0, 4), and the Fighter at + (-2, 0, 2). Each then gets a single 10% Slerp
				// step toward the gear.
				Thief.transform.position = Healer.transform.position-(Vector3.back)*2.0f-(Vector3.left)*2.0f;
				Thief.transform.rotation = Healer.transform.rotation;
				Bard.transform.position = Healer.transform.position-(Vector3.back)*4.0f;
				Bard.transform.rotation = Healer.transform.rotation;
				Fighter.transform.position = Healer.transform.position-(Vector3.back)*2.0f-(Vector3.right)*2.0f;			
				Fighter.transform.rotation = Healer.transform.rotation;
				float rotateSpeed = 5f;
				Quaternion lookRotation = Quaternion.LookRotation(Gear.transform.position-Thief.transform.position);
				Thief.transform.rotation = Quaternion.Slerp(Thief.transform.rotation, lookRotation, rotateSpeed * Time.deltaTime);
				lookRotation = Quaternion.LookRotation(Gear.transform.position-Bard.transform.position);
				Bard.transform.rotation = Quaternion.Slerp(Bard.transform.rotation, lookRotation, rotateSpeed * Time.deltaTime);
				lookRotation = Quaternion.LookRotation(Gear.transform.position-Fighter.transform.position);
				Fighter.transform.rotation = Quaternion.Slerp(Fighter.transform.rotation, lookRotation, rotateSpeed * Time.deltaTime);
				RenderersOnOff(Thief,true);
				RenderersOnOff(Fighter,true);
				RenderersOnOff(Bard,true);
				RenderersOnOff(ThiefEmoticon,true);
				
				mySidebarText.GetComponent<ChangeText>().ClearSidebarText();
				mySidebarText.GetComponent<ChangeText>().AddSidebarText("Thief: Whoa!",Thief.tag);
				GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxT",true);
				sideTextTimeLength = 3;
				sideTextTimer = 0;
				runSideTextTimer = true;
				doneCrossing2 = true;
			}
			
			// when arrived at gear to let speak
			if (doneCrossing2)
			{
				if (!displayedEmoticon2)
				{
					// This runs once: the Thief icon goes up with 'SD1Script' and the 10 s timer
					// starts. State 0 below watches this same icon.
					ThiefEmoticon.GetComponent<EmoticonController>().TurnOnOff(true,"SD1Script",1);
					Debug.Log("T emoticon on with displayedEmoticon");
					NGTimerOn = true;
					displayedEmoticon2 = true;
				}
				// reset to 0 if pressed NG then chose conversation (choose other)
				if ((BHNearGearShow == 0) && (displayedEmoticon2) && (!ThiefEmoticon.activeSelf))
				{
					NGTimerOn = false;
					nearGearTimer = 0;
				}

				// This is the same state sequence as in the Fighter branch, with the Fighter's
				// icon in the Healer's place. The same DoneNGB and DoneNGH flags move it from 2 to
				// 3 and from 3 to 4.
				if (BHNearGearShow == 1)
				{
					RenderersOnOff(FighterEmoticon,true);
					RenderersOnOff(BardEmoticon,true);
					BardEmoticon.GetComponent<EmoticonController>().TurnOnOff(true,"SD1Script",1);
					FighterEmoticon.GetComponent<EmoticonController>().TurnOnOff(true,"SD1Script",1);
					NGTimerOn = true;
					BHNearGearShow = 2;
				}
				else if (BHNearGearShow == 2)
				{
					// Either icon in use holds the timer at 0. The restart below comes later in
					// the same step, so the count starts fresh.
					if ((!BardEmoticon.activeSelf) || (!FighterEmoticon.activeSelf))
					{
						NGTimerOn = false;
						nearGearTimer = 0;
					}
					if ((DoneNGB) || (DoneNGH))
					{
						NGTimerOn = true;
						BHNearGearShow = 3;
					}
				}
				else if (BHNearGearShow == 3)
				{
					if ((!BardEmoticon.activeSelf) && (!FighterEmoticon.activeSelf))
					{
						NGTimerOn = false;
						nearGearTimer = 0;
					}
					if ((DoneNGB) && (DoneNGH))
					{
						NGTimerOn = true;
						BHNearGearShow = 4;
					}
				}
			}
			
			// see if should go to interactions
			if (NGTimerOn)
			{
				nearGearTimer += Time.deltaTime;
				if (nearGearTimer >= 10f)
				{
					// If the Thief icon is still up, Thief 2, Bard 1 and Fighter 1 are all
					// reopened. Otherwise the Thief's 2 is had, and Bard 1 and Fighter 1 follow
					// their icons. For example, Bard used and Fighter up gives Thief 2 had, Bard 1
					// had and Fighter 1 open.
					if (ThiefEmoticon.activeSelf)
					{
						Thief.GetComponent<NPCClientSide>().MarkDialogs(2,false);
						Bard.GetComponent<NPCClientSide>().MarkDialogs(1,false);
						Fighter.GetComponent<NPCClientSide>().MarkDialogs(1,false);
					}
					else if ((BardEmoticon.activeSelf) && (!FighterEmoticon.activeSelf))
					{
						Thief.GetComponent<NPCClientSide>().MarkDialogs(2,true);
						Bard.GetComponent<NPCClientSide>().MarkDialogs(1,false);
						Fighter.GetComponent<NPCClientSide>().MarkDialogs(1,true);
					}
					else if ((!BardEmoticon.activeSelf) && (FighterEmoticon.activeSelf))
					{
						Thief.GetComponent<NPCClientSide>().MarkDialogs(2,true);
						Bard.GetComponent<NPCClientSide>().MarkDialogs(1,true);
						Fighter.GetComponent<NPCClientSide>().MarkDialogs(1,false);
					}
					else if ((BardEmoticon.activeSelf) && (FighterEmoticon.activeSelf))
					{
						Thief.GetComponent<NPCClientSide>().MarkDialogs(2,true);
						Bard.GetComponent<NPCClientSide>().MarkDialogs(1,false);
						Fighter.GetComponent<NPCClientSide>().MarkDialogs(1,false);
					}
					else
					{
						Thief.GetComponent<NPCClientSide>().MarkDialogs(2,true);
						Bard.GetComponent<NPCClientSide>().MarkDialogs(1,true);
						Fighter.GetComponent<NPCClientSide>().MarkDialogs(1,true);
					}
					BardEmoticon.GetComponent<EmoticonController>().TurnOnOff(false,"",1);
					FighterEmoticon.GetComponent<EmoticonController>().TurnOnOff(false,"",1);
					// Only the Thief icon stays up, reporting back, and state 5 records that the
					// timeout ran.
					ThiefEmoticon.GetComponent<EmoticonController>().TurnOnOff(true,"SD1Script",1);	
					Debug.Log ("T emoticon on post-talk");
					mySidebarText.GetComponent<ChangeText>().ClearSidebarText();
					mySidebarText.GetComponent<ChangeText>().AddSidebarText("Bard: Please, I think the Thief has something to say.",Bard.tag);
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxB",true);
					sideTextTimeLength = 3;
					sideTextTimer = 0;
					runSideTextTimer = true;
					nearGearTimer = 0;
					NGTimerOn = false;
					BHNearGearShow = 5;
				}
			}
			
			// show Bard emoticon
			if (bardGear)
			{
				// These are one-shot requests to show the Bard or Fighter icon, each cleared as
				// soon as it is served.
				BardEmoticon.GetComponent<EmoticonController>().TurnOnOff(true,"SD1Script",1);
				bardGear = false;
			}
			
			// show Fighter emoticon
			if (fighterGear)
			{
				FighterEmoticon.GetComponent<EmoticonController>().TurnOnOff(true,"SD1Script",1);
				fighterGear = false;
			}
			
			// move Bard to gear
			if (bardTouchGear)
			{
				// A new MoveCam turn for the Healer toward the Bard starts on every step. The
				// Bard's level turn toward the gear starts once, guarded by cortneStarted.
				Quaternion lookRot = Quaternion.LookRotation(Bard.transform.position-Healer.transform.position);
				StartCoroutine(MoveCam(Healer.transform,Healer.transform.position,Healer.transform.position,Healer.transform.rotation,lookRot,0.1f));
				if (!cortneStarted)
				{
					cortneStarted = true;
					Vector3 gearPos = Gear.transform.position;
					gearPos.y = Bard.transform.position.y;
					lookRot = Quaternion.LookRotation(gearPos-Bard.transform.position);
					StartCoroutine(MoveCamM(Bard.transform,Bard.transform.position,Bard.transform.position,Bard.transform.rotation,lookRot,1));
				}
				
				if (!moving)
				{
					animB.SetFloat("Speed",0.3f);
				}
				if (artifactTouch1)
				{
					animB.SetFloat("Speed",0);
					bardTouchGear = false;
					// Clearing healerRespect here, before the artifact block runs in the same
					// step, means sending an NPC to the gear skips the Thief's respect bonus.
					healerRespect = false;
				}
			}
			
			// move Thief to gear
			if (thiefTouchGear)
			{
				// This is the Thief's version of the same walk to the gear, and it also clears
				// healerRespect.
				Quaternion lookRot = Quaternion.LookRotation(Thief.transform.position-Healer.transform.position);
				StartCoroutine(MoveCam(Healer.transform,Healer.transform.position,Healer.transform.position,Healer.transform.rotation,lookRot,0.1f));
				if (!cortneStarted)
				{
					cortneStarted = true;
					Vector3 gearPos = Gear.transform.position;
					gearPos.y = Thief.transform.position.y;
					lookRot = Quaternion.LookRotation(gearPos-Thief.transform.position);
					StartCoroutine(MoveCamM(Thief.transform,Thief.transform.position,Thief.transform.position,Thief.transform.rotation,lookRot,1));
				}
				
				if (!moving)
				{
					animT.SetFloat("Speed",0.3f);
				}
				if (artifactTouch1)
				{
					animT.SetFloat("Speed",0);
					thiefTouchGear = false;
					healerRespect = false;
				}
			}
			
			// move Fighter to gear
			if (fighterTouchGear)
			{
				// This is the Fighter's version, with the Fighter walking at Speed 0.3 while
				// moving is false.
				Quaternion lookRot = Quaternion.LookRotation(Fighter.transform.position-Healer.transform.position);
				StartCoroutine(MoveCam(Healer.transform,Healer.transform.position,Healer.transform.position,Healer.transform.rotation,lookRot,0.1f));
				if (!cortneStarted)
				{
					cortneStarted = true;
					Vector3 gearPos = Gear.transform.position;
					gearPos.y = Fighter.transform.position.y;
					lookRot = Quaternion.LookRotation(gearPos-Fighter.transform.position);
					StartCoroutine(MoveCamM(Fighter.transform,Fighter.transform.position,Fighter.transform.position,Fighter.transform.rotation,lookRot,1));
				}
				
				if (!moving)
				{
					animF.SetFloat("Speed",0.3f);
				}
				if (artifactTouch1)
				{
					animF.SetFloat("Speed",0);
					fighterTouchGear = false;
					healerRespect = false;
				}
			}
			
			// started artifact touch 
			if ((artifactTouch1) && (!hasTouched1))
			{
				// The respect bonus goes to the Thief's personality in this branch, at most once.
				if (healerRespect)
				{
					ChangePersonality("plusRespectAll","pThief");
					healerRespect = false;
				}
				Healer.GetComponent<KeepStill>().ChangeMotion(true);
				GameObject.Find("TextureTools").GetComponent<TextureText>().
					DrawTexture(whichGearText,true,"","ENCOUNTER");
				
				if (!startArrowFlash)
				{
					startArrowFlash = true;
				}
				
				if (runSideTextTimer)
				{
					sideTextTimer = 0;
					runSideTextTimer = false;
				}
				if (NGTimerOn)
				{
					nearGearTimer = 0;
					NGTimerOn = false;
				}
				if (!clearedText)
				{
					mySidebarText.GetComponent<ChangeText>().ClearSidebarText();
					clearedText = true;
				}
				// This uses the same schedule as the Fighter branch, from 5 s to 30 s, one line
				// per step past each mark, with the lines given to other speakers.
				if (timeAfterGear > 5f)
				{
					if ((timeAfterGear >= 5f) && (!artiConvoDone[0]))  // what is that noise?
					{
						mySidebarText.GetComponent<ChangeText>().AddSidebarText("Fighter: The noise ...","pFighter");
						GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxF",true);
						GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxT",true);
						GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxB",true);
						artiConvoDone[0] = true;
					}				
					else if ((timeAfterGear >= 8f) && (!artiConvoDone[1]))  // single song
					{
						mySidebarText.GetComponent<ChangeText>().AddSidebarText("Bard: Not noise. A single, shrill song. A wail? A cry of distant memory?","pBard");
						artiConvoDone[1] = true;
					}				
					else if ((timeAfterGear >= 13f) && (!artiConvoDone[2]))  // irritating
					{
						mySidebarText.GetComponent<ChangeText>().AddSidebarText("Thief: If they’re all like this, I’m not trying to dig them up and carry them. Too noisy.","pThief");
						artiConvoDone[2] = true;
					}				
					else if ((timeAfterGear >= 18f) && (!artiConvoDone[3]))  // you OK?
					{
						mySidebarText.GetComponent<ChangeText>().AddSidebarText("Bard: Healer? You OK? Healer?","pBard");
						artiConvoDone[3] = true;
					}				
					else if ((timeAfterGear >= 20f) && (!artiConvoDone[4]))  // lost in song
					{
						mySidebarText.GetComponent<ChangeText>().AddSidebarText("Bard: I think she's lost in the song","pBard");
						artiConvoDone[4] = true;
					}				
					else if ((timeAfterGear >= 24f) && (!artiConvoDone[5]))  // uh oh.
					{
						mySidebarText.GetComponent<ChangeText>().AddSidebarText("Fighter: Uh oh.","pFighter");
						artiConvoDone[5] = true;
					}				
					else if ((timeAfterGear >= 25.5f) && (!artiConvoDone[6]))  // wut
					{
						mySidebarText.GetComponent<ChangeText>().AddSidebarText("Thief: Uh oh? What do you ... ohhhh. What are those?","pThief");
						artiConvoDone[6] = true;
					}				
					else if ((timeAfterGear >= 27.5f) && (!artiConvoDone[7]))  // wolves
					{
						mySidebarText.GetComponent<ChangeText>().AddSidebarText("Bard: Wolf mumble mumble","pBard");
						artiConvoDone[7] = true;
					}				
					else if ((timeAfterGear >= 29f) && (!artiConvoDone[8]))  // wut?
					{
						mySidebarText.GetComponent<ChangeText>().AddSidebarText("Thief: What?","pThief");
						artiConvoDone[8] = true;
					}				
					else if ((timeAfterGear >= 30f) && (!artiConvoDone[9]))  // battle!
					{
						mySidebarText.GetComponent<ChangeText>().AddSidebarText("Bard: Wolflings!","pBard");
						artiConvoDone[9] = true;
					}
				}
				
				if ((clickedMouse) || (pressedSpace))
				{
					whichGearText++;
					pressedSpace = false;
					clickedMouse = false;
					startArrowFlash = false;
				}
				GameObject.Find("MenuInfo").GetComponent<MenuInfo>().ChangeInfoAvailable(false);
				
				if(!isPlayingMystObj)
				{
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndScene1BG",false);
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndMysticalObj",true);
					isPlayingMystObj = true;
				}
				
				timeAfterGear += Time.deltaTime;
				
				// At 31 s the battle starts exactly as in the Fighter branch, with the Healer
				// unfrozen first.
				if(timeAfterGear >= 31)
				{
					// launch battle at bard position
					RenderersOnOff(Wolf1,true);
					RenderersOnOff(Wolf2,true);
					RenderersOnOff(Wolf3,true);
					GameObject.Find("MenuInfo").GetComponent<MenuInfo>().ChangeInfoAvailable(false);
					Healer.GetComponent<KeepStill>().ChangeMotion(false);
					GameObject.FindWithTag("Player").GetComponent<BattleClass>().BeginBattle("eWolf1",GameObject.Find("MarkerBattlePosition1").transform.position,"AMBUSHED","SD1Script");
					GameObject.FindWithTag("Player").GetComponent<BattleClass>().BattleWith("wolflings");
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndMysticalObj",false);
					mySidebarText.GetComponent<ChangeText>().ClearSidebarText();
					inBattle = true;
					hasTouched1 = true;
					
					GameObject.Find("TextureTools").GetComponent<TextureText>().
						DrawTexture(5,false,"","ENCOUNTER");
					GameObject.Find("TextureTools").GetComponent<TextureText>().
						DrawTexture(6,false,"","ENCOUNTER");
					GameObject.Find("TextureTools").GetComponent<TextureText>().
						DrawTexture(7,false,"","ENCOUNTER");
					GameObject.Find("TextureTools").GetComponent<TextureText>().
						DrawTexture(8,false,"","ENCOUNTER");
				}
			}
			
			// after battle
			if (doneWolves)
			{
				if (inBattle)
				{
					// The Thief's respect bonus is given once. If fighterFought is false, the
					// Fighter also loses respect and liking in the same pass.
					ChangePersonality("plusRespectAll","pThief");
					if (!fighterFought)
					{
						ChangePersonality("minuRespect","pFighter");
						ChangePersonality("minuLike","pFighter");
						Debug.Log("Fighter unhappy he couldn't fight");
					}
					inBattle = false;
				}
				
				if (!playAfterWolves)
				{
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndScene1BG",true);
					playAfterWolves = true;
				}
				
				if (!wolflingConverseSphere.activeSelf)
				{
					wolflingConverseSphere.SetActive(true);
				}
				if (gearSphere.activeSelf)
				{
					gearSphere.SetActive(false);
				}
				
				if (!displayedEmoticon3)
				{
					GameObject.Find("MenuInfo").GetComponent<MenuInfo>().ChangeInfoAvailable(true);
					// State 5 means the timeout already settled Thief 2, Bard 1 and Fighter 1.
					// Here Thief 3, Bard 2 and Fighter 2 follow which icons are still up.
					if (BHNearGearShow == 5)
					{
						// some didn't get to talk
						if (ThiefEmoticon.activeSelf)
						{
							Thief.GetComponent<NPCClientSide>().MarkDialogs(3,false);	// to overview
						}
						else
						{
							Thief.GetComponent<NPCClientSide>().MarkDialogs(3,true);	// to overview
						}
						if (BardEmoticon.activeSelf)
						{
							Bard.GetComponent<NPCClientSide>().MarkDialogs(2,false);	// to overview
						}
						else
						{
							Bard.GetComponent<NPCClientSide>().MarkDialogs(2,true);	// to overview
						}
						if (FighterEmoticon.activeSelf)
						{
							Fighter.GetComponent<NPCClientSide>().MarkDialogs(2,false);	// to overview
						}
						else
						{
							Fighter.GetComponent<NPCClientSide>().MarkDialogs(2,true);	// to overview
						}
					}
					else
					{
						// show menu items, end speak, if didn't speak
						// thief choice
						if (ThiefEmoticon.activeSelf)
						{
							// Without the timeout, the near-gear table is applied now, and then
							// Thief 3, Bard 2 and Fighter 2 are reopened in every case.
							Thief.GetComponent<NPCClientSide>().MarkDialogs(2,false);	// to overview
							Bard.GetComponent<NPCClientSide>().MarkDialogs(1,false);	// to overview
							Fighter.GetComponent<NPCClientSide>().MarkDialogs(1,false);	// to overview
						}
						else if ((BardEmoticon.activeSelf) && (!FighterEmoticon.activeSelf))
						{
							Thief.GetComponent<NPCClientSide>().MarkDialogs(2,true);	// to overview
							Bard.GetComponent<NPCClientSide>().MarkDialogs(1,false);	// to overview
							Fighter.GetComponent<NPCClientSide>().MarkDialogs(1,true);	// to overview
						}
						else if ((!BardEmoticon.activeSelf) && (FighterEmoticon.activeSelf))
						{
							Thief.GetComponent<NPCClientSide>().MarkDialogs(2,true);	// to overview
							Bard.GetComponent<NPCClientSide>().MarkDialogs(1,true);	// to overview
							Fighter.GetComponent<NPCClientSide>().MarkDialogs(1,false);	// to overview
						}
						else if ((BardEmoticon.activeSelf) && (FighterEmoticon.activeSelf))
						{
							Thief.GetComponent<NPCClientSide>().MarkDialogs(2,true);	// to overview
							Bard.GetComponent<NPCClientSide>().MarkDialogs(1,false);	// to overview
							Fighter.GetComponent<NPCClientSide>().MarkDialogs(1,false);	// to overview
						}
						else
						{
							Thief.GetComponent<NPCClientSide>().MarkDialogs(2,true);	// to overview
							Bard.GetComponent<NPCClientSide>().MarkDialogs(1,true);	// to overview
							Fighter.GetComponent<NPCClientSide>().MarkDialogs(1,true);	// to overview
						}
						Thief.GetComponent<NPCClientSide>().MarkDialogs(3,false);	// thief leave w/ Bard and Fighter
						Bard.GetComponent<NPCClientSide>().MarkDialogs(2,false);	
						Fighter.GetComponent<NPCClientSide>().MarkDialogs(2,false);	
					}

					
					bardReply = 0;
					thiefReply = 0;
					fighterReply = 0;
					
					// In this branch the Thief icon goes off, and the Bard and Fighter icons go up
					// with empty senders. The Thief's leave-talk follows once both are used.
					ThiefEmoticon.GetComponent<EmoticonController>().TurnOnOff(false,"",1);
					BardEmoticon.GetComponent<EmoticonController>().TurnOnOff(true,"",1);
					FighterEmoticon.GetComponent<EmoticonController>().TurnOnOff(true,"",1);
					displayedEmoticon3 = true;
				}
				
				// Thief talk before Bard
				else if ((!FighterEmoticon.activeSelf) && (!BardEmoticon.activeSelf) && (!displayedDelayedEmoticon2))	// see if show leave-talk w/ Thief
				{
					ThiefEmoticon.GetComponent<EmoticonController>().TurnOnOff(true,"SD1Script",1);
					displayedDelayedEmoticon2 = true;
				}
				else if (thiefBard1)	// thief talked w/ Bard 1st time
				{
					// After the first Thief and Bard talk, the Fighter and Bard icons reopen at
					// entry 1, reporting back, with bardReply and fighterReply set to 1.
					bardReply = 1;
					fighterReply = 1;
					
					FighterEmoticon.GetComponent<EmoticonController>().TurnOnOff(true,"SD1Script",1);
					BardEmoticon.GetComponent<EmoticonController>().TurnOnOff(true,"SD1Script",1);
					thiefBard1 = false;
				}
				else if (thiefBard2)	// thief talked w/ Bard 2nd time
				{
					bardReply = 2;
					fighterReply = 2;
					
					FighterEmoticon.GetComponent<EmoticonController>().TurnOnOff(true,"SD1Script",1);
					BardEmoticon.GetComponent<EmoticonController>().TurnOnOff(true,"SD1Script",1);
					thiefBard2 = false;
				}
				
				else if (thiefGo == 2)		// thief talked after conversation
				{
					// thiefGo at 2 reopens the Thief icon at entry 1 and sets the request back to
					// 0.
					thiefReply = 1;
					ThiefEmoticon.GetComponent<EmoticonController>().TurnOnOff(true,"SD1Script",1);
					thiefGo = 0;
				}
				
				// done talking to NPC after wolfling
				else if (goOverview)
				{
					// The last marks reopen Thief 4, Bard 3 or Fighter 3 for any NPC whose icon is
					// still up, then raise levelEnding.
					Debug.Log("going to overview, marking conversations");
					if (ThiefEmoticon.activeSelf)
					{
						Thief.GetComponent<NPCClientSide>().MarkDialogs(4,false);	// to overview
					}
					else
					{
						Thief.GetComponent<NPCClientSide>().MarkDialogs(4,true);	// to overview
					}
					if (BardEmoticon.activeSelf)
					{
						Bard.GetComponent<NPCClientSide>().MarkDialogs(3,false);	// to overview
					}
					else
					{
						Bard.GetComponent<NPCClientSide>().MarkDialogs(3,true);	// to overview
					}
					if (FighterEmoticon.activeSelf)
					{
						Fighter.GetComponent<NPCClientSide>().MarkDialogs(3,false);	// to overview
					}
					else
					{
						Fighter.GetComponent<NPCClientSide>().MarkDialogs(3,true);	// to overview
					}
					levelEnding = true;
					GameObject.Find("MenuInfo").GetComponent<MenuInfo>().ChangeInfoAvailable(false);
				}
				
				if ((leavesWolflingConverse) && (displayedEmoticon3))
				{
					// Leaving the post-battle talk applies the once-only penalty with the Fighter
					// among the NPCs, and starts the leave timer.
					if ((ThiefEmoticon.activeSelf) || (BardEmoticon.activeSelf) || (FighterEmoticon.activeSelf))
					{
						mySidebarText.GetComponent<ChangeText>().ClearSidebarText();
						ChangePersonality("plusAngerDisrespect","pFighter");
						ChangePersonality("plusAngerDisrespect","pThief");
						ChangePersonality("plusAngerDisrespect","pBard");
						if (ThiefEmoticon.activeSelf)
							ChangePersonality("minuKind","pThief");
						if (FighterEmoticon.activeSelf)
							ChangePersonality("minuKind","pFighter");
						if (BardEmoticon.activeSelf)
							ChangePersonality("minuKind","pBard");
						mySidebarText.GetComponent<ChangeText>().AddSidebarText("Thief: Running away is not talking!","pThief");
						GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxT",true);
						sideTextTimeLength = 5;
						sideTextTimer = 0;
						runSideTextTimer = true;
						leavesWolflingConverse = false;
						leavesWolflingTimerOn = true;
					}
				}
				if (leavesWolflingTimerOn)
				{
					// This leave timer works the same way: the penalty and line come past 10 s,
					// and goOverview is set past 15 s.
					timerLeavesWolfling += Time.deltaTime;
					if (timerLeavesWolfling > 10)
					{
						if (!timerLWHasRun)
						{
							sideTextTimer = 0;
							runSideTextTimer = false;
								ChangePersonality("minuRespect","pFighter");
								ChangePersonality("minuRespect","pThief");
								ChangePersonality("minuRespect","pBard");
								
								mySidebarText.GetComponent<ChangeText>().ClearSidebarText();
								mySidebarText.GetComponent<ChangeText>().AddSidebarText("Thief: Well, we've decided it's time to move on anyway.","pThief");
								GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxH",true);
							timerLWHasRun = true;
						}
						else if ((timerLWHasRun) && (timerLeavesWolfling > 15))
						{
							timerLeavesWolfling = 0;
							leavesWolflingTimerOn = false;
							goOverview = true;
						}
					}
				}
			}
		}
		
		// Thief starting descriptions
		else if (thisClass == "thief")
		{
			// Thief is the player in this branch, with Fighter, Healer and Bard as NPCs, and the
			// Healer speaks first. The Fighter and Thief just swap start spots.
			if (!alreadyPositioned)
			{
				Vector3 saveFighter = Fighter.transform.position;
				Vector3 saveThief = Thief.transform.position;
				Fighter.transform.position = saveThief;
				Thief.transform.position = saveFighter;
				alreadyPositioned = true;
			}
			
			timePassedSince += Time.deltaTime;
			if (timePassedSince < 2)	// wake up
			{
				animH.SetFloat("Speed",0.3f);
				animT.SetFloat("Speed",0.3f);
				animB.SetFloat("Speed",0.3f);
				animF.SetFloat("Speed",0.25f);
			}
			else if (timePassedSince < 4)	// walk around
			{
				if (!text1Set)
				{
					mySidebarText.GetComponent<ChangeText>().AddSidebarText("[inner voice] Where am I?","pThief");
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxT",true);
					text1Set = true;
					runSideTextTimer = true;
				}
				// The Healer walks in this window, because it is the character the others face and
				// the first to speak.
				animH.SetFloat("Speed",0.1f);
				animH.SetFloat("Direction",-1);
				if (timePassedSince < 2.5f)
				{
					animF.SetFloat("Speed",0.11f);
					animT.SetFloat("Speed",0.11f);
					animB.SetFloat("Speed",0.11f);
				}
				else
				{
					animF.SetFloat("Speed",0);
					animT.SetFloat("Speed",0);
					animB.SetFloat("Speed",0);
				}
			}
			else		// look around
			{
				animH.SetFloat("Speed",0);
				animH.SetFloat("Direction",0);
				float rotateSpeed = 5f;
				if ((!text2Set) && (!runSideTextTimer))
				{
					mySidebarText.GetComponent<ChangeText>().AddSidebarText("[inner voice] Where am I?","pThief");
					mySidebarText.GetComponent<ChangeText>().AddSidebarText("[inner voice] And who are these people? I kinda remember ... Fighter, Bard, Healer ... but ...","pThief");
					mySidebarText.GetComponent<ChangeText>().AddSidebarText("\n[Click or press space when flashing arrow appears in speech boxes]","default");
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxT",true);
					text2Set = true;
					sideTextTimeLength = 20;
					runSideTextTimer = true;
				}
				if (!finishedConversation1)
				{
					// Until the first talk ends, the Fighter, Thief and Bard are eased toward the
					// Healer.
					Quaternion lookRotation = Quaternion.LookRotation(Healer.transform.position-Fighter.transform.position);
					Fighter.transform.rotation = Quaternion.Slerp(Fighter.transform.rotation, lookRotation, rotateSpeed * Time.deltaTime);
					lookRotation = Quaternion.LookRotation(Healer.transform.position-Thief.transform.position);
					Thief.transform.rotation = Quaternion.Slerp(Thief.transform.rotation, lookRotation, rotateSpeed * Time.deltaTime);
					lookRotation = Quaternion.LookRotation(Healer.transform.position-Bard.transform.position);
					Bard.transform.rotation = Quaternion.Slerp(Bard.transform.rotation, lookRotation, rotateSpeed * Time.deltaTime);
				}
				else if (!displayedEmoticons)
				{
					// This fires once after the first talk. Both icons report back, and the Bard's
					// talk starts at entry 7 rather than 1.
					testData.GetComponent<TestDataStorage>().AddListRef("afterHConverse");
					CheckPersonality("checFAnger",false,"pHealer",true,true);
					FighterEmoticon.GetComponent<EmoticonController>().TurnOnOff(true,"SD1Script",1);
					BardEmoticon.GetComponent<EmoticonController>().TurnOnOff(true,"SD1Script",7);
					displayedEmoticons = true;
					GameObject.Find("MenuInfo").GetComponent<MenuInfo>().ChangeInfoAvailable(true);
					mySidebarText.GetComponent<ChangeText>().ClearSidebarText();
					mySidebarText.GetComponent<ChangeText>().AddSidebarText("[Click the dialogue icons to talk!]","default");
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxT",true);
					sideTextTimeLength = 5;
					sideTextTimer = 0;
					runSideTextTimer = true;
				}
				else if ((!FighterEmoticon.activeSelf) && (!BardEmoticon.activeSelf) && 
						(!displayedDelayedEmoticon) && (!healer2ndConverse))
				{
					// With both first icons used, the Healer's conversation 0 is marked had and
					// its icon returns once, guarded by healer2ndConverse. This branch also
					// requires displayedDelayedEmoticon to be false, and the merge sets it true.
					Debug.Log("showing healer second speech");
					Healer.GetComponent<NPCClientSide>().MarkDialogs(0,true);
					HealerEmoticon.GetComponent<EmoticonController>().TurnOnOff(true,"SD1Script",1);
					healer2ndConverse = true;
				}
				else if (extraThiefComment == 1)
				{
					// In this branch extraThiefComment drives the Bard. At 1, the Bard's index 0
					// is marked had and its icon shows with extraTag 'pHealer', then the counter
					// moves to 2.
					Bard.GetComponent<NPCClientSide>().MarkDialogs(0,true);
					BardEmoticon.GetComponent<EmoticonController>().TurnOnOff(true,"SD1Script",1,"pHealer");
					extraThiefComment = 2;
				}
				else if (extraHealerComment == 1)
				{
					// The Healer's extra talk follows the same counter pattern as in the Fighter
					// branch.
					Healer.GetComponent<NPCClientSide>().MarkDialogs(1,true);
					HealerEmoticon.GetComponent<EmoticonController>().TurnOnOff(true,"",1);
					extraHealerComment = 2;
				}
				
				// Start talking to 1st person
				if (!startedConversation1)
				{
					// The first talk opens with the Healer, sent from 'SD1Script'.
					startedConversation1 = true;
					Thief.GetComponent<KeepStill>().ChangeMotion(true);
					Thief.GetComponent<DrawDialogue>().WhichCharacter("pHealer");
					Debug.Log("Sender: SceneDirector");
					GameObject.FindWithTag("pHealer").GetComponent<NPCClientSide>().changeNPCCollision("Healer","Player",true,"pHealer","SD1Script");
				}
			}
			
			// first converse ends early
			if ((leavesInitialConverse) && (startedConversation1))
			{
				// This is the early-leave penalty with the Fighter taking the Thief's place among
				// the NPCs.
				if ((FighterEmoticon.activeSelf) || (BardEmoticon.activeSelf) || (HealerEmoticon.activeSelf))
				{
					// some characters leave, change pers.
					mySidebarText.GetComponent<ChangeText>().ClearSidebarText();
					ChangePersonality("plusAngerDisrespect","pHealer");
					ChangePersonality("plusAngerDisrespect","pFighter");
					ChangePersonality("plusAngerDisrespect","pBard");
					if (FighterEmoticon.activeSelf)
						ChangePersonality("minuKind","pFighter");
					if (HealerEmoticon.activeSelf)
						ChangePersonality("minuKind","pHealer");
					if (BardEmoticon.activeSelf)
						ChangePersonality("minuKind","pBard");
					mySidebarText.GetComponent<ChangeText>().AddSidebarText("Healer: Really? You can't stay with us for a conversation?","pHealer");
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxH",true);
					sideTextTimeLength = 5;
					sideTextTimer = 0;
					runSideTextTimer = true;
					leavesInitialConverse = false;
				}
			}
			
			// comments that say go on
			if (behindStart)
			{
				mySidebarText.GetComponent<ChangeText>().ClearSidebarText();
				int whichText = Random.Range(0,3);
				if (whichText == 0)
				{
					mySidebarText.GetComponent<ChangeText>().AddSidebarText("Healer: We just came from there! Let's not go back.","pHealer");
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxH",true);
				}
				else if (whichText == 1)
				{
					mySidebarText.GetComponent<ChangeText>().AddSidebarText("Fighter: We just came from there! Let's not go back.","pFighter");
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxT",true);
				}
				else if (whichText == 2)
				{
					mySidebarText.GetComponent<ChangeText>().AddSidebarText("Bard: The way forward is not, in this case, the way back.","pBard");
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxB",true);
				}
				sideTextTimeLength = 5;
				sideTextTimer = 0;
				runSideTextTimer = true;
				behindStart = false;
			}
			
			// if touched the river tile
			if (riverTouch)
			{
				mySidebarText.GetComponent<ChangeText>().ClearSidebarText();
				int whichWord = Random.Range(0,3);
				if (whichWord == 0)
				{
					mySidebarText.GetComponent<ChangeText>().AddSidebarText("Healer: So there's this big interesting artifact here and you're trying to commit suicide in the river?","pHealer");
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxH",true);
				}
				else if (whichWord == 1)
				{
					mySidebarText.GetComponent<ChangeText>().AddSidebarText("Fighter: The water is best seen from a boat.","pFighter");
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxF",true);
				}
				else if (whichWord == 2)
				{
					mySidebarText.GetComponent<ChangeText>().AddSidebarText("Bard: The song of the river is best heard from the shore.","pBard");
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxB",true);
				}
				sideTextTimeLength = 5;
				sideTextTimer = 0;
				runSideTextTimer = true;
				riverTouch = false;
			}
			
			// if go beyond gear tile without NPCs
			if (beyondGear)
			{
				mySidebarText.GetComponent<ChangeText>().ClearSidebarText();
				// All three outcomes post the same Healer line here.
				int whichWord = Random.Range(0,3);
				if (whichWord == 0)
				{
					mySidebarText.GetComponent<ChangeText>().AddSidebarText("Healer: Hold on, there. One shiny object at a time.","pHealer");
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxH",true);
				}
				else if (whichWord == 1)
				{
					mySidebarText.GetComponent<ChangeText>().AddSidebarText("Healer: Hold on, there. One shiny object at a time.","pHealer");
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxH",true);
				}
				else if (whichWord == 2)
				{
					mySidebarText.GetComponent<ChangeText>().AddSidebarText("Healer: Hold on, there. One shiny object at a time.","pHealer");
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxH",true);
				}
				sideTextTimeLength = 5;
				sideTextTimer = 0;
				runSideTextTimer = true;
				beyondGear = false;
			}
			
			// start merge sequence
			if ((crossedPos1) && (!doneCrossing1))
			{
				// First crossing for the Thief branch, run once.
				if ((FighterEmoticon.activeSelf) || (BardEmoticon.activeSelf) || (HealerEmoticon.activeSelf))
				{
					mySidebarText.GetComponent<ChangeText>().ClearSidebarText();
					mySidebarText.GetComponent<ChangeText>().AddSidebarText("Healer: Fine, we'll go with you to the gear. But you really should listen to us.","pHealer");
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxH",true);
					mySidebarText.GetComponent<ChangeText>().AddSidebarText("\n[The others merge with you for overland journeys]","default");
					sideTextTimeLength = 5;
					sideTextTimer = 0;
					runSideTextTimer = true;
				}
				else
				{
					mySidebarText.GetComponent<ChangeText>().ClearSidebarText();
					mySidebarText.GetComponent<ChangeText>().AddSidebarText("\n[The others merge with you for overland journeys]","default");
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxT",true);
					sideTextTimeLength = 5;
					sideTextTimer = 0;
					runSideTextTimer = true;
				}
				
				if (FighterEmoticon.activeSelf)
				{
					// The Fighter settles only index 0 here.
					Fighter.GetComponent<NPCClientSide>().MarkDialogs(0,false);	// talked
				}
				else
				{
					Fighter.GetComponent<NPCClientSide>().MarkDialogs(0,true);	// talked
				}
				if (BardEmoticon.activeSelf)
				{
					// With the Bard icon up and the counter at exactly 1, index 0 is had and 1 is
					// open. In every other case with the icon up, both are reopened, so the next
					// Bard talk is convsPossible[0].
					if (extraThiefComment == 1)
					{
						Bard.GetComponent<NPCClientSide>().MarkDialogs(0,true);	// talked
						Bard.GetComponent<NPCClientSide>().MarkDialogs(1,false);	// go dialog
					}
					else
					{
						Bard.GetComponent<NPCClientSide>().MarkDialogs(0,false);	// talked
						Bard.GetComponent<NPCClientSide>().MarkDialogs(1,false);	// go dialog
					}
				}
				else
				{
					// With the Bard icon used and the counter at 1 or 2, indices 0 and 1 are had.
					// At 0, only index 0 is had, and the next talk is convsPossible[1].
					if (extraThiefComment >= 1)
					{
						Bard.GetComponent<NPCClientSide>().MarkDialogs(0,true);	// talked
						Bard.GetComponent<NPCClientSide>().MarkDialogs(1,true);	// go dialog
					}
					else
					{
						Bard.GetComponent<NPCClientSide>().MarkDialogs(0,true);	// talked
						Bard.GetComponent<NPCClientSide>().MarkDialogs(1,false);	// go dialog
					}
				}
				if (HealerEmoticon.activeSelf)
				{
					// With the icon up and no extra talk, the Healer's index 0 is had while 1 and
					// 2 are open, so the next talk is convsPossible[1]. With the icon used and no
					// extra talk, 0 and 1 are had and the next talk is convsPossible[2].
					if (extraHealerComment == 0)
					{
						Healer.GetComponent<NPCClientSide>().MarkDialogs(0,true);	// talked
						Healer.GetComponent<NPCClientSide>().MarkDialogs(1,false);	// go dialog
						Healer.GetComponent<NPCClientSide>().MarkDialogs(2,false);	// after gear dialog
					}
					else if (extraHealerComment == 1)
					{
						Healer.GetComponent<NPCClientSide>().MarkDialogs(1,true);	// go dialog
						Healer.GetComponent<NPCClientSide>().MarkDialogs(2,false);	// after gear dialog
					}
					else if (extraHealerComment == 2)
					{
						Healer.GetComponent<NPCClientSide>().MarkDialogs(1,true);	// go dialog
						Healer.GetComponent<NPCClientSide>().MarkDialogs(2,true);	// after gear dialog
					}
					
				}
				else
				{
					if (extraHealerComment == 0)
					{
						Healer.GetComponent<NPCClientSide>().MarkDialogs(0,true);	// talked
						Healer.GetComponent<NPCClientSide>().MarkDialogs(1,true);	// go dialog
						Healer.GetComponent<NPCClientSide>().MarkDialogs(2,false);	// after gear dialog
					}
					else if (extraHealerComment == 1)
					{
						Healer.GetComponent<NPCClientSide>().MarkDialogs(1,true);	// go dialog
						Healer.GetComponent<NPCClientSide>().MarkDialogs(2,false);	// after gear dialog
					}
					else if (extraHealerComment == 2)
					{
						Healer.GetComponent<NPCClientSide>().MarkDialogs(1,true);	// go dialog
						Healer.GetComponent<NPCClientSide>().MarkDialogs(2,true);	// after gear dialog
					}
				}			
				// The NPC bodies go to physics, the first sphere is switched off, and the
				// second-speech branch is closed, as in the other branches.
				Fighter.rigidbody.isKinematic = false;
				Healer.rigidbody.isKinematic = false;
				Bard.rigidbody.isKinematic = false;
				if (initConverseSphere.activeSelf)		// destroy converse sphere
				{
					initConverseSphere.SetActive(false);
				}
				if (!displayedDelayedEmoticon)
				{
					displayedDelayedEmoticon = true;  // make sure didn't initiate talk loop
				}
				
				Debug.Log("NPCs merge with player!");
				// The Fighter, Healer and Bard and their icons are passed to RenderersOnOff with
				// false. The Healer icon alone comes back at the second crossing.
				RenderersOnOff(Fighter,false);
				RenderersOnOff(Healer,false);
				RenderersOnOff(Bard,false);
				RenderersOnOff(FighterEmoticon,false);
				RenderersOnOff(HealerEmoticon,false);
				RenderersOnOff(BardEmoticon,false);
				
				doneCrossing1 = true;
			}
			
			
			
			// start 2nd merge sequence
			if ((crossedPos2) && (!doneCrossing2))
			{
				if (leavesInitialConverse)
				{
					leavesInitialConverse = false;
				}
				// World-axis offsets from the Thief: the Fighter lands at + (2, 0, 2), the Bard at
				// + (0, 0, 4), and the Healer at + (-2, 0, 2).
				Fighter.transform.position = Thief.transform.position-(Vector3.back)*2.0f-(Vector3.left)*2.0f;
				Fighter.transform.rotation = Thief.transform.rotation;
				Bard.transform.position = Thief.transform.position-(Vector3.back)*4.0f;
				Bard.transform.rotation = Thief.transform.rotation;
				Healer.transform.position = Thief.transform.position-(Vector3.back)*2.0f-(Vector3.right)*2.0f;			
				Healer.transform.rotation = Thief.transform.rotation;
				float rotateSpeed = 5f;
				Quaternion lookRotation = Quaternion.LookRotation(Gear.transform.position-Fighter.transform.position);
				Fighter.transform.rotation = Quaternion.Slerp(Fighter.transform.rotation, lookRotation, rotateSpeed * Time.deltaTime);
				lookRotation = Quaternion.LookRotation(Gear.transform.position-Bard.transform.position);
				Bard.transform.rotation = Quaternion.Slerp(Bard.transform.rotation, lookRotation, rotateSpeed * Time.deltaTime);
				lookRotation = Quaternion.LookRotation(Gear.transform.position-Healer.transform.position);
				Healer.transform.rotation = Quaternion.Slerp(Healer.transform.rotation, lookRotation, rotateSpeed * Time.deltaTime);
				RenderersOnOff(Fighter,true);
				RenderersOnOff(Healer,true);
				RenderersOnOff(Bard,true);
				RenderersOnOff(HealerEmoticon,true);
				
				mySidebarText.GetComponent<ChangeText>().ClearSidebarText();
				mySidebarText.GetComponent<ChangeText>().AddSidebarText("Healer: Hey! Wait!",Healer.tag);
				GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxH",true);
				sideTextTimeLength = 3;
				sideTextTimer = 0;
				runSideTextTimer = true;
				doneCrossing2 = true;
			}
			
			// when arrived at gear to let speak
			if (doneCrossing2)
			{
				if (!displayedEmoticon2)
				{
					// In this branch the Healer icon opens the near-gear talks, and state 0
					// watches that icon.
					HealerEmoticon.GetComponent<EmoticonController>().TurnOnOff(true,"SD1Script",1);
					NGTimerOn = true;
					displayedEmoticon2 = true;
				}
				// reset to 0 if pressed NG then chose conversation (choose other)
				if ((BHNearGearShow == 0) && (displayedEmoticon2) && (!HealerEmoticon.activeSelf))
				{
					NGTimerOn = false;
					nearGearTimer = 0;
				}

				// This is the same state sequence, with the Fighter and Bard icons as the pair
				// shown at state 1.
				if (BHNearGearShow == 1)
				{
					RenderersOnOff(FighterEmoticon,true);
					RenderersOnOff(BardEmoticon,true);
					BardEmoticon.GetComponent<EmoticonController>().TurnOnOff(true,"SD1Script",1);
					FighterEmoticon.GetComponent<EmoticonController>().TurnOnOff(true,"SD1Script",1);
					NGTimerOn = true;
					BHNearGearShow = 2;
				}
				else if (BHNearGearShow == 2)
				{
					// Either icon in use holds the timer at 0; the restart below in the same step
					// begins a fresh count.
					if ((!BardEmoticon.activeSelf) || (!FighterEmoticon.activeSelf))
					{
						NGTimerOn = false;
						nearGearTimer = 0;
					}
					if ((DoneNGB) || (DoneNGH))
					{
						NGTimerOn = true;
						BHNearGearShow = 3;
					}
				}
				else if (BHNearGearShow == 3)
				{
					if ((!BardEmoticon.activeSelf) && (!FighterEmoticon.activeSelf))
					{
						NGTimerOn = false;
						nearGearTimer = 0;
					}
					if ((DoneNGB) && (DoneNGH))
					{
						NGTimerOn = true;
						BHNearGearShow = 4;
					}
				}
			}
			
			// see if should go to interactions
			if (NGTimerOn)
			{
				nearGearTimer += Time.deltaTime;
				if (nearGearTimer >= 10f)
				{
					// If the Healer icon is still up, Fighter 1, Bard 2 and Healer 3 are all
					// reopened. Otherwise Healer 3 is had, and Fighter 1 and Bard 2 follow their
					// icons. For example, Bard used and Fighter up gives Fighter 1 open, Bard 2
					// had and Healer 3 had.
					if (HealerEmoticon.activeSelf)
					{
						Fighter.GetComponent<NPCClientSide>().MarkDialogs(1,false);
						Bard.GetComponent<NPCClientSide>().MarkDialogs(2,false);
						Healer.GetComponent<NPCClientSide>().MarkDialogs(3,false);
					}
					else if ((BardEmoticon.activeSelf) && (!FighterEmoticon.activeSelf))
					{
						Fighter.GetComponent<NPCClientSide>().MarkDialogs(1,true);
						Bard.GetComponent<NPCClientSide>().MarkDialogs(2,false);
						Healer.GetComponent<NPCClientSide>().MarkDialogs(3,true);
					}
					else if ((!BardEmoticon.activeSelf) && (FighterEmoticon.activeSelf))
					{
						Fighter.GetComponent<NPCClientSide>().MarkDialogs(1,false);
						Bard.GetComponent<NPCClientSide>().MarkDialogs(2,true);
						Healer.GetComponent<NPCClientSide>().MarkDialogs(3,true);
					}
					else if ((BardEmoticon.activeSelf) && (FighterEmoticon.activeSelf))
					{
						Fighter.GetComponent<NPCClientSide>().MarkDialogs(1,false);
						Bard.GetComponent<NPCClientSide>().MarkDialogs(2,false);
						Healer.GetComponent<NPCClientSide>().MarkDialogs(3,true);
					}
					else
					{
						Fighter.GetComponent<NPCClientSide>().MarkDialogs(1,true);
						Bard.GetComponent<NPCClientSide>().MarkDialogs(2,true);
						Healer.GetComponent<NPCClientSide>().MarkDialogs(3,true);
					}
					BardEmoticon.GetComponent<EmoticonController>().TurnOnOff(false,"",1);
					FighterEmoticon.GetComponent<EmoticonController>().TurnOnOff(false,"",1);
					// Only the Healer icon stays up, reporting back, and state 5 is recorded.
					HealerEmoticon.GetComponent<EmoticonController>().TurnOnOff(true,"SD1Script",1);	
					mySidebarText.GetComponent<ChangeText>().ClearSidebarText();
					mySidebarText.GetComponent<ChangeText>().AddSidebarText("Bard: Please, we want to talk.",Bard.tag);
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxB",true);
					sideTextTimeLength = 3;
					sideTextTimer = 0;
					runSideTextTimer = true;
					nearGearTimer = 0;
					NGTimerOn = false;
					BHNearGearShow = 5;
				}
			}
			
			// show Bard emoticon
			if (bardGear)
			{
				BardEmoticon.GetComponent<EmoticonController>().TurnOnOff(true,"SD1Script",1);
				bardGear = false;
			}
			
			// show Fighter emoticon
			if (fighterGear)
			{
				FighterEmoticon.GetComponent<EmoticonController>().TurnOnOff(true,"SD1Script",1);
				fighterGear = false;
			}
			
			// move Bard to gear
			if (bardTouchGear)
			{
				// A new MoveCam turn for the Thief toward the Bard starts on every step. The
				// Bard's level turn toward the gear starts once.
				Quaternion lookRot = Quaternion.LookRotation(Bard.transform.position-Thief.transform.position);
				StartCoroutine(MoveCam(Thief.transform,Thief.transform.position,Thief.transform.position,Thief.transform.rotation,lookRot,0.1f));
				if (!cortneStarted)
				{
					cortneStarted = true;
					Vector3 gearPos = Gear.transform.position;
					gearPos.y = Bard.transform.position.y;
					lookRot = Quaternion.LookRotation(gearPos-Bard.transform.position);
					StartCoroutine(MoveCamM(Bard.transform,Bard.transform.position,Bard.transform.position,Bard.transform.rotation,lookRot,1));
				}
				
				if (!moving)
				{
					animB.SetFloat("Speed",0.3f);
				}
				if (artifactTouch1)
				{
					animB.SetFloat("Speed",0);
					bardTouchGear = false;
					fighterRespect = false;
				}
			}
			
			// move Fighter to gear
			if (fighterTouchGear)
			{
				// This is the Fighter's walk to the gear, and it clears thiefRespect once the
				// artifact is touched.
				Quaternion lookRot = Quaternion.LookRotation(Fighter.transform.position-Thief.transform.position);
				StartCoroutine(MoveCam(Thief.transform,Thief.transform.position,Thief.transform.position,Thief.transform.rotation,lookRot,0.1f));
				if (!cortneStarted)
				{
					cortneStarted = true;
					Vector3 gearPos = Gear.transform.position;
					gearPos.y = Fighter.transform.position.y;
					lookRot = Quaternion.LookRotation(gearPos-Fighter.transform.position);
					StartCoroutine(MoveCamM(Fighter.transform,Fighter.transform.position,Fighter.transform.position,Fighter.transform.rotation,lookRot,1));
				}
				
				if (!moving)
				{
					animF.SetFloat("Speed",0.3f);
				}
				if (artifactTouch1)
				{
					animF.SetFloat("Speed",0);
					fighterTouchGear = false;
					thiefRespect = false;
				}
			}
			
			// move Healer to gear
			if (healerTouchGear)
			{
				// This is the Healer's walk to the gear, and it also clears thiefRespect.
				Quaternion lookRot = Quaternion.LookRotation(Healer.transform.position-Thief.transform.position);
				StartCoroutine(MoveCam(Thief.transform,Thief.transform.position,Thief.transform.position,Thief.transform.rotation,lookRot,0.1f));
				if (!cortneStarted)
				{
					cortneStarted = true;
					Vector3 gearPos = Gear.transform.position;
					gearPos.y = Healer.transform.position.y;
					lookRot = Quaternion.LookRotation(gearPos-Healer.transform.position);
					StartCoroutine(MoveCamM(Healer.transform,Healer.transform.position,Healer.transform.position,Healer.transform.rotation,lookRot,1));
				}
				
				if (!moving)
				{
					animH.SetFloat("Speed",0.3f);
				}
				if (artifactTouch1)
				{
					animH.SetFloat("Speed",0);
					healerTouchGear = false;
					thiefRespect = false;
				}
			}
			
			// started artifact touch 
			if ((artifactTouch1) && (!hasTouched1))
			{
				// In this branch the respect bonus goes to the Healer's personality, at most once.
				if (thiefRespect)
				{
					ChangePersonality("plusRespectAll","pHealer");
					thiefRespect = false;
				}
				Thief.GetComponent<KeepStill>().ChangeMotion(true);
				GameObject.Find("TextureTools").GetComponent<TextureText>().
					DrawTexture(whichGearText,true,"","ENCOUNTER");
				
				if (!startArrowFlash)
				{
					startArrowFlash = true;
				}
				
				if (runSideTextTimer)
				{
					sideTextTimer = 0;
					runSideTextTimer = false;
				}
				if (NGTimerOn)
				{
					nearGearTimer = 0;
					NGTimerOn = false;
				}
				if (!clearedText)
				{
					mySidebarText.GetComponent<ChangeText>().ClearSidebarText();
					clearedText = true;
				}
				// This uses the same 5 s to 30 s schedule, with the Healer taking several of the
				// lines.
				if (timeAfterGear > 5f)
				{
					if ((timeAfterGear >= 5f) && (!artiConvoDone[0]))  // what is that noise?
					{
						mySidebarText.GetComponent<ChangeText>().AddSidebarText("Healer: What is that noise?","pHealer");
						GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxH",true);
						GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxF",true);
						GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxB",true);
						artiConvoDone[0] = true;
					}				
					else if ((timeAfterGear >= 8f) && (!artiConvoDone[1]))  // single song
					{
						mySidebarText.GetComponent<ChangeText>().AddSidebarText("Bard: Not noise. A single, shrill song. A wail? A cry of distant memory?","pBard");
						artiConvoDone[1] = true;
					}				
					else if ((timeAfterGear >= 13f) && (!artiConvoDone[2]))  // irritating
					{
						mySidebarText.GetComponent<ChangeText>().AddSidebarText("Healer: How irritating. I don't like this 'song'.","pHealer");
						artiConvoDone[2] = true;
					}				
					else if ((timeAfterGear >= 18f) && (!artiConvoDone[3]))  // you OK
					{
						mySidebarText.GetComponent<ChangeText>().AddSidebarText("Healer: Thief? You OK? Thief?","pHealer");
						artiConvoDone[3] = true;
					}				
					else if ((timeAfterGear >= 20f) && (!artiConvoDone[4]))  // lost in song
					{
						mySidebarText.GetComponent<ChangeText>().AddSidebarText("Bard: I think she's lost in the song","pBard");
						artiConvoDone[4] = true;
					}				
					else if ((timeAfterGear >= 24f) && (!artiConvoDone[5]))  // uh oh
					{
						mySidebarText.GetComponent<ChangeText>().AddSidebarText("Fighter: Uh oh.","pFighter");
						artiConvoDone[5] = true;
					}				
					else if ((timeAfterGear >= 25.5f) && (!artiConvoDone[6]))  // wut
					{
						mySidebarText.GetComponent<ChangeText>().AddSidebarText("Healer: Uh oh? What do you ... ohhhh. What are those?","pHealer");
						artiConvoDone[6] = true;
					}				
					else if ((timeAfterGear >= 27.5f) && (!artiConvoDone[7]))  // wolves
					{
						mySidebarText.GetComponent<ChangeText>().AddSidebarText("Bard: Wolf mumble mumble","pBard");
						artiConvoDone[7] = true;
					}				
					else if ((timeAfterGear >= 29f) && (!artiConvoDone[8]))  // wut?
					{
						mySidebarText.GetComponent<ChangeText>().AddSidebarText("Healer: What?","pHealer");
						artiConvoDone[8] = true;
					}				
					else if ((timeAfterGear >= 30f) && (!artiConvoDone[9]))  // battle!
					{
						mySidebarText.GetComponent<ChangeText>().AddSidebarText("Bard: Wolflings!","pBard");
						artiConvoDone[9] = true;
					}
				}
				
				if ((clickedMouse) || (pressedSpace))
				{
					whichGearText++;
					pressedSpace = false;
					clickedMouse = false;
					startArrowFlash = false;
				}
				GameObject.Find("MenuInfo").GetComponent<MenuInfo>().ChangeInfoAvailable(false);
				
				if(!isPlayingMystObj)
				{
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndScene1BG",false);
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndMysticalObj",true);
					isPlayingMystObj = true;
				}
				
				timeAfterGear += Time.deltaTime;
				
				// At 31 s the battle starts with the Thief unfrozen first.
				if(timeAfterGear >= 31)
				{
					// launch battle at bard position
					RenderersOnOff(Wolf1,true);
					RenderersOnOff(Wolf2,true);
					RenderersOnOff(Wolf3,true);
					GameObject.Find("MenuInfo").GetComponent<MenuInfo>().ChangeInfoAvailable(false);
					Thief.GetComponent<KeepStill>().ChangeMotion(false);
					GameObject.FindWithTag("Player").GetComponent<BattleClass>().BeginBattle("eWolf1",GameObject.Find("MarkerBattlePosition1").transform.position,"AMBUSHED","SD1Script");
					GameObject.FindWithTag("Player").GetComponent<BattleClass>().BattleWith("wolflings");
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndMysticalObj",false);
					
					mySidebarText.GetComponent<ChangeText>().ClearSidebarText();
					inBattle = true;
					hasTouched1 = true;
					
					GameObject.Find("TextureTools").GetComponent<TextureText>().
						DrawTexture(5,false,"","ENCOUNTER");
					GameObject.Find("TextureTools").GetComponent<TextureText>().
						DrawTexture(6,false,"","ENCOUNTER");
					GameObject.Find("TextureTools").GetComponent<TextureText>().
						DrawTexture(7,false,"","ENCOUNTER");
					GameObject.Find("TextureTools").GetComponent<TextureText>().
						DrawTexture(8,false,"","ENCOUNTER");
				}
			}
			
			// after battle
			if (doneWolves)
			{
				if (inBattle)
				{
					// The Healer's respect bonus is given once after the battle.
					ChangePersonality("plusRespectAll","pHealer");
					inBattle = false;
				}
				
				if (!playAfterWolves)
				{
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndScene1BG",true);
					playAfterWolves = true;
				}
				
				if (!wolflingConverseSphere.activeSelf)
				{
					wolflingConverseSphere.SetActive(true);
				}
				if (gearSphere.activeSelf)
				{
					gearSphere.SetActive(false);
				}
				
				if (!displayedEmoticon3)
				{
					GameObject.Find("MenuInfo").GetComponent<MenuInfo>().ChangeInfoAvailable(true);
					// State 5 means Fighter 1, Bard 2 and Healer 3 were settled by the timeout.
					// Here Fighter 2, Bard 3 and Healer 4 follow which icons are still up.
					if (BHNearGearShow == 5)
					{
						// some didn't get to talk
						if (FighterEmoticon.activeSelf)
						{
							Fighter.GetComponent<NPCClientSide>().MarkDialogs(2,false);	// to overview
						}
						else
						{
							Fighter.GetComponent<NPCClientSide>().MarkDialogs(2,true);	// to overview
						}
						if (BardEmoticon.activeSelf)
						{
							Bard.GetComponent<NPCClientSide>().MarkDialogs(3,false);	// to overview
						}
						else
						{
							Bard.GetComponent<NPCClientSide>().MarkDialogs(3,true);	// to overview
						}
						if (HealerEmoticon.activeSelf)
						{
							Healer.GetComponent<NPCClientSide>().MarkDialogs(4,false);	// to overview
						}
						else
						{
							Healer.GetComponent<NPCClientSide>().MarkDialogs(4,true);	// to overview
						}
					}
					else
					{
						// show menu items, end speak, if didn't speak
						// healer choice
						if (HealerEmoticon.activeSelf)
						{
							// Without the timeout, the near-gear table is applied now, and then
							// Fighter 2, Bard 3 and Healer 4 are reopened in every case.
							Fighter.GetComponent<NPCClientSide>().MarkDialogs(1,false);	// to overview
							Bard.GetComponent<NPCClientSide>().MarkDialogs(2,false);	// to overview
							Healer.GetComponent<NPCClientSide>().MarkDialogs(3,false);	// to overview
						}
						else if ((BardEmoticon.activeSelf) && (!FighterEmoticon.activeSelf))
						{
							Fighter.GetComponent<NPCClientSide>().MarkDialogs(1,true);	// to overview
							Bard.GetComponent<NPCClientSide>().MarkDialogs(2,false);	// to overview
							Healer.GetComponent<NPCClientSide>().MarkDialogs(3,true);	// to overview
						}
						else if ((!BardEmoticon.activeSelf) && (FighterEmoticon.activeSelf))
						{
							Fighter.GetComponent<NPCClientSide>().MarkDialogs(1,false);	// to overview
							Bard.GetComponent<NPCClientSide>().MarkDialogs(2,true);	// to overview
							Healer.GetComponent<NPCClientSide>().MarkDialogs(3,true);	// to overview
						}
						else if ((BardEmoticon.activeSelf) && (FighterEmoticon.activeSelf))
						{
							Fighter.GetComponent<NPCClientSide>().MarkDialogs(1,false);	// to overview
							Bard.GetComponent<NPCClientSide>().MarkDialogs(2,false);	// to overview
							Healer.GetComponent<NPCClientSide>().MarkDialogs(3,true);	// to overview
						}
						else
						{
							Fighter.GetComponent<NPCClientSide>().MarkDialogs(1,true);	// to overview
							Bard.GetComponent<NPCClientSide>().MarkDialogs(2,true);	// to overview
							Healer.GetComponent<NPCClientSide>().MarkDialogs(3,true);	// to overview
						}
						Fighter.GetComponent<NPCClientSide>().MarkDialogs(2,false);	// Fighter leave w/ Bard and Healer
						Bard.GetComponent<NPCClientSide>().MarkDialogs(3,false);	
						Healer.GetComponent<NPCClientSide>().MarkDialogs(4,false);	
					}
					
					bardReply = 0;
					thiefReply = 0;
					healerReply = 0;
					
					// The Fighter and Bard icons go up with empty senders, and the Healer icon
					// stays off until both are used.
					FighterEmoticon.GetComponent<EmoticonController>().TurnOnOff(true,"",1);
					BardEmoticon.GetComponent<EmoticonController>().TurnOnOff(true,"",1);
					HealerEmoticon.GetComponent<EmoticonController>().TurnOnOff(false,"",1);
					displayedEmoticon3 = true;
				}
				
				// Healer talk after Fighter and Bard
				else if ((!FighterEmoticon.activeSelf) && (!BardEmoticon.activeSelf) && (!displayedDelayedEmoticon2))	// see if show leave-talk w/ Healer
				{
					// Once both icons are used, the Healer's leave-talk opens once with
					// 'SD1Script'.
					HealerEmoticon.GetComponent<EmoticonController>().TurnOnOff(true,"SD1Script",1);
					displayedDelayedEmoticon2 = true;
				}
				else if (thiefBard1)	// Fighter talked w/ Bard 1st time
				{
					bardReply = 1;
					fighterReply = 1;
					
					// The Fighter and Bard icons reopen at entry 1, reporting back, with the reply
					// counters at 1. The thiefBard2 branch sets them to 2.
					FighterEmoticon.GetComponent<EmoticonController>().TurnOnOff(true,"SD1Script",1);
					BardEmoticon.GetComponent<EmoticonController>().TurnOnOff(true,"SD1Script",1);
					thiefBard1 = false;
				}
				else if (thiefBard2)	// Fighter talked w/ Bard 2nd time
				{
					bardReply = 2;
					fighterReply = 2;
					
					FighterEmoticon.GetComponent<EmoticonController>().TurnOnOff(true,"SD1Script",1);
					BardEmoticon.GetComponent<EmoticonController>().TurnOnOff(true,"SD1Script",1);
					thiefBard2 = false;
				}
				
				else if (healerGo == 2)		// healer talked after conversation
				{
					healerReply = 1;
					// healerGo at 2 reopens the Healer icon at entry 41, as in the Fighter branch.
					HealerEmoticon.GetComponent<EmoticonController>().TurnOnOff(true,"SD1Script",41);
					healerGo = 0;
				}
				
				// done talking to NPC after wolfling
				else if (goOverview)
				{
					// The last marks reopen Fighter 3, Bard 4 or Healer 5 for any NPC whose icon
					// is still up, then raise levelEnding.
					if (FighterEmoticon.activeSelf)
					{
						Fighter.GetComponent<NPCClientSide>().MarkDialogs(3,false);	// to overview
					}
					else
					{
						Fighter.GetComponent<NPCClientSide>().MarkDialogs(3,true);	// to overview
					}
					if (BardEmoticon.activeSelf)
					{
						Bard.GetComponent<NPCClientSide>().MarkDialogs(4,false);	// to overview
					}
					else
					{
						Bard.GetComponent<NPCClientSide>().MarkDialogs(4,true);	// to overview
					}
					if (HealerEmoticon.activeSelf)
					{
						Healer.GetComponent<NPCClientSide>().MarkDialogs(5,false);	// to overview
					}
					else
					{
						Healer.GetComponent<NPCClientSide>().MarkDialogs(5,true);	// to overview
					}
					levelEnding = true;
					GameObject.Find("MenuInfo").GetComponent<MenuInfo>().ChangeInfoAvailable(false);
				}
				
				if ((leavesWolflingConverse) && (displayedEmoticon3))
				{
					// Leaving the post-battle talk applies the once-only penalty and starts the
					// leave timer.
					if ((FighterEmoticon.activeSelf) || (BardEmoticon.activeSelf) || (HealerEmoticon.activeSelf))
					{
						mySidebarText.GetComponent<ChangeText>().ClearSidebarText();
						ChangePersonality("plusAngerDisrespect","pHealer");
						ChangePersonality("plusAngerDisrespect","pFighter");
						ChangePersonality("plusAngerDisrespect","pBard");
						if (FighterEmoticon.activeSelf)
							ChangePersonality("minuKind","pFighter");
						if (HealerEmoticon.activeSelf)
							ChangePersonality("minuKind","pHealer");
						if (BardEmoticon.activeSelf)
							ChangePersonality("minuKind","pBard");
						mySidebarText.GetComponent<ChangeText>().AddSidebarText("Healer: Really? You can't stay with us for a conversation?","pHealer");
						GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxH",true);
						sideTextTimeLength = 5;
						sideTextTimer = 0;
						runSideTextTimer = true;
						leavesWolflingConverse = false;
						leavesWolflingTimerOn = true;
					}
				}
				if (leavesWolflingTimerOn)
				{
					// The penalty and line come past 10 s, and goOverview is set past 15 s.
					timerLeavesWolfling += Time.deltaTime;
					if (timerLeavesWolfling > 10)
					{
						if (!timerLWHasRun)
						{
							sideTextTimer = 0;
							runSideTextTimer = false;
								ChangePersonality("minuRespect","pHealer");
								ChangePersonality("minuRespect","pFighter");
								ChangePersonality("minuRespect","pBard");
								
								mySidebarText.GetComponent<ChangeText>().ClearSidebarText();
								mySidebarText.GetComponent<ChangeText>().AddSidebarText("Healer: Fine. We've decided it's time to move on anyway.","pHealer");
								GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxH",true);
							timerLWHasRun = true;
						}
						else if ((timerLWHasRun) && (timerLeavesWolfling > 15))
						{
							timerLeavesWolfling = 0;
							leavesWolflingTimerOn = false;
							goOverview = true;
						}
					}
				}
			}
		}
		
		// Bard starting descriptions
		else if (thisClass == "bard")
		{
			// Bard is the player in this branch, with Fighter, Healer and Thief as NPCs, and the
			// Thief speaks first. The swap trades the Fighter with the Bard and the Thief with the
			// Healer, putting the Bard at the Fighter's start.
			if (!alreadyPositioned)
			{
				Vector3 saveFighter = Fighter.transform.position;
				Vector3 saveBard = Bard.transform.position;
				Vector3 saveThief = Thief.transform.position;
				Vector3 saveHealer = Healer.transform.position;
				Fighter.transform.position = saveBard;
				Thief.transform.position = saveHealer;
				Bard.transform.position = saveFighter;
				Healer.transform.position = saveThief;
				alreadyPositioned = true;
			}
			
			timePassedSince += Time.deltaTime;
			if (timePassedSince < 2)	// wake up
			{
				animH.SetFloat("Speed",0.3f);
				animT.SetFloat("Speed",0.3f);
				animB.SetFloat("Speed",0.3f);
				animF.SetFloat("Speed",0.25f);
			}
			else if (timePassedSince < 4)	// walk around
			{
				if (!text1Set)
				{
					mySidebarText.GetComponent<ChangeText>().AddSidebarText("[inner voice] Where am I?","pBard");
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxB",true);
					text1Set = true;
					runSideTextTimer = true;
				}
				// The Thief walks in this window, as the character the others face and the first
				// to speak.
				animT.SetFloat("Speed",0.1f);
				animT.SetFloat("Direction",-1);
				if (timePassedSince < 2.5f)
				{
					animH.SetFloat("Speed",0.11f);
					animF.SetFloat("Speed",0.11f);
					animB.SetFloat("Speed",0.11f);
				}
				else
				{
					animH.SetFloat("Speed",0);
					animF.SetFloat("Speed",0);
					animB.SetFloat("Speed",0);
				}
			}
			else		// look around
			{
				animT.SetFloat("Speed",0);
				animT.SetFloat("Direction",0);
				float rotateSpeed = 5f;
				if ((!text2Set) && (!runSideTextTimer))
				{
					mySidebarText.GetComponent<ChangeText>().AddSidebarText("[inner voice] Where am I?","pBard");
					mySidebarText.GetComponent<ChangeText>().AddSidebarText("[inner voice] And who are these people? I kinda remember ... Fighter, Healer, Thief ... but ...","pBard");
					mySidebarText.GetComponent<ChangeText>().AddSidebarText("\n[Click or press space when flashing arrow appears in speech boxes]","default");
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxB",true);
					text2Set = true;
					sideTextTimeLength = 20;
					runSideTextTimer = true;
				}
				if (!finishedConversation1)
				{
					// Until the first talk ends, the Fighter, Healer and Bard are eased toward the
					// Thief.
					Quaternion lookRotation = Quaternion.LookRotation(Thief.transform.position-Fighter.transform.position);
					Fighter.transform.rotation = Quaternion.Slerp(Fighter.transform.rotation, lookRotation, rotateSpeed * Time.deltaTime);
					lookRotation = Quaternion.LookRotation(Thief.transform.position-Healer.transform.position);
					Healer.transform.rotation = Quaternion.Slerp(Healer.transform.rotation, lookRotation, rotateSpeed * Time.deltaTime);
					lookRotation = Quaternion.LookRotation(Thief.transform.position-Bard.transform.position);
					Bard.transform.rotation = Quaternion.Slerp(Bard.transform.rotation, lookRotation, rotateSpeed * Time.deltaTime);
				}
				else if (!displayedEmoticons)
				{
					// This fires once: both the Fighter and Healer icons report back when their
					// talks end.
					FighterEmoticon.GetComponent<EmoticonController>().TurnOnOff(true,"SD1Script",1);
					HealerEmoticon.GetComponent<EmoticonController>().TurnOnOff(true,"SD1Script",1);
					displayedEmoticons = true;
					GameObject.Find("MenuInfo").GetComponent<MenuInfo>().ChangeInfoAvailable(true);
					mySidebarText.GetComponent<ChangeText>().ClearSidebarText();
					mySidebarText.GetComponent<ChangeText>().AddSidebarText("[Click the dialogue icons to talk!]","default");
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxB",true);
					sideTextTimeLength = 5;
					sideTextTimer = 0;
					runSideTextTimer = true;
				}
				else if ((!FighterEmoticon.activeSelf) && (!HealerEmoticon.activeSelf) && 
						(!displayedDelayedEmoticon))
				{
					Debug.Log("showing thief second speech");
					Thief.GetComponent<NPCClientSide>().MarkDialogs(0,true);
					// plusShiny chooses the Thief's start entry: entry 1 when it is 0, otherwise
					// entry 34.
					if (plusShiny == 0)
					{
						ThiefEmoticon.GetComponent<EmoticonController>().TurnOnOff(true,"SD1Script",1);
					}
					else
					{
						ThiefEmoticon.GetComponent<EmoticonController>().TurnOnOff(true,"SD1Script",34);
					}
					displayedDelayedEmoticon = true;
				}
				else if ((!ThiefEmoticon.activeSelf) && (displayedDelayedEmoticon) && (!thief2ndConverse))
				{
					// Once the re-shown Thief icon is used, the Healer's conversation 0 is marked
					// had and its icon returns once, guarded by thief2ndConverse.
					Debug.Log("showing healer second speech");
					Healer.GetComponent<NPCClientSide>().MarkDialogs(0,true);
					HealerEmoticon.GetComponent<EmoticonController>().TurnOnOff(true,"SD1Script",1);
					thief2ndConverse = true;
				}
				else if (extraThiefComment == 1)
				{
					// At 1, the Thief's index 1 is marked had and its icon shows with extraTag
					// 'pHealer', then the counter moves to 2.
					Thief.GetComponent<NPCClientSide>().MarkDialogs(1,true);
					ThiefEmoticon.GetComponent<EmoticonController>().TurnOnOff(true,"SD1Script",1,"pHealer");
					extraThiefComment = 2;
				}
				else if (extraHealerComment == 1)
				{
					Healer.GetComponent<NPCClientSide>().MarkDialogs(1,true);
					HealerEmoticon.GetComponent<EmoticonController>().TurnOnOff(true,"",1);
					extraHealerComment = 2;
				}
				
				// Start talking to 1st person
				if (!startedConversation1)
				{
					// The first talk opens with the Thief, sent from 'SD1Script'.
					startedConversation1 = true;
					Bard.GetComponent<KeepStill>().ChangeMotion(true);
					Bard.GetComponent<DrawDialogue>().WhichCharacter("pThief");
					Debug.Log("Sender: SceneDirector");
					GameObject.FindWithTag("pThief").GetComponent<NPCClientSide>().changeNPCCollision("Thief","Player",true,"pThief","SD1Script");
				}
			}
			
			// first converse ends early
			if ((leavesInitialConverse) && (startedConversation1))
			{
				if ((ThiefEmoticon.activeSelf) || (HealerEmoticon.activeSelf) || (FighterEmoticon.activeSelf))
				{
					// some characters leave, change pers.
					mySidebarText.GetComponent<ChangeText>().ClearSidebarText();
					// This is the early-leave penalty with the Healer taking the Bard's place
					// among the NPCs.
					ChangePersonality("plusAngerDisrespect","pFighter");
					ChangePersonality("plusAngerDisrespect","pThief");
					ChangePersonality("plusAngerDisrespect","pHealer");
					if (ThiefEmoticon.activeSelf)
						ChangePersonality("minuKind","pThief");
					if (FighterEmoticon.activeSelf)
						ChangePersonality("minuKind","pFighter");
					if (HealerEmoticon.activeSelf)
						ChangePersonality("minuKind","pHealer");
					mySidebarText.GetComponent<ChangeText>().AddSidebarText("Thief: Running away is not talking!","pThief");
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxT",true);
					sideTextTimeLength = 5;
					sideTextTimer = 0;
					runSideTextTimer = true;
					leavesInitialConverse = false;
				}
			}
			
			// comments that say go on
			if (behindStart)
			{
				mySidebarText.GetComponent<ChangeText>().ClearSidebarText();
				int whichText = Random.Range(0,3);
				if (whichText == 0)
				{		
					mySidebarText.GetComponent<ChangeText>().AddSidebarText("Fighter: We just came from there! Let's not go back.","pFighter");
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxF",true);
				}
				else if (whichText == 1)
				{		
					mySidebarText.GetComponent<ChangeText>().AddSidebarText("Thief: The shiny object is in <i>front</i> of us.","pThief");
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxT",true);
				}
				else if (whichText == 2)
				{		
					mySidebarText.GetComponent<ChangeText>().AddSidebarText("Healer: We just came from there! Let's not go back.","pHealer");
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxH",true);
				}
				sideTextTimeLength = 5;
				sideTextTimer = 0;
				runSideTextTimer = true;
				behindStart = false;
			}
			
			// if touched the river tile
			if (riverTouch)
			{
				mySidebarText.GetComponent<ChangeText>().ClearSidebarText();
				int whichWord = Random.Range(0,3);
				if (whichWord == 0)
				{
					mySidebarText.GetComponent<ChangeText>().AddSidebarText("Fighter: The water is best seen from a boat.","pFighter");
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxF",true);
				}
				else if (whichWord == 1)
				{
					mySidebarText.GetComponent<ChangeText>().AddSidebarText("Thief: Hold fast, my friend. I’m not sure any of us can swim.","pThief");
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxT",true);
				}
				else if (whichWord == 2)
				{
					mySidebarText.GetComponent<ChangeText>().AddSidebarText("Healer: So there's this big interesting artifact here and you're trying to commit suicide in the river?","pHealer");
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxH",true);
				}
				sideTextTimeLength = 5;
				sideTextTimer = 0;
				runSideTextTimer = true;
				riverTouch = false;
			}
			
			// if go beyond gear tile without NPCs
			if (beyondGear)
			{
				mySidebarText.GetComponent<ChangeText>().ClearSidebarText();
				// All three outcomes post the same Thief line here.
				int whichWord = Random.Range(0,3);
				if (whichWord == 0)
				{
					mySidebarText.GetComponent<ChangeText>().AddSidebarText("Thief: Hold on, there. One shiny object at a time.","pThief");
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxT",true);
				}
				else if (whichWord == 1)
				{
					mySidebarText.GetComponent<ChangeText>().AddSidebarText("Thief: Hold on, there. One shiny object at a time.","pThief");
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxT",true);
				}
				else if (whichWord == 2)
				{
					mySidebarText.GetComponent<ChangeText>().AddSidebarText("Thief: Hold on, there. One shiny object at a time.","pThief");
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxT",true);
				}
				sideTextTimeLength = 5;
				sideTextTimer = 0;
				runSideTextTimer = true;
				beyondGear = false;
			}
			
			// start merge sequence
			if ((crossedPos1) && (!doneCrossing1))
			{
				// First crossing for the Bard branch, run once. The extra-comment counters are not
				// consulted in this branch's marks.
				if ((ThiefEmoticon.activeSelf) || (HealerEmoticon.activeSelf) || (FighterEmoticon.activeSelf))
				{
					mySidebarText.GetComponent<ChangeText>().ClearSidebarText();
					mySidebarText.GetComponent<ChangeText>().AddSidebarText("Thief: Sure, we'll go with you to the gear. But it'd be nice if you'd listen to us.","pThief");
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxT",true);
					mySidebarText.GetComponent<ChangeText>().AddSidebarText("\n[The others merge with you for overland journeys]","default");
					sideTextTimeLength = 5;
					sideTextTimer = 0;
					runSideTextTimer = true;
				}
				else
				{
					mySidebarText.GetComponent<ChangeText>().ClearSidebarText();
					mySidebarText.GetComponent<ChangeText>().AddSidebarText("\n[The others merge with you for overland journeys]","default");
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxB",true);
					sideTextTimeLength = 5;
					sideTextTimer = 0;
					runSideTextTimer = true;
				}
				
				if (ThiefEmoticon.activeSelf)
				{
					// With the icon still up, the Thief's index 0 is had while 1 and 2 are open,
					// so the next talk is convsPossible[1]. With the icon used, indices 0 to 2 are
					// all had.
					Thief.GetComponent<NPCClientSide>().MarkDialogs(0,true);	// talked
					Thief.GetComponent<NPCClientSide>().MarkDialogs(1,false);	// go dialog
					Thief.GetComponent<NPCClientSide>().MarkDialogs(2,false);	// thief must go on yet
				}
				else
				{
					Thief.GetComponent<NPCClientSide>().MarkDialogs(0,true);	// talked
					Thief.GetComponent<NPCClientSide>().MarkDialogs(1,true);	// go dialog
					Thief.GetComponent<NPCClientSide>().MarkDialogs(2,true);	// thief must go on yet
				}
				if (HealerEmoticon.activeSelf)
				{
					// With the icon still up, the Healer's indices 0 to 2 are all reopened and the
					// next talk is convsPossible[0]. With the icon used, all three are had.
					Healer.GetComponent<NPCClientSide>().MarkDialogs(0,false);	// talked
					Healer.GetComponent<NPCClientSide>().MarkDialogs(1,false);	// go dialog
					Healer.GetComponent<NPCClientSide>().MarkDialogs(2,false);	// thief must go on yet
				}
				else
				{
					Healer.GetComponent<NPCClientSide>().MarkDialogs(0,true);	// talked
					Healer.GetComponent<NPCClientSide>().MarkDialogs(1,true);	// go dialog
					Healer.GetComponent<NPCClientSide>().MarkDialogs(2,true);	// thief must go on yet
				}
				if (FighterEmoticon.activeSelf)
				{
					Fighter.GetComponent<NPCClientSide>().MarkDialogs(0,false);	// talked
				}
				else
				{
					Fighter.GetComponent<NPCClientSide>().MarkDialogs(0,true);	// talked
				}
				// The NPC bodies go to physics, the first sphere is switched off, and the
				// second-speech branch is closed.
				Thief.rigidbody.isKinematic = false;
				Fighter.rigidbody.isKinematic = false;
				Healer.rigidbody.isKinematic = false;
				if (initConverseSphere.activeSelf)		// destroy converse sphere
				{
					initConverseSphere.SetActive(false);
				}
				if (!displayedDelayedEmoticon)
				{
					displayedDelayedEmoticon = true;  // make sure didn't initiate talk loop
				}
				
				Debug.Log("NPCs merge with player!");
				RenderersOnOff(Thief,false);
				RenderersOnOff(Fighter,false);
				RenderersOnOff(Healer,false);
				RenderersOnOff(ThiefEmoticon,false);
				RenderersOnOff(FighterEmoticon,false);
				RenderersOnOff(HealerEmoticon,false);
				doneCrossing1 = true;
			}
			
			// start 2nd merge sequence
			if ((crossedPos2) && (!doneCrossing2))
			{
				if (leavesInitialConverse)
				{
					leavesInitialConverse = false;
				}
				// World-axis offsets from the Bard: the Thief lands at + (2, 0, 2), the Healer at
				// + (0, 0, 4), and the Fighter at + (-2, 0, 2).
				Thief.transform.position = Bard.transform.position-(Vector3.back)*2.0f-(Vector3.left)*2.0f;
				Thief.transform.rotation = Bard.transform.rotation;
				Healer.transform.position = Bard.transform.position-(Vector3.back)*4.0f;
				Healer.transform.rotation = Bard.transform.rotation;
				Fighter.transform.position = Bard.transform.position-(Vector3.back)*2.0f-(Vector3.right)*2.0f;			
				Fighter.transform.rotation = Bard.transform.rotation;
				float rotateSpeed = 5f;
				Quaternion lookRotation = Quaternion.LookRotation(Gear.transform.position-Thief.transform.position);
				Thief.transform.rotation = Quaternion.Slerp(Thief.transform.rotation, lookRotation, rotateSpeed * Time.deltaTime);
				lookRotation = Quaternion.LookRotation(Gear.transform.position-Healer.transform.position);
				Healer.transform.rotation = Quaternion.Slerp(Healer.transform.rotation, lookRotation, rotateSpeed * Time.deltaTime);
				lookRotation = Quaternion.LookRotation(Gear.transform.position-Fighter.transform.position);
				Fighter.transform.rotation = Quaternion.Slerp(Fighter.transform.rotation, lookRotation, rotateSpeed * Time.deltaTime);
				RenderersOnOff(Thief,true);
				RenderersOnOff(Fighter,true);
				RenderersOnOff(Healer,true);
				RenderersOnOff(ThiefEmoticon,true);
				
				mySidebarText.GetComponent<ChangeText>().ClearSidebarText();
				mySidebarText.GetComponent<ChangeText>().AddSidebarText("Thief: Whoa!",Thief.tag);
				GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxT",true);
				mySidebarText.GetComponent<ChangeText>().AddSidebarText("Healer: Stop!",Healer.tag);
				GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxH",true);
				sideTextTimeLength = 3;
				sideTextTimer = 0;
				runSideTextTimer = true;
				doneCrossing2 = true;
			}
			
			// when arrived at gear to let speak
			if (doneCrossing2)
			{
				if (!displayedEmoticon2)
				{
					// The Thief icon opens the near-gear talks here, and state 0 watches it.
					ThiefEmoticon.GetComponent<EmoticonController>().TurnOnOff(true,"SD1Script",1);
					Debug.Log("T emoticon on with displayedEmoticon");
					NGTimerOn = true;
					displayedEmoticon2 = true;
				}
				// reset to 0 if pressed NG then chose conversation (choose other)
				if ((BHNearGearShow == 0) && (displayedEmoticon2) && (!ThiefEmoticon.activeSelf))
				{
					NGTimerOn = false;
					nearGearTimer = 0;
				}

				// This is the same state sequence, with the Fighter and Healer icons as the pair
				// shown at state 1.
				if (BHNearGearShow == 1)
				{
					RenderersOnOff(FighterEmoticon,true);
					RenderersOnOff(HealerEmoticon,true);
					HealerEmoticon.GetComponent<EmoticonController>().TurnOnOff(true,"SD1Script",1);
					FighterEmoticon.GetComponent<EmoticonController>().TurnOnOff(true,"SD1Script",1);
					NGTimerOn = true;
					BHNearGearShow = 2;
				}
				else if (BHNearGearShow == 2)
				{
					// Either icon in use holds the timer at 0; the restart below in the same step
					// begins a fresh count.
					if ((!HealerEmoticon.activeSelf) || (!FighterEmoticon.activeSelf))
					{
						NGTimerOn = false;
						nearGearTimer = 0;
					}
					if ((DoneNGB) || (DoneNGH))
					{
						NGTimerOn = true;
						BHNearGearShow = 3;
					}
				}
				else if (BHNearGearShow == 3)
				{
					if ((!HealerEmoticon.activeSelf) && (!FighterEmoticon.activeSelf))
					{
						NGTimerOn = false;
						nearGearTimer = 0;
					}
					if ((DoneNGB) && (DoneNGH))
					{
						NGTimerOn = true;
						BHNearGearShow = 4;
					}
				}
			}
			
			// see if should go to interactions
			if (NGTimerOn)
			{
				nearGearTimer += Time.deltaTime;
				if (nearGearTimer >= 10f)
				{
					// If the Thief icon is still up, Thief 3, Healer 3 and Fighter 1 are all
					// reopened. Otherwise Thief 3 is had, and Healer 3 and Fighter 1 follow their
					// icons. For example, Healer up and Fighter used gives Healer 3 open and
					// Fighter 1 had.
					if (ThiefEmoticon.activeSelf)
					{
						Thief.GetComponent<NPCClientSide>().MarkDialogs(3,false);
						Healer.GetComponent<NPCClientSide>().MarkDialogs(3,false);
						Fighter.GetComponent<NPCClientSide>().MarkDialogs(1,false);
					}
					else if ((HealerEmoticon.activeSelf) && (!FighterEmoticon.activeSelf))
					{
						Thief.GetComponent<NPCClientSide>().MarkDialogs(3,true);
						Healer.GetComponent<NPCClientSide>().MarkDialogs(3,false);
						Fighter.GetComponent<NPCClientSide>().MarkDialogs(1,true);
					}
					else if ((!HealerEmoticon.activeSelf) && (FighterEmoticon.activeSelf))
					{
						Thief.GetComponent<NPCClientSide>().MarkDialogs(3,true);
						Healer.GetComponent<NPCClientSide>().MarkDialogs(3,true);
						Fighter.GetComponent<NPCClientSide>().MarkDialogs(1,false);
					}
					else if ((HealerEmoticon.activeSelf) && (FighterEmoticon.activeSelf))
					{
						Thief.GetComponent<NPCClientSide>().MarkDialogs(3,true);
						Healer.GetComponent<NPCClientSide>().MarkDialogs(3,false);
						Fighter.GetComponent<NPCClientSide>().MarkDialogs(1,false);
					}
					else
					{
						Thief.GetComponent<NPCClientSide>().MarkDialogs(3,true);
						Healer.GetComponent<NPCClientSide>().MarkDialogs(3,true);
						Fighter.GetComponent<NPCClientSide>().MarkDialogs(1,true);
					}
					// Only the Thief icon stays up, reporting back, and state 5 is recorded.
					HealerEmoticon.GetComponent<EmoticonController>().TurnOnOff(false,"",1);
					FighterEmoticon.GetComponent<EmoticonController>().TurnOnOff(false,"",1);
					ThiefEmoticon.GetComponent<EmoticonController>().TurnOnOff(true,"SD1Script",1);	
					Debug.Log ("T emoticon on post-talk");
					mySidebarText.GetComponent<ChangeText>().ClearSidebarText();
					mySidebarText.GetComponent<ChangeText>().AddSidebarText("Healer: Come back and talk to us!",Healer.tag);
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxH",true);
					sideTextTimeLength = 3;
					sideTextTimer = 0;
					runSideTextTimer = true;
					nearGearTimer = 0;
					NGTimerOn = false;
					BHNearGearShow = 5;
				}
			}
			
			// show Healer emoticon
			if (healerGear)
			{
				// These are one-shot requests to show the Healer or Fighter icon.
				HealerEmoticon.GetComponent<EmoticonController>().TurnOnOff(true,"SD1Script",1);
				healerGear = false;
			}
			
			// show Fighter emoticon
			if (fighterGear)
			{
				FighterEmoticon.GetComponent<EmoticonController>().TurnOnOff(true,"SD1Script",1);
				fighterGear = false;
			}
			
			// move Healer to gear
			if (healerTouchGear)
			{
				// A new MoveCam turn for the Bard toward the Healer starts on every step. The
				// Healer's level turn toward the gear starts once.
				Quaternion lookRot = Quaternion.LookRotation(Healer.transform.position-Bard.transform.position);
				StartCoroutine(MoveCam(Bard.transform,Bard.transform.position,Bard.transform.position,Bard.transform.rotation,lookRot,0.1f));
				if (!cortneStarted)
				{
					cortneStarted = true;
					Vector3 gearPos = Gear.transform.position;
					gearPos.y = Healer.transform.position.y;
					lookRot = Quaternion.LookRotation(gearPos-Healer.transform.position);
					StartCoroutine(MoveCamM(Healer.transform,Healer.transform.position,Healer.transform.position,Healer.transform.rotation,lookRot,1));
				}
				
				if (!moving)
				{
					animH.SetFloat("Speed",0.3f);
				}
				if (artifactTouch1)
				{
					animH.SetFloat("Speed",0);
					healerTouchGear = false;
					bardRespect = false;
				}
			}
			
			// move Thief to gear
			if (thiefTouchGear)
			{
				float rotateSpeed = 5f;
				Quaternion lookRot = Quaternion.LookRotation(Thief.transform.position-Bard.transform.position);
				// This is the Thief's walk to the gear, and it clears bardRespect once the
				// artifact is touched.
				StartCoroutine(MoveCam(Bard.transform,Bard.transform.position,Bard.transform.position,Bard.transform.rotation,lookRot,0.1f));
				if (!cortneStarted)
				{
					cortneStarted = true;
					Vector3 gearPos = Gear.transform.position;
					gearPos.y = Thief.transform.position.y;
					lookRot = Quaternion.LookRotation(gearPos-Thief.transform.position);
					StartCoroutine(MoveCamM(Thief.transform,Thief.transform.position,Thief.transform.position,Thief.transform.rotation,lookRot,1));
				}
				
				if (!moving)
				{
					animT.SetFloat("Speed",0.3f);
				}
				if (artifactTouch1)
				{
					animT.SetFloat("Speed",0);
					thiefTouchGear = false;
					bardRespect = false;
				}
			}
			
			// move Fighter to gear
			if (fighterTouchGear)
			{
				// This is the Fighter's walk to the gear, and it also clears bardRespect.
				Quaternion lookRot = Quaternion.LookRotation(Fighter.transform.position-Bard.transform.position);
				StartCoroutine(MoveCam(Bard.transform,Bard.transform.position,Bard.transform.position,Bard.transform.rotation,lookRot,0.1f));
				if (!cortneStarted)
				{
					cortneStarted = true;
					Vector3 gearPos = Gear.transform.position;
					gearPos.y = Fighter.transform.position.y;
					lookRot = Quaternion.LookRotation(gearPos-Fighter.transform.position);
					StartCoroutine(MoveCamM(Fighter.transform,Fighter.transform.position,Fighter.transform.position,Fighter.transform.rotation,lookRot,1));
				}
				
				if (!moving)
				{
					animF.SetFloat("Speed",0.3f);
				}
				if (artifactTouch1)
				{
					animF.SetFloat("Speed",0);
					fighterTouchGear = false;
					bardRespect = false;
				}
			}
			
			// started artifact touch 
			if ((artifactTouch1) && (!hasTouched1))
			{
				// In this branch the respect bonus goes to the Thief's personality, at most once.
				if (bardRespect)
				{
					ChangePersonality("plusRespectAll","pThief");
					bardRespect = false;
				}
				Bard.GetComponent<KeepStill>().ChangeMotion(true);
				GameObject.Find("TextureTools").GetComponent<TextureText>().
					DrawTexture(whichGearText,true,"","ENCOUNTER");
				
				if (!startArrowFlash)
				{
					startArrowFlash = true;
				}
				
				if (runSideTextTimer)
				{
					sideTextTimer = 0;
					runSideTextTimer = false;
				}
				if (NGTimerOn)
				{
					nearGearTimer = 0;
					NGTimerOn = false;
				}
				if (!clearedText)
				{
					mySidebarText.GetComponent<ChangeText>().ClearSidebarText();
					clearedText = true;
				}
				// This uses the same 5 s to 30 s schedule, with the Fighter, Healer and Thief
				// speaking, since the Bard is the player.
				if (timeAfterGear > 5f)
				{
					if ((timeAfterGear >= 5f) && (!artiConvoDone[0]))  // what is that noise?
					{
						mySidebarText.GetComponent<ChangeText>().AddSidebarText("Healer: What is that noise?","pHealer");
						GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxF",true);
						GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxT",true);
						GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxH",true);
						artiConvoDone[0] = true;
					}				
					else if ((timeAfterGear >= 8f) && (!artiConvoDone[1]))  // single song
					{
						mySidebarText.GetComponent<ChangeText>().AddSidebarText("Fighter: I don't know.","pFighter");
						artiConvoDone[1] = true;
					}				
					else if ((timeAfterGear >= 13f) && (!artiConvoDone[2]))  // irritating
					{
						mySidebarText.GetComponent<ChangeText>().AddSidebarText("Thief: If they’re all like this, I’m not trying to dig them up and carry them. Too noisy.","pThief");
						artiConvoDone[2] = true;
					}				
					else if ((timeAfterGear >= 18f) && (!artiConvoDone[3]))  // you OK
					{
						mySidebarText.GetComponent<ChangeText>().AddSidebarText("Healer: Bard? You OK? Bard?","pHealer");
						artiConvoDone[3] = true;
					}				
					else if ((timeAfterGear >= 20f) && (!artiConvoDone[4]))  // lost in song
					{
						mySidebarText.GetComponent<ChangeText>().AddSidebarText("Thief: He looks mesmerized.","pThief");
						artiConvoDone[4] = true;
					}				
					else if ((timeAfterGear >= 24f) && (!artiConvoDone[5]))  // uh oh
					{
						mySidebarText.GetComponent<ChangeText>().AddSidebarText("Fighter: Uh oh.","pFighter");
						artiConvoDone[5] = true;
					}				
					else if ((timeAfterGear >= 25.5f) && (!artiConvoDone[6]))  // uh oh?
					{
						mySidebarText.GetComponent<ChangeText>().AddSidebarText("Healer: Uh oh? What do you ... ohhhh. What are those?","pHealer");
						artiConvoDone[6] = true;
					}				
					else if ((timeAfterGear >= 27.5f) && (!artiConvoDone[7]))  // wolfs
					{
						mySidebarText.GetComponent<ChangeText>().AddSidebarText("Fighter: Wolf mumble mumble","pFighter");
						artiConvoDone[7] = true;
					}				
					else if ((timeAfterGear >= 29f) && (!artiConvoDone[8]))  // what?
					{
						mySidebarText.GetComponent<ChangeText>().AddSidebarText("Thief: What?","pThief");
						artiConvoDone[8] = true;
					}				
					else if ((timeAfterGear >= 30f) && (!artiConvoDone[9]))  // battle
					{
						mySidebarText.GetComponent<ChangeText>().AddSidebarText("Fighter: Wolflings!","pFighter");
						artiConvoDone[9] = true;
					}
				}
				
				if ((clickedMouse) || (pressedSpace))
				{
					whichGearText++;
					pressedSpace = false;
					clickedMouse = false;
					startArrowFlash = false;
				}
				GameObject.Find("MenuInfo").GetComponent<MenuInfo>().ChangeInfoAvailable(false);
				
				if(!isPlayingMystObj)
				{
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndScene1BG",false);
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndMysticalObj",true);
					isPlayingMystObj = true;
				}
				
				timeAfterGear += Time.deltaTime;
				
				// At 31 s the battle starts with the Bard unfrozen first.
				if(timeAfterGear >= 31)
				{
					// launch battle at bard position
					RenderersOnOff(Wolf1,true);
					RenderersOnOff(Wolf2,true);
					RenderersOnOff(Wolf3,true);
					GameObject.Find("MenuInfo").GetComponent<MenuInfo>().ChangeInfoAvailable(false);
					Bard.GetComponent<KeepStill>().ChangeMotion(false);
					GameObject.FindWithTag("Player").GetComponent<BattleClass>().BeginBattle("eWolf1",GameObject.Find("MarkerBattlePosition1").transform.position,"AMBUSHED","SD1Script");
					GameObject.FindWithTag("Player").GetComponent<BattleClass>().BattleWith("wolflings");
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndMysticalObj",false);

					mySidebarText.GetComponent<ChangeText>().ClearSidebarText();
					inBattle = true;
					hasTouched1 = true;
					
					GameObject.Find("TextureTools").GetComponent<TextureText>().
						DrawTexture(5,false,"","ENCOUNTER");
					GameObject.Find("TextureTools").GetComponent<TextureText>().
						DrawTexture(6,false,"","ENCOUNTER");
					GameObject.Find("TextureTools").GetComponent<TextureText>().
						DrawTexture(7,false,"","ENCOUNTER");
					GameObject.Find("TextureTools").GetComponent<TextureText>().
						DrawTexture(8,false,"","ENCOUNTER");
				}
			}
			
			// after battle
			if (doneWolves)
			{
				if (inBattle)
				{
					// The Thief's respect bonus is given once. If fighterFought is false, the
					// Fighter also loses respect and liking.
					ChangePersonality("plusRespectAll","pThief");
					if (!fighterFought)
					{
						ChangePersonality("minuRespect","pFighter");
						ChangePersonality("minuLike","pFighter");
						Debug.Log("Fighter unhappy he couldn't fight");
					}
					inBattle = false;
				}
				
				if (!playAfterWolves)
				{
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndScene1BG",true);
					playAfterWolves = true;
				}
				
				if (!wolflingConverseSphere.activeSelf)
				{
					wolflingConverseSphere.SetActive(true);
				}
				if (gearSphere.activeSelf)
				{
					gearSphere.SetActive(false);
				}
				
				if (!displayedEmoticon3)
				{
					GameObject.Find("MenuInfo").GetComponent<MenuInfo>().ChangeInfoAvailable(true);
					// State 5 means Thief 3, Healer 3 and Fighter 1 were settled by the timeout.
					// Here Thief 4, Healer 4 and Fighter 2 follow which icons are still up.
					if (BHNearGearShow == 5)
					{
						// some didn't get to talk
						if (ThiefEmoticon.activeSelf)
						{
							Thief.GetComponent<NPCClientSide>().MarkDialogs(4,false);	// to overview
						}
						else
						{
							Thief.GetComponent<NPCClientSide>().MarkDialogs(4,true);	// to overview
						}
						if (HealerEmoticon.activeSelf)
						{
							Healer.GetComponent<NPCClientSide>().MarkDialogs(4,false);	// to overview
						}
						else
						{
							Healer.GetComponent<NPCClientSide>().MarkDialogs(4,true);	// to overview
						}
						if (FighterEmoticon.activeSelf)
						{
							Fighter.GetComponent<NPCClientSide>().MarkDialogs(2,false);	// to overview
						}
						else
						{
							Fighter.GetComponent<NPCClientSide>().MarkDialogs(2,true);	// to overview
						}
					}
					else
					{
					// show menu items, end speak, if didn't speak
						// thief choice
						if (ThiefEmoticon.activeSelf)
						{
							// Without the timeout, the near-gear table is applied now, and then
							// Thief 4, Healer 4 and Fighter 2 are reopened in every case.
							Thief.GetComponent<NPCClientSide>().MarkDialogs(3,false);	// to overview
							Healer.GetComponent<NPCClientSide>().MarkDialogs(3,false);	// to overview
							Fighter.GetComponent<NPCClientSide>().MarkDialogs(1,false);	// to overview
						}
						else if ((HealerEmoticon.activeSelf) && (!FighterEmoticon.activeSelf))
						{
							Thief.GetComponent<NPCClientSide>().MarkDialogs(3,true);	// to overview
							Healer.GetComponent<NPCClientSide>().MarkDialogs(3,false);	// to overview
							Fighter.GetComponent<NPCClientSide>().MarkDialogs(1,true);	// to overview
						}
						else if ((!HealerEmoticon.activeSelf) && (FighterEmoticon.activeSelf))
						{
							Thief.GetComponent<NPCClientSide>().MarkDialogs(3,true);	// to overview
							Healer.GetComponent<NPCClientSide>().MarkDialogs(3,true);	// to overview
							Fighter.GetComponent<NPCClientSide>().MarkDialogs(1,false);	// to overview
						}
						else if ((HealerEmoticon.activeSelf) && (FighterEmoticon.activeSelf))
						{
							Thief.GetComponent<NPCClientSide>().MarkDialogs(3,true);	// to overview
							Healer.GetComponent<NPCClientSide>().MarkDialogs(3,false);	// to overview
							Fighter.GetComponent<NPCClientSide>().MarkDialogs(1,false);	// to overview
						}
						else
						{
							Thief.GetComponent<NPCClientSide>().MarkDialogs(3,true);	// to overview
							Healer.GetComponent<NPCClientSide>().MarkDialogs(3,true);	// to overview
							Fighter.GetComponent<NPCClientSide>().MarkDialogs(1,true);	// to overview
						}
						Thief.GetComponent<NPCClientSide>().MarkDialogs(4,false);	// thief leave w/ Bard and Healer
						Healer.GetComponent<NPCClientSide>().MarkDialogs(4,false);	
						Fighter.GetComponent<NPCClientSide>().MarkDialogs(2,false);	
					}
					
					healerReply = 0;
					thiefReply = 0;
					fighterReply = 0;
					
					// The Thief icon goes off, and the Healer and Fighter icons go up with empty
					// senders. The Thief's leave-talk follows once both are used.
					ThiefEmoticon.GetComponent<EmoticonController>().TurnOnOff(false,"",1);
					HealerEmoticon.GetComponent<EmoticonController>().TurnOnOff(true,"",1);
					FighterEmoticon.GetComponent<EmoticonController>().TurnOnOff(true,"",1);
					displayedEmoticon3 = true;
				}
				
				// Thief talk after Fighter and Healer
				else if ((!FighterEmoticon.activeSelf) && (!HealerEmoticon.activeSelf) && (!displayedDelayedEmoticon2))	// see if show leave-talk w/ Thief
				{
					ThiefEmoticon.GetComponent<EmoticonController>().TurnOnOff(true,"SD1Script",1);
					displayedDelayedEmoticon2 = true;
				}
				else if (thiefBard1)	// Fighter talked w/ Healer 1st time
				{
					// The Fighter icon reopens at entry 1 and the Healer icon at entry 20, both
					// reporting back, with the reply counters at 1. The thiefBard2 branch sets
					// them to 2.
					healerReply = 1;
					fighterReply = 1;
					
					FighterEmoticon.GetComponent<EmoticonController>().TurnOnOff(true,"SD1Script",1);
					HealerEmoticon.GetComponent<EmoticonController>().TurnOnOff(true,"SD1Script",20);
					thiefBard1 = false;
				}
				else if (thiefBard2)	// Fighter talked w/ Healer 2nd time
				{
					healerReply = 2;
					fighterReply = 2;
					
					FighterEmoticon.GetComponent<EmoticonController>().TurnOnOff(true,"SD1Script",1);
					HealerEmoticon.GetComponent<EmoticonController>().TurnOnOff(true,"SD1Script",20);
					thiefBard2 = false;
				}
				
				else if (thiefGo == 2)		// thief talked after conversation
				{
					// thiefGo at 2 reopens the Thief icon at entry 1 and sets the request back to
					// 0.
					thiefReply = 1;
					ThiefEmoticon.GetComponent<EmoticonController>().TurnOnOff(true,"SD1Script",1);
					thiefGo = 0;
				}
				
				// done talking to NPC after wolfling
				else if (goOverview)
				{
					Debug.Log("going to overview, marking conversations");
					// The last marks reopen Thief 5, Healer 5 or Fighter 3 for any NPC whose icon
					// is still up, then raise levelEnding and turn the menu off.
					if (ThiefEmoticon.activeSelf)
					{
						Thief.GetComponent<NPCClientSide>().MarkDialogs(5,false);	// to overview
					}
					else
					{
						Thief.GetComponent<NPCClientSide>().MarkDialogs(5,true);	// to overview
					}
					if (HealerEmoticon.activeSelf)
					{
						Healer.GetComponent<NPCClientSide>().MarkDialogs(5,false);	// to overview
					}
					else
					{
						Healer.GetComponent<NPCClientSide>().MarkDialogs(5,true);	// to overview
					}
					if (FighterEmoticon.activeSelf)
					{
						Fighter.GetComponent<NPCClientSide>().MarkDialogs(3,false);	// to overview
					}
					else
					{
						Fighter.GetComponent<NPCClientSide>().MarkDialogs(3,true);	// to overview
					}
					levelEnding = true;
					GameObject.Find("MenuInfo").GetComponent<MenuInfo>().ChangeInfoAvailable(false);
				}
				
				if ((leavesWolflingConverse) && (displayedEmoticon3))
				{
					// Leaving the post-battle talk applies the once-only penalty with the Healer
					// among the NPCs, and starts the leave timer.
					if ((ThiefEmoticon.activeSelf) || (FighterEmoticon.activeSelf) || (HealerEmoticon.activeSelf))
					{
						mySidebarText.GetComponent<ChangeText>().ClearSidebarText();
						ChangePersonality("plusAngerDisrespect","pFighter");
						ChangePersonality("plusAngerDisrespect","pThief");
						ChangePersonality("plusAngerDisrespect","pHealer");
						if (ThiefEmoticon.activeSelf)
							ChangePersonality("minuKind","pThief");
						if (FighterEmoticon.activeSelf)
							ChangePersonality("minuKind","pFighter");
						if (HealerEmoticon.activeSelf)
							ChangePersonality("minuKind","pHealer");
						mySidebarText.GetComponent<ChangeText>().AddSidebarText("Thief: Running away is not talking!","pThief");
						GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxT",true);
						sideTextTimeLength = 5;
						sideTextTimer = 0;
						runSideTextTimer = true;
						leavesWolflingConverse = false;
						leavesWolflingTimerOn = true;
					}
				}
				if (leavesWolflingTimerOn)
				{
					
					// The penalty and line come on the first step past 10 s, and goOverview is set
					// past 15 s. The overview marks above then run from the next step onward.
					timerLeavesWolfling += Time.deltaTime;
					if (timerLeavesWolfling > 10)
					{
						if (!timerLWHasRun)
						{
							sideTextTimer = 0;
							runSideTextTimer = false;
								ChangePersonality("minuRespect","pFighter");
								ChangePersonality("minuRespect","pThief");
								ChangePersonality("minuRespect","pHealer");
								
								mySidebarText.GetComponent<ChangeText>().ClearSidebarText();
								mySidebarText.GetComponent<ChangeText>().AddSidebarText("Thief: Well, we've decided it's time to move on anyway.","pThief");
								GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxH",true);
							timerLWHasRun = true;
						}
						else if ((timerLWHasRun) && (timerLeavesWolfling > 15))
						{
							timerLeavesWolfling = 0;
							leavesWolflingTimerOn = false;
							goOverview = true;
						}
					}
				}
			}
		}
	}
}
