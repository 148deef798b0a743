using UnityEngine;
using System.Linq;
using System.Collections.Generic;

/// <summary>
/// Keeps the spiders of a fight. Every frame it measures each spider's distance to the player and gives
/// the IDs by nearness: the nearest maxAttackers spiders (ID below maxAttackers) fight the player,
/// the others crowd around until a place frees up. A dead spider leaves the list.
/// </summary>
public class SpidersManager : MonoBehaviour {
	[Tooltip("How many spiders attack the player at the same time")]
	public int maxAttackers = 3;

	private List<RPGSpider> spiders = new List<RPGSpider>();

	void Update(){
		// Destroyed spiders compare equal to null in Unity and are dropped before use.
		spiders.RemoveAll(s => s == null);
		foreach(RPGSpider s in spiders){
			s.DistToTarget();
			s.DistToPlayer();
		}
		// OrderBy is stable, so spiders at equal distance keep their previous order and IDs.
		spiders = spiders.OrderBy(s => s.DistToPlayer()).ToList();
		SetIDs();
	}

	public void AddSpider(RPGSpider spider){
		if(spiders.Contains(spider)){return;}
		spiders.Add(spider);
		// A new spider gets the last ID until the next Update re-sorts the list.
		spider.SetID(spiders.Count - 1);
	}

	public void RemoveSpider(RPGSpider spider){
		if(spiders.Remove(spider)){SetIDs();}
	}

	void SetIDs(){
		for(int i = 0; i < spiders.Count; i ++){
			spiders[i].SetID(i);
		}
	}
}
