using UnityEngine;


public class Combine : CombineMesher
{

    // Use this for initialization
    void Start()
    {
        // Combines the meshes under this object's transform when it starts.
        Combine(transform);
    }
}
