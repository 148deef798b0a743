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
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool playOnAwake { get; set; } = true;
		public int priority { get; set; } = 128;
		public float spatialBlend { get; set; }
		public float panStereo { get; set; }
		public bool ignoreListenerPause { get; set; }
		public bool ignoreListenerVolume { get; set; }
		public Audio.AudioMixerGroup outputAudioMixerGroup { get; set; }
		public float time { get { return _playing ? Time.time - _start : 0f; } set { _start = Time.time - value; } }
		public int timeSamples { get; set; }
		public bool isPlaying { get { return _playing && !_paused && (loop || clip == null || Time.time - _start < clip.length); } }
		public void Play() { _playing = true; _paused = false; _start = Time.time; }
		public void Play(ulong delay) { Play(); }
		public void PlayDelayed(float delay) { Play(); _start += delay; }
		public void PlayScheduled(double time) { Play(); }
		public void Stop() { _playing = false; _paused = false; }
		public void Pause() { _paused = true; }
		public void UnPause() { _paused = false; }
		public void PlayOneShot(AudioClip c) { }
		public void PlayOneShot(AudioClip c, float volumeScale) { }
		public static void PlayClipAtPoint(AudioClip c, Vector3 position) { }
		public static void PlayClipAtPoint(AudioClip c, Vector3 position, float v) { }
	}

	public sealed partial class AudioListener : AudioBehaviour
	{
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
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
		public AudioMixerGroup outputAudioMixerGroup { get; set; }
		public bool SetFloat(string name, float value) { _values[name] = value; return true; }
		public bool GetFloat(string name, out float value) { return _values.TryGetValue(name, out value); }
		public bool ClearFloat(string name) { return _values.Remove(name); }
		public AudioMixerGroup[] FindMatchingGroups(string subPath)
		{
			return _groups.FindAll(g => g.path.IndexOf(subPath, StringComparison.OrdinalIgnoreCase) >= 0).ToArray();
		}
		public AudioMixerSnapshot FindSnapshot(string name) { return new AudioMixerSnapshot { name = name, audioMixer = this }; }
		public void TransitionToSnapshots(AudioMixerSnapshot[] snapshots, float[] weights, float timeToReach) { }
	}
	public partial class AudioMixerGroup : Object { public AudioMixer audioMixer { get; internal set; } internal string path = string.Empty; }
	public partial class AudioMixerSnapshot : Object
	{
		public AudioMixer audioMixer { get; internal set; }
		public void TransitionTo(float timeToReach) { }
	}
}

namespace UnityEngine.Video
{
	public enum VideoRenderMode { CameraFarPlane, CameraNearPlane, RenderTexture, MaterialOverride, APIOnly }
	public enum VideoAudioOutputMode { None, AudioSource, Direct, APIOnly }
	public enum VideoSource { VideoClip, Url }
	public enum VideoAspectRatio { NoScaling, FitVertically, FitHorizontally, FitInside, FitOutside, Stretch }

	public sealed partial class VideoClip : Object
	{
		public double length { get; set; } = 1.0;
		public ulong frameCount { get; set; } = 30;
		public double frameRate { get; set; } = 30.0;
		public uint width { get; set; }
		public uint height { get; set; }
	}

	public sealed partial class VideoPlayer : Behaviour
	{
		public delegate void EventHandler(VideoPlayer source);
		public delegate void ErrorEventHandler(VideoPlayer source, string message);
		public delegate void FrameReadyEventHandler(VideoPlayer source, long frameIdx);

		bool _playing;
		float _start;
		public VideoClip clip { get; set; }
		public string url { get; set; }
		public VideoSource source { get; set; }
		public VideoRenderMode renderMode { get; set; }
		public VideoAudioOutputMode audioOutputMode { get; set; }
		public VideoAspectRatio aspectRatio { get; set; }
		public RenderTexture targetTexture { get; set; }
		public Camera targetCamera { get; set; }
		public Texture texture { get { return targetTexture; } }
		public bool playOnAwake { get; set; } = true;
		public bool isLooping { get; set; }
		public bool waitForFirstFrame { get; set; } = true;
		public bool skipOnDrop { get; set; }
		public float playbackSpeed { get; set; } = 1f;
		public bool isPrepared { get; private set; }
		public double length { get { return clip != null ? clip.length : 0.0; } }
		public double time { get { return _playing ? Time.time - _start : 0.0; } set { _start = Time.time - (float)value; } }
		public long frame { get { return (long)(time * 30.0); } set { } }
		public ulong frameCount { get { return clip != null ? clip.frameCount : 0; } }
		public bool isPlaying { get { return _playing && (isLooping || time < length); } }
		public bool isPaused { get; private set; }

		public event EventHandler prepareCompleted;
		public event EventHandler loopPointReached;
		public event EventHandler started;
		public event ErrorEventHandler errorReceived;
		public event FrameReadyEventHandler frameReady;

