/*
 * Returns a new Mesh built from the vertex, normal, tangent, UV, triangle and colour data of
 * originalMesh.
 */
using UnityEngine;

public class StaticObjectMesh : MonoBehaviour 
{
	public Mesh originalMesh;
	
	public Mesh GetOriginalMesh()
	{
		if(originalMesh != null)
		{
			Mesh newMesh = new Mesh();
			// Vertices go in before triangles, because triangle indices must refer to vertices
			// that already exist.
			newMesh.vertices = originalMesh.vertices;
			newMesh.normals = originalMesh.normals;
			newMesh.tangents = originalMesh.tangents;
			newMesh.uv = originalMesh.uv;
			newMesh.triangles = originalMesh.triangles;
			newMesh.colors = originalMesh.colors;
			return newMesh;
		}
		
		Debug.LogError("StaticObjectMesh on " + gameObject + " has no originalMesh assigned!");
		return null;
	}
}
