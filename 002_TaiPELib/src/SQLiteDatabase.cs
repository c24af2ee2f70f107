using System;
using System.Data;
using System.Data.SQLite;
using System.Globalization;

/*
Purpose: a set of wrapper classes for the SQLite library to allow simpler calls for common
database tasks.
*/


public class SQLiteDatabase 
{

	//sqlite required setup (per script call)
	private SQLiteConnection con = new SQLiteConnection("Data Source=dbPersonality.db;Version=3;New=False;Compress=True;");
	/// <summary>
	/// One command object is shared by every method, so each call overwrites CommandText and must
	/// leave Parameters empty for whichever method runs next.
	/// </summary>
	private SQLiteCommand cmd;
	
	//Initializer for database connection.
	public void Init()
	{
		try
		{
			// cmd is created only here, so Init must run before any other method, or they fail on
			// a null command.
			con.Open();
			cmd = con.CreateCommand();

		}
		catch(Exception ex)
		{
			throw;	// without a connection every call after this would fail
		}
	}
	
	//simple query to return number of rows in a table
	public int NumRows(string tblName)
	{
		cmd.CommandText = "select Count(*) from " + tblName;
		cmd.CommandType = CommandType.Text;

		// Convert narrows the 64-bit count to an int.
		return Convert.ToInt32(cmd.ExecuteScalar());
	}
	
	/*
	 *function that queries database to return first matching value pair based
	 *on 1st set of desired values and some known ID value
	 */
	public string DoQuery(string tblName, string idColName, int idNum, string returnColName)
	{
		// Stays empty when no row matches or the column name is missing.
		string result = "";
		cmd.CommandText = "select * from " + tblName + " where " + idColName + "=" + idNum + ";";
		
		try
		{
			using (SQLiteDataReader reader = cmd.ExecuteReader(CommandBehavior.SingleResult))
			{
				// With no matching row, Read returns false and the following Get call throws; that
				// is how every lookup here reaches its default.
				reader.Read(); //there should only be one, so no other data read needed
				result = reader.GetString(reader.GetOrdinal(returnColName));
				reader.Close();
			}
		}
		catch(Exception ex)
		{	//something didn't work, set up default values
		}
		
		return result;
	}

	/*
	 * query an integers value to a string
	 */
	public string DoQueryName(int personNum)
	{
		cmd.CommandText = "select charName from tblCharacter where idCharacter="+personNum+";";
		string result;

		try
		{
			using (SQLiteDataReader reader = cmd.ExecuteReader(CommandBehavior.SingleResult))
			{
				reader.Read(); //there should only be one, so no other data read needed
				result = reader.GetString(reader.GetOrdinal("charName"));
				reader.Close();
			}
		}
		catch(Exception ex)
		{	//something didn't work, set up default values
			// This is returned when the character ID has no row.
			result = "Unknown";
		}
		
		return result;
	}
	
	/*
	 * function get a character number from a string
	 */
	public int GetCharacterID(string cName)
	{
		// 0 is returned when no character has that name.
		int result = 0;
		cmd.CommandText = "select idCharacter from tblCharacter where charName=@cName;";
		// Cleared first so parameters left by an earlier call cannot bind into this query, and
		// cleared again afterwards so later string-built commands start empty.
		cmd.Parameters.Clear();
		cmd.Parameters.AddWithValue("@cName", cName);
		
		try
		{
			using (SQLiteDataReader reader = cmd.ExecuteReader(CommandBehavior.SingleResult))
			{
				reader.Read(); //there should only be one, so no other data read needed
				result = reader.GetInt32(reader.GetOrdinal("idCharacter"));
				reader.Close();
			}
		}
		catch(Exception ex)
		{	//something didn't work, set up default values
		}
		cmd.Parameters.Clear();
		
		return result;
	}
	
	/*
	 * function gets player's ID number
	 */
	public int GetPlayerID(string pName)
	{
		int result = 0;
		cmd.CommandText = "select idPlayer from tblPlayers where playerName=@pName;";
		cmd.Parameters.Clear();
		cmd.Parameters.AddWithValue("@pName", pName);
		
		try
		{
			using (SQLiteDataReader reader = cmd.ExecuteReader(CommandBehavior.SingleResult))
			{
				reader.Read(); //there should only be one, so no other data read needed
				result = reader.GetInt32(reader.GetOrdinal("idPlayer"));
				reader.Close();
			}
		}
		catch(Exception ex)
		{	//something didn't work, set up default values
		}
		cmd.Parameters.Clear();
		
		return result;
	}
	
