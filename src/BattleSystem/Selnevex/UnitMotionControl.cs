/*
 * Drives the on-screen presentation of one battle slot, picked by the slot number and the side
 * flag. It binds the slot's DivisionData from the calculator's enemy or player party. It animates
 * the sprite through spawn, idle breathing, stop, death, revival and recovery, keeps ailment
 * particle objects parented to itself, and spawns DamageView objects for skill panels, damage
 * numbers and a running combo total. StandbyInit must run before Spawn because Spawn reads
 * spriteCode, and ActionInit stores the actionCode that ViewPanels reads. The death and revival
 * coroutines share the isSkip flag with ClickSkip, which lets a key press finish running tweens
 * while view.isAction is above zero.
 */
using CoreSystem;
using CoreSystem.SoundManager;
using DataSet;
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace BattleSystem.Selnevex
{
public class UnitMotionControl : MonoBehaviour
{
	/// <summary>
	/// Index into the party's division list; also the slot passed to DamageView and EffectData, and
	/// the value ViewDamage returns.
	/// </summary>
	public int no;

	/// <summary>
	/// Chooses BTL_Enemy or BTL_Player when binding dd; Stop and CreateAilment act only when this
	/// is true, and Normal starts its idle loop only then.
	/// </summary>
	public bool enemy;

	[SerializeField]
	private InformationScroll info;

	public BattleView view;

	public BattleCalc calc;

	public SpriteRenderer sprite;

	public SpriteRenderer shadow;

	private SpriteCode spriteCode;

	public List<GameObject> damageTextPrefab;

	public List<GameObject> skillPanelPrefab;

	/// <summary>
	/// Anchor transforms read by fixed index: 0 is logged in ActionInit, 5 gets the hit offset in
	/// StandbyInit, 7 places skill panels, 8 most damage numbers, 9 the additional and attribute
	/// sub numbers, and 10 the combo total, so indexes up to 10 must exist.
	/// </summary>
	public List<Transform> guideBeacons;

	/// <summary>
	/// Position the sprite is snapped back to at the end of Dead and Resuscitation; ActionInit
	/// overwrites it with the sprite's current position for enemies only, so player units keep the
	/// assigned value.
	/// </summary>
	public Vector3 defaultStandbyPosition = new Vector3();

	public GameObject parent;

	private ActionCode actionCode;

	private DivisionData dd;

	public DivisionData DD
	{
		get
		{
			return this.dd;
		}
	}

	[SerializeField]
	private List<GameObject> ailment;

	[SerializeField]
	private List<GameObject> effect;

	private List<GameObject> panel = new List<GameObject>();

	/// <summary>
	/// True once the combo total panel exists for the current action; while it is set, ViewDamage
	/// updates totalView instead of instantiating another panel.
	/// </summary>
	private bool viewTotal;

	private GameObject totalObj;

	private DamageView totalView;

	[HideInInspector]
	public int isMode;

	/// <summary>
	/// Idle scale targets: the loop eases X from 1 to 0.95 and Y from 1 to 1.05 and back, a
	/// breathing of about five percent.
	/// </summary>
	[SerializeField]
	private Vector2 _max = new Vector2(0.95f, 1.05f);

	/// <summary>
	/// Lower bound of the random idle duration; Normal draws one value between this and _timemax
	/// and gives it to both axis tweens.
	/// </summary>
	[SerializeField]
	private float _timemin = 2.5f;

	[SerializeField]
	private float _timemax = 3.5f;

	/// <summary>
	/// Last motion name, one of Spawn, Normal, Stop, Dead or Resuscitation; Normal compares it so a
	/// repeat call does not stack a second idle loop.
	/// </summary>
	[SerializeField]
	private string state;

	[SerializeField]
	private List<GameObject> effectList;

	private List<int> order;

	public bool isClick;

	[HideInInspector]
	public bool recoveryEvent;

	/// <summary>
	/// Starts true; ActionInit clears it once the slot is bound for an action.
	/// </summary>
	[HideInInspector]
	public bool waiting = true;

	/// <summary>
	/// Incremented once for each panel ViewPanels actually creates; this class only ever increments
	/// it.
	/// </summary>
	[HideInInspector]
	public int paneler;

	[HideInInspector]
	public bool isMotion;

	/// <summary>
	/// Handle of the running ClickSkip, kept so Dead and Resuscitation can stop an earlier listener
	/// before starting their own.
	/// </summary>
	private Coroutine clickskip;

	/// <summary>
	/// Set by ClickSkip on a key press and cleared at the start of Dead and Resuscitation; their
	/// waits receive !isSkip as their condition.
	/// </summary>
	private bool isSkip;

	/// <summary>
	/// Makes Dead return at once for a unit already dead, whether from dd.DEATH in StandbyInit or
	/// an earlier Dead; Resuscitation clears it.
	/// </summary>
	private bool death;

	private List<Vector3> defaultPositions = new List<Vector3>
	{
		new Vector3(0f, 0f, 0f),
		new Vector3(-4f, 0f, 0f),
		new Vector3(4f, 0f, 0f),
		new Vector3(-3f, 0f, 3f),
		new Vector3(3f, 0f, 3f)
	};

	/// <summary>
	/// Local offsets for hit beacon 5, indexed by SpriteCode.hits: 0 gives height 2.5, 1 gives 1.25
	/// and 2 gives 3.75; any other value is out of range.
	/// </summary>
	private List<Vector3> hitPos = new List<Vector3>
	{
		new Vector3(0f, 2.5f, 0f),
		new Vector3(0f, 1.25f, 0f),
		new Vector3(0f, 3.75f, 0f)
	};

	/// <summary>
	/// Replaces any inspector-assigned ailment and effectList entries with empty lists, so the
	/// ailment list holds only objects that SetAilment spawns.
	/// </summary>
	private void Start()
	{
		this.ailment = new List<GameObject>();
		this.effectList = new List<GameObject>();
	}

	public void SetMaterial(Material mat)
	{
		this.sprite.material = mat;
	}

	private void SetPositon()
	{
		this.order = new List<int>
		{
			-10,
			-10,
			-10,
			-25,
			-25
		};
	}

	/// <summary>
	/// Call between actions: clearing viewTotal makes the next combo hit in ViewDamage create a
	/// fresh total panel; the old totalObj is only dropped from the field here, not destroyed.
	/// </summary>
	public void InitTotal()
	{
		this.viewTotal = false;
		this.totalObj = null;
	}

	/// <summary>
	/// Binds the slot's DivisionData for an action and stores the ActionCode whose type and side
	/// ViewPanels later reads. Enemies also get the first sprite material back and record the
	/// sprite's current position as the standby position used by Dead and Resuscitation.
	/// </summary>
	public void ActionInit(ActionCode ac)
	{
		this.actionCode = ac;
		if (this.enemy)
		{
			this.sprite.material = this.calc.spriteMaterials[0];
			this.defaultStandbyPosition = this.sprite.transform.position;
			this.dd = this.calc.BTL_Enemy.division[this.no];
		}
		else
		{
			this.dd = this.calc.BTL_Player.division[this.no];
		}
		UnityEngine.Debug.Log(string.Concat(new object[]
		{
			"[",
			this.enemy,
			"]戦闘ユニット初期化[",
			this.no,
			"番] Pos=",
			base.transform.position
		}));
		UnityEngine.Debug.Log("　└─＞ Beacon.Main.pos=" + this.guideBeacons[0].position);
		this.waiting = false;
	}

	/// <summary>
	/// Prepares a hidden unit before Spawn by assigning sprite, shadow and SpriteCode; a division
	/// already flagged DEATH sets death, so a later Dead call does nothing.
	/// </summary>
	public void StandbyInit(SpriteCode sc, Sprite sp, Sprite sh)
	{
		this.state = "Spawn";
		this.spriteCode = sc;
		if (this.enemy)
		{
			this.dd = this.calc.BTL_Enemy.division[this.no];
		}
		else
		{
			this.dd = this.calc.BTL_Player.division[this.no];
		}
		if (this.dd.DEATH)
		{
			this.death = true;
		}
		this.sprite.enabled = false;
		this.shadow.enabled = false;
		// Scale (0, 8, 1) is a thin, tall sliver that Spawn's bounce tween brings back to unit
		// scale.
		this.sprite.transform.SetScaling(0f, 8f, 1f);
		this.sprite.sprite = sp;
		this.shadow.sprite = sh;
		// For example, hits 1 puts beacon 5 at local height 1.25.
		this.guideBeacons[5].localPosition = this.hitPos[sc.hits];
		UnityEngine.Debug.Log(string.Concat(new object[]
		{
			"待機ユニット初期化[",
			sc.num,
			"番]　名称：",
			sc.image,
			" death",
			this.death
		}));
	}

	/// <summary>
	/// Shows sprite and shadow and bounces the scale to one over 0.5; the delay is 0.25 per
	/// spriteCode.spawn step, so spawn 2 starts after 0.5, staggering units. Normal runs on
	/// completion to start the idle loop and apply ailments.
	/// </summary>
	public void Spawn()
	{
		this.sprite.enabled = true;
		this.shadow.enabled = true;
		this.sprite.transform.DOScale(new Vector3(1f, 1f, 1f), 0.5f).SetDelay(0.25f * this.spriteCode.spawn).SetEase(Ease.OutBounce).OnComplete(delegate
		{
			this.Normal();
		});
	}

	/// <summary>
	/// Waits with a -1 duration and a condition on view.isAction, then kills the sprite tweens and
	/// resets scale like Stop, but without Stop's enemy check.
	/// </summary>
	private IEnumerator TweenStop()
	{
		yield return new WaitForSecondsSkipFunc(-1f, () => this.view.isAction > 0);
		this.sprite.transform.DOKill(false);
		this.sprite.transform.localScale = Vector3.one;
		this.state = "Stop";
		yield break;
	}

	/// <summary>
	/// Checks every id in enumAilmentPrefab against the skills of the division's first unit. Each
	/// match is collected and its material applied, so with several matches the last one enumerated
	/// keeps the material. SE008, SE021 and SE022 also call Stop, ending the idle loop. With
	/// matches SetAilment rebuilds the particles above the sprite; with none the particles are
	/// destroyed and the base material comes back.
	/// </summary>
	public void CreateAilment()
	{
		if (!this.enemy)
		{
			return;
		}
		List<string> list = new List<string>();
		foreach (KeyValuePair<string, int> keyValuePair in this.enumAilmentPrefab)
		{
			if (this.dd.units[0].skills.skills.CheckSkillId(new string[]
			{
				keyValuePair.Key
			}))
			{
				UnityEngine.Debug.Log(string.Format("[{0}:{1}]", keyValuePair.Key, keyValuePair.Value));
				list.Add(keyValuePair.Key);
				this.SetMaterial(this.calc.ailmentMaterials[this.enumAilmentMaterial[keyValuePair.Key]]);
				string text = keyValuePair.Key;
				if (text != null && (text == "SE008" || text == "SE021" || text == "SE022"))
				{
					this.Stop();
				}
			}
		}
		if (list.Count > 0)
		{
			this.SetAilment(list, true);
		}
		else
		{
			this.ClearAilment();
			this.sprite.material = this.calc.spriteMaterials[0];
		}
	}

	/// <summary>
	/// For an enemy not yet in Normal, resets to the base material and starts two endless yoyo
	/// scale tweens with one random duration. CreateAilment runs on every call, even for players,
	/// where it returns at once, and may swap the material or call Stop.
	/// </summary>
	public void Normal()
	{
		if (this.state != "Normal" && this.enemy)
		{
			UnityEngine.Debug.Log(string.Concat(new object[]
			{
				"[",
				this.state,
				"]ノーマルモーション:",
				base.name
			}));
			this.sprite.material = this.calc.spriteMaterials[0];
			float num = UnityEngine.Random.Range(this._timemin, this._timemax);
			this.sprite.transform.localScale = Vector3.one;
			this.sprite.transform.DOScaleX(this._max.x, num).SetEase(Ease.InOutQuad).SetLoops(-1, LoopType.Yoyo);
			this.sprite.transform.DOScaleY(this._max.y, num).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo);
			this.state = "Normal";
		}
		this.CreateAilment();
	}

	/// <summary>
	/// DOKill(false) removes every tween on the sprite transform, including the idle loop, without
	/// completing it, and scale is snapped back to one; player units are left untouched.
	/// </summary>
	public void Stop()
	{
		if (this.enemy)
		{
			UnityEngine.Debug.Log("停止モーション：" + base.name);
			this.sprite.transform.DOKill(false);
			this.sprite.transform.localScale = Vector3.one;
			this.state = "Stop";
		}
	}

	/// <summary>
	/// Plays the death sequence once: a pause, material slot 1 with a random destroy speed and a
	/// grayscale fade, an enemy sound, then shake, vertical squash and the destroy value ramp. It
	/// ends by hiding the sprite and shadow, turning off ailment particles and restoring position
	/// and scale. Every duration scales by view.xWait, so xWait 2 turns the first 0.5 pause into 1.
	/// </summary>
	public IEnumerator Dead()
	{
		UnityEngine.Debug.Log(string.Concat(new object[]
		{
			"死亡モーション[",
			this.death,
			"]：",
			base.name
		}));
		if (this.death)
		{
			yield break;
		}
		this.isSkip = false;
		this.state = "Dead";
		this.death = true;
		// Stops any earlier listener so only one ClickSkip per unit watches for keys; the new one
		// uses full mode, which completes all tweens.
		if (!this.clickskip.IsNull())
		{
			base.StopCoroutine(this.clickskip);
		}
		this.clickskip = base.StartCoroutine(this.ClickSkip(true));
		yield return new WaitForSecondsSkipFunc(0.5f * this.view.xWait, () => !this.isSkip);
		this.sprite.material = this.calc.spriteMaterials[1];
		this.sprite.material.SetFloat("_Destroyer_Speed_1", UnityEngine.Random.Range(0.1f, 1f));
		this.sprite.material.DOFloat(1f, "_GrayScale_Fade_1", 1f * this.view.xWait);
		yield return new WaitForSecondsSkipFunc(1f * this.view.xWait, () => !this.isSkip);
		if (this.enemy)
		{
			UnityEngine.Debug.Log("敵死亡効果音");
			SoundManager5.Instance.PlaySound(string.Empty, "effectaudio/ads16_beatdown_01", 0f);
		}
		this.sprite.transform.DOShakePosition(1f * this.view.xWait, 0.1f, 35, 120f, false, false);
		this.sprite.transform.DOScaleY(0.5f, 1f * this.view.xWait).SetEase(Ease.OutQuad);
		this.sprite.material.DOFloat(1f, "_Destroyer_Value_1", 1.5f * this.view.xWait);
		yield return new WaitForSecondsSkipFunc(1.5f * this.view.xWait, () => !this.isSkip);
		// Forces shake and squash to their end values before the transform is reset, so a later
		// Resuscitation starts from known values.
		this.sprite.transform.DOComplete(false);
		foreach (GameObject gameObject in this.ailment)
		{
			gameObject.SetActive(false);
		}
		this.sprite.enabled = false;
		this.shadow.enabled = false;
		this.sprite.transform.position = this.defaultStandbyPosition;
		this.sprite.transform.localScale = Vector3.one;
		yield break;
	}

	/// <summary>
	/// Reverses Dead. It starts at half height, then shows the sprite with material slot 2 and a
	/// random burn speed between -8 and 8. It waits for the scale back to one and hops once in
	/// place while the burn value fades to zero. Last it restores the shadow, base material,
	/// standby position and ailment particles. It has no guard and clears death, so Dead can play
	/// again.
	/// </summary>
	public IEnumerator Resuscitation()
	{
		UnityEngine.Debug.Log("蘇生モーション：" + base.name);
		this.sprite.transform.localScale = new Vector3(1f, 0.5f, 1f);
		this.death = false;
		this.isSkip = false;
		this.state = "Resuscitation";
		if (!this.clickskip.IsNull())
		{
			base.StopCoroutine(this.clickskip);
		}
		this.clickskip = base.StartCoroutine(this.ClickSkip(true));
		yield return new WaitForSecondsSkipFunc(0.25f * this.view.xWait, () => !this.isSkip);
		this.sprite.enabled = true;
		this.sprite.material = this.calc.spriteMaterials[2];
		this.sprite.material.SetFloat("_Burn_Speed_1", UnityEngine.Random.Range(-8f, 8f));
		// This step waits on the tween's completion rather than on isSkip; a full ClickSkip still
		// ends it early by completing all tweens.
		yield return this.sprite.transform.DOScaleY(1f, 0.5f * this.view.xWait).SetEase(Ease.OutQuad).WaitForCompletion();
		this.sprite.transform.DOJump(this.sprite.transform.position, 1f, 1, 0.4f, false).SetEase(Ease.Linear);
		this.sprite.material.DOFloat(0f, "_Burn_Value_1", 1.5f * this.view.xWait);
		yield return new WaitForSecondsSkipFunc(1.5f * this.view.xWait, () => !this.isSkip);
		this.sprite.transform.DOComplete(false);
		this.shadow.enabled = true;
		this.sprite.material = this.calc.spriteMaterials[0];
		this.sprite.transform.position = this.defaultStandbyPosition;
		foreach (GameObject gameObject in this.ailment)
		{
			gameObject.SetActive(true);
		}
		yield break;
	}

	/// <summary>
	/// Runs Dead, a 0.25 × xWait pause, then Resuscitation one after another, and sets
	/// recoveryEvent at the end. If death is already true, Dead returns at once and only the
	/// revival part plays.
	/// </summary>
	public IEnumerator Recovery(UnityEngine.Camera cam, string life)
	{
		UnityEngine.Debug.Log(string.Concat(new object[]
		{
			"再生モーション：",
			base.name,
			" / recoveryEvent=",
			this.recoveryEvent
		}));
		yield return base.StartCoroutine(this.Dead());
		yield return new WaitForSecondsSkipFunc(0.25f * this.view.xWait, () => !this.isSkip);
		yield return base.StartCoroutine(this.Resuscitation());
		UnityEngine.Debug.Log("再生モーション終了：" + this.dd.unique);
		this.recoveryEvent = true;
		yield break;
	}

	/// <summary>
	/// Checks once per frame for any key while view.isAction is above zero. On a press it completes
	/// every DOTween tween when full is set, or only this sprite's tweens otherwise, sets isSkip
	/// and stops. It also ends without skipping once isAction drops to zero.
	/// </summary>
	public IEnumerator ClickSkip(bool full = false)
	{
		while (this.view.isAction > 0)
		{
			if (UnityEngine.Input.anyKeyDown)
			{
				UnityEngine.Debug.Log(string.Concat(new object[]
				{
					"<b>",
					base.name,
					"のクリック スキップ！！</b> full=",
					full
				}));
				if (full)
				{
					DOTween.CompleteAll(true);
				}
				else
				{
					this.sprite.transform.DOComplete(false);
				}
				this.isSkip = true;
				break;
			}
			yield return null;
		}
		yield break;
	}

	/// <summary>
	/// Shows or hides the ailment particles without destroying them; a null list is ignored.
	/// </summary>
	public void SwitchAilmentParticle(bool b)
	{
		if (this.ailment.IsNull())
		{
			return;
		}
		foreach (GameObject gameObject in this.ailment)
		{
			gameObject.SetActive(b);
		}
	}

	/// <summary>
	/// Writes the actor's name, looked up in battleParty by side and local, and the action name to
	/// the info scroll; side 0 is coloured blue and any other side red.
	/// </summary>
	public void AttackComment(ActionCode ac)
	{
		bool flag = ac.side == 0;
		string unique = this.calc.battleParty[ac.side].division[ac.local].unique;
		string text = string.Empty;
		string text2 = "</color>";
		if (flag)
		{
			text = "<color=#56C7FF>";
		}
		else
		{
			text = "<color=#FF6767>";
		}
		this.info.Init(string.Format("　{2}{0}{3}の{1}！", new object[]
		{
			unique,
			ac.name,
			text,
			text2
		}));
	}

	/// <summary>
	/// Shakes the given UI element for 0.25 and writes a not-enough-MP message: the actor in its
	/// side colour, the skill in green and MP in red. It then shows one panel at slot 0.
	/// </summary>
	public void LackOfMP(ActionCode ac, GameObject shaker)
	{
		bool flag = ac.side == 0;
		string unique = this.calc.battleParty[ac.side].division[ac.local].unique;
		string name = ac.name;
		string text = string.Empty;
		string text2 = "</color>";
		string text3 = "<color=#27DF65FF>";
		shaker.GetComponent<RectTransform>().DOShakeAnchorPos(0.25f, 50f, 50, 90f, false, true).SetEase(Ease.Linear);
		if (flag)
		{
			text = "<color=#56C7FF>";
		}
		else
		{
			text = "<color=#FF6767>";
		}
		this.info.Init(string.Format("しかし、{2}{0}{4} が {3}{1}{4} を使用するには<color=#FF4444>ＭＰ</color>が足りないようだ....", new object[]
		{
			unique,
			name,
			text,
			text3,
			text2
		}));
		this.ViewPanels("ＭＰ不足", 0, 0, null);
	}

	/// <summary>
	/// Shows each panel name of the action on its own frame, offset by its index. Every panel gets
	/// the first effect id as its icon, or an empty id when there are no effects. An empty panels
	/// list shows nothing.
	/// </summary>
	public IEnumerator Panel(ActionCode ac)
	{
		UnityEngine.Debug.Log(string.Concat(new object[]
		{
			"[",
			ac.index,
			"] ac.panels[",
			ac.panels.Count,
			"]=",
			string.Join("/", ac.panels.ConvertAll<string>((string a) => a).ToArray()),
			" ac.effect.Count[",
			ac.effect.Count,
			"]=",
			string.Join("/", ac.effect.ConvertAll<string>((string a) => a).ToArray()),
			" ac.panelNumber=",
			ac.panelNumber
		}));
		if (ac.panels.Count == 0)
		{
			yield break;
		}
		UnityEngine.Debug.Log(string.Concat(new object[]
		{
			"パネル表示[",
			ac.panels.Count,
			"個]=",
			string.Join("/", ac.panels.ConvertAll<string>((string a) => a).ToArray())
		}));
		int num;
		for (int i = 0; i < ac.panels.Count; i = num + 1)
		{
			this.ViewPanels(ac.panels[i], i, ac.panelNumber, (ac.effect.Count != 0) ? ac.effect[0] : string.Empty);
			yield return null;
			num = i;
		}
		yield break;
	}

	/// <summary>
	/// Creates one skill panel under parent, names it, sets its icon and side, and shows it; an
	/// empty name returns before paneler is counted. The Y offset is 32 × (c + n) − 30: c 0 and n 0
	/// give −30, and c 1 and n 2 give 66. Player-side panels go through InitPlayer, and enemy-side
	/// panels are anchored to beacon 7.
	/// </summary>
	private void ViewPanels(string fn, int c, int n, string id)
	{
		if (string.IsNullOrEmpty(fn))
		{
			return;
		}
		this.paneler++;

		Vector2 vector = new Vector2(0f, (float)(32 * (c + n) - 30));
		Transform transform;
		transform = this.guideBeacons[7];
		UnityEngine.Debug.Log(string.Concat(new object[]
		{
			"[",
			(this.actionCode.type != 0) ? "防御" : "攻撃",
			"]パネル表示開始[",
			c,
			"]->位置：",
			transform.position
		}));
		GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.skillPanelPrefab[0], this.parent.transform);
		gameObject.GetComponent<RectTransform>().localPosition = vector;
		gameObject.SetActive(true);
		gameObject.name = string.Format("{0}パネル [{1}番.{2}順 - 名称：{3}]", new object[]
		{
			(this.actionCode.type != 0) ? "防御" : "攻撃",
			this.no,
			c,
			fn
		});
		DamageView component = gameObject.GetComponent<DamageView>();
		component.SetUnitMotionControl(this);
		if (!id.IsEmpty())
		{
			// The icon sprite is loaded by appending the effect id to a fixed asset path.
			component.SetAttribute(AssetLoad.Load<Sprite>("commonresource@icon_buff:icon_buff_" + id));
        }
		else
		{
			component.ResetAttribute();
		}
		if (this.actionCode.side == 0)
		{
			component.InitPlayer(this.no, this.view, this);
		}
		else
		{
			component.Init(this.no, this.view.camera, this.parent, this.guideBeacons[7].transform, Vector2.zero, this.view, this);
		}
		component.ShowPanel(this.actionCode.side != 0, fn, c);
	}

	/// <summary>
	/// Destroys the current particles, then instantiates one prefab per non-empty id from
	/// calc.ailmentEffects through enumAilmentPrefab; an id missing from that table throws
	/// KeyNotFoundException. With standby the particles sort one above the sprite's sorting order;
	/// otherwise SetSortingOrder gets only the slot and the object.
	/// </summary>
	public void SetAilment(List<string> id, bool standby = false)
	{
		UnityEngine.Debug.Log(string.Concat(new object[]
		{
			this.dd.unique,
			"<standby:",
			standby,
			">(UnitOrder:",
			this.sprite.sortingOrder,
			").状態異常[",
			this.no,
			"]:",
			string.Join("/", id.ToArray())
		}));
		this.ClearAilment();
		for (int i = 0; i < id.Count; i++)
		{
			if (!id[i].IsEmpty() && !this.ailment.Contains(this.calc.ailmentEffects[this.enumAilmentPrefab[id[i]]]))
			{
				GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.calc.ailmentEffects[this.enumAilmentPrefab[id[i]]], base.transform);
				if (standby)
				{
					EffectData.SetSortingOrder(this.no, gameObject, this.sprite.sortingOrder + 1);
				}
				else
				{
					EffectData.SetSortingOrder(this.no, gameObject);
				}
				this.ailment.Add(gameObject);
			}
		}
	}

	/// <summary>
	/// Recreates the list first if it is null, so it can be called before any ailment exists. It
	/// then destroys every particle object and empties the list.
	/// </summary>
	public void ClearAilment()
	{
		if (this.ailment.IsNull())
		{
			this.ailment = new List<GameObject>();
		}
		foreach (GameObject gameObject in this.ailment)
		{
			UnityEngine.Debug.Log("パーティクル消去：" + gameObject.name);
			UnityEngine.Object.Destroy(gameObject);
		}
		this.ailment.Clear();
	}

	public void DelPlateList(GameObject obj)
	{
		this.panel.Remove(obj);
	}

	/// <summary>
	/// Spawns the floating numbers for one hit under parent: the hit value with a critical plate,
	/// HP and MP recovery, an extra value, an additional value and one attribute number per sub
	/// entry. Player-side numbers use InitPlayer and enemy-side ones are anchored to beacon 8 or 9.
	/// It returns the slot number; the values are strings parsed with int.Parse, which throws on
	/// non-numeric text.
	/// </summary>
	public int ViewDamage(ActionCode ac, List<GameObject> dmPrefab)
	{
		string text = string.Empty;
		// viewMode only labels the log here; the hit number passes it unchanged to SetDamage.
		switch (ac.viewMode)
		{
		case -1:
			text = "ミス";
			break;
		case 0:
			text = "HPダメージ";
			break;
		case 1:
			text = "MPダメージ";
			break;
		case 2:
			text = "HP回復";
			break;
		case 3:
			text = "MP回復";
			break;
		}
		UnityEngine.Debug.Log(string.Concat(new object[]
		{
			"mode=",
			ac.viewMode,
			" [",
			text,
			"]"
		}));
		UnityEngine.Debug.Log(string.Concat(new object[]
		{
			"     main:",
			ac.main.Count,
			" (",
			string.Join("/", ac.main.ConvertAll<string>((string a) => a.ToString()).ToArray()),
			") "
		}));
		UnityEngine.Debug.Log(string.Concat(new object[]
		{
			" recovery:",
			ac.recovery.Count,
			" (",
			string.Join("/", ac.recovery.ConvertAll<string>((string a) => a.ToString()).ToArray()),
			") "
		}));
		UnityEngine.Debug.Log(string.Concat(new object[]
		{
			"      sub:",
			ac.sub.Count,
			" (",
			string.Join("/", ac.sub.ConvertAll<string>((string a) => a.ToString()).ToArray()),
			") "
		}));
		UnityEngine.Debug.Log("    extra:" + ac.extra);
		UnityEngine.Debug.Log(" critical:" + ac.critical);
		bool flag = ac.side == 0;
		UnityEngine.Debug.Log(((!flag) ? "敵軍" : "自軍") + "ダメージ表示：" + this.no + "番");
		// ac.main[1] is this hit's number and ac.main[0] feeds the running total below, so a
		// single-entry main shows no hit number.
		if (ac.main.Count > 1)
		{
			int num = int.Parse(ac.main[1]);
			GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(dmPrefab[0], this.parent.transform);
			DamageView component = gameObject.GetComponent<DamageView>();
			component.SetDamage(ac.viewMode, num);
			// A critical hit passes 0 and any other hit -1 as the plate argument.
			component.SetDamagePlate(null, (!ac.critical) ? -1 : 0);
			UnityEngine.Debug.Log(string.Concat(new object[]
			{
				"  位置(",
				flag,
				")：",
				this.guideBeacons[8].transform.position
			}));
			if (flag)
			{
				component.InitPlayer(this.no, this.view, this);
			}
			else
			{
				component.Init(this.no, this.view.camera, this.parent, this.guideBeacons[8].transform, Vector2.zero, this.view, this);
			}
			component.Play(!flag, 0f);
		}
		if (ac.recovery.Count > 0)
		{
			// recovery is read as HP then MP, and both entries are read whenever the list is
			// non-empty, so it needs at least two. A zero skips that number, and the MP one passes
			// 0.25 to Play where HP passes 0.
			List<int> list = ac.recovery.ConvertAll<int>(new Converter<string, int>(int.Parse));
			if (list[0] != 0)
			{
				GameObject gameObject2 = UnityEngine.Object.Instantiate<GameObject>(dmPrefab[0], this.parent.transform);
				DamageView component2 = gameObject2.GetComponent<DamageView>();
				component2.SetDamage(2, list[0]);
				UnityEngine.Debug.Log(string.Concat(new object[]
				{
					"  位置(",
					flag,
					")：",
					this.guideBeacons[8].transform.position
				}));
				if (flag)
				{
					component2.InitPlayer(this.no, this.view, this);
				}
				else
				{
					component2.Init(this.no, this.view.camera, this.parent, this.guideBeacons[8].transform, Vector2.zero, this.view, this);
				}
				component2.Play(!flag, 0f);
			}
			if (list[1] != 0)
			{
				GameObject gameObject3 = UnityEngine.Object.Instantiate<GameObject>(dmPrefab[0], this.parent.transform);
				DamageView component3 = gameObject3.GetComponent<DamageView>();
				component3.SetDamage(3, list[1]);
				UnityEngine.Debug.Log(string.Concat(new object[]
				{
					"  位置(",
					flag,
					")：",
					this.guideBeacons[8].transform.position
				}));
				if (flag)
				{
					component3.InitPlayer(this.no, this.view, this);
				}
				else
				{
					component3.Init(this.no, this.view.camera, this.parent, this.guideBeacons[8].transform, Vector2.zero, this.view, this);
				}
				component3.Play(!flag, 0.25f);
			}
		}
		if (!ac.extra.IsEmpty())
		{
			int num2 = int.Parse(ac.extra);
			GameObject gameObject4 = UnityEngine.Object.Instantiate<GameObject>(dmPrefab[0], this.parent.transform);
			DamageView component4 = gameObject4.GetComponent<DamageView>();
			component4.SetDamage(1, num2);
			if (flag)
			{
				component4.InitPlayer(this.no, this.view, this);
			}
			else
			{
				component4.Init(this.no, this.view.camera, this.parent, this.guideBeacons[8].transform, Vector2.zero, this.view, this);
			}
			component4.Play(!flag, 0.15f);
		}
		if (!ac.additional.IsEmpty())
		{
			int num3 = int.Parse(ac.additional);
			GameObject gameObject5 = UnityEngine.Object.Instantiate<GameObject>(dmPrefab[0], this.parent.transform);
			DamageView component5 = gameObject5.GetComponent<DamageView>();
			component5.SetDamage(0, num3);
			if (flag)
			{
				component5.InitPlayer(this.no, this.view, this);
			}
			else
			{
				component5.Init(this.no, this.view.camera, this.parent, this.guideBeacons[9].transform, new Vector2(0f, 0.25f), this.view, this);
			}
			component5.Play(!flag, 0.15f);
		}
		// The loop runs only when ac.attribute is non-empty but walks ac.sub, indexing attribute
		// with the same i, so attribute must be at least as long as sub. Each number uses the
		// second prefab and passes 0.25 × i to Play, so the third sub gets 0.5.
		if (ac.attribute.Count > 0)
		{
			for (int i = 0; i < ac.sub.Count; i++)
			{
				UnityEngine.Debug.Log(string.Concat(new object[]
				{
					"サブダメージ表示\u3000+属性：",
					ac.attribute[i],
					" / DM=",
					ac.sub[i]
				}));
				GameObject gameObject6 = UnityEngine.Object.Instantiate<GameObject>(dmPrefab[1], this.parent.transform);
				DamageView component6 = gameObject6.GetComponent<DamageView>();
				int num4 = int.Parse(ac.sub[i]);
				component6.SetDamage(4, num4);
				component6.SetAttribute(this.view.pp.attributeIcons[ac.attribute[i]]);
				if (flag)
				{
					component6.InitPlayer(this.no, this.view, this);
				}
				else
				{
					component6.Init(this.no, this.view.camera, this.parent, this.guideBeacons[9].transform, Vector2.zero, this.view, this);
				}
				component6.Play(!flag, 0.25f * i);
			}
		}
		UnityEngine.Debug.Log(string.Concat(new object[]
		{
			"累計ダメージ　[",
			ac.combo,
			"Hit] || ac.main[0]=",
			(ac.main.Count <= 0) ? "None.." : ac.main[0]
		}));
		// The total appears only for combo hits with a positive main[0]. The first such hit since
		// InitTotal creates it from the third prefab, and later hits reuse it with the new value
		// and hit count. A critical hit calls CriticalHitTotal first.
		if (ac.combo > 0 && ac.main.Count > 0 && int.Parse(ac.main[0]) > 0)
		{
			int num5 = int.Parse(ac.main[0]);
			if (!this.viewTotal)
			{
				UnityEngine.Debug.Log("初回累計ダメージ");
				this.totalObj = UnityEngine.Object.Instantiate<GameObject>(dmPrefab[2], this.parent.transform);
				this.totalView = this.totalObj.GetComponent<DamageView>();
				if (flag)
				{
					this.totalView.InitPlayer(this.no, this.view, this);
				}
				else
				{
					this.totalView.Init(this.no, this.view.camera, this.parent, this.guideBeacons[10].transform, Vector2.zero, this.view, this);
				}
				this.viewTotal = true;
			}
			if (ac.critical)
			{
				this.totalView.CriticalHitTotal();
			}
			this.totalView.SetDamage(5, num5);
			this.totalView.SetComb(ac.combo);
			this.totalView.Play(!flag, 0f);
		}
		return this.no;
	}

	private Coroutine tweenStop;

	/// <summary>
	/// Maps ailment skill ids to indexes in calc.ailmentEffects, one prefab per id, and defines
	/// which ids CreateAilment checks.
	/// </summary>
	private Dictionary<string, int> enumAilmentPrefab = new Dictionary<string, int>
	{
		{
			"SE001",
			0
		},
		{
			"SE002",
			1
		},
		{
			"SE003",
			2
		},
		{
			"SE004",
			3
		},
		{
			"SE005",
			4
		},
		{
			"SE006",
			5
		},
		{
			"SE007",
			6
		},
		{
			"SE008",
			7
		},
		{
			"SE009",
			8
		},
		{
			"SE010",
			9
		},
		{
			"SE012",
			10
		},
		{
			"SE013",
			11
		},
		{
			"SE014",
			12
		},
		{
			"SE015",
			13
		},
		{
			"SE016",
			14
		},
		{
			"SE017",
			15
		},
		{
			"SE018",
			16
		},
		{
			"SE019",
			17
		},
		{
			"SE021",
			18
		},
		{
			"SE022",
			19
		},
		{
			"SE023",
			20
		},
		{
			"SE024",
			21
		},
		{
			"SE025",
			22
		},
		{
			"SE026",
			23
		},
		{
			"SE027",
			24
		},
		{
			"SE028",
			25
		},
		{
			"SE029",
			26
		},
		{
			"SE030",
			27
		},
		{
			"SE031",
			28
		},
		{
			"SE032",
			29
		},
		{
			"SE033",
			30
		}
	};

	/// <summary>
	/// Maps the same ids to indexes in calc.ailmentMaterials, where several ids share one material,
	/// for example SE012 to SE017 all use 10 and SE028 to SE033 use 18. Each key checked from
	/// enumAilmentPrefab that matches must be present here, or CreateAilment throws.
	/// </summary>
	private Dictionary<string, int> enumAilmentMaterial = new Dictionary<string, int>
	{
		{
			"SE001",
			0
		},
		{
			"SE002",
			1
		},
		{
			"SE003",
			2
		},
		{
			"SE004",
			3
		},
		{
			"SE005",
			4
		},
		{
			"SE006",
			5
		},
		{
			"SE007",
			6
		},
		{
			"SE008",
			7
		},
		{
			"SE009",
			8
		},
		{
			"SE010",
			9
		},
		{
			"SE012",
			10
		},
		{
			"SE013",
			10
		},
		{
			"SE014",
			10
		},
		{
			"SE015",
			10
		},
		{
			"SE016",
			10
		},
		{
			"SE017",
			10
		},
		{
			"SE018",
			11
		},
		{
			"SE019",
			12
		},
		{
			"SE021",
			13
		},
		{
			"SE022",
			14
		},
		{
			"SE023",
			15
		},
		{
			"SE024",
			15
		},
		{
			"SE025",
			16
		},
		{
			"SE026",
			16
		},
		{
			"SE027",
			17
		},
		{
			"SE028",
			18
		},
		{
			"SE029",
			18
		},
		{
			"SE030",
			18
		},
		{
			"SE031",
			18
		},
		{
			"SE032",
			18
		},
		{
			"SE033",
			18
		}
	};
}
}
