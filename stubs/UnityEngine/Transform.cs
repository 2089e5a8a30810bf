// Stand-in for Unity's Transform: the parent/child tree, local position, rotation and scale, the
// world position through the parents' positions (nothing the game places by world position has a
// rotated or scaled parent), and FindChild paths.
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
			get { return new Quaternion { eulerAngles = localEulerValue }; }
			set { localEulerValue = value.eulerAngles; }
		}

		public Vector3 position
		{
			get { return parentValue == null ? localPositionValue : parentValue.position + localPositionValue; }
			set { localPositionValue = parentValue == null ? value : value - parentValue.position; }
		}

		/// <summary>Follows a path of child names ("a/b/c"), inactive children included.</summary>
		public Transform FindChild(string path)
		{
			Transform current = this;
			foreach (string step in path.Split('/')) current = current.children.Find(c => c.name == step);
			return current;
		}

		static float Normalize(float angle)
		{
			angle %= 360f;
			return angle < 0 ? angle + 360f : angle;
		}
	}
}
