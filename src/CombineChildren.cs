/*
 * At Start, merges the meshes of all enabled child renderers into one mesh per shared material.
 * Each filter's mesh is placed in this object's local space by multiplying its world matrix by
 * this object's worldToLocal matrix. The instances are then grouped by material in a hashtable,
 * and the child's renderer is disabled. With a single material, the result goes onto this object's
 * own MeshFilter and MeshRenderer. With several, each material gets a new child named "Combined
 * mesh" at identity local transform.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Mesh/Combine Children")]
public class CombineChildren : MonoBehaviour {
	public bool generateTriangleStrips = true;
	
	void Start () {
		// Only filters on active objects are returned, and this object's own filter is included.
		Component[] filters  = GetComponentsInChildren (typeof(MeshFilter));
		Matrix4x4 myTransform = transform.worldToLocalMatrix;
		System.Collections.Hashtable materialToMesh = new System.Collections.Hashtable();

		for (int i=0;i<filters.Length;i++)
		{
            MeshFilter filter = (MeshFilter)filters[i];
            Renderer curRenderer = filters[i].renderer;
			MeshCombineUtility.MeshInstance instance = new MeshCombineUtility.MeshInstance ();
			instance.mesh = filter.sharedMesh;

			if (curRenderer != null && curRenderer.enabled && instance.mesh != null) {
				instance.transform = myTransform * filter.transform.localToWorldMatrix;

				Material[] materials = curRenderer.sharedMaterials;
				for (int m=0;m<materials.Length;m++) {
					// The submesh index is clamped to the last submesh: a renderer with 3
					// materials on a mesh with 2 submeshes maps material 2 to submesh 1.
					instance.subMeshIndex = System.Math.Min(m, instance.mesh.subMeshCount - 1);
					
					System.Collections.ArrayList objects = (System.Collections.ArrayList)materialToMesh[materials[m]];
					if (objects != null) {
                        objects.Add(instance);
                    } else {
                        objects = new System.Collections.ArrayList();
                        objects.Add(instance);
                        materialToMesh.Add(materials[m], objects);
                    }
				}
				
				curRenderer.enabled = false;
			}
		}

		foreach (System.Collections.DictionaryEntry de in materialToMesh) {
			System.Collections.ArrayList elements = (System.Collections.ArrayList)de.Value;
			MeshCombineUtility.MeshInstance[] instances = (MeshCombineUtility.MeshInstance[])elements.ToArray(typeof(MeshCombineUtility.MeshInstance));

			// Count is the number of distinct materials, so this branch is taken either for every
			// group or for none.
			if (materialToMesh.Count == 1)
			{
				if (GetComponent(typeof(MeshFilter))==null)
					gameObject.AddComponent(typeof(MeshFilter));
				if (!GetComponent("MeshRenderer"))
					gameObject.AddComponent("MeshRenderer");
			
				MeshFilter filter = (MeshFilter)GetComponent (typeof(MeshFilter));
                filter.mesh = MeshCombineUtility.Combine(instances, generateTriangleStrips);
                renderer.material = (Material)de.Key;
                renderer.enabled = true;
            } else {
                GameObject go = new GameObject("Combined mesh");
                go.transform.parent = transform;
                go.transform.localScale = Vector3.one;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localPosition = Vector3.zero;
                go.AddComponent(typeof(MeshFilter));
                go.AddComponent("MeshRenderer");
                go.renderer.material = (Material)de.Key;
                MeshFilter filter = (MeshFilter)go.GetComponent(typeof(MeshFilter));
                filter.mesh = MeshCombineUtility.Combine(instances, generateTriangleStrips);
            }
		}
	}
}
