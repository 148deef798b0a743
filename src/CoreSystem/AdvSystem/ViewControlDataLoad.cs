/*
 * Holds one cut of an adventure script in a fully populated, editable form, and converts it to and
 * from the compact ViewControlData. The copy constructor deep-copies a ViewControlData and drops
 * image entries whose image name is empty. Optimization goes the other way: it keeps only enabled
 * images, and keeps the window, animation and choice data only when their enable flags are set.
 * GetAssets walks the same images, the effect files, the face image and the audio files. It
 * appends each asset's base name to a caller-owned list without duplicates, and asks an
 * XmlDataBase to resolve tagged character images.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using UnityEngine;
namespace CoreSystem.AdvSystem
{
	[DataContract]
	public class ViewControlDataLoad : ViewControlData
	{
		/// <summary>
		/// Every reference member starts as an empty object or list, so editing code can read
		/// nested fields without null checks.
		/// </summary>
		public ViewControlDataLoad()
		{
			bg3dimage = new ViewImageData();
			bgimage = new List<ViewImageData>();
			mainimage = new List<ViewImageData>();
			subimage = new List<ViewImageData>();
			window = new ViewTextData();
			effect = new ViewEffectsData();
			preEvent = new ViewCallbackEventData();
			anime = new ViewAnimeData();
			select = new List<ViewSelectData>();
			fileTag = string.Empty;
			cutTag = string.Empty;
			subTitle = string.Empty;
			controlCut = false;
			controlCall = 0;
			cutLine = 0;
		}

		/// <summary>
		/// Makes a deep copy: each nested object is rebuilt through its own copy constructor, so
		/// edits here never reach d. The image lists, the select list and camrrapos of d are
		/// dereferenced directly, so d must have them populated.
		/// </summary>
		public ViewControlDataLoad(ViewControlData d)
		{
			if (d.bg3dimage != null)
			{
				bg3dimage = new ViewImageData(d.bg3dimage);
			}
			else
			{
				bg3dimage = new ViewImageData();
			}
			bgimage = new List<ViewImageData>();
			// Entries that are null or have no image name are dropped, so list positions can shift
			// relative to d; for example, three entries with an empty middle one yield a two-entry
			// list.
			foreach (ViewImageData item in d.bgimage)
			{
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
			camrrapos = new ViewImageData(d.camrrapos);
			followCamera = d.followCamera;
			window_enable = d.window_enable;
			window = new ViewTextData(d.window);
			effect = new ViewEffectsData(d.effect);
			labelname = d.labelname;
			jumpfile = d.jumpfile;
			jumplabel = d.jumplabel;
			jumpOtption = d.jumpOtption;
			preWait = d.preWait;
			postWait = d.postWait;
			// preEvent is only copied when d has one; otherwise this constructor does not assign
			// it.
			if (d.preEvent != null)
			{
				preEvent = new ViewCallbackEventData(d.preEvent);
			}
			audio = new ViewAudioData(d.audio);
			anime_enable = d.anime_enable;
			anime = new ViewAnimeData(d.anime);
			select_enable = d.select_enable;
			select = new List<ViewSelectData>();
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
		/// Builds the compact form. Null or disabled images are omitted, and a bg3dimage with no
		/// image name is left at the new ViewControlData's default. The window, anime and select
		/// data are copied only when their enable flags are set, and effect and audio go through
		/// their own Optimization helpers.
		/// </summary>
		public ViewControlData Optimization()
		{
			ViewControlData viewControlData = new ViewControlData();
			if (!string.IsNullOrEmpty(bg3dimage.image))
			{
				viewControlData.bg3dimage = new ViewImageData(bg3dimage);
			}
			foreach (ViewImageData item in bgimage)
			{
				if (item != null && item.enable)
				{
					viewControlData.bgimage.Add(new ViewImageData(item));
				}
			}
			foreach (ViewImageData item2 in mainimage)
			{
				if (item2 != null && item2.enable)
				{
					viewControlData.mainimage.Add(new ViewImageData(item2));
				}
			}
			foreach (ViewImageData item3 in subimage)
			{
				if (item3 != null && item3.enable)
				{
					viewControlData.subimage.Add(new ViewImageData(item3));
				}
			}
			viewControlData.camrrapos = new ViewImageData(camrrapos);
			viewControlData.followCamera = followCamera;
			viewControlData.window_enable = window_enable;
			// When the window is enabled but the face image is off, face and faceeffect are set to
			// null, so the compact copy carries no face data.
			if (window_enable)
			{
				viewControlData.window = new ViewTextData(window);
				if (!viewControlData.window.faceimage_enable)
				{
					viewControlData.window.face = null;
					viewControlData.window.faceeffect = null;
				}
			}
			viewControlData.effect = ViewEffectsData.Optimization(effect);
			viewControlData.labelname = labelname;
			viewControlData.jumpfile = jumpfile;
			viewControlData.jumplabel = jumplabel;
			viewControlData.jumpOtption = jumpOtption;
			viewControlData.preWait = preWait;
			viewControlData.postWait = postWait;
			// A callback with no function name is treated as absent and is not copied.
			if (preEvent != null && !string.IsNullOrEmpty(preEvent.func))
			{
				viewControlData.preEvent = new ViewCallbackEventData(preEvent);
			}
			viewControlData.audio = ViewAudioData.Optimization(audio);
			viewControlData.anime_enable = anime_enable;
			if (anime_enable)
			{
				viewControlData.anime = new ViewAnimeData(anime);
			}
			viewControlData.select_enable = select_enable;
			if (select_enable)
			{
				for (int i = 0; i < select.Count; i++)
				{
					viewControlData.select.Add(new ViewSelectData(select[i]));
				}
			}
			viewControlData.fileTag = fileTag;
			viewControlData.cutTag = cutTag;
			viewControlData.subTitle = subTitle;
			viewControlData.controlCut = controlCut;
			viewControlData.controlCall = controlCall;
			viewControlData.cutLine = cutLine;
			return viewControlData;
		}

		/// <summary>
		/// Records an asset under its name before the first dot, skipping null or empty names and
		/// names already in db. For example, "bg_room.png" and "bg_room.jpg" both end up as a
		/// single "bg_room" entry.
		/// </summary>
		public void AddAssets(List<string> db, string fn)
		{
			if (string.IsNullOrEmpty(fn))
			{
				return;
			}
			string text = fn.Split('.')[0];
			if (!db.Contains(text))
			{
				db.Add(text);
			}
		}

		/// <summary>
		/// Collects into db the assets this cut needs. Only enabled images count, but bg3dimage,
		/// the effect files, the face and the audio files are added whenever their names are
		/// non-empty. Main images with a non-empty tag, and a face with one, are resolved to a file
		/// through xdb instead of using the image name.
		/// </summary>
		public void GetAssets(List<string> db, XmlDataBase xdb)
		{
			AddAssets(db, bg3dimage.image);
			foreach (ViewImageData item in bgimage)
			{
				if (item != null && item.enable)
				{
					AddAssets(db, item.image);
				}
			}
			foreach (ViewImageData item2 in mainimage)
			{
				if (item2 != null && item2.enable)
				{
					if (!string.IsNullOrEmpty(item2.tag))
					{
						string charFile = xdb.GetCharFile(item2);
						AddAssets(db, charFile);
					}
					else
					{
						AddAssets(db, item2.image);
					}
				}
			}
			foreach (ViewImageData item3 in subimage)
			{
				if (item3 != null && item3.enable)
				{
					AddAssets(db, item3.image);
				}
			}
			AddAssets(db, effect.fixdis_image);
			AddAssets(db, effect.fix_mask);
			AddAssets(db, effect.fix_image);
			AddAssets(db, effect.transfx_mask);
			if (!string.IsNullOrEmpty(window.face.tag))
			{
				string charFaceFile = xdb.GetCharFaceFile(window.face);
				AddAssets(db, charFaceFile);
			}
			else
			{
				AddAssets(db, window.face.image);
			}
			AddAssets(db, audio.bgm.file);
			AddAssets(db, audio.voice.file);
			AddAssets(db, audio.voiceback.file);
		}

		/// <summary>
		/// Clears labels, jumps, waits and the pre-event. The new modifier hides the base method,
		/// so a call made through a ViewControlData reference runs the base version instead.
		/// </summary>
		public new void clearJump()
		{
			labelname = string.Empty;
			jumpfile = string.Empty;
			jumplabel = string.Empty;
			jumpOtption = string.Empty;
			preWait = 0f;
			postWait = 0f;
			preEvent = new ViewCallbackEventData();
		}
	}
}
