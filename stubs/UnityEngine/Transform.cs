// Part of the engine stand-in (stubs/UnityEngine): where an object is. Geometry is 2D in x and y; z only
// orders what lies in front. A child keeps its place relative to its parent and moves with it.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation;
		internal Vector3 m_local;
		internal Transform m_parent;
		internal List<Transform> m_children = new List<Transform>();

		public Vector3 position
		{
			get { return m_parent == null ? m_local : m_parent.position + m_local; }
			set { m_local = m_parent == null ? value : value - m_parent.position; }
		}

		public Vector3 localPosition
		{
			get { return m_local; }
			set { m_local = value; }
		}

		/// <summary>
		/// Setting the parent keeps the world position.
		/// </summary>
		public Transform parent
		{
			get { return m_parent; }
			set
			{
				Vector3 p = position;
				if (m_parent != null)
				{
					m_parent.m_children.Remove(this);
				}
				m_parent = value;
				if (value != null)
				{
					value.m_children.Add(this);
				}
				position = p;
			}
		}

		public void Translate(Vector3 translation)
		{
			position = position + translation;
		}
	}
}
