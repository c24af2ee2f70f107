using System;
using System.IO;
using System.Data.SQLite;

/*
Purpose: makes the personality database (dbPersonality.db, in the working directory, where
SQLiteDatabase opens it) from dbPersonality.sql beside the program when it is absent.
*/
public static class PersonalityDb
{
	public const string FileName = "dbPersonality.db";

	public static void EnsureCreated()
	{
		if (File.Exists(FileName) && new FileInfo(FileName).Length > 0)
			return;
		string script = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "dbPersonality.sql"));
		using (SQLiteConnection con = new SQLiteConnection("Data Source=" + FileName + ";Version=3;"))
		{
			con.Open();
			using (SQLiteCommand cmd = con.CreateCommand())
			{
				cmd.CommandText = script;
				cmd.ExecuteNonQuery();
			}
		}
	}
}
