using System;

namespace TaiPE_Lib
{
    public class AIClientInterface
    {
        #region DECLARATIONS
        /// <summary>
        /// Set true by AINoResult and false by AIReturnResult, and read by CheckFuzzyResponse to
        /// decide whether to score. A direct call to LookUpStimulus leaves it as the last entry
        /// point set it, which is false before either has run.
        /// </summary>
        private bool flagNoResult = false;

        // Set here so I can alter their values in one part rather than several times in the code. //
        private const float wMod       = 0.5f;
        /// <summary>
        /// wMod, wModHigh and wHigh (0.5, 0.75, 1.0) are correlation modifiers. Each one is a
        /// facet's weight in its side's average and also a factor in the size of its change. wMod
        /// and wHigh are used as elasticities as well in many of the stimulus cases.
        /// </summary>
        private const float wModHigh   = 0.75f;
        private const float wHigh      = 1.0f;
        /// <summary>
        /// Serves as the clamp ceiling for base plus player values, and as the percentage base for
        /// the band sizes and for the history match test.
        /// </summary>
        private const float fScale     = 100.0f; // This is the scale of the facet values //
        /// <summary>
        /// Elasticities scale only how far a facet moves per call, not its weight in the score. A
        /// facet with elastL moves 0.15 of the step that a facet with elasticity 1.0 would move.
        /// </summary>
        private const float elastH     = 1.0f;
        private const float elastMH    = 0.65f; // medium-high
        private const float elastM     = 0.5f;
        private const float elastL     = 0.15f;
        /// <summary>
        /// Step size shared by every facet change: player change = baseChange × elasticity ×
        /// modifier, which gives 5 × 1.0 × 1.0 = 5 for the strongest facets. It can be replaced
        /// through ChangeBaseChange.
        /// </summary>
        private float baseChange       = 5.0f;
        /// <summary>
        /// Fraction of each player change that is also applied to the background value in
        /// tblValues. At 0.1, a player change of 5 moves the background by 0.5.
        /// </summary>
        private float bkgrndChangeFactor = 0.1f;
        private static Random rand = new Random(); // one for all: generators made in the same tick give the same numbers //
        // This is the array of facets we are going to use //
        private FacetObjects[] facetObject;

        /// <summary>
        /// Null until Init runs, and every database-backed member dereferences it.
        /// </summary>
        private SQLiteDatabase myDB;
        /// <summary>
        /// Set to the facet count of the stimulus being looked up. The array built from it has that
        /// size and is replaced by the next recognised lookup.
        /// </summary>
        private int aLength;
        /// <summary>
        /// Holds the last stimulus passed to LookUpStimulus, whether or not it was recognised.
        /// </summary>
        private string responseType;
        #endregion

        #region INTERFACE_FUNCTIONS
        /// <summary>
        /// Must run before any other member that touches the database, because myDB is created
        /// here.
        /// </summary>
        public void Init()
        {
            myDB = new SQLiteDatabase();
            myDB.Init();
        }

        // the holder's quit closes the database connection //
        public void OnApplicationQuit()
        {
            // Calling this before Init dereferences a null myDB.
            myDB.OnApplicationQuit();
        }

        /// <summary>
        /// Replaces the step used by every later change. Setting 10 makes kind's warmth move 10 per
        /// call instead of 5. A negative value would flip the direction of every change, because
        /// each change formula multiplies by it.
        /// </summary>
        public void ChangeBaseChange(float amount)
        {
            baseChange = amount;
        }

        /// <summary>
        /// Scales the background share of every later change. With 0.2, a player change of 5 moves
        /// the background by 1.0; with 0, zero deltas are passed to the background writes.
        /// </summary>
        public void ChangeBkgrndChange(float amount)
        {
            bkgrndChangeFactor = amount;
        }

        /// <summary>
        /// Returns the current step, which is 5 unless ChangeBaseChange has replaced it.
        /// </summary>
        public float GetBaseChange()
        {
            return baseChange;
        }

        /// <summary>
        /// Resolves a character number to its name through the database.
        /// </summary>
        public string QueryName(int personNum)
        {
            return myDB.DoQueryName(personNum);
        }

        public void SetPlayerName(string playerName)
        {
            myDB.SetPlayerName(playerName);
        }

        public void resetPersonalities()
        {
            myDB.ResetPersonalitiesAll();
        }

        public void resetPlayerEffects()
        {
            myDB.ResetPlayerEffects();
        }

        /// <summary>
        /// Runs the same query LookUpStimulus uses for fValue, so it returns the background value
        /// only, without the player offset that CheckFuzzyResponse adds. Its arguments are facetID
        /// then charID, the reverse of GetPlayerValue.
        /// </summary>
        public float GetFacetValue(int facetID, int charID)
        {
            return myDB.DoQueryValues("tblValues", "idChar", charID, "idFacet", facetID, "value");
        }

        public int GetCharacterID(string charName)
        {
            return myDB.GetCharacterID(charName);
        }

        /// <summary>
        /// Same name-to-ID resolution that AIReturnResult applies to its playerName argument.
        /// </summary>
        public int GetPlayerID(string charName)
        {
            return myDB.GetPlayerID(charName);
        }

        /// <summary>
        /// The player count is taken as the row count of tblPlayers.
        /// </summary>
        public int GetNumPlayers()
        {
            return myDB.NumRows("tblPlayers");
        }

        public int[] GetAllPlrIds()
        {
            return myDB.GetAllPlayerIDs();
        }

        public string[] GetAllPlrNames()
        {
            return myDB.GetAllPlayerNames();
        }

        /// <summary>
        /// Reads the player offset that CheckFuzzyResponse adds to the background value before
        /// clamping. It takes charID first and facetID second.
        /// </summary>
        public float GetPlayerValue(int charID, int facetID, int playerID)
        {
            return myDB.GetPlayerValues("tblPlayerValues", charID, facetID, playerID);
        }

        public string GetResponseType(int i)
        {
            return myDB.GetResponseType(i);
        }

        /// <summary>
        /// Generic row count; the table name is passed to the database unchanged.
        /// </summary>
        public int NumRows(string tableName)
        {
            return myDB.NumRows(tableName);
        }
        #endregion

        #region MAIN_FUNCTIONS
        /// <summary>
        /// Main entry point: resolves both names to IDs, records the stimulus when toChange is
        /// true, then looks it up with posChange true. Returns the band 0 to 4, or −1 when the
        /// stimulus matches no case. With toChange false it gives a score without recording
        /// anything or changing any facet.
        /// </summary>
        public int AIReturnResult(string characterName, string playerName, string stimulus, bool toChange = true)
        {
            // Must be cleared here because AINoResult leaves it true. Without this, a call after
            // AINoResult would change facets but return 0 without scoring.
            flagNoResult = false;
            int characterID = myDB.GetCharacterID(characterName);
            int playerID = myDB.GetPlayerID(playerName);

            if (toChange)
            {
                // Written before the lookup, so an unrecognised stimulus is still recorded even
                // though it changes no facet.
                myDB.WritePlayerInteractions(playerID, characterID, stimulus);
            }
            // The final true is posChange, so this entry point only moves facets in the stimulus's
            // own direction.
            return LookUpStimulus(characterID, playerID, stimulus, toChange, true);

        }

        /// <summary>
        /// Changes facets without scoring. Both names are resolved, the interaction is written
        /// unconditionally, and the lookup runs with toChange true and the caller's direction.
        /// Nothing is returned.
        /// </summary>
        public void AINoResult(string characterName, string playerName, string stimulus, bool posChange = true)
        {

            // Makes CheckFuzzyResponse skip the averaging and the random draw. The flag stays set
            // until AIReturnResult clears it.
            flagNoResult = true;
            int characterID = myDB.GetCharacterID(characterName);
            int playerID = myDB.GetPlayerID(playerName);
            // Unlike AIReturnResult, this writes the interaction without any toChange condition.
            myDB.WritePlayerInteractions(playerID, characterID, stimulus);
            // The returned value, 0 or −1 for an unknown stimulus, is discarded.
            LookUpStimulus(characterID, playerID, stimulus, true, posChange);
        }

        /// <summary>
        /// Maps a stimulus word to its facet list and scores it through CheckFuzzyResponse. The
        /// string match is exact and case-sensitive. Unknown words fall through the switch and
        /// return −1 without any facet read or write. Callers may pass IDs here directly, in which
        /// case flagNoResult keeps whatever value the last entry point set.
        /// </summary>
        public int LookUpStimulus(int PersonalityNumber, int playerID, string stimulus, bool toChange = true, bool posChange = true)
        {
            // Written before the switch, so an unrecognised stimulus still replaces the stored
            // value.
            responseType = stimulus; // Store stimulus for printing purposes
            // Stays −1 only when no case matches.
            int result = -1;
            switch (stimulus)
            {
                // Five facets: warmth, feelings, trust and altruism rise with this stimulus and
                // angryhost falls, so CheckFuzzyResponse scales positive memberships by 4/5 and
                // negative ones by 1/5. At the default baseChange of 5, the player-value steps are
                // warmth 5 × 1.0 × 1.0 = 5, altruism 3.25, angryhost 2.5, trust 1.625 and feelings
                // 1.25.
                case "kind":
                    {
                        aLength = 5;
                        // Each case replaces the shared facetObject field with a new array of
                        // aLength elements. The array is built and consumed within this call; an
                        // unrecognised stimulus leaves the previous array in place.
                        facetObject = new FacetObjects[aLength];
                        for (int i = 0; i < facetObject.Length; i++)
                        { facetObject[i] = new FacetObjects(); }

                        facetObject[0].fName = "warmth";
                        facetObject[0].fNumber = (int)values.warmth;
                        // The background value is fetched from tblValues before CheckFuzzyResponse
                        // writes this stimulus's background change, so the score adds the player
                        // offset to the pre-change background value. Every facet in every case
                        // repeats this fetch pattern.
                        facetObject[0].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.warmth, "value");
                        // A modifier of 1.0 gives warmth full weight in the positive average.
                        // Together with elastH, it gives warmth the largest change this stimulus
                        // makes.
                        facetObject[0].fCorrelationModifier = wHigh;
                        facetObject[0].fElasticity = elastH;
                        facetObject[0].fPosNeg = true;

                        facetObject[1].fName = "feelings";
                        facetObject[1].fNumber = (int)values.feelings;
                        facetObject[1].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.feelings, "value");
                        facetObject[1].fCorrelationModifier = wMod;
                        facetObject[1].fElasticity = elastM;
                        facetObject[1].fPosNeg = true;

                        facetObject[2].fName = "trust";
                        facetObject[2].fNumber = (int)values.trust;
                        facetObject[2].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.trust, "value");
                        facetObject[2].fCorrelationModifier = wMod;
                        facetObject[2].fElasticity = elastMH;
                        facetObject[2].fPosNeg = true;

                        facetObject[3].fName = "altruism";
                        facetObject[3].fNumber = (int)values.altruism;
                        facetObject[3].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.altruism, "value");
                        facetObject[3].fCorrelationModifier = wHigh;
                        facetObject[3].fElasticity = elastMH;
                        facetObject[3].fPosNeg = true;

