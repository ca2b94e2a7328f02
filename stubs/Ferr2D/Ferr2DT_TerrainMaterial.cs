// Stand-in for Ferr2D's Ferr2DT_TerrainMaterial: a terrain material asset, held by reference only.
using UnityEngine;

public class Ferr2DT_TerrainMaterial : MonoBehaviour
{
}
