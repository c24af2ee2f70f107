/*
 * Models one NPC's reaction to a named stimulus. It uses thirty personality facets plus a
 * per-player offset for each facet, then picks a five-level response with fuzzy logic and a random
 * roll. Init loads the NPC's facets, the player list and every player's offsets through the
 * NPCClientSide component found by tag, so it must run before any other call. AIReturnResult and
 * AINoResult turn a player name into an ID and hand off to LookUpStimulus, whose switch builds the
 * facet set for that stimulus and passes it to CheckFuzzyResponse. That method can nudge the
 * player offsets and the NPC's own facets, then blends facet and offset into weighted positive and
 * negative averages, maps them onto five overlapping bands and rolls a response from 0 to 4.
 * flagNoResult, responseType and facetObject are instance fields written and read within one call
 * chain, so calls on one instance share them.
 */
using UnityEngine;
using TaiPE_Build;

public class AICharInfo
{
	private AIdbConstants myConstants = new AIdbConstants();
	/// <summary>
	/// Correlation weights. A facet's weight scales both its share of the weighted average in
	/// CheckFuzzyResponse and the size of its value change, so wMod gives half the pull of wHigh.
	/// </summary>
	private const float wMod = .5f;
	private const float wModHigh = .75f;
	private const float wHigh = 1f;
	/// <summary>
	/// Upper bound for facets and for the facet-plus-offset sum used in scoring. Player offsets
	/// share this upper bound but may fall to -100.
	/// </summary>
	private	const float fScale = 100;

	//Elasticity variables per Facet. Values between 0 & 1, the higher the value, the more elastic
	private const float elastH = 1;
	private const float elastMH = .65f;
	private const float elastM = .5f;
	private const float elastL = .15f;

	/// <summary>
	/// Rebuilt by every recognised stimulus in LookUpStimulus. An unrecognised stimulus leaves the
	/// previous set in place, but that set is then not scored again.
	/// </summary>
	private FacetObjects[] facetObject;
	/// <summary>
	/// Holds the facet count of the current stimulus and only sizes the facetObject array.
	/// </summary>
	private int aLength;
	/// <summary>
	/// AIReturnResult sets this false and AINoResult sets it true before LookUpStimulus runs. When
	/// true, CheckFuzzyResponse still applies value changes but skips all scoring and returns 0.
	/// </summary>
	private bool flagNoResult = false;
	/// <summary>
	/// Last stimulus string given to LookUpStimulus. It labels the ratios sent with the stimulus
	/// report.
	/// </summary>
	private string responseType;

	//individual character information

	//Set ID and Name
	private int myCharacterID;
	/// <summary>
	/// Filled in Init and used as the key for the character and player ID lookups, and as the label
	/// in stimulus reports.
	/// </summary>
	private string myName;

	//Facet Info
	private float baseChange = 5;
	/// <summary>
	/// Share of each player-offset change that is also applied to the NPC's own facet. With
	/// baseChange 5, elasticity 1 and weight 1, the offset moves 5 and the facet moves 5 × 0.1 =
	/// 0.5.
	/// </summary>
	private float bkgrndChangeFactor = .1f;
	/// <summary>
	/// Indexed by facet number 1 to 30. Slot 0 is set to 0 in Init and no stimulus refers to it, so
	/// facet numbers index the array directly.
	/// </summary>
	private float[] myFacets = new float[31];

	//database information for player-character relationships, trait values, buffs and debuffs matching stimulus and behaviour
	//player information - names & ids
	private int myPlayerID;
	/// <summary>
	/// Column count of myPlayerValues and the loop bound for every player ID search.
	/// </summary>
	private int numPlayers;
	private int[] playerIDs;
	private string[] playerNames;
	/// <summary>
	/// Rows are facet numbers and columns are players in playerIDs order. Row 0 holds the player
	/// IDs themselves as floats, and ChangePlayerValues and GetPlayerValues search that row.
	/// </summary>
	private float[,] myPlayerValues;
	/// <summary>
	/// Set by ReturnStimReport. When true, each scored stimulus sends its five response ratios to
	/// TestDataStorage.
	/// </summary>
	private bool myStimReportOn = false;
	/// <summary>
	/// Slot 0 holds "none". Init fills slots 1 to 37 from the database.
	/// </summary>
	private string[] responseTypes = new string[38];

	/// <summary>
	/// Leaves every table null or default. Nothing that looks up players or facets works until Init
	/// has run.
	/// </summary>
	public AICharInfo()
	{

	}

	/// <summary>
	/// Loads all data for the NPC carrying the tag myTag through its NPCClientSide component.
	/// FindWithTag returns null when no object has the tag, and the first GetComponent call then
	/// throws. The name is fetched first because the character and player ID lookups are keyed by
	/// it, and the character ID in turn keys every facet and player-value query below.
	/// </summary>
	public void Init (string myTag)
	{
		/*Getting data from NPCClientSide stored data. Character and player data is stored at the NPC.

			-- Specific Data --
			myCharacterID:	The character's ID number, which is used to check database for traits and buffs.
			myName:	The character's given name.
			myPlayerID:	The player's ID number - currently not in use due to returning ID from database each round.
			playerIDs:	Array of player IDs that have RPV values in the database.
			playerNames:	Array of player names that have RPV values in the database.
			numPlayers:	Total number of players that have RPV values in the database.
			myPlayerValues: A two-dimensional array containing the value of each facet for all players (as compiled from the database)
			myFacets[]:	An array containing all 30 facet values.

		*/
		GameObject npc = GameObject.FindWithTag (myTag);
		// Get the Character's name
		myName = npc.GetComponent<NPCClientSide> ().charInfo.GetName ();
		// Setting the character's ID number based on name from database
		myCharacterID = npc.GetComponent<NPCClientSide> ().myAICI.GetCharacterID (myName);
		Debug.Log ("Name: " + myName + ", Character ID: " + myCharacterID);
		// Setting player ID based on name from database - currently not in use
		myPlayerID = npc.GetComponent<NPCClientSide> ().myAICI.GetPlayerID (myName);
		Debug.Log ("Name: " + myName + ", Player ID: " + myPlayerID);
		//All facets are set from database, as each NPC must maintain a data set of their individual traits and buffs.
		for (int i = 0; i < myFacets.Length; i++) {
			// Slot 0 is not a facet. Keeping it at 0 lets facet numbers 1 to 30 line up with the
			// database facet numbers.
			if (i == 0) {
				myFacets [i] = 0;
			} else {
				// One database query per facet, so facets 1 to 30 take thirty calls for this
				// character.
				myFacets [i] = npc.GetComponent<NPCClientSide> ().myAICI.GetFacetValue (i, myCharacterID);
			}
		}
		/*
		The player's name and id are pulled from the database which allows us to create more complex array to compile and store player values.
		Row 0 of the myPlayerValues array holds the player IDs; rows 1 to 30 hold the facet values for each player.
		The player ID is pulled from the array at the time of choosing stimulus in CheckFuzzyResponse.
		*/
		playerIDs = npc.GetComponent<NPCClientSide> ().myAICI.GetAllPlrIds ();
		playerNames = npc.GetComponent<NPCClientSide> ().myAICI.GetAllPlrNames ();
		// numPlayers follows playerIDs. playerNames must list the same players in the same order,
		// because AIReturnResult takes a name's index in playerNames as the index of its ID in
		// playerIDs.
		numPlayers = playerIDs.Length;
		Debug.Log ("number of players: " + numPlayers + " should match: " + playerNames.Length);
		// 31 rows: row 0 for player IDs plus rows 1 to 30 for facet offsets, matching the myFacets
		// indices. One column per player.
		myPlayerValues = new float[31, numPlayers]; // Build 18.0 change was 1, now 31 to accomodate all values
		for (int i = 0; i < 31; i++) {
			for (int j = 0; j < numPlayers; j++) {
				if (i == 0) {
					// The int ID is stored as a float. The later searches compare this float cell
					// with the int player ID using ==.
					myPlayerValues [i, j] = playerIDs [j];
				} else {
					// Offset for this character, facet i and player j. Each cell is a separate
					// query, so 30 × numPlayers calls in all.
					myPlayerValues [i, j] = npc.GetComponent<NPCClientSide> ().myAICI.GetPlayerValue (myCharacterID, i, playerIDs [j]);
				}
			}
		}

		//gathering list of responseTypes
		responseTypes[0] = "none";
		// Starts at 1 because slot 0 was set to "none" above. Slots 1 to 37 each take one query.
		for (int i = 1; i < responseTypes.Length; i++ ) {
			responseTypes[i] = npc.GetComponent<NPCClientSide> ().myAICI.GetResponseType (i);
		}
	}

	/// <summary>
	/// Sets the step size used by every later CheckFuzzyResponse. A negative value reverses the
	/// direction of all changes, and 0 freezes all values while scoring carries on.
	/// </summary>
	public void ChangeBaseChange(float amount)
	{
		baseChange = amount;
	}

	/// <summary>
	/// Sets the share of each offset change copied onto the NPC's own facet. 0 leaves myFacets
	/// fixed while player offsets still move.
	/// </summary>
	public void ChangeBkgrndChange(float amount)
	{
		bkgrndChangeFactor = amount;
	}

	/// <summary>
	/// Returns a response from 0 to 4 for a scored stimulus, or -1 when the stimulus string matches
	/// no case in LookUpStimulus. Setting flagNoResult false first makes sure a previous AINoResult
	/// call does not suppress scoring.
	/// </summary>
	public int AIReturnResult(string playerName, string stimulus, bool toChange = true, bool posChange = true)
	{
		/*
			playerName: The player's name is passed by the NPCClientSide when the player clicks on an NPC. This NPC then passes the name to its own AI Character Info and whether it will change a value based on the stimulus.
			By default, the stimulus WILL change character values. The conversation system could pass another variable that simply get the AI's response regardless of the result.
			posChange: Determines if a value needs to be increased or decreased based on the stimulus.
		*/
		//First we determine the response type in our telltale response handler.
		flagNoResult = false;
		// Get the player's ID from pNames and pID Arrays
		int pNameIdx = System.Array.IndexOf (playerNames, playerName);
		Debug.Log ("arrayIdx: " + pNameIdx+ ", playerName: " + playerName);
		// IndexOf returns -1 for a name not loaded in Init, and indexing playerIDs with -1 throws
		// IndexOutOfRangeException. The local myPlayerID hides the field of the same name, so the
		// field is left unchanged.
		int myPlayerID = playerIDs [pNameIdx];
		// Pass all relevant data into the start for the fuzzy logic handler, which will eventually return a telltale response to right into the main game system
		return LookUpStimulus (myCharacterID, myPlayerID, stimulus, toChange, posChange);
	}

	/// <summary>
	/// Applies a stimulus's value changes without drawing a response. It always passes toChange
	/// true, and it sets flagNoResult so CheckFuzzyResponse skips scoring. The 0 that comes back is
	/// discarded.
	/// </summary>
	public void AINoResult(string playerName, string stimulus, bool posChange = true)
	{
		Debug.Log ("AINoResult player name: " + playerName);
		// This is to check if there will be a result expected from a stimulus (or some other stimuli reason)
		flagNoResult = true;
		// Get the player's ID from pNames and pID Arrays
		int pNameIdx = System.Array.IndexOf (playerNames, playerName);
		// Same name-to-ID rule as AIReturnResult: an unknown name gives index -1 and throws here.
		int myPlayerID = playerIDs [pNameIdx];
		// Pass all relevant data into the start for the fuzzy logic handler, which will eventually return a telltale response to right into the main game system
		LookUpStimulus (myCharacterID, myPlayerID, stimulus, true, posChange);
	}

