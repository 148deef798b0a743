using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using UnityEngine;
namespace CoreSystem.AdvSystem
{
	/// <summary>
	/// Groups the image, camera, window, audio, animation, choice, effect and jump settings of a
	/// view; a DataContract serializer writes only the fields marked [DataMember], so a new field
	/// needs that attribute to be saved.
	/// </summary>
	[DataContract]
	public class ViewControlData
	{
		public enum ControlCalls
		{
			StandBy,
			Call,
			Return,
			Calling
		}

		[DataMember]
		public ViewImageData bg3dimage;

		[DataMember]
		public List<ViewImageData> mainimage;

		[DataMember]
		public List<ViewImageData> subimage;

		[DataMember]
		public List<ViewImageData> bgimage;

		[DataMember]
		public ViewImageData camrrapos;

		[DataMember]
		public int followCamera;

		[DataMember]
		public bool window_enable;

		[DataMember]
		public ViewTextData window;

		[DataMember]
		public ViewAudioData audio;

		[DataMember]
		public bool anime_enable;

		[DataMember]
		public ViewAnimeData anime;

		[DataMember]
		public bool select_enable;

		[DataMember]
		public List<ViewSelectData> select;

		[DataMember]
		public ViewEffectsData effect;

		[DataMember]
		public string labelname;

		[DataMember]
		public string jumpfile;

		[DataMember]
		public string jumplabel;

		[DataMember]
		public string jumpOtption;

		[DataMember]
		public ViewCallbackEventData preEvent;

		[DataMember]
		public float preWait;

		[DataMember]
		public float postWait;

		[DataMember]
		public bool controlCut;

		[DataMember]
		public string fileTag;

		[DataMember]
		public string cutTag;

		[DataMember]
		public string subTitle;

		[DataMember]
		public int controlCall;

		[DataMember]
		public int cutLine;

		/// <summary>
		/// A new instance has empty image and choice lists and new camera, effect, audio and
		/// animation objects, while bg3dimage and window stay null until assigned; clearJump sets
		/// the jump fields, waits and pre-event.
		/// </summary>
		public ViewControlData()
		{
			bg3dimage = null;
			mainimage = new List<ViewImageData>();
			subimage = new List<ViewImageData>();
			bgimage = new List<ViewImageData>();
			camrrapos = new ViewImageData();
			followCamera = 0;
			window_enable = false;
			window = null;
			effect = new ViewEffectsData();
			clearJump();
			audio = new ViewAudioData();
			anime_enable = false;
			anime = new ViewAnimeData();
			select_enable = false;
			select = new List<ViewSelectData>();
			fileTag = string.Empty;
			cutTag = string.Empty;
			subTitle = string.Empty;
			controlCut = false;
			controlCall = 0;
			cutLine = 0;
		}

		/// <summary>
		/// Builds new nested objects rather than sharing the source's references. It does not call
		/// the default constructor, so bg3dimage, window, effect, preEvent and anime stay null
		/// whenever the source's are null.
		/// </summary>
		public ViewControlData(ViewControlData d)
		{
			if (d.bg3dimage != null)
			{
				bg3dimage = new ViewImageData(d.bg3dimage);
			}
			bgimage = new List<ViewImageData>();
			foreach (ViewImageData item in d.bgimage)
			{
				// Entries that are null or have no image name are dropped, so a copied list can be
				// shorter than the source; mainimage and subimage use the same filter.
				if (item != null && !string.IsNullOrEmpty(item.image))
				{
					bgimage.Add(new ViewImageData(item));
				}
			}
			mainimage = new List<ViewImageData>();
			foreach (ViewImageData item2 in d.mainimage)
			{
				if (item2 != null && !string.IsNullOrEmpty(item2.image))
				{
					mainimage.Add(new ViewImageData(item2));
				}
			}
			subimage = new List<ViewImageData>();
			foreach (ViewImageData item3 in d.subimage)
			{
				if (item3 != null && !string.IsNullOrEmpty(item3.image))
				{
					subimage.Add(new ViewImageData(item3));
				}
			}
			// camrrapos and audio are copied without a null test, so the source must hold both.
			camrrapos = new ViewImageData(d.camrrapos);
			followCamera = d.followCamera;
			window_enable = d.window_enable;
			if (d.window != null)
			{
				window = new ViewTextData(d.window);
			}
			if (d.effect != null)
			{
				effect = new ViewEffectsData(d.effect);
			}
			labelname = d.labelname;
			jumpfile = d.jumpfile;
			jumplabel = d.jumplabel;
			jumpOtption = d.jumpOtption;
			preWait = d.preWait;
			postWait = d.postWait;
			if (d.preEvent != null)
			{
				preEvent = new ViewCallbackEventData(d.preEvent);
			}
			audio = new ViewAudioData(d.audio);
			anime_enable = d.anime_enable;
			if (d.anime != null)
			{
				anime = new ViewAnimeData(d.anime);
			}
			select_enable = d.select_enable;
			select = new List<ViewSelectData>();
			// Every choice is copied, with no filter like the one on the image lists.
			for (int i = 0; i < d.select.Count; i++)
			{
				select.Add(new ViewSelectData(d.select[i]));
			}
			fileTag = d.fileTag;
			cutTag = d.cutTag;
			subTitle = d.subTitle;
			controlCut = d.controlCut;
			controlCall = d.controlCall;
			cutLine = d.cutLine;
		}

		/// <summary>
		/// Resets the jump target fields to empty strings, both waits to zero and the pre-event to
		/// null; the default constructor relies on it to set these fields.
		/// </summary>
		public void clearJump()
		{
			labelname = string.Empty;
			jumpfile = string.Empty;
			jumplabel = string.Empty;
			jumpOtption = string.Empty;
			preWait = 0f;
			postWait = 0f;
			preEvent = null;
		}

		/// <summary>
		/// Calls clearMove on each non-null image in the three lists and then on camrrapos, which
		/// must not be null.
		/// </summary>
		public void clearMove()
		{
			for (int i = 0; i < mainimage.Count; i++)
			{
				if (mainimage[i] != null)
				{
					mainimage[i].clearMove();
				}
			}
			for (int j = 0; j < subimage.Count; j++)
			{
				if (subimage[j] != null)
				{
					subimage[j].clearMove();
				}
			}
			for (int k = 0; k < bgimage.Count; k++)
			{
				if (bgimage[k] != null)
				{
					bgimage[k].clearMove();
				}
			}
			camrrapos.clearMove();
		}

		/// <summary>
		/// Returns entry n of the semicolon-separated subtitle. It falls back to entry 0 when n is
		/// zero or less, out of range, or names an empty entry; subTitle must not be null.
		/// </summary>
		public string GetSubtitle(int n)
		{
			string[] array = subTitle.Split(';');
			string text = array[0];
			// Example: with "A;B;", n=1 gives "B", n=2 hits the empty last entry and gives "A",
			// and n=5 gives "A"; an empty subTitle yields "".
			if (n > 0 && n < array.Length && !string.IsNullOrEmpty(array[n]))
			{
				text = array[n];
			}
			return text;
		}
	}
}
