// Stand-in for the Unity engine (AudioSource, AudioMixer, VideoPlayer, NavMeshAgent, UnityWebRequest): not Unity's
// code. Sound and video are plain: a source holds its clip, volume and play state for the clip's length; nothing
// is heard or shown. There is no network: a web request ends with a connection error.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class AudioBehaviour : Behaviour { }

	public sealed partial class AudioSource : AudioBehaviour
	{
		bool _playing;
		bool _paused;
		float _start;
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool playOnAwake { get; set; } = true;
		public Audio.AudioMixerGroup outputAudioMixerGroup { get; set; }
		public float time { get { return _playing ? Time.time - _start : 0f; } set { _start = Time.time - value; } }
		public bool isPlaying { get { return _playing && !_paused && (loop || clip == null || Time.time - _start < clip.length); } }
		public void Play() { _playing = true; _paused = false; _start = Time.time; }
		/// <summary>
		/// The start is moved forward by the delay, so time is negative until the delay has passed.
		/// </summary>
		public void PlayDelayed(float delay) { Play(); _start += delay; }
		public void Stop() { _playing = false; _paused = false; }
		public void Pause() { _paused = true; }
		/// <summary>
		/// Nothing is played here and isPlaying does not change, unlike Unity, which plays the clip
		/// once over the current sound.
		/// </summary>
		public void PlayOneShot(AudioClip c) { }
	}
}

namespace UnityEngine.Audio
{
	public partial class AudioMixer : Object
	{
		readonly Dictionary<string, float> _values = new Dictionary<string, float>();
		readonly List<AudioMixerGroup> _groups = new List<AudioMixerGroup>();
		public AudioMixer() { }
		/// <summary>グループのパス ("Master/Voice/v01") から作る</summary>
		public AudioMixer(IEnumerable<string> groupPaths)
		{
			foreach (string p in groupPaths)
			{
				string path = p.Trim();
				if (path.Length > 0) { _groups.Add(new AudioMixerGroup { name = path.Substring(path.LastIndexOf('/') + 1), audioMixer = this, path = path }); }
			}
		}
		/// <summary>
		/// This always returns true and stores any name, unlike Unity, which returns false for a
		/// parameter the mixer does not expose.
		/// </summary>
		public bool SetFloat(string name, float value) { _values[name] = value; return true; }
		/// <summary>
		/// This is false for a name until SetFloat has stored it.
		/// </summary>
		public bool GetFloat(string name, out float value) { return _values.TryGetValue(name, out value); }
		public AudioMixerGroup[] FindMatchingGroups(string subPath)
		{
			return _groups.FindAll(g => g.path.IndexOf(subPath, StringComparison.OrdinalIgnoreCase) >= 0).ToArray();
		}
	}
	public partial class AudioMixerGroup : Object { public AudioMixer audioMixer { get; internal set; } internal string path = string.Empty; }
}

namespace UnityEngine.Video
{
	public enum VideoRenderMode { CameraFarPlane, CameraNearPlane, RenderTexture, MaterialOverride, APIOnly }
	public enum VideoSource { VideoClip, Url }

	public sealed partial class VideoClip : Object
	{
		public double length { get; set; } = 1.0;
		public ulong frameCount { get; set; } = 30;
	}

	public sealed partial class VideoPlayer : Behaviour
	{
		public delegate void EventHandler(VideoPlayer source);

		bool _playing;
		float _start;
		public VideoClip clip { get; set; }
		public string url { get; set; }
		public VideoSource source { get; set; }
		public VideoRenderMode renderMode { get; set; }
		public Camera targetCamera { get; set; }
		public bool playOnAwake { get; set; } = true;
		public bool isLooping { get; set; }
		public bool isPrepared { get; private set; }
		public double length { get { return clip != null ? clip.length : 0.0; } }
		public double time { get { return _playing ? Time.time - _start : 0.0; } set { _start = Time.time - (float)value; } }
		/// <summary>
		/// The frame is counted at a fixed 30 frames per second and setting it is ignored, unlike
		/// Unity, which uses the clip's frame rate and seeks to the set frame.
		/// </summary>
		public long frame { get { return (long)(time * 30.0); } set { } }
		public ulong frameCount { get { return clip != null ? clip.frameCount : 0; } }
		public bool isPlaying { get { return _playing && (isLooping || time < length); } }
		public bool isPaused { get; private set; }

