/*
 * Each frame, scrolls the wave offset on every material of this object's renderer that uses the
 * Custom/Map_groud shader. The offset comes from game time, WaveSpeed and _WaveScale.
 */
using UnityEngine;

public class CMapGroudWater : MonoBehaviour {

	public CMapGroudWater()
	{

	}
	void Update () {
		MeshRenderer meshRender=GetComponent<MeshRenderer>();
		if ( meshRender==null) return;
		for (int i =0; i < meshRender.materials.Length; ++ i)
		{
			Material mat = meshRender.materials[i];
			if(mat.shader.name=="Custom/Map_groud")
			{
				Vector4 waveSpeed = mat.GetVector("WaveSpeed");
				float scale = mat.GetFloat("_WaveScale");
				float t = UnityEngine.Time.time / 20.0f;
				Vector4 offset = waveSpeed * (t * scale);
				// Each component is wrapped into [0,1). For example, 2.3 becomes 0.3, so the
				// offset stays small however long the game runs.
				Vector4 offset2 = new Vector4(Mathf.Repeat(offset.x,1),Mathf.Repeat(offset.y,1),Mathf.Repeat(offset.z,1),Mathf.Repeat(offset.w,1));
				mat.SetVector("_WaveOffset",offset2);
			}
		}
	}
}