                        facetObject[4].fName = "angryhost";
                        facetObject[4].fNumber = (int)values.angryhost;
                        facetObject[4].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.angryhost, "value");
                        facetObject[4].fCorrelationModifier = wHigh;
                        facetObject[4].fElasticity = elastM;
                        // fPosNeg false puts angryhost on the falling side: a positive reaction
                        // lowers it, and a high angryhost value feeds the low result bands.
                        facetObject[4].fPosNeg = false;

                        // Facets are passed as params in array order. The order only sets the
                        // sequence of database writes, because the score sums each sign
                        // separately.
                        result = CheckFuzzyResponse(PersonalityNumber, playerID, toChange, posChange, facetObject[0], facetObject[1], facetObject[2], facetObject[3], facetObject[4]);
                        break;
                    }
                // Seven facets: warmth, assert, pos-emo and greg rise, and anxiety, scons and
                // depression fall, giving shares of 4/7 and 3/7. Positive weights sum to 1 + 0.75
                // + 0.5 + 1 = 3.25 and negative ones to 0.5 + 0.75 + 0.5 = 1.75; these are the
                // divisors of the two averages. Steps at baseChange 5: warmth and greg 5, scons
                // 1.875, anxiety and depression 1.25, assert 0.5625, pos-emo 0.375.
                case "gregarious":
                    {
                        aLength = 7;
                        facetObject = new FacetObjects[aLength];
                        for (int i = 0; i < facetObject.Length; i++)
                        { facetObject[i] = new FacetObjects(); }

                        facetObject[0].fName = "warmth";
                        facetObject[0].fNumber = (int)values.warmth;
                        facetObject[0].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.warmth, "value");
                        facetObject[0].fCorrelationModifier = wHigh;
                        // Elasticity here uses wHigh and wMod rather than elastH and elastM. The
                        // values match (1.0 and 0.5), but editing one set of constants would no
                        // longer change facets that use the other.
                        facetObject[0].fElasticity = wHigh;
                        facetObject[0].fPosNeg = true;

                        facetObject[1].fName = "anxiety";
                        facetObject[1].fNumber = (int)values.anxiety;
                        facetObject[1].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.anxiety, "value");
                        facetObject[1].fCorrelationModifier = wMod;
                        facetObject[1].fElasticity = wMod;
                        facetObject[1].fPosNeg = false;

                        facetObject[2].fName = "scons";
                        facetObject[2].fNumber = (int)values.scons;
                        facetObject[2].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.scons, "value");
                        // wModHigh (0.75) appears only in this case, on scons and assert.
                        facetObject[2].fCorrelationModifier = wModHigh;
                        facetObject[2].fElasticity = wMod;
                        facetObject[2].fPosNeg = false;

                        facetObject[3].fName = "assert";
                        facetObject[3].fNumber = (int)values.assert;
                        facetObject[3].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.assert, "value");
                        facetObject[3].fCorrelationModifier = wModHigh;
                        facetObject[3].fElasticity = elastL;
                        facetObject[3].fPosNeg = true;

                        facetObject[4].fName = "depression";
                        facetObject[4].fNumber = (int)values.depression;
                        facetObject[4].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.depression, "value");
                        facetObject[4].fCorrelationModifier = wMod;
                        facetObject[4].fElasticity = wMod;
                        facetObject[4].fPosNeg = false;

                        facetObject[5].fName = "pos-emo";
                        facetObject[5].fNumber = (int)values.posemo;
                        facetObject[5].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.posemo, "value");
                        facetObject[5].fCorrelationModifier = wMod;
                        facetObject[5].fElasticity = elastL;
                        facetObject[5].fPosNeg = true;

                        facetObject[6].fName = "greg";
                        facetObject[6].fNumber = (int)values.greg;
                        facetObject[6].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.greg, "value");
                        facetObject[6].fCorrelationModifier = wHigh;
                        facetObject[6].fElasticity = wHigh;
                        facetObject[6].fPosNeg = true;

                        result = CheckFuzzyResponse(PersonalityNumber, playerID, toChange, posChange, facetObject[0], facetObject[1], facetObject[2], facetObject[3], facetObject[4], facetObject[5], facetObject[6]);
                        break;
                    }
                // Seven facets: scons, assert, angryhost and straightfwd rise, and warmth, anxiety
                // and greg fall, giving shares of 4/7 and 3/7. Steps at baseChange 5: warmth 5,
                // angryhost and greg 2.5, straightfwd 1.625, scons and anxiety 1.25, assert 0.75.
                case "annoying":
                    {
                        aLength = 7;
                        facetObject = new FacetObjects[aLength];
                        for (int i = 0; i < facetObject.Length; i++)
                        { facetObject[i] = new FacetObjects(); }

                        facetObject[0].fName = "warmth";
                        facetObject[0].fNumber = (int)values.warmth;
                        facetObject[0].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.warmth, "value");
                        facetObject[0].fCorrelationModifier = wHigh;
                        facetObject[0].fElasticity = wHigh;
                        // Warmth falls with this stimulus at full weight, so a character's high
                        // warmth feeds the low result bands.
                        facetObject[0].fPosNeg = false;

                        facetObject[1].fName = "anxiety";
                        facetObject[1].fNumber = (int)values.anxiety;
                        facetObject[1].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.anxiety, "value");
                        facetObject[1].fCorrelationModifier = wMod;
                        facetObject[1].fElasticity = wMod;
                        facetObject[1].fPosNeg = false;

                        facetObject[2].fName = "scons";
                        facetObject[2].fNumber = (int)values.scons;
                        facetObject[2].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.scons, "value");
                        facetObject[2].fCorrelationModifier = wMod;
                        facetObject[2].fElasticity = wMod;
                        facetObject[2].fPosNeg = true;

                        facetObject[3].fName = "assert";
                        facetObject[3].fNumber = (int)values.assert;
                        facetObject[3].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.assert, "value");
                        facetObject[3].fCorrelationModifier = wHigh;
                        facetObject[3].fElasticity = elastL;
                        facetObject[3].fPosNeg = true;

                        facetObject[4].fName = "angryhost";
                        facetObject[4].fNumber = (int)values.angryhost;
                        facetObject[4].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.angryhost, "value");
                        facetObject[4].fCorrelationModifier = wHigh;
                        facetObject[4].fElasticity = wMod;
                        facetObject[4].fPosNeg = true;

                        facetObject[5].fName = "straightfwd";
                        facetObject[5].fNumber = (int)values.straightfwd;
                        facetObject[5].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.straightfwd, "value");
                        facetObject[5].fCorrelationModifier = wMod;
                        facetObject[5].fElasticity = elastMH;
                        facetObject[5].fPosNeg = true;

                        facetObject[6].fName = "greg";
                        facetObject[6].fNumber = (int)values.greg;
                        facetObject[6].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.greg, "value");
                        facetObject[6].fCorrelationModifier = wMod;
                        facetObject[6].fElasticity = wHigh;
                        facetObject[6].fPosNeg = false;

                        result = CheckFuzzyResponse(PersonalityNumber, playerID, toChange, posChange, facetObject[0], facetObject[1], facetObject[2], facetObject[3], facetObject[4], facetObject[5], facetObject[6]);
                        break;
                    }
                // The largest list, with ten facets. scons, angryhost and assert rise and the
                // other seven fall, so negative memberships carry a 0.7 share against 0.3 for the
                // positive side. Steps at baseChange 5: warmth, anxiety, depression, angryhost and
                // greg 2.5; trust and compliance 1.625; scons and vulner 1.25; assert 0.75.
                case "intimidating":
                    {
                        aLength = 10;
                        facetObject = new FacetObjects[aLength];
                        for (int i = 0; i < facetObject.Length; i++)
                        { facetObject[i] = new FacetObjects(); }

                        facetObject[0].fName = "warmth";
                        facetObject[0].fNumber = (int)values.warmth;
                        facetObject[0].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.warmth, "value");
                        facetObject[0].fCorrelationModifier = wMod;
                        facetObject[0].fElasticity = wHigh;
                        facetObject[0].fPosNeg = false;

                        facetObject[1].fName = "anxiety";
                        facetObject[1].fNumber = (int)values.anxiety;
                        facetObject[1].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.anxiety, "value");
                        facetObject[1].fCorrelationModifier = wHigh;
                        facetObject[1].fElasticity = wMod;
                        facetObject[1].fPosNeg = false;

                        facetObject[2].fName = "scons";
                        facetObject[2].fNumber = (int)values.scons;
                        facetObject[2].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.scons, "value");
                        facetObject[2].fCorrelationModifier = wMod;
                        facetObject[2].fElasticity = wMod;
                        facetObject[2].fPosNeg = true;

                        facetObject[3].fName = "depression";
                        facetObject[3].fNumber = (int)values.depression;
                        facetObject[3].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.depression, "value");
                        facetObject[3].fCorrelationModifier = wHigh;
                        facetObject[3].fElasticity = wMod;
                        facetObject[3].fPosNeg = false;

                        facetObject[4].fName = "angryhost";
                        facetObject[4].fNumber = (int)values.angryhost;
                        facetObject[4].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.angryhost, "value");
                        facetObject[4].fCorrelationModifier = wHigh;
                        facetObject[4].fElasticity = wMod;
                        facetObject[4].fPosNeg = true;

                        facetObject[5].fName = "vulner";
                        facetObject[5].fNumber = (int)values.vulner;
                        facetObject[5].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.vulner, "value");
                        facetObject[5].fCorrelationModifier = wMod;
                        facetObject[5].fElasticity = wMod;
                        facetObject[5].fPosNeg = false;

                        facetObject[6].fName = "greg";
                        facetObject[6].fNumber = (int)values.greg;
                        facetObject[6].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.greg, "value");
                        facetObject[6].fCorrelationModifier = wMod;
                        facetObject[6].fElasticity = wHigh;
                        facetObject[6].fPosNeg = false;

                        facetObject[7].fName = "assert";
                        facetObject[7].fNumber = (int)values.assert;
                        facetObject[7].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.assert, "value");
                        facetObject[7].fCorrelationModifier = wHigh;
                        facetObject[7].fElasticity = elastL;
                        facetObject[7].fPosNeg = true;

                        facetObject[8].fName = "trust";
                        facetObject[8].fNumber = (int)values.trust;
                        facetObject[8].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.trust, "value");
                        facetObject[8].fCorrelationModifier = wMod;
                        facetObject[8].fElasticity = elastMH;
                        facetObject[8].fPosNeg = false;

                        facetObject[9].fName = "compliance";
                        facetObject[9].fNumber = (int)values.compliance;
                        facetObject[9].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.compliance, "value");
                        facetObject[9].fCorrelationModifier = wMod;
                        facetObject[9].fElasticity = elastMH;
                        facetObject[9].fPosNeg = false;

                        result = CheckFuzzyResponse(PersonalityNumber, playerID, toChange, posChange, facetObject[0], facetObject[1], facetObject[2], facetObject[3], facetObject[4], facetObject[5], facetObject[6], facetObject[7], facetObject[8], facetObject[9]);
                        break;
                    }
                // Six facets split evenly: depression, impulsive and vulner rise, and activity,
                // pos-emo and feelings fall, so each side gets a 0.5 share. The positive average
                // weights its facets 1 : 1 : 0.5, and the negative one weights them equally.
                // Steps: depression and impulsive 2.5, vulner and feelings 1.25, activity and
                // pos-emo 0.375.
                case "sadness":
                    {
                        aLength = 6;
                        facetObject = new FacetObjects[aLength];
                        for (int i = 0; i < facetObject.Length; i++)
                        { facetObject[i] = new FacetObjects(); }

                        facetObject[0].fName = "depression";
                        facetObject[0].fNumber = (int)values.depression;
                        facetObject[0].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.depression, "value");
                        facetObject[0].fCorrelationModifier = wHigh;
                        facetObject[0].fElasticity = wMod;
                        facetObject[0].fPosNeg = true;

                        facetObject[1].fName = "impulsive";
                        facetObject[1].fNumber = (int)values.impulsive;
                        facetObject[1].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.impulsive, "value");
                        facetObject[1].fCorrelationModifier = wHigh;
                        facetObject[1].fElasticity = wMod;
                        facetObject[1].fPosNeg = true;

                        facetObject[2].fName = "vulner";
                        facetObject[2].fNumber = (int)values.vulner;
                        facetObject[2].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.vulner, "value");
                        facetObject[2].fCorrelationModifier = wMod;
                        facetObject[2].fElasticity = wMod;
                        facetObject[2].fPosNeg = true;

                        facetObject[3].fName = "activity";
                        facetObject[3].fNumber = (int)values.activity;
                        facetObject[3].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.activity, "value");
                        facetObject[3].fCorrelationModifier = wMod;
                        facetObject[3].fElasticity = elastL;
                        facetObject[3].fPosNeg = false;

                        facetObject[4].fName = "pos-emo";
                        facetObject[4].fNumber = (int)values.posemo;
                        facetObject[4].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.posemo, "value");
                        facetObject[4].fCorrelationModifier = wMod;
                        facetObject[4].fElasticity = elastL;
                        facetObject[4].fPosNeg = false;

                        facetObject[5].fName = "feelings";
                        facetObject[5].fNumber = (int)values.feelings;
                        facetObject[5].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.feelings, "value");
                        facetObject[5].fCorrelationModifier = wMod;
                        facetObject[5].fElasticity = wMod;
                        facetObject[5].fPosNeg = false;

                        result = CheckFuzzyResponse(PersonalityNumber, playerID, toChange, posChange, facetObject[0], facetObject[1], facetObject[2], facetObject[3], facetObject[4], facetObject[5]);
                        break;
                    }
                // Five facets: greg, pos-emo, feelings and trust rise, and angryhost alone falls,
                // giving shares of 4/5 and 1/5. Steps at baseChange 5: greg 5, feelings 2.5, trust
                // 1.625, angryhost 1.25, pos-emo 0.375.
                case "happiness":
                    {
                        aLength = 5;
                        facetObject = new FacetObjects[aLength];
                        for (int i = 0; i < facetObject.Length; i++)
                        { facetObject[i] = new FacetObjects(); }

                        facetObject[0].fName = "angryhost";
                        facetObject[0].fNumber = (int)values.angryhost;
                        facetObject[0].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.angryhost, "value");
                        facetObject[0].fCorrelationModifier = wMod;
                        facetObject[0].fElasticity = wMod;
                        facetObject[0].fPosNeg = false;

                        facetObject[1].fName = "greg";
                        facetObject[1].fNumber = (int)values.greg;
                        facetObject[1].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.greg, "value");
                        facetObject[1].fCorrelationModifier = wHigh;
                        facetObject[1].fElasticity = wHigh;
                        facetObject[1].fPosNeg = true;

                        facetObject[2].fName = "pos-emo";
                        facetObject[2].fNumber = (int)values.posemo;
                        facetObject[2].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.posemo, "value");
                        facetObject[2].fCorrelationModifier = wMod;
                        facetObject[2].fElasticity = elastL;
                        facetObject[2].fPosNeg = true;

                        facetObject[3].fName = "feelings";
                        facetObject[3].fNumber = (int)values.feelings;
                        facetObject[3].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.feelings, "value");
                        facetObject[3].fCorrelationModifier = wHigh;
                        facetObject[3].fElasticity = wMod;
                        facetObject[3].fPosNeg = true;

                        facetObject[4].fName = "trust";
                        facetObject[4].fNumber = (int)values.trust;
                        facetObject[4].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.trust, "value");
                        facetObject[4].fCorrelationModifier = wMod;
                        facetObject[4].fElasticity = elastMH;
                        facetObject[4].fPosNeg = true;

                        result = CheckFuzzyResponse(PersonalityNumber, playerID, toChange, posChange, facetObject[0], facetObject[1], facetObject[2], facetObject[3], facetObject[4]);
                        break;
                    }
                // Seven facets: angryhost, scons and assert rise, and warmth, pos-emo, trust and
                // compliance fall, giving shares of 3/7 and 4/7. At the default step, assert moves
                // most at 5, then angryhost 2.5, trust and compliance 1.625, scons 1.25, warmth
                // 0.75 and pos-emo 0.375.
                case "anger":
                    {
                        aLength = 7;
                        facetObject = new FacetObjects[aLength];
                        for (int i = 0; i < facetObject.Length; i++)
                        { facetObject[i] = new FacetObjects(); }

                        facetObject[0].fName = "angryhost";
                        facetObject[0].fNumber = (int)values.angryhost;
                        facetObject[0].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.angryhost, "value");
                        facetObject[0].fCorrelationModifier = wHigh;
                        facetObject[0].fElasticity = wMod;
                        facetObject[0].fPosNeg = true;

                        facetObject[1].fName = "scons";
                        facetObject[1].fNumber = (int)values.scons;
                        facetObject[1].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.scons, "value");
                        facetObject[1].fCorrelationModifier = wMod;
                        facetObject[1].fElasticity = wMod;
                        facetObject[1].fPosNeg = true;

                        facetObject[2].fName = "warmth";
                        facetObject[2].fNumber = (int)values.warmth;
                        facetObject[2].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.warmth, "value");
                        facetObject[2].fCorrelationModifier = wHigh;
                        facetObject[2].fElasticity = elastL;
                        facetObject[2].fPosNeg = false;

                        facetObject[3].fName = "assert";
                        facetObject[3].fNumber = (int)values.assert;
                        facetObject[3].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.assert, "value");
                        facetObject[3].fCorrelationModifier = wHigh;
                        facetObject[3].fElasticity = wHigh;
                        facetObject[3].fPosNeg = true;

                        facetObject[4].fName = "pos-emo";
                        facetObject[4].fNumber = (int)values.posemo;
                        facetObject[4].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.posemo, "value");
                        facetObject[4].fCorrelationModifier = wMod;
                        facetObject[4].fElasticity = elastL;
                        facetObject[4].fPosNeg = false;

                        facetObject[5].fName = "trust";
                        facetObject[5].fNumber = (int)values.trust;
                        facetObject[5].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.trust, "value");
                        facetObject[5].fCorrelationModifier = wMod;
                        facetObject[5].fElasticity = elastMH;
                        facetObject[5].fPosNeg = false;

                        facetObject[6].fName = "compliance";
                        facetObject[6].fNumber = (int)values.compliance;
                        facetObject[6].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.compliance, "value");
                        facetObject[6].fCorrelationModifier = wMod;
                        facetObject[6].fElasticity = elastMH;
                        facetObject[6].fPosNeg = false;

                        result = CheckFuzzyResponse(PersonalityNumber, playerID, toChange, posChange, facetObject[0], facetObject[1], facetObject[2], facetObject[3], facetObject[4], facetObject[5], facetObject[6]);
                        break;
                    }
                // One falling facet, greg, and no rising one. The positive average is 0/0 and its
                // memberships come out 0, so each pair takes greg's membership. A greg value at or
                // below 16 puts all the weight on result 4, and one at or above 84 puts all of it
                // on result 0. Greg moves 5 × 1.0 × 0.5 = 2.5 per call.
                case "sternness":
                    {
                        aLength = 1;
                        facetObject = new FacetObjects[aLength];
                        for (int i = 0; i < facetObject.Length; i++)
                        { facetObject[i] = new FacetObjects(); }

                        facetObject[0].fName = "greg";
                        facetObject[0].fNumber = (int)values.greg;
                        facetObject[0].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.greg, "value");
                        facetObject[0].fCorrelationModifier = wMod;
                        facetObject[0].fElasticity = wHigh;
                        facetObject[0].fPosNeg = false;

                        result = CheckFuzzyResponse(PersonalityNumber, playerID, toChange, posChange, facetObject[0]);
                        break;
                    }
                // Two facets, vulner rising and modesty falling, each with a 0.5 share. Worked
                // case: vulner at 75 and modesty at 20 give great 0.382 and mod 0.265, which
                // normalise to 59.1% and 40.9%. Draws 0–40 then return 3 and draws 41–99 return 4.
                // Steps: vulner 2.5, modesty 3.25.
                case "jealousy":
                    {
                        aLength = 2;
                        facetObject = new FacetObjects[aLength];
                        for (int i = 0; i < facetObject.Length; i++)
                        { facetObject[i] = new FacetObjects(); }

                        facetObject[0].fName = "vulner";
                        facetObject[0].fNumber = (int)values.vulner;
                        facetObject[0].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.vulner, "value");
                        facetObject[0].fCorrelationModifier = wHigh;
                        facetObject[0].fElasticity = wMod;
                        facetObject[0].fPosNeg = true;

                        facetObject[1].fName = "modesty";
                        facetObject[1].fNumber = (int)values.modesty;
                        facetObject[1].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.modesty, "value");
                        facetObject[1].fCorrelationModifier = wHigh;
                        facetObject[1].fElasticity = elastMH;
                        facetObject[1].fPosNeg = false;

                        result = CheckFuzzyResponse(PersonalityNumber, playerID, toChange, posChange, facetObject[0], facetObject[1]);
                        break;
                    }
                // Four facets: anxiety, depression and vulner rise, and assert falls, giving
                // shares of 3/4 and 1/4. The positive average weights anxiety at 1.0 against 0.5
                // for each of the other two. Steps: assert 5, anxiety 2.5, depression and vulner
                // 1.25.
                case "anxiety":
                    {
                        aLength = 4;
                        facetObject = new FacetObjects[aLength];
                        for (int i = 0; i < facetObject.Length; i++)
                        { facetObject[i] = new FacetObjects(); }

                        facetObject[0].fName = "anxiety";
                        facetObject[0].fNumber = (int)values.anxiety;
                        facetObject[0].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.anxiety, "value");
                        facetObject[0].fCorrelationModifier = wHigh;
                        facetObject[0].fElasticity = wMod;
                        facetObject[0].fPosNeg = true;

                        facetObject[1].fName = "depression";
                        facetObject[1].fNumber = (int)values.depression;
                        facetObject[1].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.depression, "value");
                        facetObject[1].fCorrelationModifier = wMod;
                        facetObject[1].fElasticity = wMod;
                        facetObject[1].fPosNeg = true;

                        facetObject[2].fName = "vulner";
                        facetObject[2].fNumber = (int)values.vulner;
                        facetObject[2].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.vulner, "value");
                        facetObject[2].fCorrelationModifier = wMod;
                        facetObject[2].fElasticity = wMod;
                        facetObject[2].fPosNeg = true;

                        facetObject[3].fName = "assert";
                        facetObject[3].fNumber = (int)values.assert;
                        facetObject[3].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.assert, "value");
                        facetObject[3].fCorrelationModifier = wHigh;
                        facetObject[3].fElasticity = wHigh;
                        facetObject[3].fPosNeg = false;

                        result = CheckFuzzyResponse(PersonalityNumber, playerID, toChange, posChange, facetObject[0], facetObject[1], facetObject[2], facetObject[3]);
                        break;
                    }
                // Six facets: assert and activity rise, and order, dutifulness, self-discipline
                // and deliberation fall, giving shares of 2/6 and 4/6. All four falling facets
                // have elasticity 1.0, so at baseChange 5 dutifulness moves 5 and the other three
                // 2.5, while assert moves 5 and activity 0.75.
                case "impulsive":
                    {
                        aLength = 6;
                        facetObject = new FacetObjects[aLength];
                        for (int i = 0; i < facetObject.Length; i++)
                        { facetObject[i] = new FacetObjects(); }

                        facetObject[0].fName = "assert";
                        facetObject[0].fNumber = (int)values.assert;
                        facetObject[0].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.assert, "value");
                        facetObject[0].fCorrelationModifier = wHigh;
                        facetObject[0].fElasticity = wHigh;
                        facetObject[0].fPosNeg = true;

                        facetObject[1].fName = "activity";
                        facetObject[1].fNumber = (int)values.activity;
                        facetObject[1].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.activity, "value");
                        facetObject[1].fCorrelationModifier = wHigh;
                        facetObject[1].fElasticity = elastL;
                        facetObject[1].fPosNeg = true;

                        facetObject[2].fName = "order";
                        facetObject[2].fNumber = (int)values.order;
                        facetObject[2].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.order, "value");
                        facetObject[2].fCorrelationModifier = wMod;
                        facetObject[2].fElasticity = wHigh;
                        facetObject[2].fPosNeg = false;

                        facetObject[3].fName = "dutifulness";
                        facetObject[3].fNumber = (int)values.dutifulness;
                        facetObject[3].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.dutifulness, "value");
                        facetObject[3].fCorrelationModifier = wHigh;
                        facetObject[3].fElasticity = wHigh;
                        facetObject[3].fPosNeg = false;

                        facetObject[4].fName = "self-discipline";
                        facetObject[4].fNumber = (int)values.selfdiscipline;
                        facetObject[4].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.selfdiscipline, "value");
                        facetObject[4].fCorrelationModifier = wMod;
                        facetObject[4].fElasticity = wHigh;
                        facetObject[4].fPosNeg = false;

                        facetObject[5].fName = "deliberation";
                        facetObject[5].fNumber = (int)values.deliberation;
                        facetObject[5].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.deliberation, "value");
                        facetObject[5].fCorrelationModifier = wMod;
                        facetObject[5].fElasticity = wHigh;
                        facetObject[5].fPosNeg = false;

                        result = CheckFuzzyResponse(PersonalityNumber, playerID, toChange, posChange, facetObject[0], facetObject[1], facetObject[2], facetObject[3], facetObject[4], facetObject[5]);
                        break;
                    }
                // Four facets: vulner, assert and achievement rise, and compliance falls, giving
                // shares of 3/4 and 1/4. Every facet has the 0.5 modifier, so the positive average
                // is a plain mean. Steps: assert and achievement 2.5, compliance 1.625, vulner
                // 1.25.
                case "stubborn":
                    {
                        aLength = 4;
                        facetObject = new FacetObjects[aLength];
                        for (int i = 0; i < facetObject.Length; i++)
                        { facetObject[i] = new FacetObjects(); }

                        facetObject[0].fName = "vulner";
                        facetObject[0].fNumber = (int)values.vulner;
                        facetObject[0].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.vulner, "value");
                        facetObject[0].fCorrelationModifier = wMod;
                        facetObject[0].fElasticity = wMod;
                        facetObject[0].fPosNeg = true;

                        facetObject[1].fName = "assert";
                        facetObject[1].fNumber = (int)values.assert;
                        facetObject[1].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.assert, "value");
                        facetObject[1].fCorrelationModifier = wMod;
                        facetObject[1].fElasticity = wHigh;
                        facetObject[1].fPosNeg = true;

                        facetObject[2].fName = "compliance";
                        facetObject[2].fNumber = (int)values.compliance;
                        facetObject[2].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.compliance, "value");
                        facetObject[2].fCorrelationModifier = wMod;
                        facetObject[2].fElasticity = elastMH;
                        facetObject[2].fPosNeg = false;

                        facetObject[3].fName = "achievement";
                        facetObject[3].fNumber = (int)values.achievement;
                        facetObject[3].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.achievement, "value");
                        facetObject[3].fCorrelationModifier = wMod;
                        facetObject[3].fElasticity = wHigh;
                        facetObject[3].fPosNeg = true;

                        result = CheckFuzzyResponse(PersonalityNumber, playerID, toChange, posChange, facetObject[0], facetObject[1], facetObject[2], facetObject[3]);
                        break;
                    }
                // Three rising facets with identical settings, so the positive average is the
                // plain mean of the three. The negative side is empty: its memberships come out 0
                // and the pairs take the positive values unchanged. Each facet moves 1.25 at
                // baseChange 5.
                case "guilt":
                    {
                        aLength = 3;
                        facetObject = new FacetObjects[aLength];
                        for (int i = 0; i < facetObject.Length; i++)
                        { facetObject[i] = new FacetObjects(); }

                        facetObject[0].fName = "anxiety";
                        facetObject[0].fNumber = (int)values.anxiety;
                        facetObject[0].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.anxiety, "value");
                        facetObject[0].fCorrelationModifier = wMod;
                        facetObject[0].fElasticity = wMod;
                        facetObject[0].fPosNeg = true;

                        facetObject[1].fName = "depression";
                        facetObject[1].fNumber = (int)values.depression;
                        facetObject[1].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.depression, "value");
                        facetObject[1].fCorrelationModifier = wMod;
                        facetObject[1].fElasticity = wMod;
                        facetObject[1].fPosNeg = true;

                        facetObject[2].fName = "scons";
                        facetObject[2].fNumber = (int)values.scons;
                        facetObject[2].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.scons, "value");
                        facetObject[2].fCorrelationModifier = wMod;
                        facetObject[2].fElasticity = wMod;
                        facetObject[2].fPosNeg = true;

                        result = CheckFuzzyResponse(PersonalityNumber, playerID, toChange, posChange, facetObject[0], facetObject[1], facetObject[2]);
                        break;
                    }
                // Six facets, all falling and all weighted 0.5, so the result depends only on
                // their mean. A low mean feeds the high bands and a high mean feeds the low bands.
                // Steps: greg 2.5; trust, altruism and tender-mind 1.625; warmth and pos-emo
                // 0.375.
                case "standoffish":
                    {
                        aLength = 6;
                        facetObject = new FacetObjects[aLength];
                        for (int i = 0; i < facetObject.Length; i++)
                        { facetObject[i] = new FacetObjects(); }

                        facetObject[0].fName = "warmth";
                        facetObject[0].fNumber = (int)values.warmth;
                        facetObject[0].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.warmth, "value");
                        facetObject[0].fCorrelationModifier = wMod;
                        facetObject[0].fElasticity = elastL;
                        facetObject[0].fPosNeg = false;

                        facetObject[1].fName = "greg";
                        facetObject[1].fNumber = (int)values.greg;
                        facetObject[1].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.greg, "value");
                        facetObject[1].fCorrelationModifier = wMod;
                        facetObject[1].fElasticity = wHigh;
                        facetObject[1].fPosNeg = false;

                        facetObject[2].fName = "pos-emo";
                        facetObject[2].fNumber = (int)values.posemo;
                        facetObject[2].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.posemo, "value");
                        facetObject[2].fCorrelationModifier = wMod;
                        facetObject[2].fElasticity = elastL;
                        facetObject[2].fPosNeg = false;

                        facetObject[3].fName = "trust";
                        facetObject[3].fNumber = (int)values.trust;
                        facetObject[3].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.trust, "value");
                        facetObject[3].fCorrelationModifier = wMod;
                        facetObject[3].fElasticity = elastMH;
                        facetObject[3].fPosNeg = false;

                        facetObject[4].fName = "altruism";
                        facetObject[4].fNumber = (int)values.altruism;
                        facetObject[4].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.altruism, "value");
                        facetObject[4].fCorrelationModifier = wMod;
                        facetObject[4].fElasticity = elastMH;
                        facetObject[4].fPosNeg = false;

                        facetObject[5].fName = "tender-mind";
                        facetObject[5].fNumber = (int)values.tendermind;
                        facetObject[5].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.tendermind, "value");
                        facetObject[5].fCorrelationModifier = wMod;
                        facetObject[5].fElasticity = elastMH;
                        facetObject[5].fPosNeg = false;

                        result = CheckFuzzyResponse(PersonalityNumber, playerID, toChange, posChange, facetObject[0], facetObject[1], facetObject[2], facetObject[3], facetObject[4], facetObject[5]);
                        break;
                    }
                // Five facets: anxiety, scons and vulner rise, and assert and impulsive fall,
                // giving shares of 3/5 and 2/5. Steps: assert and anxiety 2.5; scons, impulsive
                // and vulner 1.25.
                case "reluctance":
                    {
                        aLength = 5;
                        facetObject = new FacetObjects[aLength];
                        for (int i = 0; i < facetObject.Length; i++)
                        { facetObject[i] = new FacetObjects(); }

                        facetObject[0].fName = "assert";
                        facetObject[0].fNumber = (int)values.assert;
                        facetObject[0].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.assert, "value");
                        facetObject[0].fCorrelationModifier = wMod;
                        facetObject[0].fElasticity = wHigh;
                        facetObject[0].fPosNeg = false;

                        facetObject[1].fName = "anxiety";
                        facetObject[1].fNumber = (int)values.anxiety;
                        facetObject[1].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.anxiety, "value");
                        facetObject[1].fCorrelationModifier = wHigh;
                        facetObject[1].fElasticity = wMod;
                        facetObject[1].fPosNeg = true;

                        facetObject[2].fName = "scons";
                        facetObject[2].fNumber = (int)values.scons;
                        facetObject[2].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.scons, "value");
                        facetObject[2].fCorrelationModifier = wMod;
                        facetObject[2].fElasticity = wMod;
                        facetObject[2].fPosNeg = true;

                        facetObject[3].fName = "impulsive";
                        facetObject[3].fNumber = (int)values.impulsive;
                        facetObject[3].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.impulsive, "value");
                        facetObject[3].fCorrelationModifier = wMod;
                        facetObject[3].fElasticity = wMod;
                        facetObject[3].fPosNeg = false;

                        facetObject[4].fName = "vulner";
                        facetObject[4].fNumber = (int)values.vulner;
                        facetObject[4].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.vulner, "value");
                        facetObject[4].fCorrelationModifier = wMod;
                        facetObject[4].fElasticity = wMod;
                        facetObject[4].fPosNeg = true;

                        result = CheckFuzzyResponse(PersonalityNumber, playerID, toChange, posChange, facetObject[0], facetObject[1], facetObject[2], facetObject[3], facetObject[4]);
                        break;
                    }
                // Five facets: values, compliance and dutifulness rise, and feelings and assert
                // fall, giving shares of 3/5 and 2/5. Positive weights 0.5, 1.0 and 1.0 sum to
                // 2.5. Steps: dutifulness 5, compliance 3.25, assert 2.5, feelings and values
                // 1.25.
                case "conformity":
                    {
                        aLength = 5;
                        facetObject = new FacetObjects[aLength];
                        for (int i = 0; i < facetObject.Length; i++)
                        { facetObject[i] = new FacetObjects(); }

                        facetObject[0].fName = "feelings";
                        facetObject[0].fNumber = (int)values.feelings;
                        facetObject[0].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.feelings, "value");
                        facetObject[0].fCorrelationModifier = wMod;
                        facetObject[0].fElasticity = wMod;
                        facetObject[0].fPosNeg = false;

                        // This facet's number comes from the member values.values of the same enum
                        // that supplies every fNumber.
                        facetObject[1].fName = "values";
                        facetObject[1].fNumber = (int)values.values;
                        facetObject[1].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.values, "value");
                        facetObject[1].fCorrelationModifier = wMod;
                        facetObject[1].fElasticity = wMod;
                        facetObject[1].fPosNeg = true;

                        facetObject[2].fName = "compliance";
                        facetObject[2].fNumber = (int)values.compliance;
                        facetObject[2].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.compliance, "value");
                        facetObject[2].fCorrelationModifier = wHigh;
                        facetObject[2].fElasticity = elastMH;
                        facetObject[2].fPosNeg = true;

                        facetObject[3].fName = "dutifulness";
                        facetObject[3].fNumber = (int)values.dutifulness;
                        facetObject[3].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.dutifulness, "value");
                        facetObject[3].fCorrelationModifier = wHigh;
                        facetObject[3].fElasticity = wHigh;
                        facetObject[3].fPosNeg = true;

                        facetObject[4].fName = "assert";
                        facetObject[4].fNumber = (int)values.assert;
                        facetObject[4].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.assert, "value");
                        facetObject[4].fCorrelationModifier = wMod;
                        facetObject[4].fElasticity = wHigh;
                        facetObject[4].fPosNeg = false;

                        result = CheckFuzzyResponse(PersonalityNumber, playerID, toChange, posChange, facetObject[0], facetObject[1], facetObject[2], facetObject[3], facetObject[4]);
                        break;
                    }
                // Four facets: scons alone rises, and trust, altruism and tender-mind fall, giving
                // shares of 1/4 and 3/4. Trust has weight 1.0 against 0.5 each for the others, so
                // it makes up half of the negative average (divisor 2.0). Steps: trust 3.25,
                // altruism and tender-mind 1.625, scons 1.25.
                case "distrustful":
                    {
                        aLength = 4;
                        facetObject = new FacetObjects[aLength];
                        for (int i = 0; i < facetObject.Length; i++)
                        { facetObject[i] = new FacetObjects(); }

                        facetObject[0].fName = "scons";
                        facetObject[0].fNumber = (int)values.scons;
                        facetObject[0].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.scons, "value");
                        facetObject[0].fCorrelationModifier = wMod;
                        facetObject[0].fElasticity = wMod;
                        facetObject[0].fPosNeg = true;

                        facetObject[1].fName = "trust";
                        facetObject[1].fNumber = (int)values.trust;
                        facetObject[1].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.trust, "value");
                        facetObject[1].fCorrelationModifier = wHigh;
                        facetObject[1].fElasticity = elastMH;
                        facetObject[1].fPosNeg = false;

                        facetObject[2].fName = "altruism";
                        facetObject[2].fNumber = (int)values.altruism;
                        facetObject[2].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.altruism, "value");
                        facetObject[2].fCorrelationModifier = wMod;
                        facetObject[2].fElasticity = elastMH;
                        facetObject[2].fPosNeg = false;

                        facetObject[3].fName = "tender-mind";
                        facetObject[3].fNumber = (int)values.tendermind;
                        facetObject[3].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.tendermind, "value");
                        facetObject[3].fCorrelationModifier = wMod;
                        facetObject[3].fElasticity = elastMH;
                        facetObject[3].fPosNeg = false;

                        result = CheckFuzzyResponse(PersonalityNumber, playerID, toChange, posChange, facetObject[0], facetObject[1], facetObject[2], facetObject[3]);
                        break;
                    }
                // Two falling facets, straightfwd at weight 1.0 and dutifulness at 0.5. The
                // negative average is therefore (2 × straightfwd + dutifulness) / 3, and the
                // positive side contributes nothing. Steps: straightfwd 3.25, dutifulness 2.5.
                case "deceitfulness":
                    {
                        aLength = 2;
                        facetObject = new FacetObjects[aLength];
                        for (int i = 0; i < facetObject.Length; i++)
                        { facetObject[i] = new FacetObjects(); }

                        facetObject[0].fName = "straightfwd";
                        facetObject[0].fNumber = (int)values.straightfwd;
                        facetObject[0].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.straightfwd, "value");
                        facetObject[0].fCorrelationModifier = wHigh;
                        facetObject[0].fElasticity = elastMH;
                        facetObject[0].fPosNeg = false;

                        facetObject[1].fName = "dutifulness";
                        facetObject[1].fNumber = (int)values.dutifulness;
                        facetObject[1].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.dutifulness, "value");
                        facetObject[1].fCorrelationModifier = wMod;
                        facetObject[1].fElasticity = wHigh;
                        facetObject[1].fPosNeg = false;

                        result = CheckFuzzyResponse(PersonalityNumber, playerID, toChange, posChange, facetObject[0], facetObject[1]);
                        break;
                    }
                // Two falling facets, greg at weight 0.5 and modesty at 1.0. The negative average
                // is (greg + 2 × modesty) / 3, and the positive side is empty. Steps: modesty
                // 3.25, greg 2.5.
                case "condescension":
                    {
                        aLength = 2;
                        facetObject = new FacetObjects[aLength];
                        for (int i = 0; i < facetObject.Length; i++)
                        { facetObject[i] = new FacetObjects(); }

                        facetObject[0].fName = "greg";
                        facetObject[0].fNumber = (int)values.greg;
                        facetObject[0].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.greg, "value");
                        facetObject[0].fCorrelationModifier = wMod;
                        facetObject[0].fElasticity = wHigh;
                        facetObject[0].fPosNeg = false;

                        facetObject[1].fName = "modesty";
                        facetObject[1].fNumber = (int)values.modesty;
                        facetObject[1].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.modesty, "value");
                        facetObject[1].fCorrelationModifier = wHigh;
                        facetObject[1].fElasticity = elastMH;
                        facetObject[1].fPosNeg = false;

                        result = CheckFuzzyResponse(PersonalityNumber, playerID, toChange, posChange, facetObject[0], facetObject[1]);
                        break;
                    }
                // Five facets: angryhost and impulsive rise, and greg, warmth and tender-mind
                // fall, giving shares of 2/5 and 3/5. Negative weights of 0.5, 0.5 and 1.0 make
                // tender-mind half of the negative average. Steps: tender-mind 3.25, angryhost and
                // greg 2.5, impulsive 1.25, warmth 0.375.
                case "quarrelsome":
                    {
                        aLength = 5;
                        facetObject = new FacetObjects[aLength];
                        for (int i = 0; i < facetObject.Length; i++)
                        { facetObject[i] = new FacetObjects(); }

                        facetObject[0].fName = "angryhost";
                        facetObject[0].fNumber = (int)values.angryhost;
                        facetObject[0].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.angryhost, "value");
                        facetObject[0].fCorrelationModifier = wHigh;
                        facetObject[0].fElasticity = wMod;
                        facetObject[0].fPosNeg = true;

                        facetObject[1].fName = "impulsive";
                        facetObject[1].fNumber = (int)values.impulsive;
                        facetObject[1].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.impulsive, "value");
                        facetObject[1].fCorrelationModifier = wMod;
                        facetObject[1].fElasticity = wMod;
                        facetObject[1].fPosNeg = true;

                        facetObject[2].fName = "greg";
                        facetObject[2].fNumber = (int)values.greg;
                        facetObject[2].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.greg, "value");
                        facetObject[2].fCorrelationModifier = wMod;
                        facetObject[2].fElasticity = wHigh;
                        facetObject[2].fPosNeg = false;

                        facetObject[3].fName = "warmth";
                        facetObject[3].fNumber = (int)values.warmth;
                        facetObject[3].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.warmth, "value");
                        facetObject[3].fCorrelationModifier = wMod;
                        facetObject[3].fElasticity = elastL;
                        facetObject[3].fPosNeg = false;

                        facetObject[4].fName = "tender-mind";
                        facetObject[4].fNumber = (int)values.tendermind;
                        facetObject[4].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.tendermind, "value");
                        facetObject[4].fCorrelationModifier = wHigh;
                        facetObject[4].fElasticity = elastMH;
                        facetObject[4].fPosNeg = false;

                        result = CheckFuzzyResponse(PersonalityNumber, playerID, toChange, posChange, facetObject[0], facetObject[1], facetObject[2], facetObject[3], facetObject[4]);
                        break;
                    }
                // Three rising facets and an empty negative side. The positive average is (2 ×
                // altruism + tender-mind + trust) / 4. Steps: altruism 3.25, tender-mind and trust
                // 1.625.
                case "helpfulness":
                    {
                        aLength = 3;
                        facetObject = new FacetObjects[aLength];
                        for (int i = 0; i < facetObject.Length; i++)
                        { facetObject[i] = new FacetObjects(); }

                        facetObject[0].fName = "altruism";
                        facetObject[0].fNumber = (int)values.altruism;
                        facetObject[0].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.altruism, "value");
                        facetObject[0].fCorrelationModifier = wHigh;
                        facetObject[0].fElasticity = elastMH;
                        facetObject[0].fPosNeg = true;

                        facetObject[1].fName = "tender-mind";
                        facetObject[1].fNumber = (int)values.tendermind;
                        facetObject[1].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.tendermind, "value");
                        facetObject[1].fCorrelationModifier = wMod;
                        facetObject[1].fElasticity = elastMH;
                        facetObject[1].fPosNeg = true;

                        facetObject[2].fName = "trust";
                        facetObject[2].fNumber = (int)values.trust;
                        facetObject[2].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.trust, "value");
                        facetObject[2].fCorrelationModifier = wMod;
                        facetObject[2].fElasticity = elastMH;
                        facetObject[2].fPosNeg = true;

                        result = CheckFuzzyResponse(PersonalityNumber, playerID, toChange, posChange, facetObject[0], facetObject[1], facetObject[2]);
                        break;
                    }
                // The same altruism and tender-mind settings as in helpfulness, but both falling.
                // The negative average is (2 × altruism + tender-mind) / 3, and high values push
                // toward result 0. Steps: altruism 3.25, tender-mind 1.625.
                case "selfishness":
                    {
                        aLength = 2;
                        facetObject = new FacetObjects[aLength];
                        for (int i = 0; i < facetObject.Length; i++)
                        { facetObject[i] = new FacetObjects(); }

                        facetObject[0].fName = "altruism";
                        facetObject[0].fNumber = (int)values.altruism;
                        facetObject[0].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.altruism, "value");
                        facetObject[0].fCorrelationModifier = wHigh;
                        facetObject[0].fElasticity = elastMH;
                        facetObject[0].fPosNeg = false;

                        facetObject[1].fName = "tender-mind";
                        facetObject[1].fNumber = (int)values.tendermind;
                        facetObject[1].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.tendermind, "value");
                        facetObject[1].fCorrelationModifier = wMod;
                        facetObject[1].fElasticity = elastMH;
                        facetObject[1].fPosNeg = false;

                        result = CheckFuzzyResponse(PersonalityNumber, playerID, toChange, posChange, facetObject[0], facetObject[1]);
                        break;
                    }
                // Two rising facets, with a positive average of (2 × warmth + feelings) / 3.
                // Warmth has full weight but elasticity elastL, so it moves only 5 × 0.15 × 1.0 =
                // 0.75 per call, against 1.25 for feelings.
                case "affectionate":
                    {
                        aLength = 2;
                        facetObject = new FacetObjects[aLength];
                        for (int i = 0; i < facetObject.Length; i++)
                        { facetObject[i] = new FacetObjects(); }

                        facetObject[0].fName = "warmth";
                        facetObject[0].fNumber = (int)values.warmth;
                        facetObject[0].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.warmth, "value");
                        facetObject[0].fCorrelationModifier = wHigh;
                        facetObject[0].fElasticity = elastL;
                        facetObject[0].fPosNeg = true;

                        facetObject[1].fName = "feelings";
                        facetObject[1].fNumber = (int)values.feelings;
                        facetObject[1].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.feelings, "value");
                        facetObject[1].fCorrelationModifier = wMod;
                        facetObject[1].fElasticity = wMod;
                        facetObject[1].fPosNeg = true;

                        result = CheckFuzzyResponse(PersonalityNumber, playerID, toChange, posChange, facetObject[0], facetObject[1]);
                        break;
                    }
                // Six facets: competence, dutifulness, achievement and self-discipline rise, and
                // fantasy and vulner fall, giving shares of 4/6 and 2/6. Positive weights 1.0,
                // 1.0, 0.5 and 1.0 sum to 3.5. Steps: competence, dutifulness and self-discipline
                // 5; achievement 2.5; fantasy and vulner 1.25.
                case "dependability":
                    {
                        aLength = 6;
                        facetObject = new FacetObjects[aLength];
                        for (int i = 0; i < facetObject.Length; i++)
                        { facetObject[i] = new FacetObjects(); }

                        facetObject[0].fName = "competence";
                        facetObject[0].fNumber = (int)values.competence;
                        facetObject[0].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.competence, "value");
                        facetObject[0].fCorrelationModifier = wHigh;
                        facetObject[0].fElasticity = wHigh;
                        facetObject[0].fPosNeg = true;

                        facetObject[1].fName = "dutifulness";
                        facetObject[1].fNumber = (int)values.dutifulness;
                        facetObject[1].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.dutifulness, "value");
                        facetObject[1].fCorrelationModifier = wHigh;
                        facetObject[1].fElasticity = wHigh;
                        facetObject[1].fPosNeg = true;

                        facetObject[2].fName = "achievement";
                        facetObject[2].fNumber = (int)values.achievement;
                        facetObject[2].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.achievement, "value");
                        facetObject[2].fCorrelationModifier = wMod;
                        facetObject[2].fElasticity = wHigh;
                        facetObject[2].fPosNeg = true;

                        facetObject[3].fName = "self-discipline";
                        facetObject[3].fNumber = (int)values.selfdiscipline;
                        facetObject[3].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.selfdiscipline, "value");
                        facetObject[3].fCorrelationModifier = wHigh;
                        facetObject[3].fElasticity = wHigh;
                        facetObject[3].fPosNeg = true;

                        facetObject[4].fName = "fantasy";
                        facetObject[4].fNumber = (int)values.fantasy;
                        facetObject[4].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.fantasy, "value");
                        facetObject[4].fCorrelationModifier = wMod;
                        facetObject[4].fElasticity = wMod;
                        facetObject[4].fPosNeg = false;

                        facetObject[5].fName = "vulner";
                        facetObject[5].fNumber = (int)values.vulner;
                        facetObject[5].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.vulner, "value");
                        facetObject[5].fCorrelationModifier = wMod;
                        facetObject[5].fElasticity = wMod;
                        facetObject[5].fPosNeg = false;

                        result = CheckFuzzyResponse(PersonalityNumber, playerID, toChange, posChange, facetObject[0], facetObject[1], facetObject[2], facetObject[3], facetObject[4], facetObject[5]);
                        break;
                    }
                // Three rising facets and none falling. The positive average is (assert +
                // competence + 2 × achievement) / 4. Steps: achievement 5, assert and competence
                // 2.5.
                case "efficiency":
                    {
                        aLength = 3;
                        facetObject = new FacetObjects[aLength];
                        for (int i = 0; i < facetObject.Length; i++)
                        { facetObject[i] = new FacetObjects(); }

                        facetObject[0].fName = "assert";
                        facetObject[0].fNumber = (int)values.assert;
                        facetObject[0].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.assert, "value");
                        facetObject[0].fCorrelationModifier = wMod;
                        facetObject[0].fElasticity = wHigh;
                        facetObject[0].fPosNeg = true;

                        facetObject[1].fName = "competence";
                        facetObject[1].fNumber = (int)values.competence;
                        facetObject[1].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.competence, "value");
                        facetObject[1].fCorrelationModifier = wMod;
                        facetObject[1].fElasticity = wHigh;
                        facetObject[1].fPosNeg = true;

                        facetObject[2].fName = "achievement";
                        facetObject[2].fNumber = (int)values.achievement;
                        facetObject[2].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.achievement, "value");
                        facetObject[2].fCorrelationModifier = wHigh;
                        facetObject[2].fElasticity = wHigh;
                        facetObject[2].fPosNeg = true;

                        result = CheckFuzzyResponse(PersonalityNumber, playerID, toChange, posChange, facetObject[0], facetObject[1], facetObject[2]);
                        break;
                    }
                // Five facets: angryhost and depression rise, and activity, pos-emo and feelings
                // fall, giving shares of 2/5 and 3/5. Steps: angryhost 2.5, depression and
                // feelings 1.25, activity and pos-emo 0.375.
                case "moodiness":
                    {
                        aLength = 5;
                        facetObject = new FacetObjects[aLength];
                        for (int i = 0; i < facetObject.Length; i++)
                        { facetObject[i] = new FacetObjects(); }

                        facetObject[0].fName = "angryhost";
                        facetObject[0].fNumber = (int)values.angryhost;
                        facetObject[0].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.angryhost, "value");
                        facetObject[0].fCorrelationModifier = wHigh;
                        facetObject[0].fElasticity = wMod;
                        facetObject[0].fPosNeg = true;

                        facetObject[1].fName = "depression";
                        facetObject[1].fNumber = (int)values.depression;
                        facetObject[1].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.depression, "value");
                        facetObject[1].fCorrelationModifier = wMod;
                        facetObject[1].fElasticity = wMod;
                        facetObject[1].fPosNeg = true;

                        facetObject[2].fName = "activity";
                        facetObject[2].fNumber = (int)values.activity;
                        facetObject[2].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.activity, "value");
                        facetObject[2].fCorrelationModifier = wMod;
                        facetObject[2].fElasticity = elastL;
                        facetObject[2].fPosNeg = false;

                        facetObject[3].fName = "pos-emo";
                        facetObject[3].fNumber = (int)values.posemo;
                        facetObject[3].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.posemo, "value");
                        facetObject[3].fCorrelationModifier = wMod;
                        facetObject[3].fElasticity = elastL;
                        facetObject[3].fPosNeg = false;

                        facetObject[4].fName = "feelings";
                        facetObject[4].fNumber = (int)values.feelings;
                        facetObject[4].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.feelings, "value");
                        facetObject[4].fCorrelationModifier = wMod;
                        facetObject[4].fElasticity = wMod;
                        facetObject[4].fPosNeg = false;

                        result = CheckFuzzyResponse(PersonalityNumber, playerID, toChange, posChange, facetObject[0], facetObject[1], facetObject[2], facetObject[3], facetObject[4]);
                        break;
                    }
                // Two rising facets with equal weight 1.0, so the positive average is the plain
                // mean of fantasy and ideas and the negative side is empty. Each moves 2.5 per
                // call at baseChange 5.
                case "wittiness":
                    {
                        aLength = 2;
                        facetObject = new FacetObjects[aLength];
                        for (int i = 0; i < facetObject.Length; i++)
                        { facetObject[i] = new FacetObjects(); }

                        facetObject[0].fName = "fantasy";
                        facetObject[0].fNumber = (int)values.fantasy;
                        facetObject[0].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.fantasy, "value");
                        facetObject[0].fCorrelationModifier = wHigh;
                        facetObject[0].fElasticity = wMod;
                        facetObject[0].fPosNeg = true;

                        facetObject[1].fName = "ideas";
                        facetObject[1].fNumber = (int)values.ideas;
                        facetObject[1].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.ideas, "value");
                        facetObject[1].fCorrelationModifier = wHigh;
                        facetObject[1].fElasticity = wMod;
                        facetObject[1].fPosNeg = true;

                        result = CheckFuzzyResponse(PersonalityNumber, playerID, toChange, posChange, facetObject[0], facetObject[1]);
                        break;
                    }
                // Four facets: anxiety rises, and activity, deliberation and self-discipline fall,
                // giving shares of 1/4 and 3/4. Steps: anxiety, deliberation and self-discipline
                // 2.5; activity 0.375.
                case "excitability":
                    {
                        aLength = 4;
                        facetObject = new FacetObjects[aLength];
                        for (int i = 0; i < facetObject.Length; i++)
                        { facetObject[i] = new FacetObjects(); }

                        facetObject[0].fName = "anxiety";
                        facetObject[0].fNumber = (int)values.anxiety;
                        facetObject[0].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.anxiety, "value");
                        facetObject[0].fCorrelationModifier = wHigh;
                        facetObject[0].fElasticity = wMod;
                        facetObject[0].fPosNeg = true;

                        facetObject[1].fName = "activity";
                        facetObject[1].fNumber = (int)values.activity;
                        facetObject[1].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.activity, "value");
                        facetObject[1].fCorrelationModifier = wMod;
                        facetObject[1].fElasticity = elastL;
                        facetObject[1].fPosNeg = false;

                        facetObject[2].fName = "deliberation";
                        facetObject[2].fNumber = (int)values.deliberation;
                        facetObject[2].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.deliberation, "value");
                        facetObject[2].fCorrelationModifier = wMod;
                        facetObject[2].fElasticity = wHigh;
                        facetObject[2].fPosNeg = false;

                        facetObject[3].fName = "self-discipline";
                        facetObject[3].fNumber = (int)values.selfdiscipline;
                        facetObject[3].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.selfdiscipline, "value");
                        facetObject[3].fCorrelationModifier = wMod;
                        facetObject[3].fElasticity = wHigh;
                        facetObject[3].fPosNeg = false;

                        result = CheckFuzzyResponse(PersonalityNumber, playerID, toChange, posChange, facetObject[0], facetObject[1], facetObject[2], facetObject[3]);
                        break;
                    }
                // A single rising facet, so the score rests on fantasy's base plus player value
                // alone, clamped to 0–100. At 90 all the weight lands on result 4, and at 10 all
                // of it lands on result 0. Fantasy moves 2.5 per call.
                case "imaginative":
                    {
                        aLength = 1;
                        facetObject = new FacetObjects[aLength];
                        for (int i = 0; i < facetObject.Length; i++)
                        { facetObject[i] = new FacetObjects(); }

                        facetObject[0].fName = "fantasy";
                        facetObject[0].fNumber = (int)values.fantasy;
                        facetObject[0].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.fantasy, "value");
                        facetObject[0].fCorrelationModifier = wHigh;
                        facetObject[0].fElasticity = wMod;
                        facetObject[0].fPosNeg = true;

                        result = CheckFuzzyResponse(PersonalityNumber, playerID, toChange, posChange, facetObject[0]);
                        break;
                    }
                // Five facets: warmth, greg, assert and pos-emo rise, and deliberation falls,
                // giving shares of 4/5 and 1/5. Positive weights 0.5, 1.0, 0.5 and 0.5 make greg
                // 40% of the positive average. Steps: greg 5, assert and deliberation 2.5, warmth
                // and pos-emo 0.375.
                case "talkative":
                    {
                        aLength = 5;
                        facetObject = new FacetObjects[aLength];
                        for (int i = 0; i < facetObject.Length; i++)
                        { facetObject[i] = new FacetObjects(); }

                        facetObject[0].fName = "warmth";
                        facetObject[0].fNumber = (int)values.warmth;
                        facetObject[0].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.warmth, "value");
                        facetObject[0].fCorrelationModifier = wMod;
                        facetObject[0].fElasticity = elastL;
                        facetObject[0].fPosNeg = true;

                        facetObject[1].fName = "greg";
                        facetObject[1].fNumber = (int)values.greg;
                        facetObject[1].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.greg, "value");
                        facetObject[1].fCorrelationModifier = wHigh;
                        facetObject[1].fElasticity = wHigh;
                        facetObject[1].fPosNeg = true;

                        facetObject[2].fName = "assert";
                        facetObject[2].fNumber = (int)values.assert;
                        facetObject[2].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.assert, "value");
                        facetObject[2].fCorrelationModifier = wMod;
                        facetObject[2].fElasticity = wHigh;
                        facetObject[2].fPosNeg = true;

                        facetObject[3].fName = "pos-emo";
                        facetObject[3].fNumber = (int)values.posemo;
                        facetObject[3].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.posemo, "value");
                        facetObject[3].fCorrelationModifier = wMod;
                        facetObject[3].fElasticity = elastL;
                        facetObject[3].fPosNeg = true;

                        facetObject[4].fName = "deliberation";
                        facetObject[4].fNumber = (int)values.deliberation;
                        facetObject[4].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.deliberation, "value");
                        facetObject[4].fCorrelationModifier = wMod;
                        facetObject[4].fElasticity = wHigh;
                        facetObject[4].fPosNeg = false;

                        result = CheckFuzzyResponse(PersonalityNumber, playerID, toChange, posChange, facetObject[0], facetObject[1], facetObject[2], facetObject[3], facetObject[4]);
                        break;
                    }
                // Three facets: assert and activity rise, and vulner falls, giving shares of 2/3
                // and 1/3. The positive average is (2 × assert + activity) / 3. Steps: assert 5,
                // vulner 1.25, activity 0.375.
                case "assertiveness":
                    {
                        aLength = 3;
                        facetObject = new FacetObjects[aLength];
                        for (int i = 0; i < facetObject.Length; i++)
                        { facetObject[i] = new FacetObjects(); }

                        facetObject[0].fName = "vulner";
                        facetObject[0].fNumber = (int)values.vulner;
                        facetObject[0].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.vulner, "value");
                        facetObject[0].fCorrelationModifier = wMod;
                        facetObject[0].fElasticity = wMod;
                        facetObject[0].fPosNeg = false;

                        facetObject[1].fName = "assert";
                        facetObject[1].fNumber = (int)values.assert;
                        facetObject[1].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.assert, "value");
                        facetObject[1].fCorrelationModifier = wHigh;
                        facetObject[1].fElasticity = wHigh;
                        facetObject[1].fPosNeg = true;

                        facetObject[2].fName = "activity";
                        facetObject[2].fNumber = (int)values.activity;
                        facetObject[2].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.activity, "value");
                        facetObject[2].fCorrelationModifier = wMod;
                        facetObject[2].fElasticity = elastL;
                        facetObject[2].fPosNeg = true;

                        result = CheckFuzzyResponse(PersonalityNumber, playerID, toChange, posChange, facetObject[0], facetObject[1], facetObject[2]);
                        break;
                    }
                // Three rising facets with an empty negative side. The positive average is
                // (fantasy + aesthetics + 2 × warmth) / 4. Steps: fantasy and aesthetics 1.25,
                // warmth 0.75.
                case "humour":
                    {
                        aLength = 3;
                        facetObject = new FacetObjects[aLength];
                        for (int i = 0; i < facetObject.Length; i++)
                        { facetObject[i] = new FacetObjects(); }

                        facetObject[0].fName = "fantasy";
                        facetObject[0].fNumber = (int)values.fantasy;
                        facetObject[0].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.fantasy, "value");
                        facetObject[0].fCorrelationModifier = wMod;
                        facetObject[0].fElasticity = wMod;
                        facetObject[0].fPosNeg = true;

                        facetObject[1].fName = "aesthetics";
                        facetObject[1].fNumber = (int)values.aesthetics;
                        facetObject[1].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.aesthetics, "value");
                        facetObject[1].fCorrelationModifier = wMod;
                        facetObject[1].fElasticity = wMod;
                        facetObject[1].fPosNeg = true;

                        facetObject[2].fName = "warmth";
                        facetObject[2].fNumber = (int)values.warmth;
                        facetObject[2].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.warmth, "value");
                        facetObject[2].fCorrelationModifier = wHigh;
                        facetObject[2].fElasticity = elastL;
                        facetObject[2].fPosNeg = true;

                        result = CheckFuzzyResponse(PersonalityNumber, playerID, toChange, posChange, facetObject[0], facetObject[1], facetObject[2]);
                        break;
                    }
                // Two rising facets, with a positive average of (2 × ideas + values) / 3. Steps:
                // ideas 2.5, values 1.25.
                case "intellectual":
                    {
                        aLength = 2;
                        facetObject = new FacetObjects[aLength];
                        for (int i = 0; i < facetObject.Length; i++)
                        { facetObject[i] = new FacetObjects(); }

                        facetObject[0].fName = "ideas";
                        facetObject[0].fNumber = (int)values.ideas;
                        facetObject[0].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.ideas, "value");
                        facetObject[0].fCorrelationModifier = wHigh;
                        facetObject[0].fElasticity = wMod;
                        facetObject[0].fPosNeg = true;

                        facetObject[1].fName = "values";
                        facetObject[1].fNumber = (int)values.values;
                        facetObject[1].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.values, "value");
                        facetObject[1].fCorrelationModifier = wMod;
                        facetObject[1].fElasticity = wMod;
                        facetObject[1].fPosNeg = true;

                        result = CheckFuzzyResponse(PersonalityNumber, playerID, toChange, posChange, facetObject[0], facetObject[1]);
                        break;
                    }
                // Three facets: angryhost and order rise, and modesty falls, giving shares of 2/3
                // and 1/3. The positive average is (2 × angryhost + order) / 3. Steps: angryhost
                // and order 2.5, modesty 1.625.
                case "demanding":
                    {
                        aLength = 3;
                        facetObject = new FacetObjects[aLength];
                        for (int i = 0; i < facetObject.Length; i++)
                        { facetObject[i] = new FacetObjects(); }

                        facetObject[0].fName = "angryhost";
                        facetObject[0].fNumber = (int)values.angryhost;
                        facetObject[0].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.angryhost, "value");
                        facetObject[0].fCorrelationModifier = wHigh;
                        facetObject[0].fElasticity = wMod;
                        facetObject[0].fPosNeg = true;

                        facetObject[1].fName = "modesty";
                        facetObject[1].fNumber = (int)values.modesty;
                        facetObject[1].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.modesty, "value");
                        facetObject[1].fCorrelationModifier = wMod;
                        facetObject[1].fElasticity = elastMH;
                        facetObject[1].fPosNeg = false;

                        facetObject[2].fName = "order";
                        facetObject[2].fNumber = (int)values.order;
                        facetObject[2].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.order, "value");
                        facetObject[2].fCorrelationModifier = wMod;
                        facetObject[2].fElasticity = wHigh;
                        facetObject[2].fPosNeg = true;

                        result = CheckFuzzyResponse(PersonalityNumber, playerID, toChange, posChange, facetObject[0], facetObject[1], facetObject[2]);
                        break;
                    }
                // Five rising facets with weights 0.5, 0.5, 0.5, 1.0 and 1.0 (sum 3.5), so
                // achievement and self-discipline each carry about 29% of the average. Steps:
                // achievement and self-discipline 5, the other three 2.5.
                case "productive":
                    {
                        aLength = 5;
                        facetObject = new FacetObjects[aLength];
                        for (int i = 0; i < facetObject.Length; i++)
                        { facetObject[i] = new FacetObjects(); }

                        facetObject[0].fName = "competence";
                        facetObject[0].fNumber = (int)values.competence;
                        facetObject[0].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.competence, "value");
                        facetObject[0].fCorrelationModifier = wMod;
                        facetObject[0].fElasticity = wHigh;
                        facetObject[0].fPosNeg = true;

                        facetObject[1].fName = "order";
                        facetObject[1].fNumber = (int)values.order;
                        facetObject[1].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.order, "value");
                        facetObject[1].fCorrelationModifier = wMod;
                        facetObject[1].fElasticity = wHigh;
                        facetObject[1].fPosNeg = true;

                        facetObject[2].fName = "dutifulness";
                        facetObject[2].fNumber = (int)values.dutifulness;
                        facetObject[2].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.dutifulness, "value");
                        facetObject[2].fCorrelationModifier = wMod;
                        facetObject[2].fElasticity = wHigh;
                        facetObject[2].fPosNeg = true;

                        facetObject[3].fName = "achievement";
                        facetObject[3].fNumber = (int)values.achievement;
                        facetObject[3].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.achievement, "value");
                        facetObject[3].fCorrelationModifier = wHigh;
                        facetObject[3].fElasticity = wHigh;
                        facetObject[3].fPosNeg = true;

                        facetObject[4].fName = "self-discipline";
                        facetObject[4].fNumber = (int)values.selfdiscipline;
                        facetObject[4].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.selfdiscipline, "value");
                        facetObject[4].fCorrelationModifier = wHigh;
                        facetObject[4].fElasticity = wHigh;
                        facetObject[4].fPosNeg = true;

                        result = CheckFuzzyResponse(PersonalityNumber, playerID, toChange, posChange, facetObject[0], facetObject[1], facetObject[2], facetObject[3], facetObject[4]);
                        break;
                    }
                // A single rising facet at full weight and full elasticity. Each positive call
                // raises its player value by the whole baseChange, 5, and its background by 0.5.
                case "ambitious":
                    {
                        aLength = 1;
                        facetObject = new FacetObjects[aLength];
                        for (int i = 0; i < facetObject.Length; i++)
                        { facetObject[i] = new FacetObjects(); }

                        facetObject[0].fName = "achievement";
                        facetObject[0].fNumber = (int)values.achievement;
                        facetObject[0].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.achievement, "value");
                        facetObject[0].fCorrelationModifier = wHigh;
                        facetObject[0].fElasticity = wHigh;
                        facetObject[0].fPosNeg = true;

                        result = CheckFuzzyResponse(PersonalityNumber, playerID, toChange, posChange, facetObject[0]);
                        break;
                    }
                // Four rising facets, with an average of (competence + 2 × order + achievement + 2
                // × self-discipline) / 6. Steps: order and self-discipline 5, competence and
                // achievement 2.5.
                case "orderly":
                    {
                        aLength = 4;
                        facetObject = new FacetObjects[aLength];
                        for (int i = 0; i < facetObject.Length; i++)
                        { facetObject[i] = new FacetObjects(); }

                        facetObject[0].fName = "competence";
                        facetObject[0].fNumber = (int)values.competence;
                        facetObject[0].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.competence, "value");
                        facetObject[0].fCorrelationModifier = wMod;
                        facetObject[0].fElasticity = wHigh;
                        facetObject[0].fPosNeg = true;

                        facetObject[1].fName = "order";
                        facetObject[1].fNumber = (int)values.order;
                        facetObject[1].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.order, "value");
                        facetObject[1].fCorrelationModifier = wHigh;
                        // Besides kind's warmth, this is the only facet that uses elastH. It
                        // equals wHigh (1.0), which other cases use as an elasticity.
                        facetObject[1].fElasticity = elastH;
                        facetObject[1].fPosNeg = true;

                        facetObject[2].fName = "achievement";
                        facetObject[2].fNumber = (int)values.achievement;
                        facetObject[2].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.achievement, "value");
                        facetObject[2].fCorrelationModifier = wMod;
                        facetObject[2].fElasticity = wHigh;
                        facetObject[2].fPosNeg = true;

                        facetObject[3].fName = "self-discipline";
                        facetObject[3].fNumber = (int)values.selfdiscipline;
                        facetObject[3].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.selfdiscipline, "value");
                        facetObject[3].fCorrelationModifier = wHigh;
                        facetObject[3].fElasticity = wHigh;
                        facetObject[3].fPosNeg = true;

                        result = CheckFuzzyResponse(PersonalityNumber, playerID, toChange, posChange, facetObject[0], facetObject[1], facetObject[2], facetObject[3]);
                        break;
                    }
                // Five facets: values, ideas, aesthetics and fantasy rise, and anxiety falls,
                // giving shares of 4/5 and 1/5. Positive weights 1.0, 0.5, 0.5 and 0.5 sum to 2.5.
                // Steps: values 2.5, the other four 1.25.
                case "voteType":
                    {
                        aLength = 5;
                        facetObject = new FacetObjects[aLength];
                        for (int i = 0; i < facetObject.Length; i++)
                        { facetObject[i] = new FacetObjects(); }

                        facetObject[0].fName = "values";
                        facetObject[0].fNumber = (int)values.values;
                        facetObject[0].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.values, "value");
                        facetObject[0].fCorrelationModifier = wHigh;
                        facetObject[0].fElasticity = wMod;
                        facetObject[0].fPosNeg = true;

                        facetObject[1].fName = "anxiety";
                        facetObject[1].fNumber = (int)values.anxiety;
                        facetObject[1].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.anxiety, "value");
                        facetObject[1].fCorrelationModifier = wMod;
                        facetObject[1].fElasticity = wMod;
                        facetObject[1].fPosNeg = false;

                        facetObject[2].fName = "ideas";
                        facetObject[2].fNumber = (int)values.ideas;
                        facetObject[2].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.ideas, "value");
                        facetObject[2].fCorrelationModifier = wMod;
                        facetObject[2].fElasticity = wMod;
                        facetObject[2].fPosNeg = true;

                        facetObject[3].fName = "aesthetics";
                        facetObject[3].fNumber = (int)values.aesthetics;
                        facetObject[3].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.aesthetics, "value");
                        facetObject[3].fCorrelationModifier = wMod;
                        facetObject[3].fElasticity = wMod;
                        facetObject[3].fPosNeg = true;

                        facetObject[4].fName = "fantasy";
                        facetObject[4].fNumber = (int)values.fantasy;
                        facetObject[4].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.fantasy, "value");
                        facetObject[4].fCorrelationModifier = wMod;
                        facetObject[4].fElasticity = wMod;
                        facetObject[4].fPosNeg = true;

                        result = CheckFuzzyResponse(PersonalityNumber, playerID, toChange, posChange, facetObject[0], facetObject[1], facetObject[2], facetObject[3], facetObject[4]);
                        break;
                    }
                // Two rising facets at full weight, so the positive average is the plain mean of
                // assert and pos-emo. Their steps differ only by elasticity: assert 5, pos-emo
                // 0.75.
                case "willVote":
                    {
                        aLength = 2;
                        facetObject = new FacetObjects[aLength];
                        for (int i = 0; i < facetObject.Length; i++)
                        { facetObject[i] = new FacetObjects(); }

                        facetObject[0].fName = "assert";
                        facetObject[0].fNumber = (int)values.assert;
                        facetObject[0].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.assert, "value");
                        facetObject[0].fCorrelationModifier = wHigh;
                        facetObject[0].fElasticity = wHigh;
                        facetObject[0].fPosNeg = true;

                        facetObject[1].fName = "pos-emo";
                        facetObject[1].fNumber = (int)values.posemo;
                        facetObject[1].fValue = myDB.DoQueryValues("tblValues", "idChar", PersonalityNumber, "idFacet", (int)values.posemo, "value");
                        facetObject[1].fCorrelationModifier = wHigh;
                        facetObject[1].fElasticity = elastL;
                        facetObject[1].fPosNeg = true;

                        result = CheckFuzzyResponse(PersonalityNumber, playerID, toChange, posChange, facetObject[0], facetObject[1]);
                        break;
                    }

            }

            // −1 when the stimulus matched no case; no facet was then read or written, though an
            // entry point may already have written the interaction. Otherwise the value is 0 to 4
            // from CheckFuzzyResponse, or 0 when flagNoResult was set.
            return result;
        }




        /// <summary>
        /// Applies the facet changes and, unless flagNoResult is set, scores the reaction. Each
        /// facet's player change is baseChange × elasticity × modifier, and its background change
        /// is that times bkgrndChangeFactor; fPosNeg and posChange set the sign. Scoring averages
        /// base plus player values per sign, maps each average onto five fuzzy sets, pairs opposite
        /// sets, normalises the five pair strengths to percentages and draws a band; the band index
        /// is returned.
        /// </summary>
        public int CheckFuzzyResponse(int charID, int playerID, bool toChange, bool posChange, params FacetObjects[] facet)
        {
            #region DECLARATIONS
            float temp;
            float weightComplPers = 0.0f; // stores weight of facets with +ve correlation
            float weightCompl = 0.0f; // stores weight with consideration of correlation
            float weightTotalPers = 0.0f; // stores total correlation modifier of facets with +ve correlation
            float weightTotal = 0.0f; // stores weight with consideration of correlation
            int validFacetsPers = 0; // counts number of non-zero +ve correlation facets
            int validFacets = 0; // counts number of non-zero -ve correlation facets
            int result = 0;

            // facetCount is the divisor of each side's share. With 3 positive facets out of 5,
            // every positive membership is multiplied by 0.6.
            int facetCount = facet.Length;
            #endregion
            for (int i = 0; i < facetCount; i++)
            {
                // fPosNeg is a bool, so exactly one of this block and the next one runs for each
                // facet.
                if (facet[i].fPosNeg) // Positive Correlation
                {
                    #region FACET_INCREASE
                    // toChange false skips every write and leaves only the scoring, as in
                    // AIReturnResult when it is asked not to change anything.
                    if (toChange)
                    {
                        if (posChange)
                        {
                            // Player-specific step. With baseChange 5, elasticity 0.65 and
                            // modifier 0.5, this adds 1.625 to the character's value for this
                            // player.
                            myDB.ChangePlayerValues("tblPlayerValues", charID, facet[i].fNumber, playerID, baseChange * facet[i].fElasticity * facet[i].fCorrelationModifier);
                            // The background step is the player step times bkgrndChangeFactor, so
                            // 1.625 becomes 0.1625 at the default 0.1. The value not tied to a
                            // player therefore moves a tenth as far.
                            myDB.ChangeValues("tblValues", charID, facet[i].fNumber, baseChange * facet[i].fElasticity * facet[i].fCorrelationModifier * bkgrndChangeFactor);
                        }
                        else
                        {
                            // posChange false reverses the direction. AINoResult passes it
                            // through, so a call with false lowers rising facets by the same
                            // amounts.
                            myDB.ChangePlayerValues("tblPlayerValues", charID, facet[i].fNumber, playerID, -baseChange * facet[i].fElasticity * facet[i].fCorrelationModifier);
                            myDB.ChangeValues("tblValues", charID, facet[i].fNumber, -baseChange * facet[i].fElasticity * facet[i].fCorrelationModifier * bkgrndChangeFactor);
                        }
                    }
                    #endregion
                    #region PRINTING_CALCULATIONS
                    // With flagNoResult set, as AINoResult does, the changes above still happen,
                    // but nothing is accumulated and the method returns 0.
                    if (!flagNoResult)
                    {
                        // Combines the background value fetched in LookUpStimulus with the player
                        // offset read here, after any player write above. Example: base 60 and
                        // offset 5 give 65.
                        temp = facet[i].fValue + myDB.GetPlayerValues("tblPlayerValues", charID, facet[i].fNumber, playerID);

                        // Check to make sure value is in the right range //
                        if (temp > fScale)
                        {
                            // Clamps to the facet scale: base 98 with offset 5 gives 103, which
                            // becomes 100, so the fuzzy sets see a value within 0–100.
                            temp = fScale;
                        }
                        else if (temp < 0)
                        {
                            // A negative sum, such as base 3 with offset −5, becomes 0.
                            temp = 0;
                        }

                        // The modifier enters both this sum and weightTotalPers, so it acts as the
                        // facet's weight in the mean.
                        weightComplPers += temp * facet[i].fCorrelationModifier;
                        weightTotalPers += facet[i].fCorrelationModifier;
                        // Incremented once per rising facet scored, so it ends equal to the number
                        // of rising facets in the call.
                        validFacetsPers++;
                    }
                    #endregion
                }

                if (!facet[i].fPosNeg) // Negative Correlation
                {
                    #region FACET_DECREASE
                    // Same gate as the rising branch: without toChange, no write happens for
                    // falling facets either.
                    if (toChange)
                    {
                        if (posChange)
                        {
                            // For a falling facet the signs swap, so a positive reaction lowers
                            // the player value; for example, kind lowers angryhost by 5 × 0.5 ×
                            // 1.0 = 2.5.
                            myDB.ChangePlayerValues("tblPlayerValues", charID, facet[i].fNumber, playerID, -baseChange * facet[i].fElasticity * facet[i].fCorrelationModifier);
                            // Background writes for falling facets go through ChangeValuesNeg
                            // instead of ChangeValues, with the same bkgrndChangeFactor scaling.
                            myDB.ChangeValuesNeg("tblValues", charID, facet[i].fNumber, -baseChange * facet[i].fElasticity * facet[i].fCorrelationModifier * bkgrndChangeFactor);
                        }
                        else
                        {
                            // posChange false raises falling facets instead, mirroring the rising
                            // branch.
                            myDB.ChangePlayerValues("tblPlayerValues", charID, facet[i].fNumber, playerID, baseChange * facet[i].fElasticity * facet[i].fCorrelationModifier);
                            myDB.ChangeValuesNeg("tblValues", charID, facet[i].fNumber, baseChange * facet[i].fElasticity * facet[i].fCorrelationModifier * bkgrndChangeFactor);
                        }
                    }
                    #endregion
                    #region PRINTING_CALULATIONS
                    if (!flagNoResult)
                    {
                        // Same combination and clamping as the rising branch. A high value here
                        // counts toward the low result bands.
                        temp = facet[i].fValue + myDB.GetPlayerValues("tblPlayerValues", charID, facet[i].fNumber, playerID);

                        // Check to make sure value is in the right range //
                        if (temp > fScale)
                        {
                            temp = fScale;
                        }
                        else if (temp < 0)
                        {
                            temp = 0;
                        }

                        // Falling facets have their own sums and count, so the two averages never
                        // mix.
                        weightCompl += temp * facet[i].fCorrelationModifier;
                        weightTotal += facet[i].fCorrelationModifier;
                        validFacets++;
                    }
                    #endregion
                }
            }
            // Everything below is scoring. When the flag is set it is skipped and result stays 0.
            if (!flagNoResult)
            {
                // Turns the sum into a weighted mean. For kind with warmth 80, feelings 40, trust
                // 60 and altruism 70: (80 × 1 + 40 × 0.5 + 60 × 0.5 + 70 × 1) / 3 = 66.67.
                weightComplPers /= weightTotalPers;
                // With no facet of a sign, such as the falling side in guilt or the rising side in
                // standoffish, this is 0/0 and gives NaN. Every comparison in the fuzzy functions
                // is then false, so they return 0, and that side's share factor is 0 as well; the
                // side contributes nothing.
                weightCompl /= weightTotal;

                // The counts are converted to float so the share divisions below are not integer
                // divisions, which would turn 4/5 into 0.
                float fValidFacetsPers = validFacetsPers;
                float fValidFacets = validFacets;
                float fFacetCount = facetCount;

                // Maps the rising average onto five sets from very high to very low, each scaled
                // by the rising share. Continuing kind at 66.67 with share 4/5: very high 0, high
                // 0.98 × 0.8 = 0.784, middle 0.02 × 0.8 = 0.016, low and very low 0.
                float fuzzyMinHighPers = FuzzyRightShoulder(weightComplPers, 84, 67) * (fValidFacetsPers / fFacetCount);
                float fuzzyHighPers = FuzzyTriangle(weightComplPers, 67, 50, 84) * (fValidFacetsPers / fFacetCount);
                float fuzzyLogPers = FuzzyTriangle(weightComplPers, 50, 33, 67) * (fValidFacetsPers / fFacetCount);
                float fuzzyLowPers = FuzzyTriangle(weightComplPers, 33, 16, 50) * (fValidFacetsPers / fFacetCount);
                float fuzzyMaxLowPers = FuzzyLeftShoulder(weightComplPers, 16, 33) * (fValidFacetsPers / fFacetCount);

                // The same five sets for the falling average. Kind's angryhost at 30 with share
                // 1/5 gives low 0.82 × 0.2 = 0.165 and very low 0.18 × 0.2 = 0.035, with the rest
                // 0.
                float fuzzyMinHigh = FuzzyRightShoulder(weightCompl, 84, 67) * (fValidFacets / fFacetCount);
                float fuzzyHigh = FuzzyTriangle(weightCompl, 67, 50, 84) * (fValidFacets / fFacetCount);
                float fuzzyLog = FuzzyTriangle(weightCompl, 50, 33, 67) * (fValidFacets / fFacetCount);
                float fuzzyLow = FuzzyTriangle(weightCompl, 33, 16, 50) * (fValidFacets / fFacetCount);
                float fuzzyMaxLow = FuzzyLeftShoulder(weightCompl, 16, 33) * (fValidFacets / fFacetCount);

                // Each rule pairs a rising-side set with the mirror falling-side set and keeps the
                // stronger. High rising or low falling values support the top band, and the
                // reverse supports the bottom band. For kind: great max(0, 0.035) = 0.035, mod
                // 0.784, middle 0.016, mod2 and great2 0.
                float differenceConcensusGreat = ApplyFired(fuzzyMinHighPers, fuzzyMaxLow);
                float differenceConcensusMod = ApplyFired(fuzzyHighPers, fuzzyLow);
                float differenceConcensus = ApplyFired(fuzzyLogPers, fuzzyLog);
                float differenceConcensusMod2 = ApplyFired(fuzzyLowPers, fuzzyHigh);
                float differenceConcensusGreat2 = ApplyFired(fuzzyMaxLowPers, fuzzyMinHigh);

                // Sum of the five rule strengths, 0.835 for kind. For any average in 0–100, at
                // least one of the five sets is above zero, so with any facet passed the sum is
                // positive.
                float totlDiffrc = differenceConcensusGreat + differenceConcensusMod + differenceConcensus + differenceConcensusMod2 + differenceConcensusGreat2;
                // Normalises the strengths to percentages summing to 100. For kind: great 4.2, mod
                // 93.9, middle 1.9, mod2 and great2 0.
                float fValueGreat = differenceConcensusGreat * fScale / totlDiffrc;
                float fValueMod = differenceConcensusMod * fScale / totlDiffrc;
                float fValue = differenceConcensus * fScale / totlDiffrc;
                float fValueMod2 = differenceConcensusMod2 * fScale / totlDiffrc;
                float fValueGreat2 = differenceConcensusGreat2 * fScale / totlDiffrc;

                // Next(0, 100) returns an integer from 0 to 99, which is compared against
                // cumulative percentage bands.
                int randomPer = rand.Next(0, 100);
                // Bands run great2, mod2, middle, mod and great from the bottom and return 0 to 4.
                // For kind the cumulative edges are 0, 0, 1.9 and 95.8, so draws 0–1 give 2, draws
                // 2–95 give 3 and draws 96–99 give 4.
                result = 0;

                if (randomPer < fValueGreat2)
                {
                    // NO ACTION
                }
                else if ((randomPer >= fValueGreat2) && (randomPer < (fValueGreat2 + fValueMod2)))
                {
                    // The mod2 band, won by a low rising reading or a high falling one.
                    result += 1;
                }
                else if ((randomPer >= (fValueGreat2 + fValueMod2)) && (randomPer < (fValueGreat2 + fValueMod2 + fValue)))
                {
                    // The middle band, from the two middle sets.
                    result += 2;
                }
                else if ((randomPer >= (fValueGreat2 + fValueMod2 + fValue)) && (randomPer < (fValueGreat2 + fValueMod2 + fValue + fValueMod)))
                {
                    // The mod band, won by a high rising reading or a low falling one.
                    result += 3;
                }
                else if (randomPer >= (fValueGreat2 + fValueMod2 + fValue + fValueMod))
                {
                    // Everything at or above the first four bands is the great band, so rounding
                    // in the percentages cannot leave a draw between bands unassigned.
                    result += 4;
                }
            }
            // 0 when flagNoResult was set; otherwise the band index 0–4.
            return result;
        }

        #region FUZZY_FUNCTIONS
        // To make calculations, 3 main functions are used, left shoulder, right shoulder and triangluar function
        // Percentages are calculated based on where the value is in-relation to the plot
        // E.g. on a plot between 40 and 60, 50 would be the max value.
        // 60 would be 0

        public float FuzzyRightShoulder(float value, int peak, int lRange)
        {
            // This returns the percentage that the value falls into the right shoulder value between '0' and '1'
            // e.g. if value is at 84 this function would return 1. If it were halfway between 67 and 84, it would return 0.5

            if ((value > lRange) && (value < peak))
            {
                // Linear rise from lRange to peak: FuzzyRightShoulder(75, 84, 67) = (75 − 67) / 17
                // = 0.47. The bounds are ints, so the cast keeps the slope a float; 1 / (peak −
                // lRange) in ints would be 0.
                float result = (1 / (float)(peak - lRange)) * (value - lRange);
                return result;
            }
            else if (value >= peak)
            {
                // From the peak upward the membership stays at 1, covering the top of the scale up
                // to 100.
                return 1;
            }
            else
            {
                // At or below lRange, which is 67 in the callers, the membership is 0.
                return 0;
            }
        }

        public float FuzzyLeftShoulder(float value, int peak, int rRange)
        {
            // This returns the percentage that the value falls into the left shoulder value between '0' and '1'
            // e.g. if value is at 16 this function would return 1. If it were halfway between 16 and 33 it would return 0.5

            if ((value < rRange) && (value > peak))
            {
                // Linear fall from peak to rRange. Since peak − rRange is negative, the slope is
                // negative, and adding 1 starts the line at 1: FuzzyLeftShoulder(20, 16, 33) =
                // −4/17 + 1 = 0.76.
                float result = ((1 / (float)(peak - rRange)) * (value - peak)) + 1;
                return result;
            }
            else if (value <= peak)
            {
                // At or below the peak, down to 0, the membership is 1.
                return 1;
            }
            else
            {
                // At or above rRange the membership is 0; at exactly 33 in the callers, the 16–50
                // triangle reaches 1 instead.
                return 0;
            }
        }

        /// <summary>
        /// The callers place the apexes at 33, 50 and 67, with the feet at the neighbouring apexes
        /// and the shoulders at 16 and 84. Each average from 0 to 100 therefore falls in at most
        /// two sets, and its five memberships add to 1 before share scaling; for example, 40 gives
        /// 10/17 low and 7/17 middle.
        /// </summary>
        public float FuzzyTriangle(float value, int peak, int lRange, int rRange)
        {
            // This returns the percentage that the value falls into the triangle value between '0' and '1'
            // e.g. if value is at 50 this function would return 1. If it were halfway between 33 and 50 it would return 0.5

            if ((value > lRange) && (value < rRange))
            {
                // Rising side, up to and including the apex: FuzzyTriangle(40, 50, 33, 67) = 7/17
                // = 0.41.
                if (value <= peak)
                {
                    float result = (1 / (float)(peak - lRange)) * (value - lRange);
                    return result;
                }
                else
                {
                    // Falling side past the apex, using the negative slope 1 / (peak − rRange):
                    // FuzzyTriangle(60, 50, 33, 67) = −10/17 + 1 = 0.41.
                    float result = ((1 / (float)(peak - rRange)) * (value - peak)) + 1;
                    return result;
                }
            }
            else
            {
                // Outside the open range, including the feet themselves, the membership is 0.
                return 0;
            }
        }

        /// <summary>
        /// Fuzzy OR of two rule antecedents, taken as the maximum. On a tie antecedent2 is
        /// returned, which has the same value.
        /// </summary>
        public float ApplyFired(float antecedent1, float antecedent2)
        {
            // Takes the higher percent of the values from a comparison of 2 functions
            // e.g. for medium fuzzy function and low fuzzy function will take the medium one

            if (antecedent1 > antecedent2)
                return antecedent1;
            else
                return antecedent2;
        }
        #endregion

        #region PLAYER_HISTORY_CHECKS
        /// <summary>
        /// AIPlayerHistoryCheck - Reviews AI Interactions with a player to check if they have given a specific response to the AI
        /// </summary>
        /// <params>int lastNum, specifies the number of interactions to return calculation for, string characterName, wants the name of the character in reference to their stored ID
        /// string playerName, wants the name of the player in reference to their stored ID,  float percMatch, wants the percentage that you want to match the full results to return true or false
        /// params string[] responses, a set of responses to match against</params>
        /// <returns>bool - will return true or false based on a match between the interactions and the set percentMatch</returns>
        /// <example>bool test = AIPlayerHistory(3, "Alice", "Peter", 60.0f, "kind", "gregarious", "happiness");</returns>
        public bool AIPlayerHistory(int lastNum, string characterName, string playerName, float percMatch, params string[] responses)
        {
            int characterID = myDB.GetCharacterID(characterName);
            int playerID = myDB.GetPlayerID(playerName);
            // With no response names, nothing can match and the percentage is 0, so the result is
            // true only for a percMatch of 0 or less.
            int respPar = responses.Length;
            int[] respNumPar = new int[respPar];
            // One slot per requested interaction, with zero marking a slot that holds no
            // interaction.
            int[] playerIAs = new int[lastNum];
            int total = 0;
            // iTotal starts at lastNum and drops by one for each empty slot, so the percentage is
            // taken over interactions that exist.
            int iTotal = lastNum;
            bool returnTF = false;

            // Get numerics for all responses //
            for (int j = 0; j < respPar; j++)
            {
                // Each response name is turned into its numeric ID once, outside the loop over
                // interactions.
                respNumPar[j] = myDB.GetResponseIDs(responses[j]);
            }

            // Initialise Numeric IAs //
            for (int i = 0; i < lastNum; i++)
            {
                // Zero is the empty marker the counting loop relies on. PlayerInteractions
                // receives this array by ref to fill.
                playerIAs[i] = 0;
            }

            // Check all IAs that have happened between that character and player //
            myDB.PlayerInteractions(playerID, characterID, lastNum, ref playerIAs);

            // Check number of matching and set total accordingly //
            for (int i = 0; i < lastNum; i++)
            {
                // A slot still at 0 counts as no interaction. Example: lastNum 5 and slots {3, 7,
                // 3, 0, 0} leave iTotal at 3.
                if (playerIAs[i] == 0) // If no longer any interactions, reduce the interaction total //
                {
                    iTotal--;
                }
                // Check each response parameter against the interactions //
                for (int j = 0; j < respPar; j++)
                {
                    // Each slot is compared with every requested response ID until one matches.
                    if (playerIAs[i] == respNumPar[j]) // Compare all found numbers against response parameters, i.e. find all kind, 
                    {
                        total++;
                        // break counts a slot once, even when two response names resolve to the
                        // same ID.
                        break;
                    }
                }

            }

            // Check if interactions meet percentage match //
            if (iTotal > 0)
            {
                // Continuing the example with the responses resolving to ID 3: total is 2 and 2 /
                // 3 × 100 = 66.7, which meets a percMatch of 60 and returns true; a percMatch of
                // 70 would return false.
                if ((((float)total / (float)iTotal) * fScale) >= percMatch)
                {
                    returnTF = true;
                }
                else
                {
                    returnTF = false;
                }
            }
            else
            {
                // No interactions at all, or lastNum 0, returns false whatever percMatch is, and
                // avoids dividing by zero.
                returnTF = false;
            }

            return returnTF;
        }

        /// <summary>
        /// AIPlayerHistoryChecks - Reviews AI Interactions with a player to check if they have given a specific response to the AI
        /// </summary>
        /// <params>int lastNum, specifies the number of interactions to return calculation for, string characterName, wants the name of the character in reference to their stored ID
        /// string playerName, wants the name of the player in reference to their stored ID, 
        /// params string[] responses, a set of responses to match against</params>
        /// <returns>int - the total number of interactions (out of the specified 'last number'), that matched the parameters</returns>
        /// <example>int test = AIPlayerHistoryNums(3, "Alice", "Peter", "kind", "gregarious", "happiness");</returns>
        public int AIPlayerHistoryNums(int lastNum, string characterName, string playerName, params string[] responses)
        {
            int characterID = myDB.GetCharacterID(characterName);
            int playerID = myDB.GetPlayerID(playerName);
            int respPar = responses.Length;
            int[] respNumPar = new int[respPar];
            int[] playerIAs = new int[lastNum];
            // Unlike AIPlayerHistory, no percentage is formed: total runs from 0 to lastNum, and
            // each slot adds at most one.
            int total = 0;

            // Get numerics for all responses //
            for (int j = 0; j < respPar; j++)
            {
                // Response names are resolved to IDs the same way as in AIPlayerHistory.
                respNumPar[j] = myDB.GetResponseIDs(responses[j]);
            }

            // Initialise Numeric IAs //
            for (int i = 0; i < lastNum; i++)
            {
                // Empty slots are not subtracted from anything here. With slots {3, 7, 3, 0, 0}
                // and ID 3, the method returns 2 however many slots are empty.
                playerIAs[i] = 0;
            }

            // Check all IAs that have happened between that character and player //
            myDB.PlayerInteractions(playerID, characterID, lastNum, ref playerIAs);

            // Check number of matching and set total accordingly //
            for (int i = 0; i < lastNum; i++)
            {
                // Check each response parameter against the interactions //
                for (int j = 0; j < respPar; j++)
                {
                    if (playerIAs[i] == respNumPar[j])
                    {
                        total++;
                        // break stops a slot being counted twice when response names share an ID.
                        break;
                    }
                }

            }

            // A raw match count, so callers needing a ratio must supply their own divisor.
            return total;
        }
        #endregion
        #endregion
    }
}
