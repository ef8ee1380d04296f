using UnityEngine;
using System.Collections;

public class SplitMeshIntoTriangles : MonoBehaviour
{
	/// <summary>
	/// Splits the mesh triangles into individual objects with their own unique mesh.
	/// Each object is given an explosion force, a torque, and a trigger collider, and destroys itself after a few seconds.
	/// Note: The original mesh goes invisible after the split occurs, the recommended effect would be to replace the 
	/// original mesh with a broken version, like pieces of a statue or a shattered window
	/// </summary>
	public IEnumerator SplitMesh()
	{
		
		MeshFilter MF = GetComponent<MeshFilter>();
		MeshRenderer MR = GetComponent<MeshRenderer>();
		
		Mesh M = MF.mesh;
		Vector3[] verts = M.vertices;
		Vector3[] normals = M.normals;
		Vector2[] uvs = M.uv;
		Vector4[] tgnts = M.tangents;
		
		// Each submesh keeps its own material index so shards render with the matching material.
		for (int submesh = 0; submesh < M.subMeshCount; submesh++)
		{
			int[] indices = M.GetTriangles(submesh);
			
			// Steps by three indices, one triangle per shard.
			for (int i = 0; i < indices.Length; i += 3)
			{
				Vector3[] newVerts = new Vector3[3];
				Vector3[] newNormals = new Vector3[3];
				Vector2[] newUvs = new Vector2[3];
				Vector4[] newTgnts = new Vector4[3];
				
				for (int n = 0; n < 3; n++)
				{
					int index = indices[i + n];
					newVerts[n] = verts[index];
					// A mesh without uvs, normals or tangents gives empty arrays; the shard's stay zero.
					if (uvs.Length > 0) newUvs[n] = uvs[index];
					if (normals.Length > 0) newNormals[n] = normals[index];
					if (tgnts.Length > 0) newTgnts[n] = tgnts[index];
				}
				
				Mesh mesh = new Mesh();
				mesh.vertices = newVerts;
				mesh.normals = newNormals;
				mesh.uv = newUvs;
				mesh.tangents = newTgnts;
				
				// Winds the three vertices both ways so the shard shows from either side.
				mesh.triangles = new int[] { 0, 1, 2, 2, 1, 0 };
				
				// The name counter restarts at zero for each submesh, so names can repeat.
				GameObject GO = new GameObject("Triangle " + (i / 3));
				GO.transform.position = transform.position;
				GO.transform.rotation = transform.rotation;
				
				GO.AddComponent<MeshRenderer>().material = MR.materials[submesh];
				GO.AddComponent<MeshFilter>().mesh = mesh;
				GO.AddComponent<BoxCollider>();
				GO.GetComponent<BoxCollider>().isTrigger=true;//just so my player doesnt collide with the shattered windows
														      //we'd get stuck as a result of colliding with the small shards
				
				GO.AddComponent<Rigidbody>().AddExplosionForce(100, transform.position, 10);
				GO.GetComponent<Rigidbody>().AddTorque(Vector3.up * 150f);
				
				// Each shard lives between 2 and 7 seconds.
				Destroy(GO, 2 + Random.Range(0.0f, 5.0f));
			}
		}
		
		// Hidden only after every shard is spawned; the object itself and its colliders remain.
		MR.enabled = false;
		
		yield return new WaitForSeconds(0.8f);
	}
}