	/*
	 * function creates list of player ID's
	 */
	public int[] GetAllPlayerIDs()
	{
		int num = NumRows("tblPlayers");
	
		// The array is sized from a separate count query. Unfilled slots stay 0, and an empty
		// table gives an empty array. If more rows come back than were counted, the index error is
		// caught and the filled part is returned.
		int[] result = new int[num];
		cmd.CommandText = "select idPlayer from tblPlayers;";
		
		try
		{
			using (SQLiteDataReader reader = cmd.ExecuteReader())
			{
				int i = 0;
				while (reader.Read())
				{
					result[i] = reader.GetInt32(reader.GetOrdinal("idPlayer"));
					++i;
				}
				reader.Close();
			}
		}
		catch(Exception ex)
		{	//something didn't work, set up default values
		}
		return result;
	}
	
	
	/*
	 * function creates list of player names
	 */
	public string[] GetAllPlayerNames()
	{
		int num = NumRows("tblPlayers");
	
		// This is sized the same way as GetAllPlayerIDs; unfilled slots stay null.
		string[] result = new string[num];
		cmd.CommandText = "select playerName from tblPlayers;";
		
		try
		{
			using (SQLiteDataReader reader = cmd.ExecuteReader())
			{
				int i = 0;
				while (reader.Read())
				{
					result[i] = reader.GetString(reader.GetOrdinal("playerName"));
					++i;
				}
				reader.Close();
			}
		}
		catch(Exception ex)
		{	//something didn't work, set up default values
		}
		return result;
	}
	
	/*
	 * function sets a player's name, or gets the ID, adding the player to the list if they don't already exist
	 */
	public bool SetPlayerName(string pName)
	{
		int pID = 0;
		bool result = false;
	
		cmd.CommandText = "select idPlayer from tblPlayers where playerName=@pName;";
		cmd.Parameters.Clear();
		cmd.Parameters.AddWithValue("@pName", pName);
		try
		{
			using (SQLiteDataReader reader = cmd.ExecuteReader(CommandBehavior.SingleResult))
			{
				reader.Read(); //there should only be one, so no other data read needed
				pID = reader.GetInt32(reader.GetOrdinal("idPlayer"));
				reader.Close();
			}
		}
		catch(Exception ex)
		{	//something didn't work, set up default values
		}
		
		// A missing name leaves pID at 0, because Read returns false and GetInt32 throws into the
		// empty catch. The method returns true only when a row was inserted; an existing name
		// gives false.
		if(pID == 0)
		{	//if no person exists as that name, then add it
			// The insert reuses the @pName parameter still bound from the select above, so the
			// Clear below must stay after ExecuteNonQuery.
			cmd.CommandText = "insert into tblPlayers (playerName) values (@pName);";
			cmd.ExecuteNonQuery();
			result = true; //true the command entered a new player
		}
		cmd.Parameters.Clear();
		
		return result;
	}
	
	/*
	 * Function to return a float value from a table where 2 rows have id numbers
	 */
	public float DoQueryValues(string tblName, string idColName, int idNum, string idColName2, int idNum2, string returnColName)
	{
		// -1 marks a value not yet read. Any failure, including no matching row, returns 50. A
		// stored -1 is returned unchanged, since no exception occurs.
		float result = -1;
		cmd.CommandText = "select " + returnColName + " from " + tblName + " where (" + idColName + "=" + idNum + " and " + idColName2 + "=" + idNum2 + ");";
		
		try
		{
			using (SQLiteDataReader reader = cmd.ExecuteReader(CommandBehavior.SingleResult))
			{
				reader.Read(); //there should only be one, so no other data read needed
				result = reader.GetFloat(reader.GetOrdinal(returnColName));
				reader.Close();
			}
		}
		catch(Exception ex)
		{	//something didn't work, set up default values
			if(result == -1)
			{	//if any of this is wrong, just set to default average
				result = 50f;
			}
		}
		
		return result;
	}
	
	
	/*
	 * Function to change a 1-field number's value by a given modifier amount
	 */
	public void ChangeValues(string tableName, int idChar, int idFacet, float amount)
	{		
		// Only the upper bound is applied: 95 + 10 stores 100, but 5 + (-10) stores -5.
		// InvariantCulture keeps a dot as the decimal separator so the SQL parses under any
		// locale, giving 2.5 rather than 2,5.
		cmd.CommandText = "update "+tableName+" set value=min(value+"+amount.ToString(CultureInfo.InvariantCulture)+", 100.0) where idChar="+idChar+" and idFacet="+idFacet+";";
		
		//update table
		cmd.ExecuteNonQuery();
	}
	
