// Stand-in for Unity's Transform: the parent/child tree, local position, rotation and scale, the
// world position through the parents, and FindChild paths.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Transform : Component
	{
		Transform parentValue;
		internal readonly List<Transform> children = new List<Transform>();

		[SerializeField]
		Vector3 localPositionValue;
		[SerializeField]
		Vector3 localEulerValue;
		[SerializeField]
		Vector3 localScaleValue = Vector3.one;

		internal Transform()
		{
		}

		/// <summary>Reparenting keeps the local values.</summary>
		public Transform parent
		{
			get { return parentValue; }
			set
			{
				if (parentValue != null) parentValue.children.Remove(this);
				parentValue = value;
				if (value != null) value.children.Add(this);
			}
		}

		internal Transform root
		{
			get { return parentValue == null ? this : parentValue.root; }
		}

		public Vector3 localPosition
		{
			get { return localPositionValue; }
			set { localPositionValue = value; }
		}

		public Vector3 localScale
		{
			get { return localScaleValue; }
			set { localScaleValue = value; }
		}

		/// <summary>Read back in the range 0 to 360, as Unity does.</summary>
		public Vector3 localEulerAngles
		{
			get { return new Vector3(Normalize(localEulerValue.x), Normalize(localEulerValue.y), Normalize(localEulerValue.z)); }
			set { localEulerValue = value; }
		}

		public Quaternion localRotation
		{
			get { return Quaternion.Euler(localEulerValue); }
			set { localEulerValue = value.eulerAngles; }
		}

		internal Quaternion rotation
		{
			get { return parentValue == null ? localRotation : parentValue.rotation * localRotation; }
		}

		internal Vector3 lossyScale
		{
			get { return parentValue == null ? localScaleValue : Vector3.Scale(parentValue.lossyScale, localScaleValue); }
		}

		public Vector3 position
		{
			get { return parentValue == null ? localPositionValue : parentValue.TransformPoint(localPositionValue); }
			set { localPositionValue = parentValue == null ? value : parentValue.InverseTransformPoint(value); }
		}

		Vector3 TransformPoint(Vector3 point)
		{
			return position + rotation * Vector3.Scale(lossyScale, point);
		}

		Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 p = Quaternion.Inverse(rotation) * (point - position);
			Vector3 s = lossyScale;
			return new Vector3(s.x == 0 ? 0 : p.x / s.x, s.y == 0 ? 0 : p.y / s.y, s.z == 0 ? 0 : p.z / s.z);
		}

		/// <summary>Follows a path of child names ("a/b/c"), inactive children included.</summary>
		public Transform FindChild(string path)
		{
			Transform current = this;
			foreach (string step in path.Split('/'))
			{
				current = current.children.Find(c => c.name == step && !c.destroyed);
				if (current == null) return null;
			}
			return current;
		}

		static float Normalize(float angle)
		{
			angle %= 360f;
			return angle < 0 ? angle + 360f : angle;
		}
	}
}
