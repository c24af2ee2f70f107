using System;
using TaiPE_Lib;

// The personality library on its own: open the database, register a player, ask a character's
// response to a stimulus, apply a stimulus, read a facet before and after, reset.
class Program
{
	static void Main()
	{
		PersonalityDb.EnsureCreated();
		AIClientInterface ai = new AIClientInterface();
		ai.Init();

		ai.SetPlayerName("Kael");
		int healer = ai.GetCharacterID("Healer");
		int kael = ai.GetPlayerID("Kael");
		Console.WriteLine("Healer is character " + healer + ", Kael is player " + kael + " of " + ai.GetNumPlayers());

		Console.WriteLine("Healer's response to 'kind' (0 cold .. 4 warm): " + ai.AIReturnResult("Healer", "Kael", "kind", false));
		Console.WriteLine("Healer's response to 'dance' (unknown): " + ai.AIReturnResult("Healer", "Kael", "dance", false));

		Console.WriteLine("warmth before: " + ai.GetFacetValue((int)values.warmth, healer) + ", toward Kael " + ai.GetPlayerValue(healer, (int)values.warmth, kael));
		ai.AINoResult("Healer", "Kael", "kind");
		Console.WriteLine("warmth after 'kind': " + ai.GetFacetValue((int)values.warmth, healer) + ", toward Kael " + ai.GetPlayerValue(healer, (int)values.warmth, kael));
		Console.WriteLine("Kael was kind in the last 3 talks: " + ai.AIPlayerHistoryNums(3, "Healer", "Kael", "kind") + " time(s)");

		ai.resetPersonalities();
		ai.resetPlayerEffects();
		Console.WriteLine("after reset: warmth " + ai.GetFacetValue((int)values.warmth, healer) + ", toward Kael " + ai.GetPlayerValue(healer, (int)values.warmth, kael));
	}
}
