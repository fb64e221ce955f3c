/*
 * Each frame projects the camera's viewport corners onto the ground plane y = 0 and compares the
 * visible area with a fixed square from -86 to 86 on X and Z. Static flags and distances report on
 * which side and by how much the view goes past that square. They are reset at the start of every
 * Update, so readers see only the current frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class CameraPlaneView : MonoBehaviour {

    public Camera viewCamera;
    public static bool backX1 = false;
    public static bool backX2 = false;
    public static bool backZ1 = false;
    public static bool backZ2 = false;

    public static float backDisX = 0;
    public static float backDisY = 0;

    private List<Vector3> _list = new List<Vector3>();

    static Plane plane;

    void Start()
    {
        _list.Add(new Vector3(-86, 0, -86));
        _list.Add(new Vector3(86, 0, -86));
        _list.Add(new Vector3(-86, 0, 86));
        _list.Add(new Vector3(86, 0, 86));
        // The plane is static and shared with the one-argument GetPlaneCorners, which sees a
        // default Plane until an instance has run Start.
        plane = new Plane(Vector3.up, Vector3.zero);
    }
     void Update () 
    {
        backX1 = false;
        backX2 = false;
        backZ1 = false;
        backZ2 = false;
        backDisX = 0;
        backDisY = 0;
        Vector3[] corners;
        if(GetPlaneCorners(viewCamera,out corners))
        {
            // The far edge (corners 2 and 3) of a tilted camera is wider than the near one.
            float xmin = Mathf.Min(corners[0].x, corners[3].x);
            float xmax = Mathf.Max(corners[1].x, corners[2].x);
            // Z limits come from corners 0 and 2 only, which assumes the bottom edge of the view
            // lies on the lower Z side.
            float zmin = corners[0].z;
            float zmax = corners[2].z;
            // X and Z are checked separately, and within each axis the low side wins. Example:
            // xmin -90 gives backX1 and backDisX = -86 - (-90) = 4. backDisY holds the Z
            // overshoot.
            if (xmin < _list[0].x)
            {
                backX1 = true;
                backDisX = _list[0].x - xmin;
            }
            else if (xmax > _list[1].x)
            {
                backX2 = true;
                backDisX = xmax - _list[1].x;
            }
            if (zmin < _list[0].z)
            {
                backZ1 = true;
                backDisY = _list[0].z - zmin;
            }
            else if (zmax > _list[2].z)
            {
                backZ2 = true;
                backDisY= zmax - _list[2].z;
            }
            if (backZ2 == false && backZ1 == false && backX1 == false && backX2)
            {

            }
                
        }
	}



    public static bool GetPlaneCorners(
    Camera camera,
    out Vector3[] corners)
    {
        return GetPlaneCorners(ref plane, camera, out corners);
    }

    public static bool GetPlaneCorners(
        ref Plane plane,
        Camera camera,
        out Vector3[] corners)
    {
        Ray bottomLeftRay = camera.ViewportPointToRay(new Vector3(0, 0, 1));
        Ray bottomRightRay = camera.ViewportPointToRay(new Vector3(1, 0, 1));
        Ray topLeftRay = camera.ViewportPointToRay(new Vector3(0, 1, 1));
        Ray topRightRay = camera.ViewportPointToRay(new Vector3(1, 1, 1));

        corners = new Vector3[4];
        // Corners are stored bottom-left, bottom-right, top-right, top-left. Evaluation stops at
        // the first ray that misses, leaving the rest zero, and a false result makes Update skip
        // all checks.
        if (!GetRayPlaneIntersection(ref plane, bottomLeftRay, out corners[0])
            || !GetRayPlaneIntersection(ref plane, bottomRightRay, out corners[1])
            || !GetRayPlaneIntersection(ref plane, topRightRay, out corners[2])
            || !GetRayPlaneIntersection(ref plane, topLeftRay, out corners[3])
        )
        {
            return false;
        }
        return true;
    }

    public static bool GetRayPlaneIntersection(
      ref Plane plane,
      Ray ray,
      out Vector3 intersection)
    {
        float distance;
        if (!plane.Raycast(ray, out distance))
        {
            intersection = Vector3.zero;
            return false;
        }
        // Only hits at or in front of the ray origin count, so a ray pointing above the horizon
        // fails.
        if (distance >= 0)
        {
            intersection = ray.origin + distance * ray.direction.normalized;
            return true;
        }
        else
        {
            intersection = Vector3.zero;
            return false;
        }
    }
}
