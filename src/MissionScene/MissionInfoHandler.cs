/*
 * Fills the mission detail panel from a MissionDataSet: images, category icon, texts, four reward
 * values, up to five special reward slots chosen by the saved difficulty, and the time limit text.
 * Both Awake and a null argument run Clear, so the panel starts blank and is blanked again when no
 * mission is given.
 */
namespace MissionScene
{
	using CoreSystem;
	using CoreSystem.Expander;
	using DataSet;
	using ScenarioSystem;
	using UnityEngine;
	using UnityEngine.UI;

	public class MissionInfoHandler : CoreMonoBehaviour
	{
		[SerializeField, SetComponent("platetop/imageback/image")]
		private Image _image;

		[SerializeField, HideInInspector, SetComponent("platetop/nameback/name")]
		private ValueControl _name;

		[SerializeField, SetComponent("platetop/back/comments")]
		private ValueControl _comments;

		[SerializeField, SetComponent("platetop/commentsback")]
		private Image _commentsback;

		[SerializeField, SetComponent("platetop/face")]
		private Image _face;

		[SerializeField, SetComponent("plate/reward{0}", 4)]
		private ValueControl[] _reward;

		[SerializeField, SetComponent("plate/special{0}", 5)]
		private ValueControl[] _special;

		[SerializeField, SetComponent("plate/challenge")]
		private ValueControl _challenge;

		[SerializeField, SetComponent("plate/winConditions")]
		private ValueControl _winConditions;

		[SerializeField, SetComponent("plate/loseConditions")]
		private ValueControl _loseConditions;

		[SerializeField, SetComponent("plate/spConditions")]
		private ValueControl _spConditions;

		[SerializeField, SetComponent("platetop/nameback/cate")]
		private Image _cate;

		/// <summary>
		/// Category icons, indexed directly by MissionDataSet.category.
		/// </summary>
		[SerializeField]
		private Sprite[] _cates;

		[SerializeField, SetComponent("plate/limit")]
		private ValueControl _limit;

		#region MonoBehaviour

		private void Awake()
		{
			Clear();
		}

		private void Start()
		{
			
		}

		private void Update()
		{
		}
		#endregion

		public void SetData(MissionDataSet m)
		{
			if(m != null) {
				// Mission images come from the mounted bundle through AssetLoad.Load, while the
				// face below comes through AssetLoad.Resource.
				if(!m.image.IsEmpty()) {
					string path = "missionimage@{0}".Params(m.image);
					_image.sprite = AssetLoad.Load<Sprite>(path);
					_image.enabled = true;
				} else {
					_image.enabled = false;
				}
				if(!m.missionFace.IsEmpty()) {
					string path = "chip_face_mam_L:{0}".Params(m.missionFace);
					_face.sprite = AssetLoad.Resource<Sprite>(path);
					_face.enabled = true;
					_commentsback.enabled = true;
				} else {
					_face.enabled = false;
					_commentsback.enabled = false;
				}
				_cate.sprite = _cates[m.category];
				_cate.enabled = true;
				_name.text = m.name;
				_comments.text =  m.comments;
				_reward[0].value1 = m.reward.resource[0];
				_reward[1].value1 = m.reward.resource[1];
				_reward[2].value1 = m.reward.resource[2];
				_reward[3].value1 = m.reward.resource[3];
				_challenge.text =  m.challenge;
				_winConditions.text =  m.winConditions;
				_loseConditions.text =  m.loseConditions;
				_spConditions.text =  m.spConditions;
				// All special slots are hidden first, so slots left over from a previous mission
				// do not stay visible.
				for (int i = 0; i < 5; i++) {
					_special[i].gameObject.SetActive(false);
				}
				// The special reward text is chosen by the saved difficulty; it holds item and
				// count pairs separated by ';'.
				string spdat = m.reward.special[UserDataSet.Save.gameData.difficulty];
				if(!spdat.IsEmpty()) {
					string[] dts = spdat.Split(';');
					// i walks the display slots and j walks the pairs. For "a-1;3;b-2;5", slot 0
					// gets item "a-1" under prefix "a" with count 3, and slot 1 gets "b-2" with
					// count 5. An empty item name still uses up its slot, which stays hidden.
					for (int i = 0, j = 0; i < 5 && j < dts.Length; i++, j += 2) {
						if(j < dts.Length && !dts[j].IsEmpty()) {
							string path = "itemresource@{0}:{1}".Params(dts[j].Split('-')[0], dts[j]);
							_special[i].targetImage.sprite = AssetLoad.Load<Sprite>(path);
							_special[i].value1 = int.Parse(dts[j + 1]);
							_special[i].gameObject.SetActive(true);
						}
					}
				}
				_limit.text = GetLimitStr(m.limit, m.advanceLimit);
			} else {
				Clear();
			}
		}

		private void Clear()
		{
			_image.enabled = false;
			_face.enabled = false;
			_commentsback.enabled = false;
			_cate.enabled = false;
			_name.text = string.Empty;
			_comments.text =  string.Empty;
			_reward[0].value1 = 0;
			_reward[1].value1 = 0;
			_reward[2].value1 = 0;
			_reward[3].value1 =0;
			_limit.text =  string.Empty;
			_challenge.text =  string.Empty;
			_winConditions.text =  string.Empty;
			_loseConditions.text =  string.Empty;
			_spConditions.text =  string.Empty;
			for (int i = 0; i < 5; i++) {
				_special[i].gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// -1 returns the mission's own advance-limit text and 0 returns a fixed no-limit text. Any
		/// other value n is put into the chapter-end text; for example, 3 gives the text for
		/// chapter 3.
		/// </summary>
		public string GetLimitStr(int ix, string ad)
		{
			switch(ix)
			{
			case -1:
				return ad;
			case 0:
				return "期限無し";
			default:
				return "{0}章終了".Params(ix);
			}
		}
	}
}
