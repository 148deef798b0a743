/*
 * Holds a cut's message window: text lines, speaker name and tag, colors, text size and speed, a
 * face image with its camera effect, and a window image index. Only members marked DataMember are
 * serialized; text has no attribute, and option is explicitly ignored.
 */
using System.Runtime.Serialization;
namespace CoreSystem.AdvSystem
{
	[DataContract]
	public class ViewTextData
	{
		public string text;

		[DataMember]
		public string[] str;

		[DataMember]
		public int textsize;

		[DataMember]
		public float textspeed;

		[DataMember]
		public ColorSerializer textcolor;

		[DataMember]
		public ColorSerializer namecolor;

		[DataMember]
		public string[] texts;

		[DataMember]
		public string name;

		[DataMember]
		public string tag;

		[DataMember]
		public ViewCameraEffectsData faceeffect;

		[DataMember]
		public ViewImageData face;

		[DataMember]
		public int windowimage;

		[DataMember]
		public bool faceimage_enable;

		[IgnoreDataMember]
		public string option;

		/// <summary>
		/// texts gets five null slots, while str gets three empty strings.
		/// </summary>
		public ViewTextData()
		{
			namecolor = new ColorSerializer();
			texts = new string[5];
			name = string.Empty;
			tag = string.Empty;
			str = new string[]
			{
				string.Empty,
				string.Empty,
				string.Empty
			};
			textsize = 24;
			textspeed = 1.03f;
			textcolor = new ColorSerializer();
			faceeffect = new ViewCameraEffectsData();
			face = new ViewImageData();
			faceimage_enable = false;
			windowimage = 0;
			option = string.Empty;
		}

		/// <summary>
		/// A null source yields a default window. texts and str are copied by fixed slot count, so
		/// d.texts needs at least five entries and d.str at least three. text is not copied.
		/// </summary>
		public ViewTextData(ViewTextData d)
		{
			if (d == null)
			{
				d = new ViewTextData();
			}
			namecolor = new ColorSerializer(d.namecolor);
			texts = new string[5];
			for (int i = 0; i < 5; i++)
			{
				texts[i] = d.texts[i];
			}
			name = d.name;
			tag = d.tag;
			str = new string[3];
			str[0] = d.str[0];
			str[1] = d.str[1];
			str[2] = d.str[2];
			textsize = d.textsize;
			textspeed = d.textspeed;
			textcolor = new ColorSerializer(d.textcolor);
			faceeffect = new ViewCameraEffectsData(d.faceeffect);
			face = new ViewImageData(d.face);
			faceimage_enable = d.faceimage_enable;
			windowimage = d.windowimage;
			option = d.option;
		}

		/// <summary>
		/// Clears the speaker, face, option and window image choice, but leaves the text lines,
		/// colors, size and speed as they are.
		/// </summary>
		public void Reset()
		{
			name = string.Empty;
			tag = string.Empty;
			face = new ViewImageData();
			faceimage_enable = false;
			windowimage = 0;
			option = string.Empty;
		}

		public string GetText(int n)
		{
			string result = texts[0];
			if (n > 0 && !string.IsNullOrEmpty(texts[n]))
			{
				result = texts[n];
			}
			return result;
		}
	}
}