		public void Prepare() { isPrepared = true; prepareCompleted?.Invoke(this); }
		public void Play()
		{
			if (!isPrepared) { Prepare(); }
			_playing = true; isPaused = false; _start = Time.time;
			started?.Invoke(this);
			if (!isLooping) { PlayerLoop.Delay((float)length, () => { if (_playing && this) { _playing = false; loopPointReached?.Invoke(this); } }); }
		}
		public void Pause() { isPaused = true; }
		public void Stop() { _playing = false; isPrepared = false; }
		public void SetTargetAudioSource(ushort trackIndex, AudioSource source) { }
		public void EnableAudioTrack(ushort trackIndex, bool enabled) { }
		public void SetDirectAudioVolume(ushort trackIndex, float volume) { }
		public void SetDirectAudioMute(ushort trackIndex, bool mute) { }
		internal void Unused() { errorReceived?.Invoke(this, null); frameReady?.Invoke(this, 0); }
	}
}

namespace UnityEngine.AI
{
	public enum ObstacleAvoidanceType { NoObstacleAvoidance, LowQualityObstacleAvoidance, MedQualityObstacleAvoidance, GoodQualityObstacleAvoidance, HighQualityObstacleAvoidance }

	public sealed partial class NavMeshAgent : Behaviour
	{
		Vector3 _destination;
		public float speed { get; set; } = 3.5f;
		public float angularSpeed { get; set; } = 120f;
		public float acceleration { get; set; } = 8f;
		public float stoppingDistance { get; set; }
		public float radius { get; set; } = 0.5f;
		public bool isStopped { get; set; }
		public bool updatePosition { get; set; } = true;
		public bool updateRotation { get; set; } = true;
		public bool autoBraking { get; set; } = true;
		public bool hasPath { get { return remainingDistance > stoppingDistance; } }
		public bool pathPending { get { return false; } }
		public bool isOnNavMesh { get { return true; } }
		public Vector3 velocity { get; set; }
		public ObstacleAvoidanceType obstacleAvoidanceType { get; set; }
		public Vector3 destination { get { return _destination; } set { SetDestination(value); } }
		public float remainingDistance { get { return Vector3.Distance(transform.position, _destination); } }
		public bool SetDestination(Vector3 target) { _destination = target; return true; }
		public void ResetPath() { _destination = transform.position; }
		public bool Warp(Vector3 p) { transform.position = p; _destination = p; return true; }
		public void Move(Vector3 offset) { transform.position += offset; }
	}
}

namespace UnityEngine.Networking
{
	public partial class DownloadHandler : IDisposable
	{
		public byte[] data { get; internal set; }
		public string text { get { return data == null ? null : System.Text.Encoding.UTF8.GetString(data); } }
		public bool isDone { get { return true; } }
		public void Dispose() { }
	}
	public partial class DownloadHandlerBuffer : DownloadHandler { }
	public partial class UploadHandler : IDisposable { public void Dispose() { } }
	public partial class UploadHandlerRaw : UploadHandler { public UploadHandlerRaw(byte[] data) { } }

	public partial class UnityWebRequestAsyncOperation : AsyncOperation { public UnityWebRequest webRequest { get; internal set; } }

	public partial class UnityWebRequest : IDisposable
	{
		public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }
		public const string kHttpVerbGET = "GET";
		public const string kHttpVerbPOST = "POST";

		public UnityWebRequest() { }
		public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
		public string url { get; set; }
		public string method { get; set; } = kHttpVerbGET;
		public DownloadHandler downloadHandler { get; set; } = new DownloadHandlerBuffer();
		public UploadHandler uploadHandler { get; set; }
		public int timeout { get; set; }
		public long responseCode { get; private set; }
		public string error { get; private set; }
		public bool isDone { get; private set; }
		public bool isNetworkError { get { return result == Result.ConnectionError; } }
		public bool isHttpError { get { return result == Result.ProtocolError; } }
		public Result result { get; private set; }
		public float downloadProgress { get { return isDone ? 1f : 0f; } }

		public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, kHttpVerbGET); }
		public static UnityWebRequest Post(string uri, string postData) { return new UnityWebRequest(uri, kHttpVerbPOST); }
		public static UnityWebRequest Post(string uri, WWWForm formData) { return new UnityWebRequest(uri, kHttpVerbPOST); }
		public void SetRequestHeader(string name, string value) { }
		public string GetResponseHeader(string name) { return null; }

		public UnityWebRequestAsyncOperation SendWebRequest()
		{
			if (ReadLocalFile()) { return new UnityWebRequestAsyncOperation { webRequest = this, _doneFrame = Time.frameCount }; }
			isDone = true;
			result = Result.ConnectionError;
			error = "Cannot connect to destination host (no network in the stand-in)";
			return new UnityWebRequestAsyncOperation { webRequest = this, _doneFrame = Time.frameCount };
		}
		[Obsolete] public UnityWebRequestAsyncOperation Send() { return SendWebRequest(); }
		public void Abort() { }
		public void Dispose() { }
	}
}

namespace UnityEngine
{
	public partial class WWWForm
	{
		readonly Dictionary<string, string> _fields = new Dictionary<string, string>();
		public void AddField(string fieldName, string value) { _fields[fieldName] = value; }
		public void AddField(string fieldName, int i) { _fields[fieldName] = i.ToString(); }
		public void AddBinaryData(string fieldName, byte[] contents) { }
		public byte[] data { get { return new byte[0]; } }
	}
}
