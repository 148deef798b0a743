// Stand-in for the Unity engine (Transform, RectTransform): not Unity's code. Holds the parent, the children in
// sibling order and the local position, rotation and scale; world values are computed through the parents.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public partial class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> Children = new List<Transform>();
		Transform _parent;
		Vector3 _localPosition;
		Quaternion _localRotation = Quaternion.identity;
		Vector3 _localScale = Vector3.one;

		internal Transform() { }

		public bool hasChanged { get; set; }

		internal void CopyFrom(Transform t)
		{
			_localPosition = t._localPosition;
			_localRotation = t._localRotation;
			_localScale = t._localScale;
			CopyRect(t);
		}
		internal virtual void CopyRect(Transform t) { }

		internal void ReplaceWith(Transform n)
		{
			if (_parent != null) { int i = _parent.Children.IndexOf(this); _parent.Children[i] = n; n._parent = _parent; }
			foreach (Transform c in Children) { c._parent = n; n.Children.Add(c); }
			Children.Clear();
			_destroyed = true;
		}

		public Transform parent { get { return _parent; } set { SetParent(value, true); } }
		public Transform root { get { Transform t = this; while (t._parent != null) { t = t._parent; } return t; } }
		public int childCount { get { return Children.Count; } }
		public Transform GetChild(int index)
		{
			if (index < 0 || index >= Children.Count) { throw new UnityException("Transform child out of bounds"); }
			return Children[index];
		}
		public IEnumerator GetEnumerator() { return Children.ToList().GetEnumerator(); }

		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == (object)_parent) { return; }
			Vector3 pos = position; Quaternion rot = rotation; Vector3 scale = lossyScale;
			bool wasActive = gameObject.activeInHierarchy;
			SetParentInternal(p);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = p != null ? p.lossyScale : Vector3.one;
				_localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			gameObject.ParentChanged(wasActive);
		}
		static float Div(float a, float b) { return b == 0f ? a : a / b; }

		internal void SetParentInternal(Transform p)
		{
			if (_parent != null) { _parent.Children.Remove(this); }
			_parent = p;
			if (p != null) { p.Children.Add(this); gameObject._keepOnLoad = false; gameObject._sceneName = p.root.gameObject._sceneName; }
		}

		public int GetSiblingIndex() { return _parent == null ? 0 : _parent.Children.IndexOf(this); }
		public void SetSiblingIndex(int index)
		{
			if (_parent == null) { return; }
			_parent.Children.Remove(this);
			_parent.Children.Insert(Mathf.Clamp(index, 0, _parent.Children.Count), this);
		}

		public Transform Find(string n)
		{
			Transform cur = this;
			foreach (string part in n.Split('/'))
			{
				cur = cur.Children.FirstOrDefault(c => c.name == part);
				if (cur == null) { return null; }
			}
			return cur;
		}

		public Vector3 localPosition { get { return _localPosition; } set { _localPosition = value; hasChanged = true; } }
		public Quaternion localRotation { get { return _localRotation; } set { _localRotation = value; hasChanged = true; } }
		public Vector3 localScale { get { return _localScale; } set { _localScale = value; hasChanged = true; } }
		public Vector3 localEulerAngles { get { return _localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

		public Vector3 position
		{
			get { return _parent == null ? _localPosition : _parent.TransformPoint(_localPosition); }
			set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return _parent == null ? _localRotation : _parent.rotation * _localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		/// <summary>
		/// This multiplies the parent scales axis by axis and ignores rotations, so under a rotated
		/// parent with non-uniform scale it differs from Unity's lossyScale, and TransformPoint and
		/// InverseTransformPoint, which use it, differ in the same way.
		/// </summary>
		public Vector3 lossyScale { get { return _parent == null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale); } }

		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
		public Vector3 right { get { return rotation * Vector3.right; } set { rotation = Quaternion.FromToRotation(Vector3.right, value); } }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(rotation) * (p - position);
			Vector3 s = lossyScale;
			return new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
		}
		public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }
		public void Rotate(Vector3 euler) { Rotate(euler, Space.Self); }
		public void Rotate(Vector3 euler, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(euler);
			if (relativeTo == Space.Self) { localRotation = _localRotation * q; } else { rotation = q * rotation; }
		}
		public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 d = worldPosition - position;
			if (d != Vector3.zero) { rotation = Quaternion.LookRotation(d, worldUp); }
		}
		public void SetPositionAndRotation(Vector3 p, Quaternion r) { position = p; rotation = r; }
	}

	public enum Space { World, Self }

	public sealed partial class RectTransform : Transform
	{

		public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

		internal override void CopyRect(Transform t)
		{
			if (t is RectTransform r) { anchorMin = r.anchorMin; anchorMax = r.anchorMax; pivot = r.pivot; sizeDelta = r.sizeDelta; }
		}

		public Vector2 anchoredPosition
		{
			// Here anchoredPosition is simply the x and y of localPosition, whatever the anchors
			// are; in Unity the two differ by an offset that comes from the anchors and the
			// parent's rect.
			get { return new Vector2(localPosition.x, localPosition.y); }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}

		Vector2 ParentSize { get { return parent is RectTransform p ? p.rect.size : Vector2.zero; } }

		public Rect rect
		{
			get
			{
				Vector2 size = sizeDelta + Vector2.Scale(ParentSize, anchorMax - anchorMin);
				return new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y);
			}
		}

		public Vector2 offsetMin
		{
			get { return anchoredPosition - Vector2.Scale(sizeDelta, pivot); }
			set { Vector2 d = value - offsetMin; sizeDelta -= d; anchoredPosition += Vector2.Scale(d, Vector2.one - pivot); }
		}
		public Vector2 offsetMax
		{
			get { return anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot); }
			set { Vector2 d = value - offsetMax; sizeDelta += d; anchoredPosition += Vector2.Scale(d, pivot); }
		}

		public void GetLocalCorners(Vector3[] corners)
		{
			Rect r = rect;
			corners[0] = new Vector3(r.xMin, r.yMin);
			corners[1] = new Vector3(r.xMin, r.yMax);
			corners[2] = new Vector3(r.xMax, r.yMax);
			corners[3] = new Vector3(r.xMax, r.yMin);
		}
		public void GetWorldCorners(Vector3[] corners)
		{
			GetLocalCorners(corners);
			for (int i = 0; i < 4; i++) { corners[i] = TransformPoint(corners[i]); }
		}
	}
}
