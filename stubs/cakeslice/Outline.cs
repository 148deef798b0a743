// Stand-in for the cakeslice Outline Effect plug-in (a renderer effect): the component holds its settings; nothing is drawn.
using UnityEngine;

namespace cakeslice
{
	public class Outline : MonoBehaviour
	{
		public bool eraseRenderer;
	}
}