	/// <summary>
	/// Each case lists the facets a stimulus touches. fNumber picks the slot in myFacets and in the
	/// player rows, and fValue takes the NPC's current facet. fCorrelationModifier weights both
	/// scoring and change size, while fElasticity scales only the change. fPosNeg puts the facet on
	/// the positive side (raised by a positive stimulus, scored into positiveTotal) or the negative
	/// side (lowered, scored into negativeTotal). Called directly, this uses whatever flagNoResult
	/// the last AIReturnResult or AINoResult left behind.
	/// </summary>
	public int LookUpStimulus(int PersonalityNumber, int playerID, string stimulus, bool toChange = true, bool posChange = true)
	{
		/*
			PersonalityNumber: The character's ID from the database, that determined accessing traits and buffs.
			playerID:	The player's ID number, that determines accessing and changing RPV stats from the database.
			stimulus:	The stimulus relates to the "personality trait" of the character. The responseType is then sent to the AICharInfo's values to determine the final response.
			toChange:	This will be false if the value is supposed to return a result, while idling, or checking to see a response. If it is an actual trait stimulus, it should reflect a change in values regardless.
			posChange:	Determines whether the stimulus increases or decreases the facet values.
		*/
		responseType = stimulus;
		// -1 survives only when no case matches, so callers can tell an unknown stimulus apart
		// from response 0.
		int telltale = -1;

		// The main stimulus variable - this comes from the character's resource folder through stimulus/stimulusID/responseType. The response.txt file has the tag "personality" at the top, which feeds into the switch statement.
		switch (stimulus)
		{
		// Five facets: four positive and one negative (angryhost). In CheckFuzzyResponse the
		// positive bands are scaled by 4/5 and the negative bands by 1/5.
		case "kind":
			aLength = 5;
			// A fresh array each call, so no entry carries over from an earlier stimulus.
			facetObject = new FacetObjects[aLength];
			for (int i = 0; i < facetObject.Length; i++)
			{
				facetObject[i] = new FacetObjects();
			}
			facetObject[0].fName = "warmth";
			facetObject[0].fNumber = 13;
			// fValue is read here, before CheckFuzzyResponse changes myFacets, so scoring sees the
			// facet as it was before this stimulus. The player offset, by contrast, is read after
			// its own change.
			facetObject[0].fValue = myFacets[facetObject[0].fNumber];
			facetObject[0].fCorrelationModifier = wHigh;
			facetObject[0].fElasticity = elastH;
			facetObject[0].fPosNeg = true;
			facetObject[1].fName = "feelings";
			facetObject[1].fNumber = 3;
			facetObject[1].fValue = myFacets[facetObject[1].fNumber];
			facetObject[1].fCorrelationModifier = wMod;
			facetObject[1].fElasticity = elastM;
			facetObject[1].fPosNeg = true;
			facetObject[2].fName = "trust";
			facetObject[2].fNumber = 19;
			facetObject[2].fValue = myFacets[facetObject[2].fNumber];
			facetObject[2].fCorrelationModifier = wMod;
			facetObject[2].fElasticity = elastMH;
			facetObject[2].fPosNeg = true;
			facetObject[3].fName = "altruism";
			facetObject[3].fNumber = 21;
			facetObject[3].fValue = myFacets[facetObject[3].fNumber];
			facetObject[3].fCorrelationModifier = wHigh;
			facetObject[3].fElasticity = elastMH;
			facetObject[3].fPosNeg = true;
			facetObject[4].fName = "angryhost";
			facetObject[4].fNumber = 26;
			facetObject[4].fValue = myFacets[facetObject[4].fNumber];
			facetObject[4].fCorrelationModifier = wHigh;
			facetObject[4].fElasticity = elastM;
			facetObject[4].fPosNeg = false;

			// With toChange and posChange both true, warmth's offset moves by 5 × 1 × 1 = 5 and
			// its facet by 0.5. feelings moves by 5 × 0.5 × 0.5 = 1.25 and 0.125.
			telltale = CheckFuzzyResponse(PersonalityNumber, playerID, toChange, posChange, facetObject[0], facetObject[1], facetObject[2], facetObject[3], facetObject[4]);

			break;
		// Seven facets: warmth, assert, pos-emo and greg are positive, while anxiety, scons and
		// depression are negative. Positive bands are scaled by 4/7 and negative bands by 3/7.
		case "gregarious":
			aLength = 7;
			facetObject = new FacetObjects[aLength];
			for (int i = 0; i < facetObject.Length; i++)
			{
				facetObject[i] = new FacetObjects();
			}
			facetObject[0].fName = "warmth";
			facetObject[0].fNumber = 13;
			facetObject[0].fValue = myFacets[facetObject[0].fNumber];
			facetObject[0].fCorrelationModifier = wHigh;
			facetObject[0].fElasticity = elastH;
			facetObject[0].fPosNeg = true;
			facetObject[1].fName = "anxiety";
			facetObject[1].fNumber = 25;
			facetObject[1].fValue = myFacets[facetObject[1].fNumber];
			facetObject[1].fCorrelationModifier = wMod;
			facetObject[1].fElasticity = elastM;
			facetObject[1].fPosNeg = false;
			facetObject[2].fName = "scons";
			facetObject[2].fNumber = 28;
			facetObject[2].fValue = myFacets[facetObject[2].fNumber];
			// wModHigh (0.75) appears only in this case, here and for assert. scons contributes
			// three quarters of a full weight to negativeTotal and moves 5 × 0.5 × 0.75 = 1.875
			// per stimulus.
			facetObject[2].fCorrelationModifier = wModHigh;
			facetObject[2].fElasticity = elastM;
			facetObject[2].fPosNeg = false;
			facetObject[3].fName = "assert";
			facetObject[3].fNumber = 15;
			facetObject[3].fValue = myFacets[facetObject[3].fNumber];
			facetObject[3].fCorrelationModifier = wModHigh;
			facetObject[3].fElasticity = elastL;
			facetObject[3].fPosNeg = true;
			facetObject[4].fName = "depression";
			facetObject[4].fNumber = 27;
			facetObject[4].fValue = myFacets[facetObject[4].fNumber];
			facetObject[4].fCorrelationModifier = wMod;
			facetObject[4].fElasticity = elastM;
			facetObject[4].fPosNeg = false;
			facetObject[5].fName = "pos-emo";
			facetObject[5].fNumber = 18;
			facetObject[5].fValue = myFacets[facetObject[5].fNumber];
			facetObject[5].fCorrelationModifier = wMod;
			facetObject[5].fElasticity = elastL;
			facetObject[5].fPosNeg = true;
			facetObject[6].fName = "greg";
			facetObject[6].fNumber = 14;
			facetObject[6].fValue = myFacets[facetObject[6].fNumber];
			facetObject[6].fCorrelationModifier = wHigh;
			facetObject[6].fElasticity = elastH;
			facetObject[6].fPosNeg = true;

			telltale = CheckFuzzyResponse(PersonalityNumber, playerID, toChange, posChange, facetObject[0], facetObject[1], facetObject[2], facetObject[3], facetObject[4], facetObject[5], facetObject[6]);

			break;
		// Seven facets: scons, assert, angryhost and straightfwd are positive, while warmth,
		// anxiety and greg are negative. A positive stimulus therefore lowers this player's warmth
		// and greg offsets.
		case "annoying":
			aLength = 7;
			facetObject = new FacetObjects[aLength];
			for (int i = 0; i < facetObject.Length; i++)
			{
				facetObject[i] = new FacetObjects();
			}
			facetObject[0].fName = "warmth";
			facetObject[0].fNumber = 13;
			facetObject[0].fValue = myFacets[facetObject[0].fNumber];
			facetObject[0].fCorrelationModifier = wHigh;
			facetObject[0].fElasticity = elastH;
			facetObject[0].fPosNeg = false;
			facetObject[1].fName = "anxiety";
			facetObject[1].fNumber = 25;
			facetObject[1].fValue = myFacets[facetObject[1].fNumber];
			facetObject[1].fCorrelationModifier = wMod;
			facetObject[1].fElasticity = elastM;
			facetObject[1].fPosNeg = false;
			facetObject[2].fName = "scons";
			facetObject[2].fNumber = 28;
			facetObject[2].fValue = myFacets[facetObject[2].fNumber];
			facetObject[2].fCorrelationModifier = wMod;
			facetObject[2].fElasticity = elastM;
			facetObject[2].fPosNeg = true;
			facetObject[3].fName = "assert";
			facetObject[3].fNumber = 15;
			facetObject[3].fValue = myFacets[facetObject[3].fNumber];
			facetObject[3].fCorrelationModifier = wHigh;
			facetObject[3].fElasticity = elastL;
			facetObject[3].fPosNeg = true;
			facetObject[4].fName = "angryhost";
			facetObject[4].fNumber = 26;
			facetObject[4].fValue = myFacets[facetObject[4].fNumber];
			facetObject[4].fCorrelationModifier = wHigh;
			facetObject[4].fElasticity = elastM;
			facetObject[4].fPosNeg = true;
			facetObject[5].fName = "straightfwd";
			facetObject[5].fNumber = 20;
			facetObject[5].fValue = myFacets[facetObject[5].fNumber];
			facetObject[5].fCorrelationModifier = wMod;
			facetObject[5].fElasticity = elastMH;
			facetObject[5].fPosNeg = true;
			facetObject[6].fName = "greg";
			facetObject[6].fNumber = 14;
			facetObject[6].fValue = myFacets[facetObject[6].fNumber];
			facetObject[6].fCorrelationModifier = wMod;
			facetObject[6].fElasticity = elastH;
			facetObject[6].fPosNeg = false;

			telltale = CheckFuzzyResponse(PersonalityNumber, playerID, toChange, posChange, facetObject[0], facetObject[1], facetObject[2], facetObject[3], facetObject[4], facetObject[5], facetObject[6]);

			break;
		// Six facets: anxiety, modesty, angryhost and tender-mind are positive, while warmth and
		// greg are negative, giving a 4/6 and 2/6 split of band weight.
		case "annoyedWith":
			aLength = 6;
			facetObject = new FacetObjects[aLength];
			for (int i = 0; i < facetObject.Length; i++)
			{
				facetObject[i] = new FacetObjects();
			}
			facetObject[0].fName = "warmth";
			facetObject[0].fNumber = 13;
			facetObject[0].fValue = myFacets[facetObject[0].fNumber];
			facetObject[0].fCorrelationModifier = wHigh;
			facetObject[0].fElasticity = elastH;
			facetObject[0].fPosNeg = false;
			facetObject[1].fName = "anxiety";
			facetObject[1].fNumber = 25;
			facetObject[1].fValue = myFacets[facetObject[1].fNumber];
			facetObject[1].fCorrelationModifier = wMod;
			facetObject[1].fElasticity = elastM;
			facetObject[1].fPosNeg = true;
			facetObject[2].fName = "modesty";
			facetObject[2].fNumber = 23;
			facetObject[2].fValue = myFacets[facetObject[2].fNumber];
			facetObject[2].fCorrelationModifier = wMod;
			facetObject[2].fElasticity = elastMH;
			facetObject[2].fPosNeg = true;
			facetObject[3].fName = "angryhost";
			facetObject[3].fNumber = 26;
			facetObject[3].fValue = myFacets[facetObject[3].fNumber];
			facetObject[3].fCorrelationModifier = wHigh;
			facetObject[3].fElasticity = elastM;
			facetObject[3].fPosNeg = true;
			facetObject[4].fName = "tender-mind";
			facetObject[4].fNumber = 24;
			facetObject[4].fValue = myFacets[facetObject[4].fNumber];
			facetObject[4].fCorrelationModifier = wMod;
			facetObject[4].fElasticity = elastMH;
			facetObject[4].fPosNeg = true;
			facetObject[5].fName = "greg";
			facetObject[5].fNumber = 14;
			facetObject[5].fValue = myFacets[facetObject[5].fNumber];
			facetObject[5].fCorrelationModifier = wMod;
			facetObject[5].fElasticity = elastH;
			facetObject[5].fPosNeg = false; 

			telltale = CheckFuzzyResponse(PersonalityNumber, playerID, toChange, posChange, facetObject[0], facetObject[1], facetObject[2], facetObject[3], facetObject[4], facetObject[5]);

			break;
		// The largest set, with ten facets. Only scons, angryhost and assert are positive and the
		// other seven are negative, so the negative side carries 7/10 of the band weight.
		case "intimidating":
			aLength = 10;
			facetObject = new FacetObjects[aLength];
			for (int i = 0; i < facetObject.Length; i++)
			{
				facetObject[i] = new FacetObjects();
			}
			facetObject[0].fName = "warmth";
			facetObject[0].fNumber = 13;
			facetObject[0].fValue = myFacets[facetObject[0].fNumber];
			facetObject[0].fCorrelationModifier = wMod;
			facetObject[0].fElasticity = elastH;
			facetObject[0].fPosNeg = false;
			facetObject[1].fName = "anxiety";
			facetObject[1].fNumber = 25;
			facetObject[1].fValue = myFacets[facetObject[1].fNumber];
			facetObject[1].fCorrelationModifier = wHigh;
			facetObject[1].fElasticity = elastM;
			facetObject[1].fPosNeg = false;
			facetObject[2].fName = "scons";
			facetObject[2].fNumber = 28;
			facetObject[2].fValue = myFacets[facetObject[2].fNumber];
			facetObject[2].fCorrelationModifier = wMod;
			facetObject[2].fElasticity = elastM;
			facetObject[2].fPosNeg = true;
			facetObject[3].fName = "depression";
			facetObject[3].fNumber = 27;
			facetObject[3].fValue = myFacets[facetObject[3].fNumber];
			facetObject[3].fCorrelationModifier = wHigh;
			facetObject[3].fElasticity = elastM;
			facetObject[3].fPosNeg = false;
			facetObject[4].fName = "angryhost";
			facetObject[4].fNumber = 26;
			facetObject[4].fValue = myFacets[facetObject[4].fNumber];
			facetObject[4].fCorrelationModifier = wHigh;
			facetObject[4].fElasticity = elastM;
			facetObject[4].fPosNeg = true;
			facetObject[5].fName = "vulner";
			facetObject[5].fNumber = 30;
			facetObject[5].fValue = myFacets[facetObject[5].fNumber];
			facetObject[5].fCorrelationModifier = wMod;
			facetObject[5].fElasticity = elastM;
			facetObject[5].fPosNeg = false;
			facetObject[6].fName = "greg";
			facetObject[6].fNumber = 14;
			facetObject[6].fValue = myFacets[facetObject[6].fNumber];
			facetObject[6].fCorrelationModifier = wMod;
			facetObject[6].fElasticity = elastH;
			facetObject[6].fPosNeg = false;
			facetObject[7].fName = "assert";
			facetObject[7].fNumber = 15;
			facetObject[7].fValue = myFacets[facetObject[7].fNumber];
			facetObject[7].fCorrelationModifier = wHigh;
			facetObject[7].fElasticity = elastL;
			facetObject[7].fPosNeg = true;
			facetObject[8].fName = "trust";
			facetObject[8].fNumber = 19;
			facetObject[8].fValue = myFacets[facetObject[8].fNumber];
			facetObject[8].fCorrelationModifier = wMod;
			facetObject[8].fElasticity = elastMH;
			facetObject[8].fPosNeg = false;
			facetObject[9].fName = "compliance";
			facetObject[9].fNumber = 22;
			facetObject[9].fValue = myFacets[facetObject[9].fNumber];
			facetObject[9].fCorrelationModifier = wMod;
			facetObject[9].fElasticity = elastMH;
			facetObject[9].fPosNeg = false;

			// All ten entries must be passed, because CheckFuzzyResponse sees only its params
			// array and not facetObject. An entry left out would be neither changed nor scored,
			// and numAll would shrink with it.
			telltale = CheckFuzzyResponse(PersonalityNumber, playerID, toChange, posChange, facetObject[0], facetObject[1], facetObject[2], facetObject[3], facetObject[4], facetObject[5], facetObject[6], facetObject[7], facetObject[8], facetObject[9]);

			break;
		// Six facets split evenly: depression, impulsive and vulner are positive, while activity,
		// pos-emo and feelings are negative. Each side's bands are scaled by 1/2.
		case "sadness":
			aLength = 6;
			facetObject = new FacetObjects[aLength];
			for (int i = 0; i < facetObject.Length; i++)
			{
				facetObject[i] = new FacetObjects();
			}
			facetObject[0].fName = "depression";
			facetObject[0].fNumber = 27;
			facetObject[0].fValue = myFacets[facetObject[0].fNumber];
			facetObject[0].fCorrelationModifier = wHigh;
			facetObject[0].fElasticity = elastM;
			facetObject[0].fPosNeg = true;
			facetObject[1].fName = "impulsive";
			facetObject[1].fNumber = 29;
			facetObject[1].fValue = myFacets[facetObject[1].fNumber];
			facetObject[1].fCorrelationModifier = wHigh;
			facetObject[1].fElasticity = elastM;
			facetObject[1].fPosNeg = true;
			facetObject[2].fName = "vulner";
			facetObject[2].fNumber = 30;
			facetObject[2].fValue = myFacets[facetObject[2].fNumber];
			facetObject[2].fCorrelationModifier = wMod;
			facetObject[2].fElasticity = elastM;
			facetObject[2].fPosNeg = true;
			facetObject[3].fName = "activity";
			facetObject[3].fNumber = 16;
			facetObject[3].fValue = myFacets[facetObject[3].fNumber];
			facetObject[3].fCorrelationModifier = wMod;
			facetObject[3].fElasticity = elastL;
			facetObject[3].fPosNeg = false;
			facetObject[4].fName = "pos-emo";
			facetObject[4].fNumber = 18;
			facetObject[4].fValue = myFacets[facetObject[4].fNumber];
			facetObject[4].fCorrelationModifier = wMod;
			facetObject[4].fElasticity = elastL;
			facetObject[4].fPosNeg = false;
			facetObject[5].fName = "feelings";
			facetObject[5].fNumber = 3;
			facetObject[5].fValue = myFacets[facetObject[5].fNumber];
			facetObject[5].fCorrelationModifier = wMod;
			facetObject[5].fElasticity = elastM;
			facetObject[5].fPosNeg = false;

			telltale = CheckFuzzyResponse(PersonalityNumber, playerID, toChange, posChange, facetObject[0], facetObject[1], facetObject[2], facetObject[3], facetObject[4], facetObject[5]);

			break;
		// Five facets: greg, pos-emo, feelings and trust are positive, and angryhost alone is
		// negative, so a positive stimulus lowers the angryhost offset.
		case "happiness":
			aLength = 5;
			facetObject = new FacetObjects[aLength];
			for (int i = 0; i < facetObject.Length; i++)
			{
				facetObject[i] = new FacetObjects();
			}
			facetObject[0].fName = "angryhost";
			facetObject[0].fNumber = 26;
			facetObject[0].fValue = myFacets[facetObject[0].fNumber];
			facetObject[0].fCorrelationModifier = wMod;
			facetObject[0].fElasticity = elastM;
			facetObject[0].fPosNeg = false;
			facetObject[1].fName = "greg";
			facetObject[1].fNumber = 14;
			facetObject[1].fValue = myFacets[facetObject[1].fNumber];
			facetObject[1].fCorrelationModifier = wHigh;
			facetObject[1].fElasticity = elastH;
			facetObject[1].fPosNeg = true;
			facetObject[2].fName = "pos-emo";
			facetObject[2].fNumber = 18;
			facetObject[2].fValue = myFacets[facetObject[2].fNumber];
			facetObject[2].fCorrelationModifier = wMod;
			facetObject[2].fElasticity = elastL;
			facetObject[2].fPosNeg = true;
			facetObject[3].fName = "feelings";
			facetObject[3].fNumber = 3;
			facetObject[3].fValue = myFacets[facetObject[3].fNumber];
			facetObject[3].fCorrelationModifier = wHigh;
			facetObject[3].fElasticity = elastM;
			facetObject[3].fPosNeg = true;
			facetObject[4].fName = "trust";
			facetObject[4].fNumber = 19;
			facetObject[4].fValue = myFacets[facetObject[4].fNumber];
			facetObject[4].fCorrelationModifier = wMod;
			facetObject[4].fElasticity = elastMH;
			facetObject[4].fPosNeg = true;

			telltale = CheckFuzzyResponse(PersonalityNumber, playerID, toChange, posChange, facetObject[0], facetObject[1], facetObject[2], facetObject[3], facetObject[4]);

			break;
		// Seven facets: angryhost, scons and assert are positive, while warmth, pos-emo, trust and
		// compliance are negative. warmth uses elastL, so its offset moves only 5 × 0.15 × 1 =
		// 0.75.
		case "anger":
			aLength = 7;
			facetObject = new FacetObjects[aLength];
			for (int i = 0; i < facetObject.Length; i++)
			{
				facetObject[i] = new FacetObjects();
			}
			facetObject[0].fName = "angryhost";
			facetObject[0].fNumber = 26;
			facetObject[0].fValue = myFacets[facetObject[0].fNumber];
			facetObject[0].fCorrelationModifier = wHigh;
			facetObject[0].fElasticity = elastM;
			facetObject[0].fPosNeg = true;
			facetObject[1].fName = "scons";
			facetObject[1].fNumber = 28;
			facetObject[1].fValue = myFacets[facetObject[1].fNumber];
			facetObject[1].fCorrelationModifier = wMod;
			facetObject[1].fElasticity = elastM;
			facetObject[1].fPosNeg = true;
			facetObject[2].fName = "warmth";
			facetObject[2].fNumber = 13;
			facetObject[2].fValue = myFacets[facetObject[2].fNumber];
			facetObject[2].fCorrelationModifier = wHigh;
			facetObject[2].fElasticity = elastL;
			facetObject[2].fPosNeg = false;
			facetObject[3].fName = "assert";
			facetObject[3].fNumber = 15;
			facetObject[3].fValue = myFacets[facetObject[3].fNumber];
			facetObject[3].fCorrelationModifier = wHigh;
			facetObject[3].fElasticity = elastH;
			facetObject[3].fPosNeg = true;
			facetObject[4].fName = "pos-emo";
			facetObject[4].fNumber = 18;
			facetObject[4].fValue = myFacets[facetObject[4].fNumber];
			facetObject[4].fCorrelationModifier = wMod;
			facetObject[4].fElasticity = elastL;
			facetObject[4].fPosNeg = false;
			facetObject[5].fName = "trust";
			facetObject[5].fNumber = 19;
			facetObject[5].fValue = myFacets[facetObject[5].fNumber];
			facetObject[5].fCorrelationModifier = wMod;
			facetObject[5].fElasticity = elastMH;
			facetObject[5].fPosNeg = false;
			facetObject[6].fName = "compliance";
			facetObject[6].fNumber = 22;
			facetObject[6].fValue = myFacets[facetObject[6].fNumber];
			facetObject[6].fCorrelationModifier = wMod;
			facetObject[6].fElasticity = elastMH;
			facetObject[6].fPosNeg = false;

			telltale = CheckFuzzyResponse(PersonalityNumber, playerID, toChange, posChange, facetObject[0], facetObject[1], facetObject[2], facetObject[3], facetObject[4], facetObject[5], facetObject[6]);

			break;
		// A single negative facet, so the positive side is empty. In CheckFuzzyResponse,
		// positiveTotal becomes 0/0 = NaN, every membership test against NaN is false and returns
		// 0, and the scaling by posLength/numAll = 0 keeps it at 0. The response therefore comes
		// only from the negative bands.
		case "sternness":
			aLength = 1;
			facetObject = new FacetObjects[aLength];
			for (int i = 0; i < facetObject.Length; i++)
			{
				facetObject[i] = new FacetObjects();
			}
			facetObject[0].fName = "greg";
			facetObject[0].fNumber = 14;
			facetObject[0].fValue = myFacets[facetObject[0].fNumber];
			facetObject[0].fCorrelationModifier = wMod;
			facetObject[0].fElasticity = elastH;
			facetObject[0].fPosNeg = false;

			telltale = CheckFuzzyResponse (PersonalityNumber, playerID, toChange, posChange, facetObject[0]);

			break;
		// Two facets, vulner positive and modesty negative, both at full weight.
		// CheckFuzzyResponse traces this case with numbers where the response is picked.
		case "jealousy":
			aLength = 2;
			facetObject = new FacetObjects[aLength];
			for (int i = 0; i < facetObject.Length; i++)
			{
				facetObject[i] = new FacetObjects();
			}
			facetObject[0].fName = "vulner";
			facetObject[0].fNumber = 30;
			facetObject[0].fValue = myFacets[facetObject[0].fNumber];
			facetObject[0].fCorrelationModifier = wHigh;
			facetObject[0].fElasticity = elastM;
			facetObject[0].fPosNeg = true;
			facetObject[1].fName = "modesty";
			facetObject[1].fNumber = 23;
			facetObject[1].fValue = myFacets[facetObject[1].fNumber];
			facetObject[1].fCorrelationModifier = wHigh;
			facetObject[1].fElasticity = elastMH;
			facetObject[1].fPosNeg = false;

			telltale = CheckFuzzyResponse (PersonalityNumber, playerID, toChange, posChange, facetObject[0], facetObject[1]);

			break;
		// The string "anxiety" is both this stimulus and a facet name. Here the anxiety,
		// depression and vulner facets are positive and assert is negative.
		case "anxiety":
			aLength = 4;
			facetObject = new FacetObjects[aLength];
			for (int i = 0; i < facetObject.Length; i++)
			{
				facetObject[i] = new FacetObjects();
			}
			facetObject[0].fName = "anxiety";
			facetObject[0].fNumber = 25;
			facetObject[0].fValue = myFacets[facetObject[0].fNumber];
			facetObject[0].fCorrelationModifier = wHigh;
			facetObject[0].fElasticity = elastM;
			facetObject[0].fPosNeg = true;
			facetObject[1].fName = "depression";
			facetObject[1].fNumber = 27;
			facetObject[1].fValue = myFacets[facetObject[1].fNumber];
			facetObject[1].fCorrelationModifier = wMod;
			facetObject[1].fElasticity = elastM;
			facetObject[1].fPosNeg = true;
			facetObject[2].fName = "vulner";
			facetObject[2].fNumber = 30;
			facetObject[2].fValue = myFacets[facetObject[2].fNumber];
			facetObject[2].fCorrelationModifier = wMod;
			facetObject[2].fElasticity = elastM;
			facetObject[2].fPosNeg = true;
			facetObject[3].fName = "assert";
			facetObject[3].fNumber = 15;
			facetObject[3].fValue = myFacets[facetObject[3].fNumber];
			facetObject[3].fCorrelationModifier = wHigh;
			facetObject[3].fElasticity = elastH;
			facetObject[3].fPosNeg = false;

			telltale = CheckFuzzyResponse (PersonalityNumber, playerID, toChange, posChange, facetObject[0], facetObject[1], facetObject[2], facetObject[3]);

			break;
		// Six facets: assert and activity are positive, while order, dutifulness, self-discipline
		// and deliberation are negative. The four negative facets all use elastH, so each moves
		// the full step times its weight.
		case "impulsive":
			aLength = 6;
			facetObject = new FacetObjects[aLength];
			for (int i = 0; i < facetObject.Length; i++)
			{
				facetObject[i] = new FacetObjects();
			}
			facetObject[0].fName = "assert";
			facetObject[0].fNumber = 15;
			facetObject[0].fValue = myFacets[facetObject[0].fNumber];
			facetObject[0].fCorrelationModifier = wHigh;
			facetObject[0].fElasticity = elastH;
			facetObject[0].fPosNeg = true;
			facetObject[1].fName = "activity";
			facetObject[1].fNumber = 16;
			facetObject[1].fValue = myFacets[facetObject[1].fNumber];
			facetObject[1].fCorrelationModifier = wHigh;
			facetObject[1].fElasticity = elastL;
			facetObject[1].fPosNeg = true;
			facetObject[2].fName = "order";
			facetObject[2].fNumber = 8;
			facetObject[2].fValue = myFacets[facetObject[2].fNumber];
			facetObject[2].fCorrelationModifier = wMod;
			facetObject[2].fElasticity = elastH;
			facetObject[2].fPosNeg = false;
			facetObject[3].fName = "dutifulness";
			facetObject[3].fNumber = 9;
			facetObject[3].fValue = myFacets[facetObject[3].fNumber];
			facetObject[3].fCorrelationModifier = wHigh;
			facetObject[3].fElasticity = elastH;
			facetObject[3].fPosNeg = false;
			facetObject[4].fName = "self-discipline";
			facetObject[4].fNumber = 11;
			facetObject[4].fValue = myFacets[facetObject[4].fNumber];
			facetObject[4].fCorrelationModifier = wMod;
			facetObject[4].fElasticity = elastH;
			facetObject[4].fPosNeg = false;
			facetObject[5].fName = "deliberation";
			facetObject[5].fNumber = 12;
			facetObject[5].fValue = myFacets[facetObject[5].fNumber];
			facetObject[5].fCorrelationModifier = wMod;
			facetObject[5].fElasticity = elastH;
			facetObject[5].fPosNeg = false;

			telltale = CheckFuzzyResponse (PersonalityNumber, playerID, toChange, posChange, facetObject[0], facetObject[1], facetObject[2], facetObject[3], facetObject[4], facetObject[5]);

			break;
		// Four facets: vulner, assert and achievement are positive, and compliance alone is
		// negative.
		case "stubborn":
			aLength = 4;
			facetObject = new FacetObjects[aLength];
			for (int i = 0; i < facetObject.Length; i++)
			{
				facetObject[i] = new FacetObjects();
			}
			facetObject[0].fName = "vulner";
			facetObject[0].fNumber = 30;
			facetObject[0].fValue = myFacets[facetObject[0].fNumber];
			facetObject[0].fCorrelationModifier = wMod;
			facetObject[0].fElasticity = elastM;
			facetObject[0].fPosNeg = true;
			facetObject[1].fName = "assert";
			facetObject[1].fNumber = 15;
			facetObject[1].fValue = myFacets[facetObject[1].fNumber];
			facetObject[1].fCorrelationModifier = wMod;
			facetObject[1].fElasticity = elastH;
			facetObject[1].fPosNeg = true;
			facetObject[2].fName = "compliance";
			facetObject[2].fNumber = 22;
			facetObject[2].fValue = myFacets[facetObject[2].fNumber];
			facetObject[2].fCorrelationModifier = wMod;
			facetObject[2].fElasticity = elastMH;
			facetObject[2].fPosNeg = false;
			facetObject[3].fName = "achievement";
			facetObject[3].fNumber = 10;
			facetObject[3].fValue = myFacets[facetObject[3].fNumber];
			facetObject[3].fCorrelationModifier = wMod;
			facetObject[3].fElasticity = elastH;
			facetObject[3].fPosNeg = true;

			telltale = CheckFuzzyResponse (PersonalityNumber, playerID, toChange, posChange, facetObject[0], facetObject[1], facetObject[2], facetObject[3]);

			break;
		// All three facets are positive, so negativeTotal becomes NaN and the negative bands drop
		// out as 0. The response follows positiveTotal alone.
		case "guilt":
			aLength = 3;
			facetObject = new FacetObjects[aLength];
			for (int i = 0; i < facetObject.Length; i++)
			{
				facetObject[i] = new FacetObjects();
			}
			facetObject[0].fName = "anxiety";
			facetObject[0].fNumber = 25;
			facetObject[0].fValue = myFacets[facetObject[0].fNumber];
			facetObject[0].fCorrelationModifier = wMod;
			facetObject[0].fElasticity = elastM;
			facetObject[0].fPosNeg = true;
			facetObject[1].fName = "depression";
			facetObject[1].fNumber = 27;
			facetObject[1].fValue = myFacets[facetObject[1].fNumber];
			facetObject[1].fCorrelationModifier = wMod;
			facetObject[1].fElasticity = elastM;
			facetObject[1].fPosNeg = true;
			facetObject[2].fName = "scons";
			facetObject[2].fNumber = 28;
			facetObject[2].fValue = myFacets[facetObject[2].fNumber];
			facetObject[2].fCorrelationModifier = wMod;
			facetObject[2].fElasticity = elastM;
			facetObject[2].fPosNeg = true;

			telltale = CheckFuzzyResponse (PersonalityNumber, playerID, toChange, posChange, facetObject[0], facetObject[1], facetObject[2]);

			break;
		// All six facets are negative, so a positive stimulus lowers every one of them for this
		// player and only the negative bands decide the response.
		case "standoffish":
			aLength = 6;
			facetObject = new FacetObjects[aLength];
			for (int i = 0; i < facetObject.Length; i++)
			{
				facetObject[i] = new FacetObjects();
			}
			facetObject[0].fName = "warmth";
			facetObject[0].fNumber = 13;
			facetObject[0].fValue = myFacets[facetObject[0].fNumber];
			facetObject[0].fCorrelationModifier = wMod;
			facetObject[0].fElasticity = elastL;
			facetObject[0].fPosNeg = false;
			facetObject[1].fName = "greg";
			facetObject[1].fNumber = 14;
			facetObject[1].fValue = myFacets[facetObject[1].fNumber];
			facetObject[1].fCorrelationModifier = wMod;
			facetObject[1].fElasticity = elastH;
			facetObject[1].fPosNeg = false;
			facetObject[2].fName = "pos-emo";
			facetObject[2].fNumber = 18;
			facetObject[2].fValue = myFacets[facetObject[2].fNumber];
			facetObject[2].fCorrelationModifier = wMod;
			facetObject[2].fElasticity = elastL;
			facetObject[2].fPosNeg = false;
			facetObject[3].fName = "trust";
			facetObject[3].fNumber = 19;
			facetObject[3].fValue = myFacets[facetObject[3].fNumber];
			facetObject[3].fCorrelationModifier = wMod;
			facetObject[3].fElasticity = elastMH;
			facetObject[3].fPosNeg = false;
			facetObject[4].fName = "altruism";
			facetObject[4].fNumber = 21;
			facetObject[4].fValue = myFacets[facetObject[4].fNumber];
			facetObject[4].fCorrelationModifier = wMod;
			facetObject[4].fElasticity = elastMH;
			facetObject[4].fPosNeg = false;
			facetObject[5].fName = "tender-mind";
			facetObject[5].fNumber = 24;
			facetObject[5].fValue = myFacets[facetObject[5].fNumber];
			facetObject[5].fCorrelationModifier = wMod;
			facetObject[5].fElasticity = elastMH;
			facetObject[5].fPosNeg = false;

			telltale = CheckFuzzyResponse (PersonalityNumber, playerID, toChange, posChange, facetObject[0], facetObject[1], facetObject[2], facetObject[3], facetObject[4], facetObject[5]);

			break;
		// Five facets: anxiety, scons and vulner are positive, while assert and impulsive are
		// negative.
		case "reluctance":
			aLength = 5;
			facetObject = new FacetObjects[aLength];
			for (int i = 0; i < facetObject.Length; i++)
			{
				facetObject[i] = new FacetObjects();
			}
			facetObject[0].fName = "assert";
			facetObject[0].fNumber = 15;
			facetObject[0].fValue = myFacets[facetObject[0].fNumber];
			facetObject[0].fCorrelationModifier = wMod;
			facetObject[0].fElasticity = elastH;
			facetObject[0].fPosNeg = false;
			facetObject[1].fName = "anxiety";
			facetObject[1].fNumber = 25;
			facetObject[1].fValue = myFacets[facetObject[1].fNumber];
			facetObject[1].fCorrelationModifier = wHigh;
			facetObject[1].fElasticity = elastM;
			facetObject[1].fPosNeg = true;
			facetObject[2].fName = "scons";
			facetObject[2].fNumber = 28;
			facetObject[2].fValue = myFacets[facetObject[2].fNumber];
			facetObject[2].fCorrelationModifier = wMod;
			facetObject[2].fElasticity = elastM;
			facetObject[2].fPosNeg = true;
			facetObject[3].fName = "impulsive";
			facetObject[3].fNumber = 29;
			facetObject[3].fValue = myFacets[facetObject[3].fNumber];
			facetObject[3].fCorrelationModifier = wMod;
			facetObject[3].fElasticity = elastM;
			facetObject[3].fPosNeg = false;
			facetObject[4].fName = "vulner";
			facetObject[4].fNumber = 30;
			facetObject[4].fValue = myFacets[facetObject[4].fNumber];
			facetObject[4].fCorrelationModifier = wMod;
			facetObject[4].fElasticity = elastM;
			facetObject[4].fPosNeg = true;

			telltale = CheckFuzzyResponse (PersonalityNumber, playerID, toChange, posChange, facetObject[0], facetObject[1], facetObject[2], facetObject[3], facetObject[4]);

			break;
		// Five facets: values, compliance and dutifulness are positive, while feelings and assert
		// are negative. compliance and dutifulness carry full weight.
		case "conformity":
			aLength = 5;
			facetObject = new FacetObjects[aLength];
			for (int i = 0; i < facetObject.Length; i++)
			{
				facetObject[i] = new FacetObjects();
			}
			facetObject[0].fName = "feelings";
			facetObject[0].fNumber = 3;
			facetObject[0].fValue = myFacets[facetObject[0].fNumber];
			facetObject[0].fCorrelationModifier = wMod;
			facetObject[0].fElasticity = elastM;
			facetObject[0].fPosNeg = false;
			facetObject[1].fName = "values";
			facetObject[1].fNumber = 6;
			facetObject[1].fValue = myFacets[facetObject[1].fNumber];
			facetObject[1].fCorrelationModifier = wMod;
			facetObject[1].fElasticity = elastM;
			facetObject[1].fPosNeg = true;
			facetObject[2].fName = "compliance";
			facetObject[2].fNumber = 22;
			facetObject[2].fValue = myFacets[facetObject[2].fNumber];
			facetObject[2].fCorrelationModifier = wHigh;
			facetObject[2].fElasticity = elastMH;
			facetObject[2].fPosNeg = true;
			facetObject[3].fName = "dutifulness";
			facetObject[3].fNumber = 9;
			facetObject[3].fValue = myFacets[facetObject[3].fNumber];
			facetObject[3].fCorrelationModifier = wHigh;
			facetObject[3].fElasticity = elastH;
			facetObject[3].fPosNeg = true;
			facetObject[4].fName = "assert";
			facetObject[4].fNumber = 15;
			facetObject[4].fValue = myFacets[facetObject[4].fNumber];
			facetObject[4].fCorrelationModifier = wMod;
			facetObject[4].fElasticity = elastH;
			facetObject[4].fPosNeg = false;

			telltale = CheckFuzzyResponse (PersonalityNumber, playerID, toChange, posChange, facetObject[0], facetObject[1], facetObject[2], facetObject[3], facetObject[4]);

			break;
		// Four facets: scons alone is positive, while trust, altruism and tender-mind are
		// negative. The negative side gets 3/4 of the band weight.
		case "distrustful":
			aLength = 4;
			facetObject = new FacetObjects[aLength];
			for (int i = 0; i < facetObject.Length; i++)
			{
				facetObject[i] = new FacetObjects();
			}
			facetObject[0].fName = "scons";
			facetObject[0].fNumber = 28;
			facetObject[0].fValue = myFacets[facetObject[0].fNumber];
			facetObject[0].fCorrelationModifier = wMod;
			facetObject[0].fElasticity = elastM;
			facetObject[0].fPosNeg = true;
			facetObject[1].fName = "trust";
			facetObject[1].fNumber = 19;
			facetObject[1].fValue = myFacets[facetObject[1].fNumber];
			facetObject[1].fCorrelationModifier = wHigh;
			facetObject[1].fElasticity = elastMH;
			facetObject[1].fPosNeg = false;
			facetObject[2].fName = "altruism";
			facetObject[2].fNumber = 21;
			facetObject[2].fValue = myFacets[facetObject[2].fNumber];
			facetObject[2].fCorrelationModifier = wMod;
			facetObject[2].fElasticity = elastMH;
			facetObject[2].fPosNeg = false;
			facetObject[3].fName = "tender-mind";
			facetObject[3].fNumber = 24;
			facetObject[3].fValue = myFacets[facetObject[3].fNumber];
			facetObject[3].fCorrelationModifier = wMod;
			facetObject[3].fElasticity = elastMH;
			facetObject[3].fPosNeg = false;

			telltale = CheckFuzzyResponse (PersonalityNumber, playerID, toChange, posChange, facetObject[0], facetObject[1], facetObject[2], facetObject[3]);

			break;
		// Both facets are negative, so the positive side is empty and scores as 0 through the NaN
		// path described under sternness.
		case "deceitfulness":
			aLength = 2;
			facetObject = new FacetObjects[aLength];
			for (int i = 0; i < facetObject.Length; i++)
			{
				facetObject[i] = new FacetObjects();
			}
			facetObject[0].fName = "straightfwd";
			facetObject[0].fNumber = 20;
			facetObject[0].fValue = myFacets[facetObject[0].fNumber];
			facetObject[0].fCorrelationModifier = wHigh;
			facetObject[0].fElasticity = elastMH;
			facetObject[0].fPosNeg = false;
			facetObject[1].fName = "dutifulness";
			facetObject[1].fNumber = 9;
			facetObject[1].fValue = myFacets[facetObject[1].fNumber];
			facetObject[1].fCorrelationModifier = wMod;
			facetObject[1].fElasticity = elastH;
			facetObject[1].fPosNeg = false;

			telltale = CheckFuzzyResponse (PersonalityNumber, playerID, toChange, posChange, facetObject[0], facetObject[1]);

			break;
		// Both facets are negative. greg moves 5 × 1 × 0.5 = 2.5 per stimulus and modesty moves 5
		// × 0.65 × 1 = 3.25.
		case "condescension":
			aLength = 2;
			facetObject = new FacetObjects[aLength];
			for (int i = 0; i < facetObject.Length; i++)
			{
				facetObject[i] = new FacetObjects();
			}
			facetObject[0].fName = "greg";
			facetObject[0].fNumber = 14;
			facetObject[0].fValue = myFacets[facetObject[0].fNumber];
			facetObject[0].fCorrelationModifier = wMod;
			facetObject[0].fElasticity = elastH;
			facetObject[0].fPosNeg = false;
			facetObject[1].fName = "modesty";
			facetObject[1].fNumber = 23;
			facetObject[1].fValue = myFacets[facetObject[1].fNumber];
			facetObject[1].fCorrelationModifier = wHigh;
			facetObject[1].fElasticity = elastMH;
			facetObject[1].fPosNeg = false;

			telltale = CheckFuzzyResponse (PersonalityNumber, playerID, toChange, posChange, facetObject[0], facetObject[1]);

			break;
		// Five facets: angryhost and impulsive are positive, while greg, warmth and tender-mind
		// are negative.
		case "quarrelsome":
			aLength = 5;
			facetObject = new FacetObjects[aLength];
			for (int i = 0; i < facetObject.Length; i++)
			{
				facetObject[i] = new FacetObjects();
			}
			facetObject[0].fName = "angryhost";
			facetObject[0].fNumber = 26;
			facetObject[0].fValue = myFacets[facetObject[0].fNumber];
			facetObject[0].fCorrelationModifier = wHigh;
			facetObject[0].fElasticity = elastM;
			facetObject[0].fPosNeg = true;
			facetObject[1].fName = "impulsive";
			facetObject[1].fNumber = 29;
			facetObject[1].fValue = myFacets[facetObject[1].fNumber];
			facetObject[1].fCorrelationModifier = wMod;
			facetObject[1].fElasticity = elastM;
			facetObject[1].fPosNeg = true;
			facetObject[2].fName = "greg";
			facetObject[2].fNumber = 14;
			facetObject[2].fValue = myFacets[facetObject[2].fNumber];
			facetObject[2].fCorrelationModifier = wMod;
			facetObject[2].fElasticity = elastH;
			facetObject[2].fPosNeg = false;
			facetObject[3].fName = "warmth";
			facetObject[3].fNumber = 13;
			facetObject[3].fValue = myFacets[facetObject[3].fNumber];
			facetObject[3].fCorrelationModifier = wMod;
			facetObject[3].fElasticity = elastL;
			facetObject[3].fPosNeg = false;
			facetObject[4].fName = "tender-mind";
			facetObject[4].fNumber = 24;
			facetObject[4].fValue = myFacets[facetObject[4].fNumber];
			facetObject[4].fCorrelationModifier = wHigh;
			facetObject[4].fElasticity = elastMH;
			facetObject[4].fPosNeg = false;

			telltale = CheckFuzzyResponse (PersonalityNumber, playerID, toChange, posChange, facetObject[0], facetObject[1], facetObject[2], facetObject[3], facetObject[4]);

			break;
		// All three facets are positive, so only the positive bands decide the response. altruism
		// at full weight dominates the average.
		case "helpfulness":
			aLength = 3;
			facetObject = new FacetObjects[aLength];
			for (int i = 0; i < facetObject.Length; i++)
			{
				facetObject[i] = new FacetObjects();
			}
			facetObject[0].fName = "altruism";
			facetObject[0].fNumber = 21;
			facetObject[0].fValue = myFacets[facetObject[0].fNumber];
			facetObject[0].fCorrelationModifier = wHigh;
			facetObject[0].fElasticity = elastMH;
			facetObject[0].fPosNeg = true;
			facetObject[1].fName = "tender-mind";
			facetObject[1].fNumber = 24;
			facetObject[1].fValue = myFacets[facetObject[1].fNumber];
			facetObject[1].fCorrelationModifier = wMod;
			facetObject[1].fElasticity = elastMH;
			facetObject[1].fPosNeg = true;
			facetObject[2].fName = "trust";
			facetObject[2].fNumber = 19;
			facetObject[2].fValue = myFacets[facetObject[2].fNumber];
			facetObject[2].fCorrelationModifier = wMod;
			facetObject[2].fElasticity = elastMH;
			facetObject[2].fPosNeg = true;
			
			telltale = CheckFuzzyResponse (PersonalityNumber, playerID, toChange, posChange, facetObject[0], facetObject[1], facetObject[2]);

			break;
		// Uses the same two facets as part of helpfulness but on the negative side, so a positive
		// stimulus lowers altruism and tender-mind.
		case "selfishness":
			aLength = 2;
			facetObject = new FacetObjects[aLength];
			for (int i = 0; i < facetObject.Length; i++)
			{
				facetObject[i] = new FacetObjects();
			}
			facetObject[0].fName = "altruism";
			facetObject[0].fNumber = 21;
			facetObject[0].fValue = myFacets[facetObject[0].fNumber];
			facetObject[0].fCorrelationModifier = wHigh;
			facetObject[0].fElasticity = elastMH;
			facetObject[0].fPosNeg = false;
			facetObject[1].fName = "tender-mind";
			facetObject[1].fNumber = 24;
			facetObject[1].fValue = myFacets[facetObject[1].fNumber];
			facetObject[1].fCorrelationModifier = wMod;
			facetObject[1].fElasticity = elastMH;
			facetObject[1].fPosNeg = false;

			telltale = CheckFuzzyResponse (PersonalityNumber, playerID, toChange, posChange, facetObject[0], facetObject[1]);

			break;
		// Both facets are positive. warmth has full weight but elastL, so it moves 0.75 per
		// stimulus while feelings moves 1.25.
		case "affectionate":
			aLength = 2;
			facetObject = new FacetObjects[aLength];
			for (int i = 0; i < facetObject.Length; i++)
			{
				facetObject[i] = new FacetObjects();
			}
			facetObject[0].fName = "warmth";
			facetObject[0].fNumber = 13;
			facetObject[0].fValue = myFacets[facetObject[0].fNumber];
			facetObject[0].fCorrelationModifier = wHigh;
			facetObject[0].fElasticity = elastL;
			facetObject[0].fPosNeg = true;
			facetObject[1].fName = "feelings";
			facetObject[1].fNumber = 3;
			facetObject[1].fValue = myFacets[facetObject[1].fNumber];
			facetObject[1].fCorrelationModifier = wMod;
			facetObject[1].fElasticity = elastM;
			facetObject[1].fPosNeg = true;

			telltale = CheckFuzzyResponse (PersonalityNumber, playerID, toChange, posChange, facetObject[0], facetObject[1]);

			break;
		// Six facets: competence, dutifulness, achievement and self-discipline are positive, while
		// fantasy and vulner are negative.
		case "dependability":
			aLength = 6;
			facetObject = new FacetObjects[aLength];
			for (int i = 0; i < facetObject.Length; i++)
			{
				facetObject[i] = new FacetObjects();
			}
			facetObject[0].fName = "competence";
			facetObject[0].fNumber = 7;
			facetObject[0].fValue = myFacets[facetObject[0].fNumber];
			facetObject[0].fCorrelationModifier = wHigh;
			facetObject[0].fElasticity = elastH;
			facetObject[0].fPosNeg = true;
			facetObject[1].fName = "dutifulness";
			facetObject[1].fNumber = 9;
			facetObject[1].fValue = myFacets[facetObject[1].fNumber];
			facetObject[1].fCorrelationModifier = wHigh;
			facetObject[1].fElasticity = elastH;
			facetObject[1].fPosNeg = true;
			facetObject[2].fName = "achievement";
			facetObject[2].fNumber = 10;
			facetObject[2].fValue = myFacets[facetObject[2].fNumber];
			facetObject[2].fCorrelationModifier = wMod;
			facetObject[2].fElasticity = elastH;
			facetObject[2].fPosNeg = true;
			facetObject[3].fName = "self-discipline";
			facetObject[3].fNumber = 11;
			facetObject[3].fValue = myFacets[facetObject[3].fNumber];
			facetObject[3].fCorrelationModifier = wHigh;
			facetObject[3].fElasticity = elastH;
			facetObject[3].fPosNeg = true;
			facetObject[4].fName = "fantasy";
			facetObject[4].fNumber = 1;
			facetObject[4].fValue = myFacets[facetObject[4].fNumber];
			facetObject[4].fCorrelationModifier = wMod;
			facetObject[4].fElasticity = elastM;
			facetObject[4].fPosNeg = false;
			facetObject[5].fName = "vulner";
			facetObject[5].fNumber = 30;
			facetObject[5].fValue = myFacets[facetObject[5].fNumber];
			facetObject[5].fCorrelationModifier = wMod;
			facetObject[5].fElasticity = elastM;
			facetObject[5].fPosNeg = false;

			telltale = CheckFuzzyResponse (PersonalityNumber, playerID, toChange, posChange, facetObject[0], facetObject[1], facetObject[2], facetObject[3], facetObject[4], facetObject[5]);

			break;
		// All three facets are positive, with achievement at full weight.
		case "efficiency":
			aLength = 3;
			facetObject = new FacetObjects[aLength];
			for (int i = 0; i < facetObject.Length; i++)
			{
				facetObject[i] = new FacetObjects();
			}
			facetObject[0].fName = "assert";
			facetObject[0].fNumber = 15;
			facetObject[0].fValue = myFacets[facetObject[0].fNumber];
			facetObject[0].fCorrelationModifier = wMod;
			facetObject[0].fElasticity = elastH;
			facetObject[0].fPosNeg = true;
			facetObject[1].fName = "competence";
			facetObject[1].fNumber = 7;
			facetObject[1].fValue = myFacets[facetObject[1].fNumber];
			facetObject[1].fCorrelationModifier = wMod;
			facetObject[1].fElasticity = elastH;
			facetObject[1].fPosNeg = true;
			facetObject[2].fName = "achievement";
			facetObject[2].fNumber = 10;
			facetObject[2].fValue = myFacets[facetObject[2].fNumber];
			facetObject[2].fCorrelationModifier = wHigh;
			facetObject[2].fElasticity = elastH;
			facetObject[2].fPosNeg = true;

			telltale = CheckFuzzyResponse (PersonalityNumber, playerID, toChange, posChange, facetObject[0], facetObject[1], facetObject[2]);

			break;
		// Five facets: angryhost and depression are positive, while activity, pos-emo and feelings
		// are negative.
		case "moodiness":
			aLength = 5;
			facetObject = new FacetObjects[aLength];
			for (int i = 0; i < facetObject.Length; i++)
			{
				facetObject[i] = new FacetObjects();
			}
			facetObject[0].fName = "angryhost";
			facetObject[0].fNumber = 26;
			facetObject[0].fValue = myFacets[facetObject[0].fNumber];
			facetObject[0].fCorrelationModifier = wHigh;
			facetObject[0].fElasticity = elastM;
			facetObject[0].fPosNeg = true;
			facetObject[1].fName = "depression";
			facetObject[1].fNumber = 27;
			facetObject[1].fValue = myFacets[facetObject[1].fNumber];
			facetObject[1].fCorrelationModifier = wMod;
			facetObject[1].fElasticity = elastM;
			facetObject[1].fPosNeg = true;
			facetObject[2].fName = "activity";
			facetObject[2].fNumber = 16;
			facetObject[2].fValue = myFacets[facetObject[2].fNumber];
			facetObject[2].fCorrelationModifier = wMod;
			facetObject[2].fElasticity = elastL;
			facetObject[2].fPosNeg = false;
			facetObject[3].fName = "pos-emo";
			facetObject[3].fNumber = 18;
			facetObject[3].fValue = myFacets[facetObject[3].fNumber];
			facetObject[3].fCorrelationModifier = wMod;
			facetObject[3].fElasticity = elastL;
			facetObject[3].fPosNeg = false;
			facetObject[4].fName = "feelings";
			facetObject[4].fNumber = 3;
			facetObject[4].fValue = myFacets[facetObject[4].fNumber];
			facetObject[4].fCorrelationModifier = wMod;
			facetObject[4].fElasticity = elastM;
			facetObject[4].fPosNeg = false;

			telltale = CheckFuzzyResponse (PersonalityNumber, playerID, toChange, posChange, facetObject[0], facetObject[1], facetObject[2], facetObject[3], facetObject[4] );

			break;
		// Both facets are positive and at full weight, so positiveTotal is the plain mean of the
		// two clamped sums.
		case "wittiness":
			aLength = 2;
			facetObject = new FacetObjects[aLength];
			for (int i = 0; i < facetObject.Length; i++)
			{
				facetObject[i] = new FacetObjects();
			}
			facetObject[0].fName = "fantasy";
			facetObject[0].fNumber = 1;
			facetObject[0].fValue = myFacets[facetObject[0].fNumber];
			facetObject[0].fCorrelationModifier = wHigh;
			facetObject[0].fElasticity = elastM;
			facetObject[0].fPosNeg = true;
			facetObject[1].fName = "ideas";
			facetObject[1].fNumber = 5;
			facetObject[1].fValue = myFacets[facetObject[1].fNumber];
			facetObject[1].fCorrelationModifier = wHigh;
			facetObject[1].fElasticity = elastM;
			facetObject[1].fPosNeg = true;

			telltale = CheckFuzzyResponse (PersonalityNumber, playerID, toChange, posChange, facetObject[0], facetObject[1]);

			break;
		// Four facets: anxiety alone is positive, while activity, deliberation and self-discipline
		// are negative.
		case "excitability":
			aLength = 4;
			facetObject = new FacetObjects[aLength];
			for (int i = 0; i < facetObject.Length; i++)
			{
				facetObject[i] = new FacetObjects();
			}
			facetObject[0].fName = "anxiety";
			facetObject[0].fNumber = 25;
			facetObject[0].fValue = myFacets[facetObject[0].fNumber];
			facetObject[0].fCorrelationModifier = wHigh;
			facetObject[0].fElasticity = elastM;
			facetObject[0].fPosNeg = true;
			facetObject[1].fName = "activity";
			facetObject[1].fNumber = 16;
			facetObject[1].fValue = myFacets[facetObject[1].fNumber];
			facetObject[1].fCorrelationModifier = wMod;
			facetObject[1].fElasticity = elastL;
			facetObject[1].fPosNeg = false;
			facetObject[2].fName = "deliberation";
			facetObject[2].fNumber = 12;
			facetObject[2].fValue = myFacets[facetObject[2].fNumber];
			facetObject[2].fCorrelationModifier = wMod;
			facetObject[2].fElasticity = elastH;
			facetObject[2].fPosNeg = false;
			facetObject[3].fName = "self-discipline";
			facetObject[3].fNumber = 11;
			facetObject[3].fValue = myFacets[facetObject[3].fNumber];
			facetObject[3].fCorrelationModifier = wMod;
			facetObject[3].fElasticity = elastH;
			facetObject[3].fPosNeg = false;

			telltale = CheckFuzzyResponse (PersonalityNumber, playerID, toChange, posChange, facetObject[0], facetObject[1], facetObject[2], facetObject[3]);

			break;
		// A single positive facet, the mirror of sternness: the negative side is empty and scores
		// 0, so the response follows fantasy alone.
		case "imaginative":
			aLength = 1;
			facetObject = new FacetObjects[aLength];
			for (int i = 0; i < facetObject.Length; i++)
			{
				facetObject[i] = new FacetObjects();
			}
			facetObject[0].fName = "fantasy";
			facetObject[0].fNumber = 1;
			facetObject[0].fValue = myFacets[facetObject[0].fNumber];
			facetObject[0].fCorrelationModifier = wHigh;
			facetObject[0].fElasticity = elastM;
			facetObject[0].fPosNeg = true;

			telltale = CheckFuzzyResponse (PersonalityNumber, playerID, toChange, posChange, facetObject[0]);

			break;
		// Five facets: warmth, greg, assert and pos-emo are positive, and deliberation alone is
		// negative.
		case "talkative":
			aLength = 5;
			facetObject = new FacetObjects[aLength];
			for (int i = 0; i < facetObject.Length; i++)
			{
				facetObject[i] = new FacetObjects();
			}
			facetObject[0].fName = "warmth";
			facetObject[0].fNumber = 13;
			facetObject[0].fValue = myFacets[facetObject[0].fNumber];
			facetObject[0].fCorrelationModifier = wMod;
			facetObject[0].fElasticity = elastL;
			facetObject[0].fPosNeg = true;
			facetObject[1].fName = "greg";
			facetObject[1].fNumber = 14;
			facetObject[1].fValue = myFacets[facetObject[1].fNumber];
			facetObject[1].fCorrelationModifier = wHigh;
			facetObject[1].fElasticity = elastH;
			facetObject[1].fPosNeg = true;
			facetObject[2].fName = "assert";
			facetObject[2].fNumber = 15;
			facetObject[2].fValue = myFacets[facetObject[2].fNumber];
			facetObject[2].fCorrelationModifier = wMod;
			facetObject[2].fElasticity = elastH;
			facetObject[2].fPosNeg = true;
			facetObject[3].fName = "pos-emo";
			facetObject[3].fNumber = 18;
			facetObject[3].fValue = myFacets[facetObject[3].fNumber];
			facetObject[3].fCorrelationModifier = wMod;
			facetObject[3].fElasticity = elastL;
			facetObject[3].fPosNeg = true;
			facetObject[4].fName = "deliberation";
			facetObject[4].fNumber = 12;
			facetObject[4].fValue = myFacets[facetObject[4].fNumber];
			facetObject[4].fCorrelationModifier = wMod;
			facetObject[4].fElasticity = elastH;
			facetObject[4].fPosNeg = false;

			telltale = CheckFuzzyResponse (PersonalityNumber, playerID, toChange, posChange, facetObject[0], facetObject[1], facetObject[2], facetObject[3], facetObject[4]);

			break;
		// Three facets: assert and activity are positive, while vulner is negative.
		case "assertiveness":
			aLength = 3;
			facetObject = new FacetObjects[aLength];
			for (int i = 0; i < facetObject.Length; i++)
			{
				facetObject[i] = new FacetObjects();
			}
			facetObject[0].fName = "vulner";
			facetObject[0].fNumber = 30;
			facetObject[0].fValue = myFacets[facetObject[0].fNumber];
			facetObject[0].fCorrelationModifier = wMod;
			facetObject[0].fElasticity = elastM;
			facetObject[0].fPosNeg = false;
			facetObject[1].fName = "assert";
			facetObject[1].fNumber = 15;
			facetObject[1].fValue = myFacets[facetObject[1].fNumber];
			facetObject[1].fCorrelationModifier = wHigh;
			facetObject[1].fElasticity = elastH;
			facetObject[1].fPosNeg = true;
			facetObject[2].fName = "activity";
			facetObject[2].fNumber = 16;
			facetObject[2].fValue = myFacets[facetObject[2].fNumber];
			facetObject[2].fCorrelationModifier = wMod;
			facetObject[2].fElasticity = elastL;
			facetObject[2].fPosNeg = true;

			telltale = CheckFuzzyResponse (PersonalityNumber, playerID, toChange, posChange, facetObject[0], facetObject[1], facetObject[2]);

			break;
		// All three facets are positive. warmth has full weight in scoring but elastL in the
		// change.
		case "humour":
			aLength = 3;
			facetObject = new FacetObjects[aLength];
			for (int i = 0; i < facetObject.Length; i++)
			{
				facetObject[i] = new FacetObjects();
			}
			facetObject[0].fName = "fantasy";
			facetObject[0].fNumber = 1;
			facetObject[0].fValue = myFacets[facetObject[0].fNumber];
			facetObject[0].fCorrelationModifier = wMod;
			facetObject[0].fElasticity = elastM;
			facetObject[0].fPosNeg = true;
			facetObject[1].fName = "aesthetics";
			facetObject[1].fNumber = 2;
			facetObject[1].fValue = myFacets[facetObject[1].fNumber];
			facetObject[1].fCorrelationModifier = wMod;
			facetObject[1].fElasticity = elastM;
			facetObject[1].fPosNeg = true;
			facetObject[2].fName = "warmth";
			facetObject[2].fNumber = 13;
			facetObject[2].fValue = myFacets[facetObject[2].fNumber];
			facetObject[2].fCorrelationModifier = wHigh;
			facetObject[2].fElasticity = elastL;
			facetObject[2].fPosNeg = true;

			telltale = CheckFuzzyResponse (PersonalityNumber, playerID, toChange, posChange, facetObject[0], facetObject[1], facetObject[2]);

			break;
		// Both facets are positive. ideas has full weight and values has half.
		case "intellectual":
			aLength = 2;
			facetObject = new FacetObjects[aLength];
			for (int i = 0; i < facetObject.Length; i++)
			{
				facetObject[i] = new FacetObjects();
			}
			facetObject[0].fName = "ideas";
			facetObject[0].fNumber = 5;
			facetObject[0].fValue = myFacets[facetObject[0].fNumber];
			facetObject[0].fCorrelationModifier = wHigh;
			facetObject[0].fElasticity = elastM;
			facetObject[0].fPosNeg = true;
			facetObject[1].fName = "values";
			facetObject[1].fNumber = 6;
			facetObject[1].fValue = myFacets[facetObject[1].fNumber];
			facetObject[1].fCorrelationModifier = wMod;
			facetObject[1].fElasticity = elastM;
			facetObject[1].fPosNeg = true;

			telltale = CheckFuzzyResponse (PersonalityNumber, playerID, toChange, posChange, facetObject[0], facetObject[1]);

			break;
		// Three facets: angryhost and order are positive, while modesty is negative.
		case "demanding":
			aLength = 3;
			facetObject = new FacetObjects[aLength];
			for (int i = 0; i < facetObject.Length; i++)
			{
				facetObject[i] = new FacetObjects();
			}
			facetObject[0].fName = "angryhost";
			facetObject[0].fNumber = 26;
			facetObject[0].fValue = myFacets[facetObject[0].fNumber];
			facetObject[0].fCorrelationModifier = wHigh;
			facetObject[0].fElasticity = elastM;
			facetObject[0].fPosNeg = true;
			facetObject[1].fName = "modesty";
			facetObject[1].fNumber = 23;
			facetObject[1].fValue = myFacets[facetObject[1].fNumber];
			facetObject[1].fCorrelationModifier = wMod;
			facetObject[1].fElasticity = elastMH;
			facetObject[1].fPosNeg = false;
			facetObject[2].fName = "order";
			facetObject[2].fNumber = 8;
			facetObject[2].fValue = myFacets[facetObject[2].fNumber];
			facetObject[2].fCorrelationModifier = wMod;
			facetObject[2].fElasticity = elastH;
			facetObject[2].fPosNeg = true;

			telltale = CheckFuzzyResponse (PersonalityNumber, playerID, toChange, posChange, facetObject[0], facetObject[1], facetObject[2]);

			break;
		// All five facets are positive, with achievement and self-discipline at full weight.
		case "productive":
			aLength = 5;
			facetObject = new FacetObjects[aLength];
			for (int i = 0; i < facetObject.Length; i++)
			{
				facetObject[i] = new FacetObjects();
			}
			facetObject[0].fName = "competence";
			facetObject[0].fNumber = 7;
			facetObject[0].fValue = myFacets[facetObject[0].fNumber];
			facetObject[0].fCorrelationModifier = wMod;
			facetObject[0].fElasticity = elastH;
			facetObject[0].fPosNeg = true;
			facetObject[1].fName = "order";
			facetObject[1].fNumber = 8;
			facetObject[1].fValue = myFacets[facetObject[1].fNumber];
			facetObject[1].fCorrelationModifier = wMod;
			facetObject[1].fElasticity = elastH;
			facetObject[1].fPosNeg = true;
			facetObject[2].fName = "dutifulness";
			facetObject[2].fNumber = 9;
			facetObject[2].fValue = myFacets[facetObject[2].fNumber];
			facetObject[2].fCorrelationModifier = wMod;
			facetObject[2].fElasticity = elastH;
			facetObject[2].fPosNeg = true;
			facetObject[3].fName = "achievement";
			facetObject[3].fNumber = 10;
			facetObject[3].fValue = myFacets[facetObject[3].fNumber];
			facetObject[3].fCorrelationModifier = wHigh;
			facetObject[3].fElasticity = elastH;
			facetObject[3].fPosNeg = true;
			facetObject[4].fName = "self-discipline";
			facetObject[4].fNumber = 11;
			facetObject[4].fValue = myFacets[facetObject[4].fNumber];
			facetObject[4].fCorrelationModifier = wHigh;
			facetObject[4].fElasticity = elastH;
			facetObject[4].fPosNeg = true;

			telltale = CheckFuzzyResponse (PersonalityNumber, playerID, toChange, posChange, facetObject[0], facetObject[1], facetObject[2], facetObject[3], facetObject[4]);

			break;
		// A single positive facet at full weight and elasticity, so each positive stimulus moves
		// this player's achievement offset by the whole baseChange.
		case "ambitious":
			aLength = 1;
			facetObject = new FacetObjects[aLength];
			for (int i = 0; i < facetObject.Length; i++)
			{
				facetObject[i] = new FacetObjects();
			}
			facetObject[0].fName = "achievement";
			facetObject[0].fNumber = 10;
			facetObject[0].fValue = myFacets[facetObject[0].fNumber];
			facetObject[0].fCorrelationModifier = wHigh;
			facetObject[0].fElasticity = elastH;
			facetObject[0].fPosNeg = true;

			telltale = CheckFuzzyResponse (PersonalityNumber, playerID, toChange, posChange, facetObject[0]);
			break;
		// All four facets are positive, with order and self-discipline at full weight.
		case "orderly":
			aLength = 4;
			facetObject = new FacetObjects[aLength];
			for (int i = 0; i < facetObject.Length; i++)
			{
				facetObject[i] = new FacetObjects();
			}
			facetObject[0].fName = "competence";
			facetObject[0].fNumber = 7;
			facetObject[0].fValue = myFacets[facetObject[0].fNumber];
			facetObject[0].fCorrelationModifier = wMod;
			facetObject[0].fElasticity = elastH;
			facetObject[0].fPosNeg = true;
			facetObject[1].fName = "order";
			facetObject[1].fNumber = 8;
			facetObject[1].fValue = myFacets[facetObject[1].fNumber];
			facetObject[1].fCorrelationModifier = wHigh;
			facetObject[1].fElasticity = elastH;
			facetObject[1].fPosNeg = true;
			facetObject[2].fName = "achievement";
			facetObject[2].fNumber = 10;
			facetObject[2].fValue = myFacets[facetObject[2].fNumber];
			facetObject[2].fCorrelationModifier = wMod;
			facetObject[2].fElasticity = elastH;
			facetObject[2].fPosNeg = true;
			facetObject[3].fName = "self-discipline";
			facetObject[3].fNumber = 11;
			facetObject[3].fValue = myFacets[facetObject[3].fNumber];
			facetObject[3].fCorrelationModifier = wHigh;
			facetObject[3].fElasticity = elastH;
			facetObject[3].fPosNeg = true;

			telltale = CheckFuzzyResponse (PersonalityNumber, playerID, toChange, posChange, facetObject[0], facetObject[1], facetObject[2], facetObject[3]);
			break;
		// Five facets: values, ideas, aesthetics and fantasy are positive, and anxiety alone is
		// negative.
		case "voteType":
			aLength = 5;
			facetObject = new FacetObjects[aLength];
			for (int i = 0; i < facetObject.Length; i++)
			{
				facetObject[i] = new FacetObjects();
			}
			facetObject[0].fName = "values";
			facetObject[0].fNumber = 6;
			facetObject[0].fValue = myFacets[facetObject[0].fNumber];
			facetObject[0].fCorrelationModifier = wHigh;
			facetObject[0].fElasticity = elastM;
			facetObject[0].fPosNeg = true;
			facetObject[1].fName = "anxiety";
			facetObject[1].fNumber = 25;
			facetObject[1].fValue = myFacets[facetObject[1].fNumber];
			facetObject[1].fCorrelationModifier = wMod;
			facetObject[1].fElasticity = elastM;
			facetObject[1].fPosNeg = false;
			facetObject[2].fName = "ideas";
			facetObject[2].fNumber = 5;
			facetObject[2].fValue = myFacets[facetObject[2].fNumber];
			facetObject[2].fCorrelationModifier = wMod;
			facetObject[2].fElasticity = elastM;
			facetObject[2].fPosNeg = true;
			facetObject[3].fName = "aesthetics";
			facetObject[3].fNumber = 2;
			facetObject[3].fValue = myFacets[facetObject[3].fNumber];
			facetObject[3].fCorrelationModifier = wMod;
			facetObject[3].fElasticity = elastM;
			facetObject[3].fPosNeg = true;
			facetObject[4].fName = "fantasy";
			facetObject[4].fNumber = 1;
			facetObject[4].fValue = myFacets[facetObject[4].fNumber];
			facetObject[4].fCorrelationModifier = wMod;
			facetObject[4].fElasticity = elastM;
			facetObject[4].fPosNeg = true;

			telltale = CheckFuzzyResponse (PersonalityNumber, playerID, toChange, posChange, facetObject[0], facetObject[1], facetObject[2], facetObject[3], facetObject[4]);
			break;
		// Both facets are positive and at full weight. assert changes by 5 per stimulus and
		// pos-emo by 0.75.
		case "willVote":
			aLength = 2;
			facetObject = new FacetObjects[aLength];
			for (int i = 0; i < facetObject.Length; i++)
			{
				facetObject[i] = new FacetObjects();
			}
			facetObject[0].fName = "assert";
			facetObject[0].fNumber = 15;
			facetObject[0].fValue = myFacets[facetObject[0].fNumber];
			facetObject[0].fCorrelationModifier = wHigh;
			facetObject[0].fElasticity = elastH;
			facetObject[0].fPosNeg = true;
			facetObject[1].fName = "pos-emo";
			facetObject[1].fNumber = 18;
			facetObject[1].fValue = myFacets[facetObject[1].fNumber];
			facetObject[1].fCorrelationModifier = wHigh;
			facetObject[1].fElasticity = elastL;
			facetObject[1].fPosNeg = true;
			
			telltale = CheckFuzzyResponse (PersonalityNumber, playerID, toChange, posChange, facetObject[0], facetObject[1]);
			break;
		}
    // -1 when the stimulus matched no case. 0 when flagNoResult was set. Otherwise the 0 to 4 band
    // picked by CheckFuzzyResponse.
    return telltale;
}

static System.Random myRandom = new System.Random();	// one for all: generators made in the same tick give the same numbers

/// <summary>
/// Each facet first gets its offset and own-value change, then is scored from its snapshot value
/// plus the updated offset. The weighted means of both sides are mapped onto five bands, combined
/// pairwise and turned into percentages for a random draw. The result is 0 (freeze) to 4 (hot) by
/// band order, or 0 whenever flagNoResult is set.
/// </summary>
public int CheckFuzzyResponse(int charID, int playerID, bool toChange, bool posChange, params FacetObjects[] facet)
{

    /*
			charID: The character's ID from the database, that determined accessing traits and buffs.
			playerID:	The player's ID number, that determines accessing and changing RPV stats from the database.
			toChange:	From the caller method, this is determined. In some cases it is not a stimulus.  It therefore won't change RPV values.
			posChange:	Determines whether the stimulus increases or decreases the facet values.
		*/

    int telltale = 0;
    float tempValue;
    // positiveTotal adds clamped value × weight and positiveCorr adds the weights, so their
    // quotient is a weighted mean within 0 to fScale. The negative pair works the same way.
    float positiveTotal = 0;
    float positiveCorr = 0;
    float negativeTotal = 0;
    float negativeCorr = 0;
    // Per-side facet counts. Each side's band memberships are later scaled by its count divided by
    // numAll.
    int posLength = 0;
    int negLength = 0;

    // my* hold the positive side's band memberships and have* the negative side's. After
    // ApplyFired the my* values become the final band strengths.
    float myHot = 0;
    float haveHot = 0;
    float myWarm = 0;
    float haveWarm = 0;
    float myNeut = 0;
    float haveNeut = 0;
    float myCold = 0;
    float haveCold = 0;
    float myFreeze = 0;
    float haveFreeze = 0;

    // The denominator for both side shares, so only facets actually passed in count.
    int numAll = facet.Length;

    // These call the characters functions for increasing and decreasing personality facet values
    for (int i = 0; i < numAll; i++)
    {
        // Positive-side facet: a positive stimulus raises it and a negative one lowers it.
        if (facet[i].fPosNeg)
        {
            if (toChange)
            {
                if (posChange)
                {
                    // The player offset moves by the full step and the NPC's own facet by the step
                    // times bkgrndChangeFactor. For kind's trust: 5 × 0.65 × 0.5 = 1.625 on the
                    // offset and 0.1625 on the facet.
                    ChangePlayerValues(facet[i].fNumber, playerID, (baseChange * facet[i].fElasticity * facet[i].fCorrelationModifier));
                    ChangeValues(facet[i].fNumber, (baseChange * facet[i].fElasticity * facet[i].fCorrelationModifier * bkgrndChangeFactor));
                }
                else
                {
                    // A negative stimulus lowers positive-side facets by the same amounts.
                    ChangePlayerValues(facet[i].fNumber, playerID, -(baseChange * facet[i].fElasticity * facet[i].fCorrelationModifier));
                    ChangeValues(facet[i].fNumber, -(baseChange * facet[i].fElasticity * facet[i].fCorrelationModifier * bkgrndChangeFactor));
                }
            }
            // AINoResult stops here: the changes above still apply but nothing is scored.
            if (!flagNoResult)
            {
                // Snapshot facet (0 to 100) plus the offset just updated (-100 to 100), so the sum
                // spans -100 to 200 before clamping. For example, facet 90 with offset 25 gives
                // 115, which is cut to 100.
                tempValue = facet[i].fValue + GetPlayerValues(facet[i].fNumber, playerID);
                if (tempValue > fScale)
                {
                    tempValue = fScale;
                }
                else if (tempValue < 0)
                {
                    tempValue = 0;
                }
                // Weighted by the same correlation modifier that scaled the change, so full-weight
                // facets count twice as much as half-weight ones in the mean.
                positiveTotal += tempValue * facet[i].fCorrelationModifier;
                positiveCorr += facet[i].fCorrelationModifier;
                posLength++;
            }
        }
        // fPosNeg holds one value, so each facet goes through exactly one of these two branches.
        if (!facet[i].fPosNeg)
        {
            if (toChange)
            {
                if (posChange)
                {
                    // Negative-side facets move opposite to the stimulus: a positive stimulus
                    // lowers them, here by the same step sizes as the positive branch.
                    ChangePlayerValues(facet[i].fNumber, playerID, -(baseChange * facet[i].fElasticity * facet[i].fCorrelationModifier));
                    ChangeValues(facet[i].fNumber, -(baseChange * facet[i].fElasticity * facet[i].fCorrelationModifier * bkgrndChangeFactor));
                }
                else
                {
                    ChangePlayerValues(facet[i].fNumber, playerID, (baseChange * facet[i].fElasticity * facet[i].fCorrelationModifier));
                    ChangeValues(facet[i].fNumber, (baseChange * facet[i].fElasticity * facet[i].fCorrelationModifier * bkgrndChangeFactor));
                }
            }
            if (!flagNoResult)
            {
                // Same clamp to 0 to fScale as the positive side, so one extreme offset cannot
                // push the mean outside the band range.
                tempValue = facet[i].fValue + GetPlayerValues(facet[i].fNumber, playerID);
                if (tempValue > fScale)
                {
                    tempValue = fScale;
                }
                else if (tempValue < 0)
                {
                    tempValue = 0;
                }
                // Adds to the negative-side weighted sum that is averaged after the loop.
                negativeTotal += tempValue * facet[i].fCorrelationModifier;
                negativeCorr += facet[i].fCorrelationModifier;
                negLength++;
            }
        }
    }
    // Scoring, band mapping and the random draw run only for AIReturnResult-style calls.
    if (!flagNoResult)
    {
        // Averages the weighted positive and negative facet values, determines the fuzzy logic membership of each, and picks a response weighted by the fired values
        positiveTotal = positiveTotal / positiveCorr;
        negativeTotal = negativeTotal / negativeCorr;
        float posLengthFloat = posLength;
        float negLengthFloat = negLength;
        float totalLengthFloat = numAll;
        // Five bands over 0 to 100 peak at 84, 67, 50, 33 and 16, and each reaches to its
        // neighbours' peaks. Any value falls in at most two bands, and those two memberships sum
        // to 1: value 70 gives hot 3/17 and warm 14/17. Scaling by the side's share makes one
        // side's memberships sum to that share, for example 0.8 in kind.
        myHot = FuzzyRightShoulder(positiveTotal, 84, 67) * (posLengthFloat / totalLengthFloat);
        myWarm = FuzzyTriangle(positiveTotal, 67, 50, 84) * (posLengthFloat / totalLengthFloat);
        myNeut = FuzzyTriangle(positiveTotal, 50, 33, 67) * (posLengthFloat / totalLengthFloat);
        myCold = FuzzyTriangle(positiveTotal, 33, 16, 50) * (posLengthFloat / totalLengthFloat);
        myFreeze = FuzzyLeftShoulder(positiveTotal, 16, 33) * (posLengthFloat / totalLengthFloat);
        // The negative side uses the same five bands with the same bounds, scaled by its own share
        // of the facets.
        haveHot = FuzzyRightShoulder(negativeTotal, 84, 67) * (negLengthFloat / totalLengthFloat);
        haveWarm = FuzzyTriangle(negativeTotal, 67, 50, 84) * (negLengthFloat / totalLengthFloat);
        haveNeut = FuzzyTriangle(negativeTotal, 50, 33, 67) * (negLengthFloat / totalLengthFloat);
        haveCold = FuzzyTriangle(negativeTotal, 33, 16, 50) * (negLengthFloat / totalLengthFloat);
        haveFreeze = FuzzyLeftShoulder(negativeTotal, 16, 33) * (negLengthFloat / totalLengthFloat);

        // ApplyFired keeps the larger value of each pair, matching each positive band with its
        // mirror on the negative side: hot with freeze, warm with cold, neutral with neutral, cold
        // with warm, freeze with hot. A low score on negative-side facets therefore pushes toward
        // hot just as a high positive score does.
        myHot = ApplyFired(myHot, haveFreeze);
        myWarm = ApplyFired(myWarm, haveCold);
        myNeut = ApplyFired(myNeut, haveNeut);
        myCold = ApplyFired(myCold, haveWarm);
        myFreeze = ApplyFired(myFreeze, haveHot);

        // Always above 0 when scored: each side's memberships sum to its share, at least one share
        // is positive, and a sum of pairwise maxima is at least the larger of the two sums.
        // Example, jealousy with vulner 70 and modesty 30: hot max(0.088, 0.088), warm max(0.412,
        // 0.412), the rest 0, so the sum is 0.5.
        float myResponseX = myHot + myWarm + myNeut + myCold + myFreeze;
        // Each ratio is the band's percentage of the sum, so the five add to 100. In the example
        // that gives hot 17.6, warm 82.4 and 0 for the others.
        float myHotRatio = myHot * 100 / myResponseX;
        float myWarmRatio = myWarm * 100 / myResponseX;
        float myNeutRatio = myNeut * 100 / myResponseX;
        float myColdRatio = myCold * 100 / myResponseX;
        float myFreezeRatio = myFreeze * 100 / myResponseX;

        // Optional logging for tests. It runs before the draw and does not affect the result.
        if (myStimReportOn)
        {
            // Stored from freeze to hot, so index i matches the telltale value i would pick.
            float[] thisStimArray = new float[5];
            thisStimArray[0] = myFreezeRatio;
            thisStimArray[1] = myColdRatio;
            thisStimArray[2] = myNeutRatio;
            thisStimArray[3] = myWarmRatio;
            thisStimArray[4] = myHotRatio;

            // GameObject.Find returns null when no object has that name, and the GetComponent call
            // then throws. So reporting needs that object present in the scene.
            GameObject.Find("VarHolder2").GetComponent<TestDataStorage>().AddToLists(myName, responseType, thisStimArray);
        }
        // Next(0, 100) returns an integer from 0 to 99, which is compared against cumulative
        // percentages.
        int myRandNum = myRandom.Next(0, 100);
        telltale = 0;

        // Buckets are the cumulative ratios in the order freeze, cold, neutral, warm, hot, giving
        // 0 to 4. In the jealousy example, rolls 0 to 82 fall under 82.4 and give 3, and rolls 83
        // to 99 give 4. A band with ratio 0 adds nothing to the running sum, so it can never be
        // picked.
        if (myRandNum < myFreezeRatio)
            telltale = 0;
        else if (myRandNum >= myFreezeRatio && myRandNum < myColdRatio + myFreezeRatio)
            telltale++;
        else if (myRandNum >= myColdRatio + myFreezeRatio && myRandNum < myNeutRatio + myColdRatio + myFreezeRatio)
            telltale += 2;
        else if (myRandNum >= (myNeutRatio + myColdRatio + myFreezeRatio) && myRandNum < (myWarmRatio + myNeutRatio + myColdRatio + myFreezeRatio))
            telltale += 3;
        else if (myRandNum >= (myWarmRatio + myNeutRatio + myColdRatio + myFreezeRatio))
            telltale += 4;
    }
    // 0 also covers the flagNoResult path, where no draw takes place.
    return telltale;
}

/**************************************************************************************
 * Functions below determine the slope of the fuzzy logic membership function
 **************************************************************************************/
public float FuzzyRightShoulder(float value, int peak, int lRange) {
    // 0 at or below lRange, rising linearly to 1 at peak and staying 1 above it. With peak 84 and
    // lRange 67, value 75 gives 8/17 ≈ 0.47 and value 90 gives 1.
    float output = 0;
    float slope = 0;
    output = 0;
    // The integer difference is converted for float division. The calls in CheckFuzzyResponse
    // always pass peak above lRange, so slope is positive.
    slope = 1f / (peak - lRange);
    // The strict test gives exactly 0 at lRange, where the warm triangle reaches 1.
    if (value > lRange) {
        if (value < peak)
            output = slope * (value - lRange);
        else
            output = 1;
    }
    return output;
}

public float FuzzyLeftShoulder(float value, int peak, int rRange) {
    // Mirror of the right shoulder: 1 at or below peak, falling linearly to 0 at rRange. The slope
    // is negative, 1/(16 - 33) = -1/17, so value 20 gives -4/17 + 1 ≈ 0.76.
    float output = 0;
    float slope = 0;
    output = 0;
    slope = 1f / (peak - rRange);
    // The strict test gives 0 at rRange, where the cold triangle reaches 1. Values at or below
    // peak fall through to 1.
    if (value < rRange) {
        if (value > peak)
            output = (slope * (value - peak)) + 1;
        else
            output = 1;
    }
    return output;
}

public float FuzzyTriangle(float value, int peak, int lRange, int rRange) {
    // 0 outside the open interval from lRange to rRange, rising to 1 at peak and falling back. The
    // argument order is value, peak, then the two ends. With peak 67, lRange 50 and rRange 84,
    // value 60 gives 10/17 ≈ 0.59 and value 75 gives -8/17 + 1 ≈ 0.53.
    float output = 0;
    float lSlope = 0;
    float rSlope = 0;
    output = 0;
    lSlope = 1f / (peak - lRange);
    // Negative because rRange lies above peak in every call, so adding it on the right of the peak
    // lowers the output from 1.
    rSlope = 1f / (peak - rRange);
    // Strict bounds make both ends 0, exactly where each neighbouring band peaks at 1.
    if ((value > lRange) && (value < rRange)) {
        if (value <= peak) {
            output = lSlope * (value - lRange);
        }
        else {
            output = (rSlope * (value - peak)) + 1;
        }
    }
    return output;
}

/**************************************************************************************
 * This function determines the amount a value reaches the next value in the membership function
 **************************************************************************************/

public float ApplyFired(float antecedent1, float antecedent2) {
    // Fuzzy OR taken as the maximum. When both inputs are equal the second is returned, which has
    // the same value.
    if (antecedent1 > antecedent2)
        return antecedent1;
    else
        return antecedent2;
}

/**************************************************************************************
 * These functions change current facet relationship values between the character and
 *			player. Values are clamped to their allowed range.
 **************************************************************************************/

public void ChangePlayerValues(int idFacet, int idPlayer, float amount)
{
    // Linear search of row 0 for the player ID. There is no break, so if an ID appeared twice the
    // last matching column would be used. If none matches, foundIdx stays -1 and the array access
    // below throws IndexOutOfRangeException.
    int foundIdx = -1;
    // Doing a search of the player ID's in the array since they're now loaded from the db as indices are different vs hard-coded players
    for (int i = 0; i < numPlayers; ++i)
    {
        if (myPlayerValues[0, i] == idPlayer)
        {
            foundIdx = i;
        }
    }
    // Clamped to -100 up to fScale, wider than the 0 to fScale facet range, so an offset can
    // cancel a facet's full value in the scoring sum. idFacet must be 1 to 30; 0 would overwrite
    // the player ID stored in row 0.
    myPlayerValues[idFacet, foundIdx] += amount;
    if (myPlayerValues [idFacet, foundIdx] > fScale) {
        myPlayerValues [idFacet, foundIdx] = fScale;
    } else if (myPlayerValues [idFacet, foundIdx] < -100) {
        myPlayerValues [idFacet, foundIdx] = -100;
    }
}

public void ChangeValues(int idFacet, float amount)
{
    /*
			idFacet: This is the facet of the character that is being accessed.
			amount: these are the default average values that will be applied by the fuzzy numbers later. 
		*/
    myFacets [idFacet] += amount;
    // Adds to the NPC's own facet and clamps it to 0 to fScale. An idFacet outside 0 to 30 makes
    // the array access throw.
    if (myFacets [idFacet] > fScale) {
        myFacets [idFacet] = fScale;
    } else if (myFacets [idFacet] < 0) {
        myFacets [idFacet] = 0;
    }
}

/// <summary>
/// Same search and the same -1 failure as ChangePlayerValues. Returns an offset between -100 and
/// 100 for facet rows 1 to 30.
/// </summary>
public float GetPlayerValues(int idFacet, int PlayerID)
{
    // Build 18 change - now player ID is in the player ID array, so we need to look for the current idx
    int foundIdx = -1;
    for (int i = 0; i < numPlayers; ++i)
    {
        if (myPlayerValues[0, i] == PlayerID)
        {
            foundIdx = i;
        }
    }
    return myPlayerValues [idFacet, foundIdx];
}

/// <summary>
/// Writes facets 1 to 30 to the Unity log and skips slot 0, which is not a facet.
/// </summary>
public void ShowFacetValues()
{
    for (int i = 1; i < myFacets.Length; i++) { // Build 18.0 change - facets start now at 1.
     	Debug.Log("Facet " + i + ": " + myFacets[i]);
        }
}

public void ReturnStimReport(bool stimReportOn)
{
    // Turns on or off the per-stimulus ratio report sent to TestDataStorage during scoring.
    myStimReportOn = stimReportOn;
}
}