	/*
	 * decreasing version
	 */
	public void ChangeValuesNeg(string tableName, int idChar, int idFacet, float amount)
	{		
		// The amount is added, so it must be negative to lower the value. Only the floor applies:
		// 5 + (-10) stores 0.
		cmd.CommandText = "update "+tableName+" set value=max(value+"+amount.ToString(CultureInfo.InvariantCulture)+", 0.0) where idChar="+idChar+" and idFacet="+idFacet+";";
		
		//update table
		cmd.ExecuteNonQuery();
	}
	
	/*
	 * Function to change 5 numbers' values by given amounts
	 */
	public void ChangeValues(string tableName, int idChar, int idFacet, float amount,
		int idFacet2, float amount2, int idFacet3, float amount3,
		int idFacet4, float amount4, int idFacet5, float amount5)
	{
		
		// The clamp direction is fixed by argument position: the first four facets are capped at
		// 100 and the fifth is floored at 0. CASE takes the first matching WHEN, so a repeated
		// facet ID only receives its first amount.
		cmd.CommandText = "update "+tableName+" set value =  case idFacet " +
			"when "+ idFacet+" then min(value+"+ amount.ToString(CultureInfo.InvariantCulture)+", 100.0) " +
			"when "+ idFacet2+" then min(value+"+ amount2.ToString(CultureInfo.InvariantCulture)+", 100.0) " +
			"when "+ idFacet3+" then min(value+"+ amount3.ToString(CultureInfo.InvariantCulture)+", 100.0) " +
			"when "+ idFacet4+" then min(value+"+ amount4.ToString(CultureInfo.InvariantCulture)+", 100.0) " +
			"when "+ idFacet5+" then max(value+"+ amount5.ToString(CultureInfo.InvariantCulture)+", 0.0) " +
			"end where idChar="+idChar+" and idFacet in ("+
			idFacet+","+ idFacet2+","+ idFacet3+","+ idFacet4	 +","+ idFacet5+");";
		

		//update table
		cmd.ExecuteNonQuery();
	}
	
	/*
	 * Function to change 7 numbers' values by given amounts
	 */
	public void ChangeValues(string tableName, int idChar, int idFacet, float amount,
		int idFacet2, float amount2, int idFacet3, float amount3,
		int idFacet4, float amount4, int idFacet5, float amount5,
		int idFacet6, float amount6, int idFacet7, float amount7)
	{
		
		// Here the first, sixth and seventh facets are floored at 0 and the second to fifth are
		// capped at 100. The IN list keeps other facets of the character out, since a CASE with no
		// ELSE would set them to null.
		cmd.CommandText = "update "+tableName+" set value =  case idFacet " +
			"when "+ idFacet+" then max(value+"+ amount.ToString(CultureInfo.InvariantCulture)+", 0.0) " +
			"when "+ idFacet2+" then min(value+"+ amount2.ToString(CultureInfo.InvariantCulture)+", 100.0) " +
			"when "+ idFacet3+" then min(value+"+ amount3.ToString(CultureInfo.InvariantCulture)+", 100.0) " +
			"when "+ idFacet4+" then min(value+"+ amount4.ToString(CultureInfo.InvariantCulture)+", 100.0) " +
			"when "+ idFacet5+" then min(value+"+ amount5.ToString(CultureInfo.InvariantCulture)+", 100.0) " +
			"when "+ idFacet6+" then max(value+"+ amount6.ToString(CultureInfo.InvariantCulture)+", 0.0) " +
			"when "+ idFacet7+" then max(value+"+ amount7.ToString(CultureInfo.InvariantCulture)+", 0.0) " +
			"end where idChar="+idChar+" and idFacet in ("+
			idFacet+","+ idFacet2+","+ idFacet3+","+ idFacet4	 +","+ 
			idFacet5+","+ idFacet6	 +","+ idFacet7+");";
		

		//update table
		cmd.ExecuteNonQuery();
	}
	
