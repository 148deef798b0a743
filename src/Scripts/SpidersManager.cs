using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the spiders of a fight. Each spider's ID is its place in the list: the first maxAttackers
/// spiders fight the player, the others crowd around until a place frees up.
/// </summary>
public class SpidersManager : MonoBehaviour {
	[Tooltip("How many spiders attack the player at the same time")]
	public int maxAttackers = 3;

	private List<RPGSpider> spiders = new List<RPGSpider>();

	public void AddSpider(RPGSpider spider){
		if(spiders.Contains(spider)){return;}
		spiders.Add(spider);
		spider.SetID(spiders.Count - 1);
	}

	public void RemoveSpider(RPGSpider spider){
		if(!spiders.Remove(spider)){return;}
		for(int i = 0; i < spiders.Count; i ++){
			spiders[i].SetID(i);
		}
	}
}
