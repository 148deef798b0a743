/*
 * Describes one image placed in a cut: its name and tag, transform, color, pivot, flip, extra
 * image names and a list of queued movements, all serialized by data contract. The constructors
 * create a default, a named image or a deep copy, and clearMove discards the queued movements.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using UnityEngine;
namespace CoreSystem.AdvSystem
{
	[DataContract]
	public class ViewImageData
	{
		[DataMember]
		public int id;

		[DataMember]
		public string tag;

		[DataMember]
		public string image;

		[DataMember]
		public TransformSerializer transform;

		[DataMember]
		public bool enable;

		[DataMember]
		public bool bill;

		[DataMember]
		public ColorSerializer color;

		[DataMember]
		public string[] addimage;

		[DataMember]
		public int abs;

		[DataMember]
		public Vector2Serialize pivot;

		[DataMember]
		public bool flip;

		[DataMember]
		public int efx;

		[DataMember]
		public List<ViewImageMoveData> moveData;

		/// <summary>
		/// Produces an empty, disabled image with pivot (0.5, 0.5) and two empty extra image slots.
		/// </summary>
		public ViewImageData()
		{
			id = 0;
			image = string.Empty;
			tag = string.Empty;
			transform = new TransformSerializer();
			enable = false;
			color = new ColorSerializer();
			bill = false;
			abs = 0;
			addimage = new string[]
			{
				string.Empty,
				string.Empty
			};
			pivot = new Vector2Serialize(0.5f, 0.5f);
			flip = false;
			moveData = new List<ViewImageMoveData>();
		}

		/// <summary>
		/// Unlike the default constructor, sets the pivot to (0, 0.5) rather than (0.5, 0.5).
		/// </summary>
		public ViewImageData(string s)
		{
			id = 0;
			image = s;
			tag = string.Empty;
			transform = new TransformSerializer();
			enable = false;
			color = new ColorSerializer();
			bill = false;
			abs = 0;
			addimage = new string[]
			{
				string.Empty,
				string.Empty
			};
			pivot = new Vector2Serialize(0f, 0.5f);
			flip = false;
			moveData = new List<ViewImageMoveData>();
		}

		/// <summary>
		/// Makes a deep copy. Exactly two addimage entries are copied, so d.addimage must hold at
		/// least two, and each move entry is copied through its own copy constructor.
		/// </summary>
		public ViewImageData(ViewImageData d)
		{
			id = d.id;
			image = d.image;
			tag = d.tag;
			transform = new TransformSerializer(d.transform);
			enable = d.enable;
			color = new ColorSerializer(d.color);
			bill = d.bill;
			abs = d.abs;
			addimage = new string[2];
			addimage[0] = d.addimage[0];
			addimage[1] = d.addimage[1];
			pivot = new Vector2Serialize(d.pivot);
			flip = d.flip;
			efx = d.efx;
			moveData = new List<ViewImageMoveData>();
			foreach (ViewImageMoveData current in d.moveData)
			{
				moveData.Add(new ViewImageMoveData(current));
			}
		}

		/// <summary>
		/// Replaces the list rather than clearing it, so a list reference obtained earlier from
		/// moveData keeps its entries.
		/// </summary>
		public void clearMove()
		{
			moveData = new List<ViewImageMoveData>();
		}
	}
}
