/*
 * Sets a list cell's unit icon, divine icon and rank icon from a StatusData; a null unit leaves
 * all three unchanged.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using CoreSystem;


namespace UnitScene
{
	public class UnitListBlockImageHandler : CoreMonoBehaviour 
	{
		[SerializeField][SetComponent("icon")] Image _icon;
		[SerializeField][SetComponent("job")] Image _job;
		[SerializeField][SetAsset("JobImageObjects")] JobImageObject _jobImageObject;
		[SerializeField][SetComponent("rank")] Image _rank;
		[SerializeField][SetAsset("RankImageObjects")] RankImageObject _rankImageObject;
		[SerializeField][SetAsset("DivineImageObjects")] DivineImageObject _DivineImageObject;
		[SerializeField] bool _zeroGray;



		void Start () 
		{
		}

		void Update () 
		{
		}

		public void ViewData(FunctionSets.StatusData sd)
		{
			if(sd != null)
			{
				if(_icon && !string.IsNullOrEmpty(sd.subimage))
				{
					// The sprite is loaded from the summons bundle once and stored on the
					// StatusData, so later draws of the same object reuse it.
					if(sd.sprite == null)
					{
						string assetName = "summons@" + sd.subimage;
						var ab = new AssetBundleNames(assetName);
						sd.sprite = AssetLoad.Load<Sprite>(ab);
						_icon.sprite = sd.sprite;
					}
					else
					{
						_icon.sprite = sd.sprite;
					}
					_icon.color = Color.white;
					// With _zeroGray set, a unit whose current crest is 0 is drawn gray; otherwise
					// it is drawn white.
					if(_zeroGray && sd.crest.now == 0)
					{ _icon.color = Color.gray; }
				}
				// The first divine entry selects the sprite; an empty list or -1 keeps the current
				// sprite.
				if(_job != null && sd.divine.Any() && sd.divine.First() != -1)
				{
					Debug.Log("sd.divine[0] = " + sd.divine[0] );
					Debug.Log("_DivineImageObject = " + _DivineImageObject );
					_job.sprite = _DivineImageObject.sprites[sd.divine[0]];
				}
				if(_rank != null)
				{  
					// Rank is used directly as an index into the rank image table.
					_rank.sprite = _rankImageObject.sprites[sd.rank]; 
				}
			}
		}
	}
}
