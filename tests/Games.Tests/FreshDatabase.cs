using System.IO;
using Xunit;

// The database file name is relative and shared: no two tests may run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Games.Tests
{
	// Each test starts from a new dbPersonality.db made from the seed script.
	public abstract class FreshDatabase
	{
		/// <summary>
		/// Every test needs the seed state, so the old file is removed before it is built again.
		/// </summary>
		protected FreshDatabase()
		{
			File.Delete(PersonalityDb.FileName);
			PersonalityDb.EnsureCreated();
		}
	}
}
