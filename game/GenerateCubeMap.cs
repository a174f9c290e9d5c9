/*
 * A context-menu action renders this object's camera view into the assigned cubemap.
 */
using UnityEngine;

public class GenerateCubeMap : MonoBehaviour {
	
	public Cubemap cubemap;
	
	[ContextMenu("Generate Cubemap")]
	void GenerateCubemap() {
	    camera.RenderToCubemap(cubemap);
	}
}
