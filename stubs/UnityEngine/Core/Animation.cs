// Stand-in for the Unity engine (Animator, Animation, ParticleSystem): not Unity's code. They hold their parameters
// and the state that was asked for; no animation is evaluated.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class AnimationClip : Object
	{
		public float length { get; set; } = 1f;
	}

	public partial struct AnimatorStateInfo
	{
		internal int m_Hash;
		internal float m_Time;
		internal float m_Length;
		public float normalizedTime { get { return m_Length > 0f ? m_Time / m_Length : 1f; } }
		public bool IsName(string name) { return Animator.StringToHash(name) == m_Hash || Animator.StringToHash(name.Substring(name.LastIndexOf('.') + 1)) == m_Hash; }
	}

	public partial class Animator : Behaviour
	{
		readonly Dictionary<int, float> _floats = new Dictionary<int, float>();
		readonly Dictionary<int, int> _ints = new Dictionary<int, int>();
		readonly Dictionary<int, bool> _bools = new Dictionary<int, bool>();
		readonly HashSet<int> _triggers = new HashSet<int>();
		int _state;
		float _stateStart;

		public static int StringToHash(string name) { unchecked { int h = 17; foreach (char c in name ?? string.Empty) { h = h * 31 + c; } return h; } }

		public void SetFloat(string name, float value) { _floats[StringToHash(name)] = value; }
		public void SetFloat(int id, float value) { _floats[id] = value; }
		/// <summary>
		/// The damp time and delta time are ignored here and the value is set at once, unlike
		/// Unity, which moves the parameter toward it over dampTime.
		/// </summary>
		public void SetFloat(string name, float value, float dampTime, float deltaTime) { SetFloat(name, value); }
		public float GetFloat(string name) { return GetFloat(StringToHash(name)); }
		public float GetFloat(int id) { return _floats.TryGetValue(id, out float v) ? v : 0f; }
		public void SetInteger(string name, int value) { _ints[StringToHash(name)] = value; }
		public int GetInteger(string name) { return GetInteger(StringToHash(name)); }
		public int GetInteger(int id) { return _ints.TryGetValue(id, out int v) ? v : 0; }
		public void SetBool(string name, bool value) { _bools[StringToHash(name)] = value; }
		public void SetTrigger(string name) { _triggers.Add(StringToHash(name)); }
		public void ResetTrigger(string name) { _triggers.Remove(StringToHash(name)); }

		public void Play(string stateName) { Play(StringToHash(stateName), -1, 0f); }
		public void Play(string stateName, int layer, float normalizedTime) { Play(StringToHash(stateName), layer, normalizedTime); }
		/// <summary>
		/// The layer and normalizedTime arguments are ignored and the state always starts from
		/// zero, unlike Unity, which starts the state at the given normalized time.
		/// </summary>
		public void Play(int stateNameHash, int layer, float normalizedTime) { _state = stateNameHash; _stateStart = Time.time; }
		/// <summary>
		/// There is no blend in this stub: the state is switched at once, while Unity cross-fades
		/// over transitionDuration.
		/// </summary>
		public void CrossFade(string stateName, float transitionDuration) { Play(stateName); }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			// The length is fixed at one second, so normalizedTime rises by one per second
			// whatever clip the state plays.
			return new AnimatorStateInfo { m_Hash = _state, m_Time = Time.time - _stateStart, m_Length = 1f };
		}
		public bool IsInTransition(int layerIndex) { return false; }
	}

	public sealed partial class AnimationState
	{
		public string name { get; set; }
		public float length { get; set; } = 1f;
		public AnimationClip clip { get; set; }
	}

	public sealed partial class Animation : Behaviour, IEnumerable
	{
		readonly Dictionary<string, AnimationState> _states = new Dictionary<string, AnimationState>();
		string _playing;
		float _start;
		public bool isPlaying { get { return _playing != null && (Time.time - _start) < this[_playing].length; } }
		public AnimationState this[string name] { get { if (!_states.TryGetValue(name, out AnimationState s)) { s = new AnimationState { name = name }; _states[name] = s; } return s; } }
		/// <summary>
		/// This returns true for any name, even one with no clip, unlike Unity, which returns false
		/// when the animation cannot be played.
		/// </summary>
		public bool Play(string animation) { _playing = animation; _start = Time.time; return true; }
		public void Stop() { _playing = null; }
		public IEnumerator GetEnumerator() { return _states.Values.GetEnumerator(); }
	}
	public partial struct ParticleSystemMinMaxCurve
	{
		public float constant { get; set; }
		public float constantMin { get; set; }
		public float constantMax { get; set; }
		public ParticleSystemMinMaxCurve(float c) { constant = c; constantMin = c; constantMax = c; }
		public static implicit operator ParticleSystemMinMaxCurve(float c) { return new ParticleSystemMinMaxCurve(c); }
	}
	public partial struct ParticleSystemMinMaxGradient
	{
		public Color color { get; set; }
		public ParticleSystemMinMaxGradient(Color c) { color = c; }
		public static implicit operator ParticleSystemMinMaxGradient(Color c) { return new ParticleSystemMinMaxGradient(c); }
	}
	public sealed partial class ParticleSystem : Component
	{
		bool _playing;
		float _start;
		public class MainModule
		{
			public bool loop { get; set; }
		}
		readonly MainModule _main = new MainModule();
		public MainModule main { get { return _main; } }
		public bool isPaused { get; private set; }
		public void Play() { Play(true); }
		public void Play(bool withChildren) { _playing = true; isPaused = false; _start = Time.time; }
	}
}
