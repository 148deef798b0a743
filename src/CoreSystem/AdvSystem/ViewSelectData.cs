/*
 * Describes one choice offered in a cut: the shown text, an id, the label and file to jump to, and
 * an enable flag. It has a default constructor and a field-by-field copy constructor.
 */
using System.Runtime.Serialization;
namespace CoreSystem.AdvSystem
{
	[DataContract]
	public class ViewSelectData
	{
		[DataMember]
		public int id;

		[DataMember]
		public string text;

		[DataMember]
		public string jumplabel;

		[DataMember]
		public string jumpfile;

		[DataMember]
		public bool enable;

		public ViewSelectData()
		{
			text = string.Empty;
			id = -1;
			jumplabel = string.Empty;
			jumpfile = string.Empty;
			enable = false;
		}

		public ViewSelectData(ViewSelectData d)
		{
			id = d.id;
			text = d.text;
			jumplabel = d.jumplabel;
			jumpfile = d.jumpfile;
			enable = d.enable;
		}
	}
}