	/*
	 * Function to change 10 numbers' values by given amounts
	 */
	public void ChangeValues(string tableName, int idChar, int idFacet, float amount,
		int idFacet2, float amount2, int idFacet3, float amount3,
		int idFacet4, float amount4, int idFacet5, float amount5,
		int idFacet6, float amount6, int idFacet7, float amount7,
		int idFacet8, float amount8, int idFacet9, float amount9,
		int idFacet10, float amount10)
	{
		
		// By argument position, facets 1, 4 and 6 to 10 are floored at 0 and facets 2, 3 and 5 are
		// capped at 100.
		cmd.CommandText = "update "+tableName+" set value =  case idFacet " +
			"when "+ idFacet+" then max(value+"+ amount.ToString(CultureInfo.InvariantCulture)+", 0.0) " +
			"when "+ idFacet2+" then min(value+"+ amount2.ToString(CultureInfo.InvariantCulture)+", 100.0) " +
			"when "+ idFacet3+" then min(value+"+ amount3.ToString(CultureInfo.InvariantCulture)+", 100.0) " +
			"when "+ idFacet4+" then max(value+"+ amount4.ToString(CultureInfo.InvariantCulture)+", 0.0) " +
			"when "+ idFacet5+" then min(value+"+ amount5.ToString(CultureInfo.InvariantCulture)+", 100.0) " +
			"when "+ idFacet6+" then max(value+"+ amount6.ToString(CultureInfo.InvariantCulture)+", 0.0) " +
			"when "+ idFacet7+" then max(value+"+ amount7.ToString(CultureInfo.InvariantCulture)+", 0.0) " +
			"when "+ idFacet8+" then max(value+"+ amount8.ToString(CultureInfo.InvariantCulture)+", 0.0) " +
			"when "+ idFacet9+" then max(value+"+ amount9.ToString(CultureInfo.InvariantCulture)+", 0.0) " +
			"when "+ idFacet10+" then max(value+"+ amount10.ToString(CultureInfo.InvariantCulture)+", 0.0) " +
			"end where idChar="+idChar+" and idFacet in ("+
			idFacet+"," + idFacet2+"," + idFacet3+"," + idFacet4+"," + idFacet5+"," +
			idFacet6+","+ idFacet7	 +","+ idFacet8 +","+ idFacet9 +","+ idFacet10 +");";
		

		//update table
		cmd.ExecuteNonQuery();
	}
	
	/*
	 * Function to change 10 numbers' values by given amounts
	 */
	public void ChangeValuesRev(string tableName, int idChar, int idFacet, float amount,
		int idFacet2, float amount2, int idFacet3, float amount3,
		int idFacet4, float amount4, int idFacet5, float amount5,
		int idFacet6, float amount6, int idFacet7, float amount7,
		int idFacet8, float amount8, int idFacet9, float amount9,
		int idFacet10, float amount10)
	{
		// This mirrors the 10-facet ChangeValues: positions 1, 4 and 6 to 10 are capped at 100 and
		// positions 2, 3 and 5 are floored at 0.
		cmd.CommandText = "update "+tableName+" set value =  case idFacet " +
			"when "+ idFacet+" then min(value+"+ amount.ToString(CultureInfo.InvariantCulture)+", 100.0) " +
			"when "+ idFacet2+" then max(value+"+ amount2.ToString(CultureInfo.InvariantCulture)+", 0.0) " +
			"when "+ idFacet3+" then max(value+"+ amount3.ToString(CultureInfo.InvariantCulture)+", 0.0) " +
			"when "+ idFacet4+" then min(value+"+ amount4.ToString(CultureInfo.InvariantCulture)+", 100.0) " +
			"when "+ idFacet5+" then max(value+"+ amount5.ToString(CultureInfo.InvariantCulture)+", 0.0) " +
			"when "+ idFacet6+" then min(value+"+ amount6.ToString(CultureInfo.InvariantCulture)+", 100.0) " +
			"when "+ idFacet7+" then min(value+"+ amount7.ToString(CultureInfo.InvariantCulture)+", 100.0) " +
			"when "+ idFacet8+" then min(value+"+ amount8.ToString(CultureInfo.InvariantCulture)+", 100.0) " +
			"when "+ idFacet9+" then min(value+"+ amount9.ToString(CultureInfo.InvariantCulture)+", 100.0) " +
			"when "+ idFacet10+" then min(value+"+ amount10.ToString(CultureInfo.InvariantCulture)+", 100.0) " +
			"end where idChar="+idChar+" and idFacet in ("+
			idFacet+"," + idFacet2+"," + idFacet3+"," + idFacet4+"," + idFacet5+"," +
			idFacet6+","+ idFacet7	 +","+ idFacet8 +","+ idFacet9 +","+ idFacet10 +");";
		

		//update table
		cmd.ExecuteNonQuery();
	}
	
