// Stand-in for the Unity engine: Renderer, SkinnedMeshRenderer and TrailRenderer (nothing is drawn: they hold their settings).
using System;

namespace UnityEngine
{
	public class Renderer : Component
	{
		private Material[] m_vMaterials = new Material[0];

		public bool enabled { get; set; } = true;

		// The first material.
		public Material material
		{
			// Returns the stored material itself; Unity's getter instead makes and returns a copy
			// owned by this renderer.
			get { return m_vMaterials.Length > 0 ? m_vMaterials[0] : null; }
			set
			{
				if (m_vMaterials.Length == 0)
					m_vMaterials = new Material[1];
				else
					m_vMaterials = (Material[])m_vMaterials.Clone();
				m_vMaterials[0] = value;
			}
		}

		public Material[] materials
		{
			get { return (Material[])m_vMaterials.Clone(); }
			set { m_vMaterials = value == null ? new Material[0] : (Material[])value.Clone(); }
		}
	}

	public class SkinnedMeshRenderer : Renderer
	{
		private Transform[] m_vBones = new Transform[0];

		public Mesh sharedMesh { get; set; }

		public Transform[] bones
		{
			get { return (Transform[])m_vBones.Clone(); }
			set { m_vBones = value == null ? new Transform[0] : (Transform[])value.Clone(); }
		}
	}

	public sealed class TrailRenderer : Renderer
	{
	}
}