		public event EventHandler prepareCompleted;
		public event EventHandler loopPointReached;
		public event EventHandler started;

		public void Prepare() { isPrepared = true; prepareCompleted?.Invoke(this); }
		public void Play()
		{
			if (!isPrepared) { Prepare(); }
			_playing = true; isPaused = false; _start = Time.time;
			started?.Invoke(this);
			if (!isLooping) { PlayerLoop.Delay((float)length, () => { if (_playing && this) { _playing = false; loopPointReached?.Invoke(this); } }); }
		}
		/// <summary>
		/// Time keeps running and isPlaying stays true while paused, unlike Unity, where a paused
		/// player reports isPlaying as false.
		/// </summary>
		public void Pause() { isPaused = true; }
		public void Stop() { _playing = false; isPrepared = false; }
		public void SetTargetAudioSource(ushort trackIndex, AudioSource source) { }
		public void EnableAudioTrack(ushort trackIndex, bool enabled) { }
	}
}

namespace UnityEngine.AI
{

	public sealed partial class NavMeshAgent : Behaviour
	{
		Vector3 _destination;
		public float speed { get; set; } = 3.5f;
		public float stoppingDistance { get; set; }
		public float radius { get; set; } = 0.5f;
		public bool isStopped { get; set; }
		public bool updateRotation { get; set; } = true;
		public bool pathPending { get { return false; } }
		public bool isOnNavMesh { get { return true; } }
		public Vector3 velocity { get; set; }
		public Vector3 destination { get { return _destination; } set { SetDestination(value); } }
		/// <summary>
		/// The agent never moves, and the distance is measured in a straight line to the
		/// destination, not along a path as in Unity.
		/// </summary>
		public float remainingDistance { get { return Vector3.Distance(transform.position, _destination); } }
		public bool SetDestination(Vector3 target) { _destination = target; return true; }
	}
}

namespace UnityEngine.Networking
{
	public partial class DownloadHandler : IDisposable
	{
		public byte[] data { get; internal set; }
		public void Dispose() { }
	}
	public partial class DownloadHandlerBuffer : DownloadHandler { }

	public partial class UnityWebRequestAsyncOperation : AsyncOperation { public UnityWebRequest webRequest { get; internal set; } }

	public partial class UnityWebRequest : IDisposable
	{
		public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }
		public const string kHttpVerbGET = "GET";

		public UnityWebRequest() { }
		public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
		public string url { get; set; }
		public string method { get; set; } = kHttpVerbGET;
		public DownloadHandler downloadHandler { get; set; } = new DownloadHandlerBuffer();
		public long responseCode { get; private set; }
		public string error { get; private set; }
		public bool isDone { get; private set; }
		public Result result { get; private set; }

		public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, kHttpVerbGET); }

		public UnityWebRequestAsyncOperation SendWebRequest()
		{
			if (ReadLocalFile()) { return new UnityWebRequestAsyncOperation { webRequest = this, _doneFrame = Time.frameCount }; }
			// When ReadLocalFile fails, the request finishes at once with a connection error and
			// responseCode stays 0.
			isDone = true;
			result = Result.ConnectionError;
			error = "Cannot connect to destination host (no network in the stand-in)";
			return new UnityWebRequestAsyncOperation { webRequest = this, _doneFrame = Time.frameCount };
		}
		[Obsolete] public UnityWebRequestAsyncOperation Send() { return SendWebRequest(); }
		public void Dispose() { }
	}
}

namespace UnityEngine
{
}