	/*
	 * Function to change single person's value for an amount, with respect to other player's numbers
	 */
	public void ChangePlayerValues(string tableName, int idChar, int idFacet, int idPlayer, float amount)
	{	//function should work like changing just a character's values, but also tied to a player's ID as well
		
		// 105 lies outside the -100 to 100 range of plyrValue, so it can only survive the read
		// when no row was found.
		float fresult = 105f; //be an impossible number to see errors
		bool go = true; 
		
		cmd.CommandText = "select plyrValue from " + tableName + " where (idChar=" + idChar + " and idPlayer=" + idPlayer + " and idFacet=" + idFacet +");";
		
		try
		{
			//get value
			using (SQLiteDataReader reader = cmd.ExecuteReader(CommandBehavior.SingleResult))
			{
				reader.Read(); //there should only be one, so no other data read needed
				fresult = reader.GetFloat(reader.GetOrdinal("plyrValue"));
				reader.Close();
			}
		}
		catch(Exception ex)
		{	//something didn't work, probably no such character ID or facet ID
			// The failed read throws before fresult is assigned, so it is still 105 whenever no
			// row exists, and the method switches to an insert.
			if(fresult == 105f)
			{	//if the value is impossible, then there is no value
				go = false; //need to make new value
			}
		}
		
		if(go)
		{	//if the value already exists, just add to it
			// Player values span -100 to 100, unlike the 0 to 100 character values: 90 + 20 stores
			// 100, and -95 + (-10) stores -100.
			if(amount >= 0)
			{	//if positive, because we are comparing to zero
				cmd.CommandText = "update "+tableName+" set plyrValue=min(plyrValue+"+amount.ToString(CultureInfo.InvariantCulture)+", 100.0) where (idChar="+idChar+" and idPlayer="+idPlayer+" and idFacet="+idFacet+");";
			}
			else
			{	//minus it, because we want a lower number
				cmd.CommandText = "update "+tableName+" set plyrValue=max(plyrValue+"+amount.ToString(CultureInfo.InvariantCulture)+", -100.0) where (idChar="+idChar+" and idPlayer="+idPlayer+" and idFacet="+idFacet+");";
			}
		}
		else
		{	//no value set yet, so make one
			// A new row has no prior value, so the amount itself is clamped into -100 to 100
			// before the insert.
			if(amount > 100f)
			{	//upper clamp
				amount = 100f;
			}
			else if(amount < -100f)
			{	//lower clamp
				amount = -100f;
			}
			
			cmd.CommandText = "insert into tblPlayerValues (idChar, idPlayer, idFacet, plyrValue) " +
					"values ("+idChar+","+idPlayer+","+idFacet+","+amount.ToString(CultureInfo.InvariantCulture)+");";	
		}
		
		
		//update table with new information/set
		cmd.ExecuteNonQuery();
	}
	
	/*
	 * function gets current value of a player's impact on a character
	 */
	public float GetPlayerValues(string tableName, int idChar, int idFacet, int PlayerID)
	{
		// 0 is the default because a player with no stored row has no impact on the character.
		float result = 0;
		
		cmd.CommandText = "select plyrValue from " + tableName + " where (idChar=" + idChar + " and idPlayer=" + PlayerID + " and idFacet=" + idFacet + ");";
		
		try
		{
			//get value
			using (SQLiteDataReader reader = cmd.ExecuteReader(CommandBehavior.SingleResult))
			{
				reader.Read(); //there should only be one, so no other data read needed
				result = reader.GetFloat(reader.GetOrdinal("plyrValue"));
				reader.Close();
			}
		}
		catch(Exception ex)
		{	//something didn't work, set default
			//should return 0 by default, since that means no impact
		}
		return result;
	}
	
