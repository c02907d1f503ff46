// Stand-in for Unity's Transform: local and world position, rotation and scale related through
// the parents, with the members the game's scripts call.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Here FindChild matches only a direct child with exactly this name, unlike Unity, whose
	/// FindChild, like Transform.Find, also follows a path such as "Arm/Hand" down the hierarchy.
	/// </summary>
	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		// Setting the parent keeps the world position, rotation and scale, as in Unity.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 worldPosition = position, worldScale = lossyScale;
				Quaternion worldRotation = rotation;
				bool wasActive = gameObject.activeInHierarchy;
				SetParentLocal(value);
				position = worldPosition;
				rotation = worldRotation;
				localScale = Vector3.Divide(worldScale, value == null ? Vector3.one : value.lossyScale);
				Engine.HierarchyChanged(gameObject, wasActive);
			}
		}

		internal void SetParentLocal(Transform value)
		{
			if (parentTransform != null)
				parentTransform.children.Remove(this);
			parentTransform = value;
			if (value != null)
				value.children.Add(this);
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public Transform FindChild(string childName)
		{
			return children.Find(child => child.name == childName);
		}

		Vector3 lossyScale { get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); } }

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * Vector3.Scale(parentTransform.lossyScale, localPosition); }
			set { localPosition = parentTransform == null ? value : Vector3.Divide(Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position), parentTransform.lossyScale); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		/// <summary>
		/// Here the Euler angles can only be set, unlike Unity's localEulerAngles, which can also
		/// be read.
		/// </summary>
		public Vector3 localEulerAngles { set { localRotation = Quaternion.Euler(value); } }

		// Along the object's own axes.
		public void Translate(float x, float y, float z)
		{
			position = position + rotation * new Vector3(x, y, z);
		}

		public void Rotate(float x, float y, float z)
		{
			localRotation = localRotation * Quaternion.Euler(x, y, z);
		}
	}
}
