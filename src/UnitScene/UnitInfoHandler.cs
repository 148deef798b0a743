/*
 * Fills a unit detail panel from the StatusData given by GetData: name, portrait and chara images
 * loaded from asset bundles, rank and divine icons picked by index from image tables, six
 * attribute values, the stat values, the skill list and the comment. ViewClear hides or blanks
 * most of these parts again. Most parts are null-checked, so a panel layout may leave them out.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using CoreSystem;
using CoreSystem.Expander;

namespace UnitScene
{
	public class UnitInfoHandler : InfoHandlerBase 
	{
		[SerializeField][SetComponent("panel/name")] ValueControl _name;
		[SerializeField][SetComponent("panel/name/mate")] ValueListControl _mats;
		[SerializeField][SetComponent("panel/unit/back/Image")] Image _unitimage;
		[SerializeField][SetComponent("panel/name/icon0")] Image _job;
		[SerializeField][SetAsset("JobImageObjects")] JobImageObject _JobImageObject;
		/// <summary>
		/// Two div images, found at panel/name/div0 and div1; ViewData always hides them.
		/// </summary>
		[SerializeField][SetComponent("panel/name/div{0}",2)] Image[] _divs;
		[SerializeField][SetAsset("DivineImageObjects")] DivineImageObject _DivineImageObject;
		[SerializeField][SetComponent("panel/status/rank")] Image _rank;
		[SerializeField][SetAsset("RankImageObjects")] RankImageObject _RankImageObject;
		[SerializeField][SetComponent("panel/status/hp")] ValueControl _hp;
		[SerializeField][SetComponent("panel/status/mp")] ValueControl _mp;
		[SerializeField][SetComponent("panel/status/pow")] ValueControl _pow;
		[SerializeField][SetComponent("panel/status/def")] ValueControl _def;
		[SerializeField][SetComponent("panel/status/tec")] ValueControl _tec;
		[SerializeField][SetComponent("panel/status/mnd")] ValueControl _mnd;
		[SerializeField][SetComponent("panel/comment")] ValueControl _comment;
		[SerializeField][SetComponent("panel/status/crest")] ValueControl _crest;
		[SerializeField][SetComponent("panel/skillList")] SkillListHandler _skillList;
		[SerializeField][SetComponent("panel/favo")] ValueToggleIconControl _favo;
		/// <summary>
		/// Up to 20 chara block images, found at panel/charas/Block0 to Block19.
		/// </summary>
		[SerializeField][SetComponent("panel/charas/Block{0}", 20)] Image[] _charas;

		void Start () 
		{
		}

		void Update () 
		{
		}

		public override void ViewData()
		{
			FunctionSets.StatusData sd = GetData<FunctionSets.StatusData>();
			if(sd != null)
			{
				_favo.enable = sd.bookmark;

				// The portrait comes from the summons bundle: for example, image "a01" loads the
				// asset "summons@a01". With no image name, the previous sprite and its visibility
				// stay unchanged.
				if(!string.IsNullOrEmpty(sd.image))
				{
					_unitimage.gameObject.SetActive(true);
					string assetName = "summons@" + sd.image;
					var ab = new AssetBundleNames(assetName);
					_unitimage.sprite = AssetLoad.Load<Sprite>(ab);
				}
				if(_name != null)
				{ _name.text = sd.name; }

				if(_job != null)
				{
					// The icon shows only when the first divine entry is a valid index; an entry
					// of -1 or an empty list hides it. The index must lie within the divine image
					// table.
					bool b = sd.divine.Count > 0 && sd.divine[0] > -1;

					_job.gameObject.SetActive(b);
					if(b) 
					{	_job.sprite = _DivineImageObject.sprites[sd.divine[0]]; }
				}

				for(int i=0; i<2; i++)
				{
					if(_divs[i] != null)
					{	_divs[i].gameObject.SetActive(false); }
				}


				if(_rank != null)
				{
					_rank.gameObject.SetActive(true);
					// Rank is used directly as a sprite index, so it must lie within the rank
					// image table.
					_rank.sprite = _RankImageObject.sprites[sd.rank];
				}

				// Six attribute slots: an attribute of 0 is drawn gray and any other value white,
				// so sd.attribute needs at least six entries.
				for (int i=0; i<6; i++)
				{
					_mats[i].SetActive(true);
					_mats[i].value1 = sd.attribute[i];
					_mats[i].color = sd.attribute[i] == 0 ? Color.gray : Color.white;
				}
		
				if(_hp != null)
				{
					_hp.SetActive(true);
					_hp.value1 = sd.hp.now;
				}
				if(_mp != null)
				{
					_mp.SetActive(true);
					_mp.value1 = sd.mp.now;
				}
				if(_pow != null)
				{
					_pow.SetActive(true);
					_pow.value1 = sd.pow.now;
				}
				if(_def != null)
				{
					_def.SetActive(true);
					_def.value1 = sd.def.now;
				}
				if(_tec != null)
				{
					_tec.SetActive(true);
					_tec.value1 = sd.tec.now;
				}
				if(_mnd != null)
				{
					_mnd.SetActive(true);
					_mnd.value1 = sd.mnd.now;
				}
				if(_crest != null)
				{
					_crest.SetActive(true);
					_crest.value1 = sd.crest.now;
					// The crest shows both its current and its maximum value.
					_crest.value2 = sd.crest.max;
				}
				if(_skillList != null)
				{
					_skillList.ViewData(sd.skilllist);
				}

				for(int i = 0; i < _charas.Length; i++)
				{
					if(_charas[i] != null)
					{
						// Block i shows only when the unit has an i-th set chara. For example,
						// with 3 set charas, blocks 0 to 2 show images from the commonresource
						// bundle and blocks 3 to 19 are hidden.
						bool b = i < sd.setcharas.Count;

						_charas[i].gameObject.SetActive(b);

						if(b)
						{
							string assetName = "commonresource@" + sd.setcharas[i];
							var ab = new AssetBundleNames(assetName);
							_charas[i].sprite = AssetLoad.Load<Sprite>(ab);
						}
					}
				}

				if(_comment != null)
				{ _comment.text = sd.comment; }
			}
		}

		public override void ViewClear()
		{
			if(_unitimage != null)
			{_unitimage.gameObject.SetActive(false);}
			if(_name != null)
			{ _name.text = string.Empty; }
			if(_job != null)
			{_job.gameObject.SetActive(false);}
			if(_rank != null)
			{_rank.gameObject.SetActive(false);}
			if(_hp != null)
			{_hp.SetActive(false);}
			if(_mp != null)
			{	_mp.SetActive(false); }
			if(_pow != null)
			{	_pow.SetActive(false); }
			if(_def != null)
			{	_def.SetActive(false); }
			if(_tec != null)
			{	_tec.SetActive(false); }
			if(_mnd != null)
			{	_mnd.SetActive(false); }
			if(_crest != null)
			{	_crest.SetActive(false); }

			if(_skillList != null)
			{ _skillList.ViewData(null); }

			if(_comment != null)
			{ _comment.text = string.Empty; }
		}
	}
}
