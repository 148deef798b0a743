/*
 * Shows a character's active skills on up to eight cards, one skill per card in list order.
 */
using UnityEngine;
using CoreSystem;
using CoreSystem.Expander;
using FunctionSets;

namespace UnitScene
{
	/// <summary>
	/// キャラクターリストタイプ［Active Skill一覧］
	/// </summary>
	public class CharaListType2Handler : CoreMonoBehaviour {
		[SerializeField, SetComponent("card{0}", 8)]
		private CharaListCardHandler[] _cards;

		// Use this for initialization
		void Start () {
		}
		
		// Update is called once per frame
		void Update () {
		}

		// データとビューを結びつける
		public void ViewData(StatusData sd) {
			if(sd != null) {
				Debug.Log("sd.activeskilllist = "+sd.activeskilllist.Count);
				if(_cards.Length > 0) {
					for(int i=0; i<_cards.Length; i++) {
						// Card i is shown only while i is less than the skill count; with 3
						// skills, cards 0 to 2 are filled and the rest hidden.
						bool enable = i < sd.activeskilllist.Count;
						_cards[i].gameObject.SetActive(enable);
						if(enable) {
							// Hidden cards keep their old content, since only shown cards are
							// filled.
							_cards[i].ViewData(sd.activeskilllist[i]);
						}
					}
				}
			}
		}
	}
}
