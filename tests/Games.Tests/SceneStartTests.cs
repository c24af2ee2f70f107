using System.Collections.Generic;
using Xunit;

namespace Games.Tests
{
	// Every scene the host builds, with every script the game holds, starts without an exception.
	public class SceneStartTests : FreshDatabase
	{
		[Fact]
		public void EverySceneStartsWithoutAnException ()
		{
			// All scenes run in one test against the same database; the first output line names
			// the scene.
			foreach (string scene in Scenes.Names ()) {
				List<string> output = Host.Run (scene, new[] { "wait 3" });
				Assert.StartsWith ("scene: " + scene, output[0]);
				Assert.DoesNotContain (output, line => line.StartsWith ("exception"));
			}
		}
	}
}
