// Stand-in for Ferr2D's Ferr2DT_PathTerrain: keeps its material; its path stays in the Ferr2D_Path beside it, and no mesh is built.
using UnityEngine;

public class Ferr2DT_PathTerrain : MonoBehaviour
{
	public Ferr2DT_TerrainMaterial terrainMaterial;

	// Would rebuild the drawn mesh from the Ferr2D_Path; nothing is drawn here.
	public void RecreatePath()
	{
	}

	// As in Ferr2D, the terrain's collider is a MeshCollider on this object, added if missing.
	public void RecreateCollider()
	{
		if (GetComponent<MeshCollider>() == null)
			gameObject.AddComponent<MeshCollider>();
	}

	public void ForceMaterial(Ferr2DT_TerrainMaterial material, bool force, bool recreate)
	{
		terrainMaterial = material;
	}
}