	/*
	 * function Intializes all personality values to starting value
	 */
	public void ResetPersonalitiesAll()
	{
		//4 for the random females
		cmd.CommandText = "update tblValues set value =  case idFacet " +
			"when 1 then 50.0 when 2 then 50.0 when 3 then 50.0 " +
			"when 4 then 50.0 when 5 then 50.0 when 6 then 50.0 " +
			"when 7 then 50.0 when 8 then 50.0 when 9 then 50.0 " +
			"when 10 then 50.0 when 11 then 50.0 when 12 then 50.0 " +
			"when 13 then 50.0 when 14 then 50.0 when 15 then 50.0 " +
			"when 16 then 50.0 when 17 then 50.0 when 18 then 50.0 " +
			"when 19 then 50.0 when 20 then 50.0 when 21 then 50.0 " +
			"when 22 then 50.0 when 23 then 50.0 when 24 then 50.0 " +
			"when 25 then 50.0 when 26 then 50.0 when 27 then 50.0 " +
			"when 28 then 50.0 when 29 then 50.0 when 30 then 50.0 " +
			"end;";
		// This update has no WHERE, so it sets facets 1 to 30 of every character to 50, and other
		// facet IDs become null because the CASE has no ELSE. The per-character updates below must
		// run after it to override the baseline.
		cmd.ExecuteNonQuery();
		
		//new values for character 1
		cmd.CommandText = "update tblValues set value =  case idFacet " +
		"when 1 then 20.0 when 2 then 20.0 when 3 then 20.0 " +
		"when 4 then 20.0 when 5 then 20.0 when 6 then 20.0 " +
		"when 7 then 80.0 when 8 then 80.0 when 9 then 90.0 " +
		"when 10 then 75.0 when 11 then 85.0 when 12 then 50.0 " +
		"when 13 then 40.0 when 14 then 30.0 when 15 then 30.0 " +
		"when 16 then 50.0 when 17 then 30.0 when 18 then 50.0 " +
		"when 19 then 40.0 when 20 then 70.0 when 21 then 30.0 " +
		"when 22 then 65.0 when 23 then 70.0 when 24 then 25.0 " +
		"when 25 then 20.0 when 26 then 65.0 when 27 then 20.0 " +
		"when 28 then 45.0 when 29 then 20.0 when 30 then 20.0 " +
		"end where idChar=1;";
		
		// Character 1's profile overrides the baseline just set.
		cmd.ExecuteNonQuery();
		
		//3 for the different characters
		cmd.CommandText = "update tblValues set value =  case idFacet " +
			"when 1 then 50.0 when 2 then 50.0 when 3 then 50.0 " +
			"when 4 then 50.0 when 5 then 50.0 when 6 then 50.0 " +
			"when 7 then 50.0 when 8 then 50.0 when 9 then 50.0 " +
			"when 10 then 50.0 when 11 then 50.0 when 12 then 50.0 " +
			"when 13 then 50.0 when 14 then 50.0 when 15 then 50.0 " +
			"when 16 then 50.0 when 17 then 50.0 when 18 then 50.0 " +
			"when 19 then 50.0 when 20 then 50.0 when 21 then 50.0 " +
			"when 22 then 50.0 when 23 then 50.0 when 24 then 50.0 " +
			"when 25 then 50.0 when 26 then 50.0 when 27 then 50.0 " +
			"when 28 then 50.0 when 29 then 50.0 when 30 then 50.0 " +
			"end where idChar=2;";
		
		// Character 2 gets the same 50s as the baseline.
		cmd.ExecuteNonQuery();
		
		//3 for the different characters
		cmd.CommandText = "update tblValues set value =  case idFacet " +
			"when 1 then 75.0 when 2 then 70.0 when 3 then 75.0 " +
			"when 4 then 80.0 when 5 then 70.0 when 6 then 60.0 " +
			"when 7 then 50.0 when 8 then 30.0 when 9 then 30.0 " +
			"when 10 then 35.0 when 11 then 25.0 when 12 then 25.0 " +
			"when 13 then 75.0 when 14 then 70.0 when 15 then 40.0 " +
			"when 16 then 75.0 when 17 then 70.0 when 18 then 80.0 " +
			"when 19 then 60.0 when 20 then 70.0 when 21 then 70.0 " +
			"when 22 then 50.0 when 23 then 50.0 when 24 then 70.0 " +
			"when 25 then 35.0 when 26 then 30.0 when 27 then 50.0 " +
			"when 28 then 25.0 when 29 then 70.0 when 30 then 40.0 " +
			"end where idChar=3;";
		
		cmd.ExecuteNonQuery();
		
		//End cases
	}
	
