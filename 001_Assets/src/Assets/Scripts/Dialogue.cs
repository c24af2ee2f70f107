/*
 * Runs a branching NPC conversation in a Unity scene. getXml, run from Init, picks a dialogue text
 * asset by the player object's name and the NPC tag, and parses the matching Conversation's
 * entries into NewDialog, keyed by entry ID. bakeDialogue resolves the entry for a branch: it
 * follows NPC text groups picked by personality checks, and NPC lines on to the player's reply
 * group, then hands the collected state to DrawDialogue.DrawText on the player object.
 * ContinueBaking takes the chosen reply's branch and slot, applies that slot's inner voice and
 * personality effect, and either ends the conversation on exit entries or re-enters bakeDialogue.
 * Init must run first, because it loads the entries and finds the player, sidebar and audio
 * objects the other methods use.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;

public class Dialogue {
	/// <summary>
	/// One parsed dialogue entry. getXml fills the text fields from the entry's named fields and
	/// thisBranch from its ID attribute. bakeDialogue and ContinueBaking look entries up by
	/// thisBranch with List.Find, which returns the first match, or null when no entry has that ID.
	/// </summary>
	public class DialogInfo
	{
		/// <summary>
		/// The entry's kind. bakeDialogue and ContinueBaking branch on values such as
		/// "NPCTextGroup", "NPCText", "Self Group", "Interact Group", "Exit" and "99".
		/// </summary>
		public string title = string.Empty;
		public string description = string.Empty;
		/// <summary>
		/// menuText holds either a personality check such as "checFAnger", which CheckPersonality
		/// reads from its sixth character on, or an effect such as "plusKind", which ContinueBaking
		/// passes to ChangePersonality.
		/// </summary>
		public string menuText = string.Empty;
		public string dialogueText = string.Empty;
		public string moodText = string.Empty;
		public string affectText = string.Empty;
		public string innerVoiceText = string.Empty;
		/// <summary>
		/// Destination IDs of the entry's outgoing links, in document order. getXml writes one slot
		/// per link, so an entry may carry at most three links, and a slot left at 0 is read
		/// everywhere as no link.
		/// </summary>
		public int[] pResponseBranch = new int[3];
		
		/// <summary>
		/// The entry's own ID, the key every lookup matches against.
		/// </summary>
		public int thisBranch;
		public string thisConvID = string.Empty;
		
		public string myNPC = string.Empty;
		public string myAIBranch = string.Empty;
		
		public bool playerTextBubble = false;
		public bool textYes = false;
		
		
	}
	
	/// <summary>
	/// Found by tag in Init. Its DrawDialogue component receives every DrawText call except the one
	/// in bakeDialogue(bool), which looks up the Player-tagged object itself.
	/// </summary>
	private GameObject	playerChar;
	/// <summary>
	/// mySidebarText and GlobalAudio are the objects named SidebarText and GlobalAudio, found in
	/// Init. ContinueBaking writes inner-voice lines to the first, and FindPlayer plays sounds
	/// through the second.
	/// </summary>
	private GameObject	mySidebarText;
	
	private GameObject	GlobalAudio;
	
	/// <summary>
	/// Tag passed to Init. It decides which object playerChar is, and both the Interact Group name
	/// swap and the KeepStill call on the exit paths use it.
	/// </summary>
	private string		playerTag;
	
	/// <summary>
	/// Reused by each getXml call; LoadXml replaces its whole contents.
	/// </summary>
	private XmlDocument xmlDoc = new XmlDocument();
	
	private string nameChar = string.Empty;
	
	/// <summary>
	/// NPC line, mood, affectation and inner voice for the current entry. They are copied from an
	/// NPCText or NPCContinueText entry and emptied for any other title.
	/// </summary>
	private string NPCText = string.Empty;
	private string NPCMood = string.Empty;
	private string NPCAffect = string.Empty;
	private string NPCIVoice = string.Empty;
	
	/// <summary>
	/// Header and up to three reply texts of the current Self Group or Interact Group, sent to
	/// DrawText together with charName.
	/// </summary>
	private string playerHead = string.Empty;
	private string playerText1 = string.Empty;
	private string playerText2 = string.Empty;
	private string playerText3 = string.Empty;
	private string charName = string.Empty;
	
	/// <summary>
	/// For each reply slot, the first outgoing link of that reply entry, which is the branch the
	/// reply leads to. DrawText receives these alongside the texts.
	/// </summary>
	private int pResponseBranch1 = 0;
	private int pResponseBranch2 = 0;
	private int pResponseBranch3 = 0;
	
	/// <summary>
	/// currentBranch follows each lookup as bakeDialogue walks links. oldBranch remembers the
	/// branch whose entry tempDialog last held, so a mismatch after the NPC text step triggers a
	/// fresh lookup.
	/// </summary>
	private int currentBranch = 1;
	private int oldBranch = 1;
	
	/// <summary>
	/// Per reply slot, the menuText and innerVoiceText of the reply entry; ContinueBaking reads
	/// index effectNum - 1. Interact Group writes both arrays, while Self Group writes only
	/// innerVoices.
	/// </summary>
	private string[] persEffects = new string[3] {string.Empty, string.Empty, string.Empty};
	private string[] innerVoices = new string[3] {string.Empty, string.Empty, string.Empty};
	private int checkForResponse = -1;
	
	/// <summary>
	/// Arguments of the last bakeDialogue call, kept so ContinueBaking can re-enter bakeDialogue
	/// for the same conversation and NPC.
	/// </summary>
	private string ConvID;
	private string myNPC;
	private string myAIBranch;
	
	/// <summary>
	/// playerTextBubble is false for a Self Group and true for an Interact Group. textYes turns
	/// true when either group is reached and false on every clearing path; otherwise it keeps its
	/// value between calls.
	/// </summary>
	private bool playerTextBubble;
	private bool textYes;
	
	/// <summary>
	/// Dialogue text assets loaded from Resources/Dialogue when a Dialogue object is constructed;
	/// getXml picks one by the player's name and the NPC. A resource that is not found yields null
	/// through the as cast.
	/// </summary>
	private TextAsset Healer = Resources.Load("Dialogue/Healer") as TextAsset;
	private TextAsset Thief = Resources.Load("Dialogue/Thief") as TextAsset;
	private TextAsset Bard = Resources.Load("Dialogue/Bard") as TextAsset;
	private TextAsset FighterH = Resources.Load("Dialogue/FighterH") as TextAsset;	
	private TextAsset FighterT = Resources.Load("Dialogue/FighterT") as TextAsset;	
	private TextAsset FighterB = Resources.Load("Dialogue/FighterB") as TextAsset;	
	private TextAsset HealerT = Resources.Load("Dialogue/HealerT") as TextAsset;	
	private TextAsset HealerF = Resources.Load("Dialogue/HealerF") as TextAsset;	
	private TextAsset HealerB = Resources.Load("Dialogue/HealerB") as TextAsset;	
	private TextAsset BardT = Resources.Load("Dialogue/BardT") as TextAsset;	
	private TextAsset BardF = Resources.Load("Dialogue/BardF") as TextAsset;	
	private TextAsset BardH = Resources.Load("Dialogue/BardH") as TextAsset;	
	private TextAsset ThiefB = Resources.Load("Dialogue/ThiefB") as TextAsset;	
	private TextAsset ThiefF = Resources.Load("Dialogue/ThiefF") as TextAsset;	
	private TextAsset ThiefH = Resources.Load("Dialogue/ThiefH") as TextAsset;	
	
	/// <summary>
	/// Used for the Evadne NPC whichever character the player is.
	/// </summary>
	private TextAsset Evadne = Resources.Load("Dialogue/Evadne") as TextAsset;	
	
	/// <summary>
	/// Set when the Interact Group shows the Kael line: "Caela" for a Healer-tagged player, "Kael"
	/// otherwise. The plusNPity effect hands it to the NPC.
	/// </summary>
	private string chosenName;
	
	private System.Random random;
	
	/// <summary>
	/// Guards random so it is created only on the first NPCTextGroup that bakeDialogue sees.
	/// </summary>
	private bool doneRandom = false;
	
	/// <summary>
	/// Set to the group title only for a Self Group and emptied at the start of each bakeDialogue,
	/// so DrawText receives either "Self Group" or an empty string.
	/// </summary>
	private string currentPTitle = string.Empty;
	
	/// <summary>
	/// Entries of the loaded conversation. getXml appends to the list, and the "99", Exit,
	/// ExitAndBlink, ExitAndAdvance and HardExit paths clear it. Entries left from an earlier load
	/// that was not cleared stay ahead in Find, which returns the first match.
	/// </summary>
	private List<DialogInfo> NewDialog = new List<DialogInfo>();
	
	/// <summary>
	/// Conversation ID given to Init; this class uses it only in log lines.
	/// </summary>
	public int currConv;
	/// <summary>
	/// Tag of the NPC being spoken to. ChangePersonality, CheckPersonality and the exit paths look
	/// the NPC up by it, and the public CheckPersonality overload overwrites it.
	/// </summary>
	private string NPCTag;
	
	/// <summary>
	/// Branch ID of the last Self Group shown. ContinueBaking(-5, ...) jumps back to it once and
	/// then resets it to 0.
	/// </summary>
	private int selfGroupNumber = 0;
	
	/// <summary>
	/// Asset chosen by getXml. Because it is a field, an unmatched player/NPC pair leaves the
	/// previous choice in place, or null on the first load, in which case reading .text throws a
	/// NullReferenceException.
	/// </summary>
	private TextAsset temptxtXML;
	
	/// <summary>
	/// myOwnChoice keeps the result of the last non-T check run in ContinueBaking's NPCTextGroup
	/// step. A following checFKAPAlt group stores its own result in myAltChoice and compares the
	/// two.
	/// </summary>
	private int myOwnChoice = 0;
	private int myAltChoice = 0;
	
	
	
	
	/// <summary>
	/// Loads the conversation first, then records the tags and finds the scene objects. getXml
	/// reads the player's name from the Player-tagged object and the NPC from currTag, so it does
	/// not depend on the fields set after it. convName becomes the string matched against each
	/// Conversation's ID attribute, so 7 matches "7" but not "07".
	/// </summary>
	public void Init(int convName, string currTag, string plTag)
	{
		getXml(convName.ToString(), currTag);
		currConv = convName;
		NPCTag = currTag;
		Debug.Log("player tag: " + plTag);
		playerTag = plTag;
		playerChar = GameObject.FindWithTag(playerTag);
		mySidebarText = GameObject.Find("SidebarText");
		GlobalAudio = GameObject.Find("GlobalAudio");
	}

	/// <summary>
	/// Shows the entry SubBranch. An NPCTextGroup entry resolves to one candidate through a
	/// personality check. An NPCText or NPCContinueText entry sets the NPC line and moves to its
	/// first link. A Self Group or Interact Group reached at that point fills the reply slots, and
	/// the collected state then goes to DrawText. Every branch ID reached must exist in NewDialog.
	/// </summary>
	public void bakeDialogue(string ConversationID, string NPC, string AIBranch, int SubBranch)
	{
		ConvID = ConversationID;
    	charName = NPC;
		myNPC = NPC;
		myAIBranch = AIBranch;
		currentBranch = SubBranch;
		oldBranch = currentBranch;
		
		currentPTitle = string.Empty;
		
		Debug.Log("ConvID: " + ConvID + ", branch: " + currentBranch);
		
		// tempDialog is replaced step by step as links are followed, while currentDialog tracks
		// the most recently looked-up linked entry.
		DialogInfo tempDialog = NewDialog.Find(d => d.thisBranch == currentBranch);
		
		DialogInfo currentDialog = tempDialog;
		
		
		
		
		
		// A "99" entry empties all display state and the entry list. No later title test matches
		// "99", so the call ends by drawing the emptied state with textYes false.
		if(tempDialog.title == "99")
		{

			NPCText = string.Empty;
			NPCMood = string.Empty;
			NPCAffect = string.Empty;
			NPCIVoice = string.Empty;
			playerHead = string.Empty;
			playerText1 = string.Empty;
			pResponseBranch1 = 0;
			playerText2 = string.Empty;
			pResponseBranch2 = 0;
			playerText3 = string.Empty;
			pResponseBranch3 = 0;
			charName = string.Empty;
			playerTextBubble = false;
			textYes = false;
			NewDialog.Clear();
			
		}
		
		string[] tempVal = new string[] {string.Empty, string.Empty, string.Empty};
		
		// Candidate branch per link slot; a slot value of 0 stands for no link.
		int[] potentialReturn = new int[3];
				
		
		// Up to three candidate NPC entries hang off this group, and menuText picks one index.
		// Example: menuText "checFAnger" starts with "chec" and its fifth character is F, so
		// CheckPersonality(..., false) runs the Anger case. An anger score of 3 gives index 1, and
		// the second candidate becomes tempDialog.
		if(tempDialog.title == "NPCTextGroup"){
			Debug.Log("do we get here to the npctextgroup?");
			
			// Created only once per Dialogue; doneRandom records that it exists.
			if(doneRandom == false){
				random = new System.Random();
				doneRandom = true;
			}
			// Each filled slot records the linked ID. The lookup of that entry must succeed,
			// because its description is read.
			if(tempDialog.pResponseBranch[0] != 0)
			{
				currentBranch = tempDialog.pResponseBranch[0];
			
				currentDialog = NewDialog.Find(d => d.thisBranch == currentBranch);
			
				tempVal[0] = currentDialog.description;
				potentialReturn[0] = currentBranch;
			}
			if(tempDialog.pResponseBranch[1] != 0)
			{
				currentBranch = tempDialog.pResponseBranch[1];
			
				currentDialog = NewDialog.Find(d=>d.thisBranch == currentBranch);
			
				tempVal[1] = currentDialog.description;
				potentialReturn[1] = currentBranch;
			}
			else if(tempDialog.pResponseBranch[1] == 0)
			{
				tempVal[1] = string.Empty;
				potentialReturn[1] = 0;
			}
			if(tempDialog.pResponseBranch[2] != 0)
			{
				currentBranch = tempDialog.pResponseBranch[2];
			
				currentDialog = NewDialog.Find(d => d.thisBranch == currentBranch);
			
				tempVal[2] = currentDialog.description;
				potentialReturn[2] = currentBranch;
					
			}
			else if(tempDialog.pResponseBranch[2] == 0)
			{
				tempVal[2] = string.Empty;
				potentialReturn[2] = 0;
			}
				
			// Index 0 is kept when menuText is empty or starts with "plus", so the first candidate
			// is used. A menuText shorter than four characters throws in Substring, and one
			// starting with "chec" needs at least five.
			int myChoice = 0;
			
			
			if(tempDialog.menuText != string.Empty){
				if(tempDialog.menuText.Substring(0, 4) == "chec"){
					// A fifth character of T passes wantChange true to the AIReturnResult calls;
					// any other character passes false.
					if(tempDialog.menuText.Substring(4, 1) == "T"){
						myChoice = CheckPersonality(tempDialog.menuText,true);
					}
					else{
						myChoice = CheckPersonality(tempDialog.menuText, false);
					}
				}
				else if(tempDialog.menuText.Substring(0, 4) == "plus"){
					
				}
			}
			
			// The chosen index must point at a filled slot, because an empty slot gives branch 0.
			currentBranch = potentialReturn[myChoice];
			
			oldBranch = currentBranch;
			
			// The chosen candidate now stands in for the group, so the NPC text step below handles
			// it.
			tempDialog = NewDialog.Find(d => d.thisBranch == potentialReturn[myChoice]);
			
		}
		// Copies the NPC's line, then moves currentBranch to the entry's first link. currentBranch
		// now differs from oldBranch unless that link points back to the same ID.
		if(tempDialog.title == "NPCText" || tempDialog.title == "NPCContinueText"){
			NPCText = tempDialog.dialogueText;
			NPCAffect = tempDialog.affectText;
			NPCMood = tempDialog.moodText;
			NPCIVoice = tempDialog.innerVoiceText;
			currentBranch = tempDialog.pResponseBranch[0];
			Debug.Log("current branch changed to : " + currentBranch);
			currentDialog = NewDialog.Find(d => d.thisBranch == currentBranch);
		}
		else{
			// Any other title shows no NPC line.
			NPCText = string.Empty;
			NPCMood = string.Empty;
			NPCAffect = string.Empty;
			NPCIVoice = string.Empty;
		}
		
		// Re-fetches the entry when the NPC text step moved on, so the group checks below test the
		// linked reply entry rather than the NPC line.
		if(currentBranch != oldBranch){
			tempDialog = NewDialog.Find(d => d.thisBranch == currentBranch);
			oldBranch = currentBranch;
		}
		
		Debug.Log(" and title is: " + tempDialog.title);
		
		// A Self Group lists replies by their dialogueText and sets each pResponseBranch slot to
		// that reply's first link. Slots whose link is 0 keep whatever text they held before;
		// ContinueBaking empties the three texts before re-entering here.
		if(tempDialog.title == "Self Group")
		{
			// Remembered so a later ContinueBaking(-5, ...) can return to this group.
			selfGroupNumber = currentBranch;
			playerHead = tempDialog.description;
			currentPTitle = tempDialog.title;
			
			if(tempDialog.pResponseBranch[0] != 0)
			{
				currentBranch = tempDialog.pResponseBranch[0];
			
				currentDialog = NewDialog.Find(d=>d.thisBranch == currentBranch);
			
				playerText1 = currentDialog.dialogueText;
				pResponseBranch1 = currentDialog.pResponseBranch[0];
				innerVoices[0] = currentDialog.innerVoiceText;
				
			}
			if(tempDialog.pResponseBranch[1] != 0)
			{
				currentBranch = tempDialog.pResponseBranch[1];
			
				currentDialog = NewDialog.Find(d=>d.thisBranch == currentBranch);
			
				playerText2 = currentDialog.dialogueText;
				pResponseBranch2 = currentDialog.pResponseBranch[0];
				innerVoices[1] = currentDialog.innerVoiceText;
			}
			if(tempDialog.pResponseBranch[2] != 0)
			{
				currentBranch = tempDialog.pResponseBranch[2];
			
				currentDialog = NewDialog.Find(d=>d.thisBranch == currentBranch);
			
				playerText3 = currentDialog.dialogueText;
				pResponseBranch3 = currentDialog.pResponseBranch[0];
				innerVoices[2] = currentDialog.innerVoiceText;
			}
			// currentBranch now holds the last filled slot's ID, and oldBranch is aligned with it.
			oldBranch = currentBranch;
			playerTextBubble = false;
			textYes = true;
			
		}
		else if(tempDialog.title == "Interact Group")
		{
			
			// An Interact Group fills the same slots as a Self Group. It also records each reply's
			// menuText as the effect ContinueBaking applies when that slot is chosen.
			playerHead = tempDialog.description;
			if(tempDialog.pResponseBranch[0] != 0)
			{
				currentBranch = tempDialog.pResponseBranch[0];
			
				currentDialog = NewDialog.Find(d=>d.thisBranch == currentBranch);
				
				pResponseBranch1 = currentDialog.pResponseBranch[0];
				persEffects[0] = currentDialog.menuText;
				innerVoices[0] = currentDialog.innerVoiceText;
				Debug.Log("personality effect: " + persEffects[0]);
				
				// A first reply reading "Continue ..." is shown as "Continue". Slots 2 and 3 are
				// emptied first, and any filled links for them below overwrite that.
				if(currentDialog.dialogueText == "Continue ...")
				{
					playerText2 = string.Empty;
					playerText3 = string.Empty;
					
				}

				// For a Healer-tagged player the name line is rewritten in the stored entry. Later
				// visits in the same load therefore show the Caela text, no longer match this
				// test, and leave chosenName unchanged.
				if(currentDialog.dialogueText == "I feel like my name is Kael.")
				{
					if(playerTag == "Healer")
					{
						currentDialog.dialogueText = "I feel like my name is Caela.";
						chosenName = "Caela";
					}
					else
					{
						chosenName = "Kael";
					}
				}
				if(currentDialog.dialogueText != "Continue ...")
				{
					playerText1 = currentDialog.dialogueText;
				}
				else
				{
					playerText1 = "Continue";
				}
			}
			if(tempDialog.pResponseBranch[1] != 0)
			{
				currentBranch = tempDialog.pResponseBranch[1];
			
				currentDialog = NewDialog.Find(d => d.thisBranch == currentBranch);
			
				playerText2 = currentDialog.dialogueText;
				pResponseBranch2 = currentDialog.pResponseBranch[0];
				persEffects[1] = currentDialog.menuText;
				innerVoices[1] = currentDialog.innerVoiceText;
				
				if(currentDialog.dialogueText == "Choose a name of my liking ...")
				{
					
				}
				
			}
			if(tempDialog.pResponseBranch[2] != 0)
			{
				currentBranch = tempDialog.pResponseBranch[2];
			
				currentDialog = NewDialog.Find(d=>d.thisBranch == currentBranch);
			
				playerText3 = currentDialog.dialogueText;
				pResponseBranch3 = currentDialog.pResponseBranch[0];
				persEffects[2] = currentDialog.menuText;
				innerVoices[2] = currentDialog.innerVoiceText;
			}
			// playerTextBubble set to true is what distinguishes this group from a Self Group in
			// the DrawText call.
			oldBranch = currentBranch;
			playerTextBubble = true;
			textYes = true;
			
		}
		
		// Both arms send the same state, and the true arm also logs it. textYes is not reset at
		// the start of a call, so if no group was reached it keeps its previous value.
		if(textYes == true)
		{
			playerChar.GetComponent<DrawDialogue>().DrawText( textYes, NPCText, NPCMood, NPCAffect, NPCIVoice, playerHead, playerText1, pResponseBranch1, playerText2, pResponseBranch2, playerText3, pResponseBranch3, charName, playerTextBubble, currentPTitle);
			Debug.Log(textYes+ NPCText+ NPCMood+ NPCAffect+ NPCIVoice+ playerHead+ playerText1+ pResponseBranch1+ playerText2+ pResponseBranch2+ playerText3+ pResponseBranch3+ charName+ playerTextBubble+ currentPTitle);
		}
		else
		{
			playerChar.GetComponent<DrawDialogue>().DrawText(textYes, NPCText, NPCMood, NPCAffect, NPCIVoice, playerHead, playerText1, pResponseBranch1, playerText2, pResponseBranch2, playerText3, pResponseBranch3, charName, playerTextBubble, currentPTitle);
		}
		
	}
	
	/// <summary>
	/// Hides the dialogue by drawing an empty state with textYes false. textNo is ignored, and the
	/// Player-tagged object is looked up directly rather than through playerChar, so this call does
	/// not rely on Init.
	/// </summary>
	public void bakeDialogue(bool textNo)
	{
		Debug.Log("strange call" + GameObject.FindWithTag("Player").tag);
		GameObject.FindWithTag("Player").GetComponent<DrawDialogue>().DrawText(false, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 0, string.Empty, 0, string.Empty, 0, string.Empty, false, string.Empty);
		
	}
	
	/// <summary>
	/// Advances after the player picks a reply. effectNum 1 to 3 selects which reply slot's inner
	/// voice and effect to apply, and newSubBranch is the branch to go to, with -5 meaning the last
	/// Self Group. Exit-type entries end the conversation; any other entry is resolved and passed
	/// back to bakeDialogue with the stored conversation, NPC and AI branch.
	/// </summary>
	public void ContinueBaking(int newSubBranch, int effectNum)
	{
		// The sidebar is cleared on every step, whether or not an inner voice follows.
		mySidebarText.GetComponent<ChangeText>().ClearSidebarText();
		if(effectNum == 1)
		{
			// FindPlayer supplies the player's p-prefixed tag for the sidebar line and also plays
			// that character's side box sound.
			if(innerVoices[0] != string.Empty)
			{
				mySidebarText.GetComponent<ChangeText>().AddSidebarText("[inner voice] " + innerVoices[0], this.FindPlayer());
			}
			Debug.Log("effect continued: " + persEffects[0]);
			if(persEffects[0] != string.Empty)
			{
				// The first four characters pick the action: "plus" or "minu" applies the whole
				// string through ChangePersonality, and "chec" only logs. A non-empty effect
				// shorter than four characters throws here.
				if(persEffects[0].Substring(0,4) == "plus" || persEffects[0].Substring(0,4) == "minu")
				{
					ChangePersonality(persEffects[0]);
					Debug.Log("changeperson0");
				}
				else if(persEffects[0].Substring(0,4) == "chec")
				{
					Debug.Log("checkperson0");
				}
			}
		}
		else if(effectNum == 2)
		{
			if(innerVoices[1] != string.Empty)
			{
				mySidebarText.GetComponent<ChangeText>().AddSidebarText("[inner voice] " + innerVoices[1], this.FindPlayer());
			}
			if(persEffects[1] != string.Empty)
			{
				if(persEffects[1].Substring(0,4) == "plus" || persEffects[1].Substring(0,4) == "minu")
				{
					ChangePersonality(persEffects[1]);
					Debug.Log("changeperson1");
				}
				else if(persEffects[1].Substring(0,4) == "chec")
				{
					Debug.Log("checkperson1");
				}
				
			}
		}
		else if(effectNum == 3)
		{
			if(innerVoices[2] != string.Empty)
			{
				mySidebarText.GetComponent<ChangeText>().AddSidebarText("[inner voice] " + innerVoices[2], this.FindPlayer());
			}
			if(persEffects[2] != string.Empty)
			{
				if(persEffects[2].Substring(0,4) == "plus" || persEffects[2].Substring(0,4) == "minu")
				{
					ChangePersonality(persEffects[2]);
					Debug.Log("changeperson2");
				}
				else if(persEffects[2].Substring(0,4) == "chec")
				{
					Debug.Log("checkperson2");
				}
				
			}
		}
		
		effectNum = 0;
		
		
		// -5 returns to the remembered Self Group once. Example: a Self Group at branch 12 sets
		// selfGroupNumber to 12; ContinueBaking(-5, 1) then bakes branch 12 and resets the number
		// to 0, so a second -5 looks up branch -5 itself.
		if(newSubBranch == -5 && selfGroupNumber != 0)
		{
			newSubBranch = selfGroupNumber;
			selfGroupNumber = 0;
			Debug.Log("selfGroupNumber = " + selfGroupNumber + "; new branch = " + newSubBranch);
		}

		// The branch to pass to bakeDialogue; an NPCTextGroup below replaces it with its chosen
		// candidate.
		int tempNewSubBranch = newSubBranch;
	  
		
		

		DialogInfo tempDialog = NewDialog.Find(d => d.thisBranch == newSubBranch);
	  
		DialogInfo currentDialog = tempDialog;
		
		// Exit tears down the display, releases the player and reports the end of the conversation
		// to the NPC. currentDialog still refers to the exit entry after NewDialog.Clear, so its
		// description can be read below.
		if(tempDialog.title == "Exit"){
			NPCText = string.Empty;
			NPCMood = string.Empty;
			NPCAffect = string.Empty;
			NPCIVoice = string.Empty;
			currentPTitle = string.Empty;
			playerHead = string.Empty;
			playerText1 = string.Empty;
			pResponseBranch1 = 0;
			playerText2 = string.Empty;
			pResponseBranch1 = 0;
			playerText3 = string.Empty;
			pResponseBranch1 = 0;
			charName = string.Empty;
			playerTextBubble = false;
			NewDialog.Clear();
			textYes = false;
			playerChar.GetComponent<DrawDialogue>().ChangeShowNPCText(true);
			playerChar.GetComponent<DrawDialogue>().DrawText(textYes, NPCText, NPCMood, NPCAffect, NPCIVoice, playerHead, playerText1, pResponseBranch1, playerText2, pResponseBranch2, playerText3, pResponseBranch3, charName, playerTextBubble, currentPTitle);
			
			bool advanceTurn = true;
			Debug.Log("curDialog descrip: " + currentDialog.description);
			// The exit entry's description can carry an instruction. StartTimer calls the NPC's
			// ChangeTimer(true, 15.0f), and Repeat reports the conversation as not advancing the
			// turn.
			if(currentDialog.description != string.Empty)
			{
				if(currentDialog.description == "StartTimer")
				{
					GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().ChangeTimer(true, 15.0f);
					Debug.Log("turned timer on");
				}
				else if(currentDialog.description == "Repeat")
				{
					advanceTurn = false;
					Debug.Log("Repeat, don't advance");
				}
			}
			// ChangeMotion(false) on the player's KeepStill component runs on Exit and
			// ExitAndAdvance, but not on ExitAndBlink or HardExit.
			GameObject.FindWithTag(playerTag).GetComponent<KeepStill>().ChangeMotion(false);
			Debug.Log("finished conversation " + currConv);
			// Exit passes an empty string as the third argument, while ExitAndAdvance passes the
			// entry's description.
			GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().FinishedConversation(true, advanceTurn, string.Empty);
			
		}
		else if(tempDialog.title == "ExitAndBlink"){
			// ExitAndBlink clears and draws the same empty state, then calls ChangeEyelids(true).
			// It does not report to the NPC or call KeepStill, and it leaves currentPTitle as it
			// was.
			NPCText = string.Empty;
			NPCMood = string.Empty;
			NPCAffect = string.Empty;
			NPCIVoice = string.Empty;
			playerHead = string.Empty;
			playerText1 = string.Empty;
			pResponseBranch1 = 0;
			playerText2 = string.Empty;
			pResponseBranch1 = 0;
			playerText3 = string.Empty;
			pResponseBranch1 = 0;
			charName = string.Empty;
			playerTextBubble = false;
			NewDialog.Clear();
			textYes = false;
			playerChar.GetComponent<DrawDialogue>().DrawText(textYes, NPCText, NPCMood, NPCAffect, NPCIVoice, playerHead, playerText1, pResponseBranch1, playerText2, pResponseBranch2, playerText3, pResponseBranch3, charName, playerTextBubble, currentPTitle);
			playerChar.GetComponent<DrawDialogue>().ChangeEyelids(true);
		}
		else if(tempDialog.title == "ExitAndAdvance")
		{
		
			
			// Same as Exit, except that the description is also passed on to FinishedConversation.
			NPCText = string.Empty;
			NPCMood = string.Empty;
			NPCAffect = string.Empty;
			NPCIVoice = string.Empty;
			currentPTitle = string.Empty;
			playerHead = string.Empty;
			playerText1 = string.Empty;
			pResponseBranch1 = 0;
			playerText2 = string.Empty;
			pResponseBranch1 = 0;
			playerText3 = string.Empty;
			pResponseBranch1 = 0;
			charName = string.Empty;
			playerTextBubble = false;
			NewDialog.Clear();
			textYes = false;
			playerChar.GetComponent<DrawDialogue>().ChangeShowNPCText(true);
			playerChar.GetComponent<DrawDialogue>().DrawText(textYes, NPCText, NPCMood, NPCAffect, NPCIVoice, playerHead, playerText1, pResponseBranch1, playerText2, pResponseBranch2, playerText3, pResponseBranch3, charName, playerTextBubble, currentPTitle);
			
			bool advanceTurn = true;
			Debug.Log("curDialog descrip: " + currentDialog.description);
			if(currentDialog.description != string.Empty)
			{
				
				if(currentDialog.description == "StartTimer")
				{
					GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().ChangeTimer(true, 15.0f);
					Debug.Log("turned timer on");
				}
				else if(currentDialog.description == "Repeat")
				{
					advanceTurn = false;
					Debug.Log("Repeat, don't advance");
				}
			}
			GameObject.FindWithTag(playerTag).GetComponent<KeepStill>().ChangeMotion(false);
			Debug.Log("finished conversation " + currConv);
			GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().FinishedConversation(true, advanceTurn, currentDialog.description);
			
		}
		else
		{
			// Not an exit: a possible NPCTextGroup is resolved here, and the resulting branch is
			// handed to bakeDialogue.
			string[] tempVal = new string[]{string.Empty, string.Empty, string.Empty};
			
			int[] potentialReturn = new int[3];
			
			Debug.Log("current title: " + tempDialog.title);
			Debug.Log("current menu effect: " + tempDialog.menuText);

			// Unlike the same step in bakeDialogue, any non-empty menuText is run as a check
			// without testing for a "chec" prefix. Only non-T checks are remembered in
			// myOwnChoice.
			if(tempDialog.title == "NPCTextGroup"){
				
				if(tempDialog.pResponseBranch[0] != 0)
				{
					currentBranch = tempDialog.pResponseBranch[0];
				
					currentDialog = NewDialog.Find(d => d.thisBranch == currentBranch);
				
					tempVal[0] = currentDialog.description;
					potentialReturn[0] = currentBranch;
				}
				if(tempDialog.pResponseBranch[1] != 0)
				{
					currentBranch = tempDialog.pResponseBranch[1];
				
					currentDialog = NewDialog.Find(d => d.thisBranch == currentBranch);
				
					tempVal[1] = currentDialog.description;
					potentialReturn[1] = currentBranch;
				}
				else if(tempDialog.pResponseBranch[1] == 0)
				{
					tempVal[1] = string.Empty;
					potentialReturn[1] = 0;
				}
				if(tempDialog.pResponseBranch[2] != 0)
				{
					currentBranch = tempDialog.pResponseBranch[2];
				
					currentDialog = NewDialog.Find(d=> d.thisBranch == currentBranch);
				
					tempVal[2] = currentDialog.description;
					potentialReturn[2] = currentBranch;
						
				}
				else if(tempDialog.pResponseBranch[2] == 0)
				{
					tempVal[2] = string.Empty;
					potentialReturn[2] = 0;
				}
					
				int myChoice = 0;
				
				
			
				// checFKAPAlt is handled separately. Its KAPAlt case in CheckPersonality only logs
				// and returns 0, so the pick depends on myOwnChoice alone.
				if(tempDialog.menuText != string.Empty && tempDialog.menuText != "checFKAPAlt"){
					
					if(tempDialog.menuText.Substring(4, 1) == "T"){
						myChoice = CheckPersonality(tempDialog.menuText,true);
					}
					else{
						myChoice = CheckPersonality(tempDialog.menuText, false);
						myOwnChoice = myChoice;
					}
				}
				else if(tempDialog.menuText != string.Empty){
					myChoice = CheckPersonality(tempDialog.menuText, false);
					myAltChoice = myChoice;
					Debug.Log("myOwn: " + myOwnChoice + "; myAlt: " + myAltChoice);
					// Compares the remembered choice with the Alt one. Example: an earlier
					// checFKAP group stored myOwnChoice 2; here myAltChoice is 0, and since 2 > 0
					// index 1 is taken. With myOwnChoice 0 the two are equal, so index 0 is taken.
					if(myOwnChoice == myAltChoice)
					{
						myChoice = 0;
					}
					else if(myOwnChoice > myAltChoice)
					{
						myChoice = 1;
					}
					else
					{
						myChoice = 2;
					}
				}
				
				checkForResponse = -1;
				// The candidate's ID replaces the branch, so bakeDialogue starts from the chosen
				// entry; the chosen slot must be filled.
				tempNewSubBranch = potentialReturn[myChoice];
				tempDialog = NewDialog.Find(d=>d.thisBranch == potentialReturn[myChoice]);
				
			}		
			// An NPCContinueText entry first has the screen drawn empty with textYes false;
			// bakeDialogue then shows it again as NPC text.
			if(tempDialog.title == "NPCContinueText")
			{
				NPCText = string.Empty;
				NPCMood = string.Empty;
				NPCAffect = string.Empty;
				NPCIVoice = string.Empty;
				playerHead = string.Empty;
				playerText1 = string.Empty;
				pResponseBranch1 = 0;
				playerText2 = string.Empty;
				pResponseBranch1 = 0;
				playerText3 = string.Empty;
				pResponseBranch1 = 0;
				charName = string.Empty;
				playerTextBubble = false;
				textYes = false;
				playerChar.GetComponent<DrawDialogue>().DrawText(textYes, NPCText, NPCMood, NPCAffect, NPCIVoice, playerHead, playerText1, pResponseBranch1, playerText2, pResponseBranch2, playerText3, pResponseBranch3, charName, playerTextBubble, currentPTitle);
			}
			// Reply texts are emptied so that slots without a link in the next group show nothing.
			playerText1 = string.Empty;
			pResponseBranch1 = 0;
			playerText2 = string.Empty;
			pResponseBranch1 = 0;
			playerText3 = string.Empty;
			pResponseBranch1 = 0;
			
			// bakeDialogue receives the arguments stored from its previous call, so ConvID,
			// charName and the NPC fields return to the same values, including charName where it
			// was cleared above.
			bakeDialogue(ConvID, myNPC, myAIBranch, tempNewSubBranch);
			
		}
		
	}
	
	/// <summary>
	/// Applies a named effect by calling AINoResult with the player's name and a trait name, either
	/// on the conversation NPC's myAICharInfo or, for the *All effects, on each other party member.
	/// A name with no matching case does nothing except log.
	/// </summary>
	private void ChangePersonality(string whichEffect)
	{
		string aiPlayerName = string.Empty;
		string playerName = string.Empty;
		switch(whichEffect)
		{
		case "plusNPity":
			// plusNPity first hands chosenName to the NPC's myAICI and to its player name, then
			// records sadness and anxiety against that name.
			GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICI.SetPlayerName(chosenName);
			GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().ChangePlayerName(chosenName);
			string tempName = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().charInfo.GetName();
			Debug.Log(tempName);
			playerName = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().GetPlayerName();
			GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "sadness", true);
			GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "anxiety", true);
			aiPlayerName = chosenName;
			break;
		case "plusNLike":
			playerName = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().GetPlayerName();
			GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICI.SetPlayerName(playerName);
			tempName = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().charInfo.GetName();
			playerName = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().GetPlayerName();
			GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "kind", true);
			aiPlayerName = playerName;
			break;
		case "plusPity":
			tempName = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().charInfo.GetName();
			Debug.Log(tempName);
			playerName = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().GetPlayerName();
			GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "sadness", true);
			GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "anxiety", true);
			GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "condescension", true);
			break;
		// plusKind and plusLike read the NPC's standing towards the literal name "Player" as
		// affectionate minus selfishness. Above 2 gives two kind calls, -3 to 2 gives one, and
		// below -3 none. Example: affectionate 4 and selfishness 1 give 3, so kind is recorded
		// twice.
		case "plusKind":
			tempName = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().charInfo.GetName();
			playerName = "Player";
			int tempFriendship = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AIReturnResult(playerName, "affectionate", false, true);
			int tempSelfishness = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AIReturnResult(playerName, "selfishness", false, true);
			int myOverall = tempFriendship - tempSelfishness;
			Debug.Log("my friendship: " + myOverall);
			
			if(myOverall > 2)
			{
				GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "kind", true);
				GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "kind", true);
			}
			else if(myOverall >= -3)
			{
				GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "kind", true);
			}
			break;
		case "plusLike":
			tempName = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().charInfo.GetName();
			playerName = "Player";
			tempFriendship = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AIReturnResult(playerName, "affectionate", false, true);
			tempSelfishness = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AIReturnResult(playerName, "selfishness", false, true);
			myOverall = tempFriendship - tempSelfishness;
			Debug.Log("my friendship: " + myOverall);
			
			if(myOverall > 2)
			{
				GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "kind", true);
				GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "kind", true);
			}
			else if(myOverall >= -3)
			{
				GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "kind", true);
			}
			break;
		// The minus versions mirror this with false: below -2 gives two calls, -2 to 3 gives one,
		// and above 3 none. Example: 1 - 4 = -3, so two calls.
		case "minuKind":
			tempName = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().charInfo.GetName();
			playerName = "Player";
			tempFriendship = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AIReturnResult(playerName, "affectionate", false, true);
			tempSelfishness = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AIReturnResult(playerName, "selfishness", false, true);
			myOverall = tempFriendship - tempSelfishness;
			Debug.Log("my friendship: " + myOverall);
			if(myOverall < -2)
			{
				GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "kind", false);
				GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "kind", false);
			}
			else if(myOverall <= 3)
			{
				GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "kind", false);
			}
			break;
		case "minuLike":
			tempName = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().charInfo.GetName();
			playerName = "Player";
			tempFriendship = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AIReturnResult(playerName, "affectionate", false, true);
			tempSelfishness = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AIReturnResult(playerName, "selfishness", false, true);
			myOverall = tempFriendship - tempSelfishness;
			Debug.Log("my friendship: " + myOverall);
			if(myOverall < -2)
			{
				GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "kind", false);
				GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "kind", false);
			}
			else if(myOverall <= 3)
			{
				GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "kind", false);
			}
			break;
		case "plusAnger":
			tempName = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().charInfo.GetName();
			playerName = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().GetPlayerName();
			GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "anger", true);
			break;
		case "plusRespect":
			tempName = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().charInfo.GetName();
			playerName = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().GetPlayerName();
			GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "distrustful", false);
			GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "kind", true);
			GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "helpfulness", true);
			break;
		// Applies the respect effect to each party member tagged pHealer, pThief, pBard and
		// pFighter, except the one whose name matches the player object's name. The fighter's name
		// is compared in lower case.
		case "plusRespectAll":
			playerName = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().GetPlayerName();
			if(playerChar.name != "Healer"){
				GameObject.FindWithTag("pHealer").GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "distrustful", false);
				GameObject.FindWithTag("pHealer").GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "kind", true);
				GameObject.FindWithTag("pHealer").GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "helpfulness", true);
			}
			if(playerChar.name != "Thief"){
				GameObject.FindWithTag("pThief").GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "distrustful", false);
				GameObject.FindWithTag("pThief").GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "kind", true);
				GameObject.FindWithTag("pThief").GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "helpfulness", true);
			}
			if(playerChar.name != "Bard"){
				GameObject.FindWithTag("pBard").GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "distrustful", false);
				GameObject.FindWithTag("pBard").GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "kind", true);
				GameObject.FindWithTag("pBard").GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "helpfulness", true);
			}
			if(playerChar.name != "fighter"){
				GameObject.FindWithTag("pFighter").GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "distrustful", false);
				GameObject.FindWithTag("pFighter").GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "kind", true);
				GameObject.FindWithTag("pFighter").GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "helpfulness", true);
			}
			break;
		case "minuRespect":
			tempName = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().charInfo.GetName();
			playerName = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().GetPlayerName();
			GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "distrustful", true);
			GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "kind", false);
			GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "helpfulness", false);
			break;
		case "minuRespectAll":
			playerName = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().GetPlayerName();
			if(playerChar.name != "Healer"){
				GameObject.FindWithTag("pHealer").GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "distrustful", true);
				GameObject.FindWithTag("pHealer").GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "kind", false);
				GameObject.FindWithTag("pHealer").GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "helpfulness", false);
			}
			if(playerChar.name != "Thief"){
				GameObject.FindWithTag("pThief").GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "distrustful", true);
				GameObject.FindWithTag("pThief").GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "kind", false);
				GameObject.FindWithTag("pThief").GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "helpfulness", false);
			}
			if(playerChar.name != "Bard"){
				GameObject.FindWithTag("pBard").GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "distrustful", true);
				GameObject.FindWithTag("pBard").GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "kind", false);
				GameObject.FindWithTag("pBard").GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "helpfulness", false);
			}
			if(playerChar.name != "fighter"){
				GameObject.FindWithTag("pFighter").GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "distrustful", true);
				GameObject.FindWithTag("pFighter").GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "kind", false);
				GameObject.FindWithTag("pFighter").GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "helpfulness", false);
			}
			break;
		case "plusTrust":
			tempName = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().charInfo.GetName();
			playerName = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().GetPlayerName();
			GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "distrustful", false);
			break;
		case "minuTrust":
			tempName = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().charInfo.GetName();
			playerName = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().GetPlayerName();
			GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "distrustful", true);
			break;
		case "plusPityDisrespect":
			tempName = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().charInfo.GetName();
			playerName = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().GetPlayerName();
			GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "distrustful", true);
			GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "kind", false);
			GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "helpfulness", false);
			GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "sadness", true);
			GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "anxiety", true);
			GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "condescension", true);
			break;
		case "plusAngerDisrespect":
			tempName = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().charInfo.GetName();
			playerName = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().GetPlayerName();
			GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "distrustful", true);
			GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "kind", false);
			GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "helpfulness", false);
			GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "anger", true);
			break;
		case "plusKindPity":
			tempName = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().charInfo.GetName();
			playerName = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().GetPlayerName();
			GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "kind", true);
			GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "sadness", true);
			GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "anxiety", true);
			GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "condescension", true);
			break;
		case "plusDiscomfort":
			tempName = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().charInfo.GetName();
			playerName = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().GetPlayerName();
			GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "guilt", true);
			GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "distrustful", true);
			GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "anxiety", true);
			break;
		case "minuDiscomfort":
			tempName = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().charInfo.GetName();
			playerName = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().GetPlayerName();
			GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "guilt", false);
			GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "distrustful", false);
			GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "anxiety", false);
			break;
		case "plusDisappointment":
			tempName = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().charInfo.GetName();
			playerName = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().GetPlayerName();
			GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "annoyedWith", true);
			GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "anger", true);
			GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "helpfulness", false);
			break;
		case "plusDepression":
			playerName = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().GetPlayerName();
			GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "anger", true);
			GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "sadness", true);
			GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "happiness", false);
			break;
		case "minuDepression":
			playerName = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().GetPlayerName();
			GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "anger", false);
			GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "sadness", false);
			GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(playerName, "happiness", true);
			break;
		}
		// playerName stays empty in this log line for a name that no case handled.
		Debug.Log("changing according to " + whichEffect + ", player name " + playerName);
	}
	
	// the same check for the NPC tagged npcTag (the scene director's personality checks)
	public int CheckPersonality(string whichEffect, bool wantChange, string npcTag, bool posChange)
	{
		// Overwrites the NPCTag field, so this Dialogue's later checks and effects also address
		// npcTag until Init runs again.
		NPCTag = npcTag;
		return CheckPersonality(whichEffect, wantChange, posChange);
	}
	
	/// <summary>
	/// Returns the index of the candidate a group should use; the trait cases return 0 to 2. The
	/// key is whichEffect from its sixth character on, so "checTAnger" and "checFAnger" both run
	/// Anger, and a string shorter than five characters throws. wantChange and posChange go
	/// straight to AIReturnResult, except that KAP always passes true as the last argument. An
	/// unknown key returns 0.
	/// </summary>
	private int CheckPersonality(string whichEffect, bool wantChange, bool posChange = true)
	{
		Debug.Log("which effect: " + whichEffect);
		int result = 0;
		string tempName = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().charInfo.GetName();
		string playerName = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().GetPlayerName();
		switch(whichEffect.Substring(5))
		{
		case "KAP":
			//Makes a decision based on the NPC's kindness, anger, sadness and anxiety
			int kindRes = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AIReturnResult(playerName, "kind", wantChange, true);
			int angerRes = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AIReturnResult(playerName, "anger", wantChange, true);
			int sadRes = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AIReturnResult(playerName, "sadness", wantChange, true);
			int anxRes = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AIReturnResult(playerName, "anxiety", wantChange, true);
			// Integer mean of sadness and anxiety, truncated: 3 and 4 give 3.
			int kAvgPA = (sadRes + anxRes)/2;
			// A tie between kind and anger goes to the anger side. Example: kind 4, anger 2,
			// sadness 3 and anxiety 4 mean kind wins and 4 >= 3, so 0. With kind 2 instead, the
			// tie goes to anger, 2 >= 3 fails, so 2.
			if(kindRes > angerRes)
			{
				//kind was crowned winner
				if(kindRes >= kAvgPA)
				{
					result = 0;
				}
				else
				{
					result = 2;
				}
			}
			else
			{
				//anger was crowned winner
				if(angerRes >= kAvgPA)
				{
					result = 1;
				}
				else
				{
					result = 2;
				}
			}
			break;
		case "KAPAlt":
			Debug.Log("Using KAPAlt case for Healer with NPCTag=" + NPCTag);
			break;
		case "Anger":
			//Makes a decision based on anger
			angerRes = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AIReturnResult(playerName, "anger", wantChange, posChange);
			// Anger up to 1 gives 0, 2 or 3 gives 1, and 4 or more gives 2.
			if(angerRes <= 1)
			{
				result = 0;
			}
			else if(angerRes > 1 && angerRes <= 3)
			{
				result = 1;
			}
			else
			{
				result = 2;
			}
			break;
		case "Trust":
			//Makes a decision based on trust
			int trustRes = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AIReturnResult(playerName, "distrustful", wantChange, posChange);
			// Random.Range with int arguments excludes the upper bound, so a middle score picks 0
			// or 1. Trust never returns 2.
			if(trustRes <= 1)
			{
				result = 0;
			}
			else if(trustRes == 2)
			{
				int tempR = UnityEngine.Random.Range(0, 2);
				result = tempR;
			}
			else if(trustRes >= 3)
			{
				result = 1;
			}
			break;
		case "Like":
			//Makes a decision based on kindness
			int likeRes = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AIReturnResult(playerName, "kind", wantChange, posChange);
			// The reverse of Trust, on the kind score: low gives 1, high gives 0, and 2 picks 0 or
			// 1 at random.
			if(likeRes <= 1)
			{
				result = 1;
			}
			else if(likeRes == 2)
			{
				int tempR = UnityEngine.Random.Range(0, 2);
				result = tempR;
			}
			else if(likeRes >= 3)
			{
				result = 0;
			}
			break;
		case "TrustLike":
			likeRes = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AIReturnResult(playerName, "kind", wantChange, posChange);
			// posChange is flipped before the distrust reading, so kind and distrust are read with
			// opposite flags.
			posChange = !posChange;
			trustRes = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AIReturnResult(playerName, "distrustful", wantChange, posChange);
			// Example: kind 3 and distrust 2 give 3 - 3.0 = 0, inside (-3, 1), so 1. Kind 5 and
			// distrust 0 give 5, so 0.
			float trustLike = likeRes - (trustRes * 1.5f);
			if(trustLike <= -3.0f)
			{
				result = 2;
			}
			else if(trustLike > -3.0f && trustLike < 1.0f)
			{
				result = 1;
			}
			else if(trustLike >= 1.0f)
			{
				result = 0;
			}
			break;
		case "LikeTrust":
			likeRes = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AIReturnResult(playerName, "kind", wantChange, posChange);
			posChange = !posChange;
			trustRes = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AIReturnResult(playerName, "distrustful", wantChange, posChange);
			// Here kind carries the 1.5 weight instead. Kind 2 and distrust 0 give 3.0, so 0; kind
			// 0 and distrust 1 give -1, so 2.
			trustLike = (likeRes * 1.5f) - trustRes;
			if(trustLike <= -1.0f)
			{
				result = 2;
			}
			else if(trustLike > -1.0f && trustLike < 3.0f)
			{
				result = 1;
			}
			else if(trustLike >= 3.0f)
			{
				result = 0;
			}
			break;
		case "Frustration":
			//this case is a mixture of annoyance, anger and demanding
			int annoyanceRes = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AIReturnResult(playerName, "annoyedWith", wantChange, posChange);
			angerRes = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AIReturnResult(playerName, "anger", wantChange, posChange);
			int demandingRes = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AIReturnResult(playerName, "demanding", wantChange, posChange);
			
			// Sum of the three scores: up to 4 gives 0, 5 to 7 a random 0 or 1, and 8 or more
			// gives 1.
			int checkRatio = annoyanceRes + angerRes + demandingRes;
			if(checkRatio <= 4)
			{
				result = 0;
			}
			else if(checkRatio > 4 && checkRatio < 8)
			{
				int tempR = UnityEngine.Random.Range(0, 2);
				result = tempR;
			}
			else if(checkRatio >= 8)
			{
				result = 1;
			}
			break;
		case "Respect":
			
			kindRes = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AIReturnResult(playerName, "kind", wantChange, posChange);
			int helpfulRes = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AIReturnResult(playerName, "helpfulness", wantChange, posChange);
			// Only distrust is read with the flipped flag.
			posChange = !posChange;
			trustRes = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AIReturnResult(playerName, "distrustful", wantChange, posChange);
			// Example: kind 3 + helpfulness 2 - distrust 1 = 4, which lies in 0..4, so 1. A total
			// of 5 or more gives 2, and -1 or less gives 0.
			int tempTLRs = kindRes + helpfulRes - trustRes;
			if(tempTLRs >= 5)
			{
				result = 2;
			}
			else if(tempTLRs > -1 && tempTLRs < 5)
			{
				result = 1;
			}
			else if(tempTLRs <= -1)
			{
				result = 0;
			}
			break;
		case "Helpful":
			helpfulRes = GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().myAICharInfo.AIReturnResult(playerName, "helpfulness", wantChange, posChange);
			// High helpfulness picks the first candidate: 3 or more gives 0, 2 gives 1, and 1 or
			// less gives 2.
			if(helpfulRes >= 3)
			{
				result = 0;
			}
			else if(helpfulRes == 2)
			{
				result = 1;
			}
			else if(helpfulRes <= 1)
			{
				result = 2;
			}
			break;
		// These keys take the index directly from the SceneDirector object, so its value must fit
		// the group's candidate slots.
		case "BardReply":
			result = GameObject.Find("SceneDirector").GetComponent<SceneDirector>().GetBardBranch();
			break;
		case "ThiefReply":
			result = GameObject.Find("SceneDirector").GetComponent<SceneDirector>().GetThiefBranch();
			break;
		case "HealerReply":
			result = GameObject.Find("SceneDirector").GetComponent<SceneDirector>().GetHealerBranch();
			break;
		case "FighterReply":
			result = GameObject.Find("SceneDirector").GetComponent<SceneDirector>().GetFighterBranch();
			break;
		case "HealerFought":
			result = GameObject.Find("SceneDirector").GetComponent<SceneDirector>().GetHealerFought();
			break;
		case "FighterFought":
			result = GameObject.Find("SceneDirector").GetComponent<SceneDirector>().GetFighterFought();
			break;
		}
		
		Debug.Log("checking according to " + whichEffect.Substring(5) + "; returning: " + result);
		return result;
	}
	
	/// <summary>
	/// Ends the conversation at once: it clears and draws the empty state, then reports to the NPC
	/// with the turn advancing. Unlike Exit, it does not call ChangeShowNPCText or release the
	/// player through KeepStill.
	/// </summary>
	public void HardExit()
	{
		NPCText = string.Empty;
			NPCMood = string.Empty;
			NPCAffect = string.Empty;
			NPCIVoice = string.Empty;
			playerHead = string.Empty;
			playerText1 = string.Empty;
			pResponseBranch1 = 0;
			playerText2 = string.Empty;
			pResponseBranch1 = 0;
			playerText3 = string.Empty;
			pResponseBranch1 = 0;
			charName = string.Empty;
			playerTextBubble = false;
			NewDialog.Clear();
			textYes = false;
			playerChar.GetComponent<DrawDialogue>().DrawText(textYes, NPCText, NPCMood, NPCAffect, NPCIVoice, playerHead, playerText1, pResponseBranch1, playerText2, pResponseBranch2, playerText3, pResponseBranch3, charName, playerTextBubble, currentPTitle);
			bool advanceTurn = true;
			Debug.Log("hard finished conversation " + currConv);
			GameObject.FindWithTag(NPCTag).GetComponent<NPCClientSide>().FinishedConversation(true, advanceTurn, string.Empty);
	}
	
	/// <summary>
	/// Chooses the text asset for the player and NPC. It then appends to NewDialog one DialogInfo
	/// per entry of each Conversation whose ID attribute equals conversationID.
	/// </summary>
	private void getXml(string conversationID, string NPCName)
	{
		
		Debug.Log("NPCName: " + NPCName);
		NPCName = NPCName.Substring(1);
		// ^- this just removes the lower-case letter in the tag, which is a lower-case "p"
		
		
		switch(GameObject.FindWithTag("Player").name)
		{
		   // The player is identified by the Player-tagged object's name, and the fighter's name
		   // is matched in lower case. An NPC not listed for that player leaves temptxtXML
		   // unchanged.
		   case "Healer":
			   //healer
			   if(NPCName == "Fighter")
			   {
					//fighter
				temptxtXML = HealerF;
			   }
			   else if(NPCName == "Thief")
			   {
					//thief
				temptxtXML = HealerT;
			   }
			   else if(NPCName == "Bard")
			   {
					//bard
				temptxtXML = HealerB;
			   }
			   else if(NPCName == "Evadne")
			   {
					//Evadne or special Offer
			   }
			   
			   
			   break;
		   case "Thief":
			   //thief
			   if(NPCName == "Fighter")
			   {
					//fighter
				temptxtXML = ThiefF;
			   }
			   else if(NPCName == "Healer")
			   {
					//healer
				temptxtXML = ThiefH;
			   }
			   else if(NPCName == "Bard")
			   {
					//bard
				temptxtXML = ThiefB;
			   }
			   else if(NPCName == "Evadne")
			   {
					//Evadne or special Offer
			   }
			   
			   break;
		   case "Bard":
			   //bard
			   if(NPCName == "Fighter")
			   {
					//fighter
				temptxtXML = BardF;
			   }
			   else if(NPCName == "Healer")
			   {
				temptxtXML = BardH;
			   }
			   else if(NPCName == "Thief")
			   {
					//thief
				temptxtXML = BardT;
			   }
			   else if(NPCName == "Evadne")
			   {
					//Evadne or special Offer
			   }
			   
			   
			   break;
		   case "fighter":
			   //fighter
			   if(NPCName == "Bard")
			   {
					//bard
				temptxtXML = FighterB;
			   }
			   else if(NPCName == "Healer")
			   {
					//healer
				temptxtXML = FighterH;
			   }
			   else if(NPCName == "Thief")
			   {
					//thief
				temptxtXML = FighterT;
			   }
			   else if(NPCName == "Evadne")
			   {
					//Evadne or special Offer
			   }
			   
			   
			   break;
		   default: 
			   //character doesn't exist
			   break;	
		}
		// Evadne overrides the switch for every player name, including names the switch does not
		// match.
		if(NPCName == "Evadne") temptxtXML = Evadne;
		// LoadXml throws on malformed text, and temptxtXML must hold an asset by this point.
		xmlDoc.LoadXml(temptxtXML.text);
		
		// Every Conversation element in the document is checked, at any depth.
		XmlNodeList nodeList = xmlDoc.GetElementsByTagName("Conversation");
		
		// Found-flags for the fields are reset per entry, so each entry keeps the first occurrence
		// of each field.
		bool fTitle = false;
		bool fDes = false;
		bool fMenu = false;
		bool fDText = false;
		bool fMood = false;
		bool fAffect = false;
		bool fInner = false;
		int rBran = 0;
		foreach(XmlNode node in nodeList)
		{
			if(node.Attributes.GetNamedItem("ID").Value == conversationID)
			{
				foreach(XmlNode node2 in node.ChildNodes)
				{
					if(node2.Name == "DialogEntries")
					{
						foreach(XmlNode node3 in node2.ChildNodes)
						{
							DialogInfo dInfo = new DialogInfo();
							
							fTitle = false;
							fDes = false;
							fMenu = false;
							fDText = false;
							fMood = false;
							fAffect = false;
							fInner = false;
							rBran = 0;
							
							
							dInfo.thisConvID = conversationID;
							// Each child of DialogEntries is taken as an entry and must carry an
							// integer ID attribute, or int.Parse throws.
							dInfo.thisBranch = int.Parse(node3.Attributes.GetNamedItem("ID").Value);
							foreach(XmlNode node4 in node3.ChildNodes)
							{
								if(node4.Name == "Fields")
								{
									foreach(XmlNode nodeF in node4.ChildNodes)
									{
										// Fields are matched in a fixed order: Title, Description,
										// Menu Text, Dialogue Text, Mood, Affectation, InnerVoice.
										// Only the first field not yet found is tested, so a field
										// appearing before its predecessor is skipped. Example:
										// Title, Menu Text, Description leaves menuText empty,
										// because Menu Text arrives while Description is still
										// awaited. Each field's first child holds its name and the
										// second its value.
										if(fTitle == false)
										{
											if(nodeF.ChildNodes.Item(0).InnerText == "Title")
											{
												dInfo.title = nodeF.ChildNodes.Item(1).InnerText;
												fTitle = true;
											}
											
										}
										else if(fDes == false)
										{
											if(nodeF.ChildNodes.Item(0).InnerText == "Description")
											{
												dInfo.description = nodeF.ChildNodes.Item(1).InnerText;
												fDes = true;
												
											}
										}
										else if(fMenu == false)
										{
											if(nodeF.ChildNodes.Item(0).InnerText == "Menu Text")
											{
												dInfo.menuText = nodeF.ChildNodes.Item(1).InnerText;
												fMenu = true;
											}
										}
										else if(fDText == false)
										{
											if(nodeF.ChildNodes.Item(0).InnerText == "Dialogue Text")
											{
												dInfo.dialogueText = nodeF.ChildNodes.Item(1).InnerText;
												fDText = true;
											}
										}
										else if(fMood == false)
										{
											if(nodeF.ChildNodes.Item(0).InnerText == "Mood")
											{
												dInfo.moodText = nodeF.ChildNodes.Item(1).InnerText;
												fMood = true;
											}
										}
										else if(fAffect == false)
										{
											if(nodeF.ChildNodes.Item(0).InnerText == "Affectation")
											{
												dInfo.affectText = nodeF.ChildNodes.Item(1).InnerText;
												fAffect = true;
											}
										}
										else if(fInner == false)
										{
											if(nodeF.ChildNodes.Item(0).InnerText == "InnerVoice")
											{
												dInfo.innerVoiceText = nodeF.ChildNodes.Item(1).InnerText;
												fInner = true;
											}
										}
									}
								}
								else if(node4.Name == "OutgoingLinks")
								{
									// Link destinations fill pResponseBranch in document order; a
									// fourth link would index past the three slots.
									foreach(XmlNode nodeR in node4.ChildNodes)
									{
										dInfo.pResponseBranch[rBran] = int.Parse(nodeR.Attributes.GetNamedItem("DestinationDialogID").Value);
										rBran++;
									}
								}
								
							}
							// Entries are appended in document order, without clearing what
							// NewDialog already holds.
							NewDialog.Add(dInfo);
						}
					}
				}
			}
		}
		
	}
	
	/// <summary>
	/// Maps the Player-tagged object's name to the matching p-prefixed NPC tag and plays that
	/// character's side box sound through GlobalAudio, so Init must have run first. An unknown name
	/// returns pFighter without a sound.
	/// </summary>
	public string FindPlayer()
	{
		string thePlayer = GameObject.FindWithTag("Player").name;
		
		switch(thePlayer)
        {
		   case "fighter":
			GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxF", true);
			return "pFighter";
		   case "Healer":
			GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxH", true);
			return "pHealer";
		   case "Bard":
			GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxB", true);
			return "pBard";
		   case "Thief":
			GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxT", true);
			return "pThief";
		   default:
			return "pFighter";
		}
		
	}
	
}
