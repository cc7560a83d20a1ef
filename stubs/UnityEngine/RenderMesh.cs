// Stand-in for the Unity engine: Mesh (no geometry: its submeshes are counted) and CombineInstance.
using System;

namespace UnityEngine
{
	public struct CombineInstance
	{
		public Mesh mesh { get; set; }
		public int subMeshIndex { get; set; }
	}

	public sealed class Mesh : Object
	{
		public Mesh()
		{
		}

		public int subMeshCount { get; set; } = 1;

		// Without merging, each combine entry becomes one submesh of this mesh; merged, they make one.
		public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
		{
			subMeshCount = mergeSubMeshes ? 1 : combine.Length;
		}
	}
}
