// Stand-in for UnityEngine.Transform: position, rotation and scale in a parent/child hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space
	{
		World = 0,
		Self = 1
	}

	public class Transform : Component, IEnumerable
	{
		[NonSerialized] internal Transform parentT;
		[NonSerialized] internal List<Transform> children = new List<Transform>();
		Vector3 m_LocalPosition = Vector3.zero;
		Quaternion m_LocalRotation = Quaternion.identity;
		Vector3 m_LocalScale = Vector3.one;

		internal Transform()
		{
		}

		public Vector3 localPosition
		{
			get { return m_LocalPosition; }
			set { m_LocalPosition = value; }
		}

		public Quaternion localRotation
		{
			get { return m_LocalRotation; }
			set { m_LocalRotation = value; }
		}

		public Vector3 localScale
		{
			get { return m_LocalScale; }
			set { m_LocalScale = value; }
		}

		public Vector3 position
		{
			get { return parentT == null ? m_LocalPosition : parentT.TransformPoint(m_LocalPosition); }
			set { m_LocalPosition = parentT == null ? value : parentT.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentT == null ? m_LocalRotation : parentT.rotation * m_LocalRotation; }
			set { m_LocalRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}

		public Vector3 lossyScale
		{
			get { return parentT == null ? m_LocalScale : Vector3.Scale(parentT.lossyScale, m_LocalScale); }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Matrix4x4 localToWorldMatrix
		{
			get
			{
				Matrix4x4 local = Matrix4x4.TRS(m_LocalPosition, m_LocalRotation, m_LocalScale);
				return parentT == null ? local : parentT.localToWorldMatrix * local;
			}
		}

		public Vector3 TransformPoint(Vector3 position)
		{
			return localToWorldMatrix.MultiplyPoint3x4(position);
		}

		public Vector3 TransformPoint(float x, float y, float z)
		{
			return TransformPoint(new Vector3(x, y, z));
		}

		public Vector3 InverseTransformPoint(Vector3 position)
		{
			Vector3 p = parentT == null ? position : parentT.InverseTransformPoint(position);
			p = Quaternion.Inverse(m_LocalRotation) * (p - m_LocalPosition);
			return new Vector3(Divide(p.x, m_LocalScale.x), Divide(p.y, m_LocalScale.y), Divide(p.z, m_LocalScale.z));
		}

		public Vector3 TransformDirection(Vector3 direction)
		{
			return rotation * direction;
		}

		public Vector3 InverseTransformVector(Vector3 vector)
		{
			Vector3 v = parentT == null ? vector : parentT.InverseTransformVector(vector);
			v = Quaternion.Inverse(m_LocalRotation) * v;
			return new Vector3(Divide(v.x, m_LocalScale.x), Divide(v.y, m_LocalScale.y), Divide(v.z, m_LocalScale.z));
		}

		static float Divide(float a, float b)
		{
			return b == 0f ? 0f : a / b;
		}

		public void Translate(Vector3 translation, Space relativeTo)
		{
			position += relativeTo == Space.World ? translation : TransformDirection(translation);
		}

		public void Translate(float x, float y, float z)
		{
			Translate(new Vector3(x, y, z), Space.Self);
		}

		public void Rotate(Vector3 axis, float angle)
		{
			Rotate(axis, angle, Space.Self);
		}

		public void Rotate(Vector3 axis, float angle, Space relativeTo)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			if (relativeTo == Space.Self)
				m_LocalRotation = m_LocalRotation * q;
			else
				rotation = q * rotation;
		}

		public void LookAt(Vector3 worldPosition)
		{
			LookAt(worldPosition, Vector3.up);
		}

		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 direction = worldPosition - position;
			if (direction.sqrMagnitude > 0f)
				rotation = Quaternion.LookRotation(direction, worldUp);
		}

		public Transform parent
		{
			get { return parentT; }
			set { SetParent(value, true); }
		}

		public Transform root
		{
			get { return parentT == null ? this : parentT.root; }
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public void SetParent(Transform parent)
		{
			SetParent(parent, true);
		}

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (parent == parentT)
				return;
			for (Transform t = parent; t != null; t = t.parentT)
			{
				if (t == this)
					return;
			}
			Vector3 worldPosition = position;
			Quaternion worldRotation = rotation;
			Vector3 worldScale = lossyScale;
			bool was = go.activeInHierarchy;
			if (parentT != null)
				parentT.children.Remove(this);
			else if (parent != null)
				go.sceneHandle = parent.root.gameObject.sceneHandle;
			if (parent == null)
				go.sceneHandle = parentT.root.gameObject.sceneHandle;
			parentT = parent;
			if (parent != null)
				parent.children.Add(this);
			if (worldPositionStays)
			{
				position = worldPosition;
				rotation = worldRotation;
				Vector3 parentScale = parent == null ? Vector3.one : parent.lossyScale;
				m_LocalScale = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
			}
			bool now = go.activeInHierarchy;
			if (!was && now)
				Lifecycle.Activate(go);
			else if (was && !now)
				Lifecycle.Deactivate(go);
		}

		public Transform GetChild(int index)
		{
			// An index out of range throws the list's ArgumentOutOfRangeException here, while
			// Unity throws a UnityException.
			return children[index];
		}

		public Transform Find(string name)
		{
			Transform current = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in current.children)
				{
					if (child.name == part)
					{
						next = child;
						break;
					}
				}
				if (next == null)
					return null;
				current = next;
			}
			return current;
		}

		List<Transform> Siblings()
		{
			if (parentT != null)
				return parentT.children;
			List<Transform> roots = new List<Transform>();
			foreach (GameObject other in Lifecycle.AllGameObjects())
			{
				if (other.transform.parentT == null && other.sceneHandle == go.sceneHandle)
					roots.Add(other.transform);
			}
			return roots;
		}

		public int GetSiblingIndex()
		{
			return Siblings().IndexOf(this);
		}

		public void SetSiblingIndex(int index)
		{
			// On a root transform this stub returns without any change, while Unity reorders the
			// scene's root objects.
			if (parentT == null)
				return;
			List<Transform> siblings = parentT.children;
			siblings.Remove(this);
			siblings.Insert(Math.Max(0, Math.Min(index, siblings.Count)), this);
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToArray().GetEnumerator();
		}

		internal virtual void TakeOver(Transform old)
		{
			m_LocalPosition = old.m_LocalPosition;
			m_LocalRotation = old.m_LocalRotation;
			m_LocalScale = old.m_LocalScale;
			parentT = old.parentT;
			if (parentT != null)
				parentT.children[parentT.children.IndexOf(old)] = this;
			children = old.children;
			foreach (Transform child in children)
				child.parentT = this;
			old.parentT = null;
			old.children = new List<Transform>();
		}
	}
}
