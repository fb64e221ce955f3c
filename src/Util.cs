using UnityEngine;

/// <summary>
/// Shader helpers for scene objects.
/// </summary>
public static class Util
{
    /// <summary>
    /// Sets a float property on the material of the renderer on tran; nothing when either is
    /// missing.
    /// </summary>
    public static void SetObjectParameter(Transform tran, string name, float value)
    {
        if (tran == null)
        {
            return;
        }
        Renderer renderer = tran.GetComponent<Renderer>();
        if (renderer != null)
        {
            renderer.material.SetFloat(name, value);
        }
    }

    /// <summary>
    /// Sets a colour property on the renderer's material; nothing when there is no renderer.
    /// </summary>
    public static void SetObjectColor(Renderer renderer, string name, Color color)
    {
        if (renderer != null)
        {
            renderer.material.SetColor(name, color);
        }
    }
}
