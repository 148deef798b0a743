/*
 * Holds the single shared set of game-loop, game-start and item-use handler objects; Initialize
 * must run before anything reads Instance, which is null until then.
 */
using UnityEngine;
using FunctionSets;

public class FunctionSet
{
	public static FunctionSet Instance{ get; private set; }
	public GameLoopEvents gameloop{ get; private set; }
	public GameStartEvents gamestart{ get; private set; }
	public ItemUseFunction itemUse{ get; private set; }

	public FunctionSet ()
	{
		gameloop = new GameLoopEvents ();
		gamestart = new GameStartEvents ();
        itemUse = new ItemUseFunction();
    }

	public static void Initialize ()
	{
		Instance = new FunctionSet ();
	}
}
