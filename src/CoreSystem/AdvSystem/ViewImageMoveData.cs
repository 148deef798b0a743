/*
 * Describes one step of an image's movement: a target transform and color, plus mode, duration,
 * delay, loop count and a next flag. A step can be created empty, copied from another step, or
 * seeded from an image's current tag, transform and color. getAvgViewImageData turns a step back
 * into an image.
 */
using System.Runtime.Serialization;
using UnityEngine;
namespace CoreSystem.AdvSystem
{
	[DataContract]
	public class ViewImageMoveData
	{
		[DataMember]
		public string tag;

		[DataMember]
		public TransformSerializer transform;

		[DataMember]
		public ColorSerializer color;

		[DataMember]
		public int moveMode;

		[DataMember]
		public float moveTime;

		[DataMember]
		public float moveDelay;

		[DataMember]
		public int moveLoop;

		[DataMember]
		public bool moveNext;

		public ViewImageMoveData()
		{
			tag = string.Empty;
			transform = new TransformSerializer();
			color = new ColorSerializer();
			moveMode = 0;
			moveTime = 0f;
			moveDelay = 0f;
			moveLoop = 0;
			moveNext = false;
		}

		public ViewImageMoveData(ViewImageMoveData d)
		{
			tag = d.tag;
			transform = new TransformSerializer(d.transform);
			color = new ColorSerializer(d.color);
			moveMode = d.moveMode;
			moveTime = d.moveTime;
			moveDelay = d.moveDelay;
			moveLoop = d.moveLoop;
			moveNext = d.moveNext;
		}

		/// <summary>
		/// Takes the tag, transform and color from the image and leaves all timing and mode fields
		/// at zero or false.
		/// </summary>
		public ViewImageMoveData(ViewImageData d)
		{
			tag = d.tag;
			transform = new TransformSerializer(d.transform);
			color = new ColorSerializer(d.color);
			moveMode = 0;
			moveTime = 0f;
			moveDelay = 0f;
			moveLoop = 0;
			moveNext = false;
		}

		/// <summary>
		/// Returns an image holding only this step's transform and color. Every other field is at
		/// the ViewImageData defaults, including enable false and an empty image name.
		/// </summary>
		public ViewImageData getAvgViewImageData()
		{
			return new ViewImageData
			{
				transform = new TransformSerializer(transform),
				color = new ColorSerializer(color)
			};
		}
	}
}
