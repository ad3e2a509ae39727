using UnityEngine;

/// <summary>
/// Holds the height and surface normal of one water hit.
/// </summary>
public struct WaterHit {
	
	public float yPos;
	public Vector3 normal;
	
} // public struct WaterHit