	/*
	 * function resets any past player impacts
	 */
	public void ResetPlayerEffects()
	{
		// Rows are zeroed rather than deleted, so later ChangePlayerValues calls find them and
		// update instead of inserting.
		cmd.CommandText = "update tblPlayerValues set plyrValue=0.0;";
		cmd.ExecuteNonQuery();
		
		//also clear out last interactions
		cmd.CommandText = "delete from tblOldInteractions;";
		// The history is deleted outright, so PlayerInteractions finds nothing until new
		// interactions are written.
		cmd.ExecuteNonQuery();
	}
	
	/*
	 * function writes results to the database for testing purposes
	 */
	public void WriteTestData(string reType, int charID, float VLpercent, float LOpercent, float AVpercent, float HIpercent, float VHpercent)
	{
		//disabled for released version
	}
	
	/*
	 * function to find a response type based on responses from characters
	 */
	public string GetResponseType(int idNumber)
	{
		// "none" is returned when the ID has no row.
		string result = "none";
		cmd.CommandText = "select responseName from tblResponseTypes where (idResponseType=" + idNumber + ");";
			
		try
		{	//get value
			using (SQLiteDataReader reader = cmd.ExecuteReader(CommandBehavior.SingleResult))
			{
				reader.Read(); //there should only be one, so no other data read needed
				result = reader.GetString(reader.GetOrdinal("responseName"));
			    reader.Close();
			}
		}
		catch(Exception ex)
		{	//something didn't work, wrong data
		}
		return result;
	}
	
	/*
	 * function to find a response type based on responses from characters
	 */
	public int GetResponseIDs(string responseName)
	{
		// 0 is returned for an unknown response name.
		int result = 0;
		cmd.CommandText = "select idResponseType from tblResponseTypes where (responseName=@responseName);";
		cmd.Parameters.Clear();
		cmd.Parameters.AddWithValue("@responseName", responseName);
			
		try
		{	//get value
			using (SQLiteDataReader reader = cmd.ExecuteReader(CommandBehavior.SingleResult))
			{
				reader.Read(); //there should only be one, so no other data read needed
				result = reader.GetInt32(reader.GetOrdinal("idResponseType"));
			    reader.Close();
			}
		}
		catch(Exception ex)
		{	//something didn't work, wrong data
		}
		cmd.Parameters.Clear();
		return result;
	}
	
	/* 
	 * function to track player's interactions with different characters using dialogue
	 */
	public void WritePlayerInteractions(int playerID, int charID, string responseType)
	{
		//in character, do call to write a player's last interaction
		int rID = GetResponseIDs(responseType);
		
		// An unknown responseType is stored with rID 0, the GetResponseIDs default. GetResponseIDs
		// has already cleared Parameters, so this insert carries none.
		cmd.CommandText = "insert into tblOldInteractions (idChar, idPlayer, idResponseType) values (" +
				charID + ", " +
				playerID + ", " +
				rID + ");";
		cmd.ExecuteNonQuery();
	}
	
	/*
	 * querys the right character to see what the left character knows
	 */
	public void PlayerInteractions(int playerID, int charID, int lastNum, ref int[] oldResponseIDs)
	{	//function checks to see what the player was interacting over at one time, and generates an overall interaction response number
		//lastNum is the number of saved interaction data they have, oldResponseIDs is the array of values to fill
		
		//then query for some number of responses, in reverse order
		cmd.CommandText = "select idResponseType from tblOldInteractions where " +
				"(idChar=" + charID + " and idPlayer=" + playerID + ") order by idInteractions desc limit " + lastNum + ";";
		
		// Rows arrive newest first by idInteractions. oldResponseIDs needs at least lastNum
		// entries. With fewer rows, the remaining entries keep their previous contents; a shorter
		// array stops at the index error and keeps the entries already filled.
		int i = 0;
		try
		{	//then print them back accordingly
			using (SQLiteDataReader reader = cmd.ExecuteReader())
			{
				while (reader.Read())
				{
					//number is a key in some database
					oldResponseIDs[i] = reader.GetInt32(reader.GetOrdinal("idResponseType"));
				
					++i;
				}
				reader.Close();
			}
		}
		catch(Exception ex)
		{	//something didn't work, and there is no open responseID
		}
	}
	
	//close and release the connection and command
	public void OnApplicationQuit()
	{
		// The connection is closed before it is disposed. cmd is null if Init never ran, hence its
		// own check.
		if(con != null)
		{
			con.Close();
			con.Dispose();
		}
		if(cmd != null) cmd.Dispose();
	}
}
