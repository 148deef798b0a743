// Stand-in for the Unity engine (Animator, Animation, ParticleSystem): not Unity's code. They hold their parameters
// and the state that was asked for; no animation is evaluated.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class RuntimeAnimatorController : Object { public AnimationClip[] animationClips { get; set; } = new AnimationClip[0]; }
	public partial class AnimatorOverrideController : RuntimeAnimatorController
	{
		readonly Dictionary<string, AnimationClip> _over = new Dictionary<string, AnimationClip>();
		public AnimatorOverrideController() { }
		public AnimatorOverrideController(RuntimeAnimatorController controller) { runtimeAnimatorController = controller; }
		public RuntimeAnimatorController runtimeAnimatorController { get; set; }
		public AnimationClip this[string name] { get { return _over.TryGetValue(name, out AnimationClip c) ? c : null; } set { _over[name] = value; } }
	}
	public partial class AnimationClip : Object
	{
		public float length { get; set; } = 1f;
		public float frameRate { get; set; } = 60f;
		public WrapMode wrapMode { get; set; }
		public bool legacy { get; set; }
	}
	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8 }

	public partial struct AnimatorStateInfo
	{
		internal int m_Hash;
		internal float m_Time;
		internal float m_Length;
		public int fullPathHash { get { return m_Hash; } }
		public int shortNameHash { get { return m_Hash; } }
		public int nameHash { get { return m_Hash; } }
		public float normalizedTime { get { return m_Length > 0f ? m_Time / m_Length : 1f; } }
		public float length { get { return m_Length; } }
		public float speed { get { return 1f; } }
		public bool loop { get { return false; } }
		public bool IsName(string name) { return Animator.StringToHash(name) == m_Hash || Animator.StringToHash(name.Substring(name.LastIndexOf('.') + 1)) == m_Hash; }
		public bool IsTag(string tag) { return false; }
	}
	public partial struct AnimatorClipInfo { public AnimationClip clip { get; set; } public float weight { get; set; } }

	public partial class Animator : Behaviour
	{
		readonly Dictionary<int, float> _floats = new Dictionary<int, float>();
		readonly Dictionary<int, int> _ints = new Dictionary<int, int>();
		readonly Dictionary<int, bool> _bools = new Dictionary<int, bool>();
		readonly HashSet<int> _triggers = new HashSet<int>();
		int _state;
		float _stateStart;

		public RuntimeAnimatorController runtimeAnimatorController { get; set; }
		public float speed { get; set; } = 1f;
		public bool applyRootMotion { get; set; }
		public AnimatorUpdateMode updateMode { get; set; }
		public AnimatorCullingMode cullingMode { get; set; }
		public bool isInitialized { get { return true; } }
		public int layerCount { get { return 1; } }

		public static int StringToHash(string name) { unchecked { int h = 17; foreach (char c in name ?? string.Empty) { h = h * 31 + c; } return h; } }

		public void SetFloat(string name, float value) { _floats[StringToHash(name)] = value; }
		public void SetFloat(int id, float value) { _floats[id] = value; }
		public void SetFloat(string name, float value, float dampTime, float deltaTime) { SetFloat(name, value); }
		public float GetFloat(string name) { return GetFloat(StringToHash(name)); }
		public float GetFloat(int id) { return _floats.TryGetValue(id, out float v) ? v : 0f; }
		public void SetInteger(string name, int value) { _ints[StringToHash(name)] = value; }
		public void SetInteger(int id, int value) { _ints[id] = value; }
		public int GetInteger(string name) { return GetInteger(StringToHash(name)); }
		public int GetInteger(int id) { return _ints.TryGetValue(id, out int v) ? v : 0; }
		public void SetBool(string name, bool value) { _bools[StringToHash(name)] = value; }
		public void SetBool(int id, bool value) { _bools[id] = value; }
		public bool GetBool(string name) { return GetBool(StringToHash(name)); }
		public bool GetBool(int id) { return _bools.TryGetValue(id, out bool v) && v; }
		public void SetTrigger(string name) { _triggers.Add(StringToHash(name)); }
		public void SetTrigger(int id) { _triggers.Add(id); }
		public void ResetTrigger(string name) { _triggers.Remove(StringToHash(name)); }
		public void ResetTrigger(int id) { _triggers.Remove(id); }

		public void Play(string stateName) { Play(StringToHash(stateName), -1, 0f); }
		public void Play(string stateName, int layer) { Play(StringToHash(stateName), layer, 0f); }
		public void Play(string stateName, int layer, float normalizedTime) { Play(StringToHash(stateName), layer, normalizedTime); }
		public void Play(int stateNameHash) { Play(stateNameHash, -1, 0f); }
		public void Play(int stateNameHash, int layer) { Play(stateNameHash, layer, 0f); }
		public void Play(int stateNameHash, int layer, float normalizedTime) { _state = stateNameHash; _stateStart = Time.time; }
		public void CrossFade(string stateName, float transitionDuration) { Play(stateName); }
		public void CrossFade(string stateName, float transitionDuration, int layer) { Play(stateName); }
		public void CrossFadeInFixedTime(string stateName, float transitionDuration) { Play(stateName); }
		public void Rebind() { _state = 0; }
		public void Update(float deltaTime) { }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo { m_Hash = _state, m_Time = Time.time - _stateStart, m_Length = 1f };
		}
		public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) { return default(AnimatorStateInfo); }
		public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex) { return new AnimatorClipInfo[0]; }
		public bool IsInTransition(int layerIndex) { return false; }
		public void SetLayerWeight(int layerIndex, float weight) { }
		public float GetLayerWeight(int layerIndex) { return 1f; }
	}
	public enum AnimatorUpdateMode { Normal, AnimatePhysics, UnscaledTime }
	public enum AnimatorCullingMode { AlwaysAnimate, CullUpdateTransforms, CullCompletely }

	public sealed partial class AnimationState
	{
		public string name { get; set; }
		public float time { get; set; }
		public float normalizedTime { get; set; }
		public float speed { get; set; } = 1f;
		public float length { get; set; } = 1f;
		public WrapMode wrapMode { get; set; }
		public AnimationClip clip { get; set; }
	}

	public sealed partial class Animation : Behaviour, IEnumerable
	{
		readonly Dictionary<string, AnimationState> _states = new Dictionary<string, AnimationState>();
		string _playing;
		float _start;
		public AnimationClip clip { get; set; }
		public bool playAutomatically { get; set; } = true;
		public WrapMode wrapMode { get; set; }
		public bool isPlaying { get { return _playing != null && (Time.time - _start) < this[_playing].length; } }
		public AnimationState this[string name] { get { if (!_states.TryGetValue(name, out AnimationState s)) { s = new AnimationState { name = name }; _states[name] = s; } return s; } }
		public bool Play() { return Play(clip != null ? clip.name : "default"); }
		public bool Play(string animation) { _playing = animation; _start = Time.time; return true; }
		public bool Play(PlayMode mode) { return Play(); }
		public bool Play(string animation, PlayMode mode) { return Play(animation); }
		public void CrossFade(string animation) { Play(animation); }
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		public AnimationState PlayQueued(string animation) { Play(animation); return this[animation]; }
		public void Stop() { _playing = null; }
		public void Stop(string name) { if (_playing == name) { _playing = null; } }
		public bool IsPlaying(string name) { return _playing == name && isPlaying; }
		public void AddClip(AnimationClip c, string newName) { this[newName].clip = c; }
		public void Rewind() { _start = Time.time; }
		public void Sample() { }
		public int GetClipCount() { return _states.Count; }
		public IEnumerator GetEnumerator() { return _states.Values.GetEnumerator(); }
	}
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public enum ParticleSystemStopBehavior { StopEmittingAndClear, StopEmitting }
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
			public float duration { get; set; } = 1f;
			public bool loop { get; set; }
			public ParticleSystemMinMaxCurve startLifetime { get; set; } = 1f;
			public ParticleSystemMinMaxCurve startSpeed { get; set; } = 1f;
			public ParticleSystemMinMaxCurve startSize { get; set; } = 1f;
			public ParticleSystemMinMaxCurve startDelay { get; set; }
			public ParticleSystemMinMaxGradient startColor { get; set; } = Color.white;
			public float simulationSpeed { get; set; } = 1f;
			public bool playOnAwake { get; set; } = true;
			public ParticleSystemStopAction stopAction { get; set; }
			public int maxParticles { get; set; } = 1000;
		}
		public class EmissionModule { public bool enabled { get; set; } = true; public ParticleSystemMinMaxCurve rateOverTime { get; set; } = 10f; }
		public class ShapeModule { public bool enabled { get; set; } = true; public float radius { get; set; } = 1f; }
		readonly MainModule _main = new MainModule();
		readonly EmissionModule _emission = new EmissionModule();
		readonly ShapeModule _shape = new ShapeModule();
		public MainModule main { get { return _main; } }
		public EmissionModule emission { get { return _emission; } }
		public ShapeModule shape { get { return _shape; } }
		public bool isPlaying { get { return _playing && (_main.loop || Time.time - _start < _main.duration); } }
		public bool isStopped { get { return !isPlaying; } }
		public bool isPaused { get; private set; }
		public bool isEmitting { get { return isPlaying; } }
		public int particleCount { get { return 0; } }
		public float time { get { return Time.time - _start; } set { } }
		public void Play() { Play(true); }
		public void Play(bool withChildren) { _playing = true; isPaused = false; _start = Time.time; }
		public void Stop() { _playing = false; }
		public void Stop(bool withChildren) { _playing = false; }
		public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior) { _playing = false; }
		public void Pause() { isPaused = true; }
		public void Pause(bool withChildren) { isPaused = true; }
		public void Clear() { }
		public void Clear(bool withChildren) { }
		public void Simulate(float t) { }
		public void Emit(int count) { }
		public bool IsAlive() { return isPlaying; }
		public bool IsAlive(bool withChildren) { return isPlaying; }
	}
	public enum ParticleSystemStopAction { None, Disable, Destroy, Callback }
	public sealed partial class ParticleSystemRenderer : Renderer { }
}
