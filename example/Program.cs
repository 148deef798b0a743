// Starts the game as Unity would: the start scene's objects, then frames until RootManager has entered its first node.
using System;
using CoreSystem.RootManager;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
	public static int Main()
	{
		StartScene.Create();
		bool reached = PlayerLoop.RunUntil(() => RootManager.isStart && SceneManager.GetActiveScene().name != "Start", 600);
		var saves = CoreSystem.GameDataSaveSet.Instance.rootManagerSaveSet;
		Console.WriteLine("---");
		Console.WriteLine("node:  " + saves.NodeName + " (" + saves.currentNode.file + "/" + saves.currentNode.guid + ")");
		Console.WriteLine("scene: " + SceneManager.GetActiveScene().name);
		return reached ? 0 : 1;
	}
}
