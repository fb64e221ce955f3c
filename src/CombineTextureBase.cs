/*
 * Holds an optional prebuilt texture that CombineMesher uses instead of its packed atlas.
 */
using UnityEngine;

public class CombineTextureBase : MonoBehaviour {
    public Texture2D m_CombineTexture;
}
