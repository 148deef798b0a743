/*
 * Plays a video clip as a modal. Start activates the modal. OnOpen locks input and runs
 * ShowMotion, which logs movieName as a scene, mounts the asset bundle of that name, loads and
 * plays the clip, waits for its length and then moves the modal to the "next" node. OnClose runs
 * CloseMotion, which pauses the video and closes the front view only if _movieEnd was set, then
 * stops the video. movieName is static and must be set before opening; a non-empty testfile
 * overrides it in Awake.
 */
using CoreSystem;
using CoreSystem.Control;
using CoreSystem.Expander;
using CoreSystem.SoundManager;

using UnityEngine;
using UnityEngine.Video;
using DG.Tweening;

using Cutscene = System.Collections.IEnumerator;

public
class MoviePlayControl : ControlBase, IModalStartDelay
{
	public static string movieName;
	public static float duration;
	
	VideoClip			_movie;
	
	float				addtime;
	
	public	string		nowTime;
	public	string		clipTime;
	public	string		testfile;
	bool	_movieEnd = false;
	
	void Awake()
	{
		if( !string.IsNullOrEmpty(testfile) )
		{
			movieName = testfile;
		}
	}
	
	void Start ()
	{
		_movieEnd = false;
		CoreModalControl.Instance.ActiveModal( this.gameObject );
	}
	
	void Update ()
	{
		// Copies the player's current time into nowTime as a string each frame.
		nowTime = SoundManager5.Instance.videoPlayer.time.ToString();
	}
	
	public
	override void OnKeyUpdate()
	{
		
	}
	
	public
	void OnPointerClick(ButtonEventData e)
	{
	}
	
	/// <summary>
	/// Both overloads move the modal to "next"; this one has the signature of a VideoPlayer event
	/// handler.
	/// </summary>
	public
	void OnEndMoview( VideoPlayer vp )
	{
		CoreModalControl.Instance.RestorModalGoNode("next");
	}
	
	public
	void OnEndMoview()
	{
		CoreModalControl.Instance.RestorModalGoNode("next");
	}
	
	public override Cutscene OnOpen()
	{
		this.OnlockInput();
		yield return ShowMotion();
	}
	
	public
	override Cutscene OnClose()
	{
		this.OnlockInput();
		yield return CloseMotion();
	}
	
	Cutscene ShowMotion()
	{
		IsShow = true;
		SystemDataSet.Save.advDataControl.SetSceneLog(movieName);
		_FrontView.OpenFirst();
		yield return AssetLoad.AssetBundleMount( movieName );
		_movie = AssetLoad.LoadToUnMount<VideoClip>( movieName );
		SoundManager5.Instance.PlayVideo( _movie );
		var pt = (float)_movie.length;
		Debug.Log( StringExtensions.Field( "MoviePlayControl.wait", pt ) );
		clipTime = SoundManager5.Instance.videoPlayer.clip.length.ToString();
		// Waits for the clip length in seconds; the callback passed as the third argument sets
		// _movieEnd, which CloseMotion checks.
		yield return new WaitForSecondsSkip(
					pt,
					null,
					()=>{
						_movieEnd = true;
					});
		CoreModalControl.Instance.RestorModalGoNode("next");
	}
	
	Cutscene CloseMotion()
	{
		IsShow = false;
		if( _movieEnd )
		{
			SoundManager5.Instance.PauseVideo();
			yield return _FrontView.CloseMotion(0.5f, 0);
		}
		SoundManager5.Instance.StopVideo();
	}
}
