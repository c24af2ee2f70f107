using UnityEngine;
using TaiPE_Lib;

/// <summary>
/// Every NPC shares the static player name. Each NPC keeps its own record of which conversations
/// have been had, and remembers which script started the current talk so only that script is told
/// when the talk ends.
/// </summary>
public class NPCClientSide : MonoBehaviour {

	public CharacterInfo charInfo = new CharacterInfo();
	public AIClientInterface myAICI;
	public AICharInfo myAICharInfo;
	public Dialogue myDialogue;
	public GameObject myEmoticon;
	public Texture2D myIcon;

	// the player's name is the same for every NPC
	private static string playerName = "Player";
	private static string[] npcTags = {"pFighter", "pHealer", "pThief", "pBard", "dEvadne"};

	private bool talking = false;
	private string talkFrom = string.Empty;		// who to tell when the talk is over
	private int convIndex = 0;
	private bool timerOn = false;
	private float timerLeft = 0.0f;

	// Use this for initialization
	void Start () {
		// the stats (and the name) are set in the SceneDirector's Awake
		InitAI();
	}

	void OnApplicationQuit () {
		myAICI.OnApplicationQuit();
	}
	
	// Update is called once per frame
	void Update () {
		if(timerOn)
		{
			timerLeft -= Time.deltaTime;
			if(timerLeft <= 0)
			{
				// time to talk again
				timerOn = false;
				// This reuses the talkFrom value from the last talk, because nothing else sets it
				// outside changeNPCCollision.
				myEmoticon.GetComponent<EmoticonController>().TurnOnOff(true, talkFrom, 1);
			}
		}
	}

	private void InitAI()
	{
		myAICI = new AIClientInterface();
		myAICI.Init();
		myAICharInfo = new AICharInfo();
		myAICharInfo.Init(gameObject.tag);
	}

	// done: the conversation at this index was had
	public void MarkDialogs(int dialogIndex, bool done)
	{
		if(done)
			charInfo.convsHad[dialogIndex] = 1;
		else
			charInfo.convsHad[dialogIndex] = 0;
	}

	// the player starts talking with this NPC
	public void changeNPCCollision(string npcName, string otherTag, bool on, string npcTag, string fromScript)
	{
		// A second trigger while a talk is running is ignored. This keeps talkFrom and convIndex
		// at the values FinishedConversation needs.
		if(on && otherTag == "Player" && !talking)
		{
			// The collision can arrive before Start has run.
			if(myAICharInfo == null)
				InitAI();
			talking = true;
			// Stopping a pending countdown here keeps Update from turning the emoticon back on
			// during this talk.
			timerOn = false;
			talkFrom = fromScript;
			// the first conversation not had yet (the last one again when all were had)
			convIndex = 0;
			// convsPossible is read at the index found here, so it must be at least as long as
			// convsHad. Example: convsHad {1,1,0} gives index 2, and {1,1,1} also stops at 2.
			while(convIndex < charInfo.convsHad.Length - 1 && charInfo.convsHad[convIndex] != 0)
			{
				convIndex++;
			}
			int conv = charInfo.convsPossible[convIndex];
			int startEntry = 1;
			if(myEmoticon != null)
				startEntry = myEmoticon.GetComponent<EmoticonController>().GetStartEntry();
			Debug.Log(npcName + " talks: conversation " + conv + ", entry " + startEntry + ", from " + fromScript);
			myDialogue = new Dialogue();
			myDialogue.Init(conv, npcTag, otherTag);
			myDialogue.bakeDialogue(conv.ToString(), npcName, string.Empty, startEntry);
		}
	}

	// the talk is over: tell whoever started it
	public void FinishedConversation(bool finished, bool advanceTurn, string description)
	{
		talking = false;
		// This marks the index chosen when the talk began, so the next talk moves on to the
		// following conversation.
		if(advanceTurn)
			charInfo.convsHad[convIndex] = 1;
		if(myEmoticon != null)
			myEmoticon.GetComponent<EmoticonController>().TurnOnOff(false, string.Empty, 1);
		// An unfinished talk still clears the talking state and the emoticon. Only the director
		// call is skipped.
		if(!finished)
			return;

		if(talkFrom == "SD1Script")
		{
			SceneDirector director = GameObject.Find("SceneDirector").GetComponent<SceneDirector>();
			switch(description)
			{
			case "ChangeFinishConversation1":
				director.ChangeFinishConversation1(true);
				break;
			case "BeginThief2":
				director.BeginThief2(true);
				break;
			case "ExtraThief":
				director.ExtraThief(1);
				break;
			case "ExtraHealer":
				director.ExtraHealer(1);
				break;
			case "BHNearGear":
				director.BHNearGear(true);
				break;
			case "NearGearHDone":
				director.NearGearHDone(true);
				break;
			case "NearGearBDone":
				director.NearGearBDone(true);
				break;
			case "BGear":
				director.BGear(true);
				break;
			case "TGear":
				director.TGear(true);
				break;
			case "FGear":
				director.FGear(true);
				break;
			case "HGear":
				director.HGear(true);
				break;
			case "BGTouch":
				director.BGTouch(true);
				break;
			case "TGTouch":
				director.TGTouch(true);
				break;
			case "FGTouch":
				director.FGTouch(true);
				break;
			case "HGTouch":
				director.HGTouch(true);
				break;
			case "ShinyH":
				director.ShinyH(1);
				break;
			case "ThfBrd1":
				director.ThfBrd1(true);
				break;
			case "ThfBrd2":
				director.ThfBrd2(true);
				break;
			case "HealerCount":
				director.HealerCount();
				break;
			case "ThiefCount":
				director.ThiefCount();
				break;
			case "OvAdvance":
				director.OvAdvance(true);
				break;
			default:
				break;
			}
		}
		else if(talkFrom == "SD4Script")
		{
			SceneDirector4Script director4 = (SceneDirector4Script) FindObjectOfType(typeof(SceneDirector4Script));
			director4.IsConversationOver(true);
		}
	}

	// count down, then show the emoticon again
	public void ChangeTimer(bool on, float seconds)
	{
		timerOn = on;
		timerLeft = seconds;
	}

	public string GetPlayerName()
	{
		return playerName;
	}

	// every NPC has to know the new name (an empty one keeps the old name); a player new to the database
	// makes them read it again, which also drops what the talks so far changed
	public void ChangePlayerName(string newName)
	{
		if(newName == playerName || newName == string.Empty)
			return;
		playerName = newName;
		// playerName is static, so once it is set here the same call on any other NPC returns at
		// the first check. This single call re-reads every NPC listed in npcTags.
		if(myAICI.GetPlayerID(newName) != 0)
			return;
		myAICI.SetPlayerName(newName);
		foreach(string npcTag in npcTags)
		{
			GameObject npc = GameObject.FindWithTag(npcTag);
			if(npc != null && npc.GetComponent<NPCClientSide>().myAICharInfo != null)
				npc.GetComponent<NPCClientSide>().myAICharInfo.Init(npcTag);
		}
	}

	// hide (battle) or show the emoticon without changing whether it is pending
	public void ChangeRenderEmoticon(bool on)
	{
		if(myEmoticon == null)
			return;
		foreach(Renderer r in myEmoticon.GetComponentsInChildren<Renderer>())
		{
			r.enabled = on;
		}
	}
}
