/*
 * Checks that the started game enters its title node and moves between nodes. xUnit hands one
 * StartedGame to every StartTests test as a class fixture, so the game starts once and each test
 * first goes back to the title. The assembly attribute runs the tests one at a time, since they
 * share the game's static state. Every navigation call is followed by Settle, so the node's scene
 * load finishes before the node and the active scene are checked.
 */
using System.Linq;
using CoreSystem;
using CoreSystem.RootManager;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GameTests
{
	/// <summary>
	/// The game started once, as the example starts it (GameStarter, RootManager, CoreModalControl).
	/// </summary>
	public sealed class StartedGame
	{
		public StartedGame()
		{
			// The outcome is only recorded here. The first test asserts it, so a start that falls
			// short fails that test instead of the fixture.
			Reached = TestEnvironment.Start();
		}

		public bool Reached { get; }

		public RootManagerSaveSet Saves { get { return GameDataSaveSet.Instance.rootManagerSaveSet; } }

		/// <summary>Runs frames until the pending scene load of the node is done.</summary>
		public void Settle() { PlayerLoop.RunFrames(5); }
	}

	public class StartTests : IClassFixture<StartedGame>
	{
		readonly StartedGame _game;

		public StartTests(StartedGame game) { _game = game; }

		/// <summary>
		/// Going to the title first gives each test the same starting node, whatever the previous
		/// test left in the shared game.
		/// </summary>
		void AtTitle()
		{
			RootManager.GoToTitle();
			_game.Settle();
			Assert.Equal("title", _game.Saves.currentNode.guid);
		}

		[Fact]
		public void StartReachesTheTitleNodeAndLoadsItsScene()
		{
			Assert.True(_game.Reached);
			Assert.NotNull(GameDatas.Instance);
			AtTitle();
			Assert.Equal("Title", _game.Saves.NodeName);
			Assert.Equal("TitleScene", SceneManager.GetActiveScene().name);
		}

		[Fact]
		public void GoNodeFollowsTheNamedOutNodeElseNext()
		{
			AtTitle();
			RootManager.GoNode("special");
			_game.Settle();
			Assert.Equal("special", _game.Saves.currentNode.guid);
			Assert.Equal("ExtraScene", SceneManager.GetActiveScene().name);

			// Special has no "nosuch" out node: the "next" one is taken.
			RootManager.GoNode("nosuch");
			_game.Settle();
			Assert.Equal("title", _game.Saves.currentNode.guid);
		}

		[Fact]
		public void GoToNodeByNameAndAMissingNameStaysOnTheNode()
		{
			AtTitle();
			RootManager.GoToNode("Town", "rootnode");
			_game.Settle();
			Assert.Equal("town", _game.Saves.currentNode.guid);
			Assert.Equal("FrontScene", SceneManager.GetActiveScene().name);

			RootManager.GoToNode("NoSuchNode", "rootnode");
			_game.Settle();
			Assert.Equal("town", _game.Saves.currentNode.guid);
		}
	}
}
