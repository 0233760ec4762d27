/*
 * Reads the renderer's world-space bounds on each call and reports the left edge, the right edge's
 * x and six row offsets across its height. Because the bounds are re-read every time, the results
 * follow the object's current position and scale.
 */
using UnityEngine;

public class MainGround : MonoBehaviour
{
    private int sections = 6;
    Bounds bounds;
    private Renderer rend;
    private Vector3 center;
    private Vector3 extents;
    

    void Start()
    {
   
    }

    public Vector3 GetLeftBoundry()
    {
        rend = GetComponent<Renderer>();
        bounds = rend.bounds;
        center = bounds.center;
        extents = bounds.extents;
        
        // This is the midpoint of the left edge, the center minus half the width on x.
        Vector3 left = center - new Vector3(extents.x, 0, 0);
        Vector3 up = center + new Vector3(0, extents.y, 0);
        Vector3 down = center - new Vector3(0, extents.y, 0);
        
        return left;
    }

    public float GetRightBoundaryX()
    {
        rend = GetComponent<Renderer>();
        bounds = rend.bounds;
        center = bounds.center;
        extents = bounds.extents;
        
        Vector3 right = center + new Vector3(extents.x, 0, 0);
        return right.x;
    }

    public float[] GetSections()
    {
        rend = GetComponent<Renderer>();
        bounds = rend.bounds;
        center = bounds.center;
        extents = bounds.extents;
        
        float [] y_Values = new float[sections]; 
        Vector3 up = center + new Vector3(0, extents.y, 0);
        Vector3 down = center - new Vector3(0, extents.y, 0);

        float range = (up.y - down.y)/sections;
        
        for (int i = 0; i < sections; i++)
        {
            // The offsets start at zero rather than at the bottom edge, so a height of 6 gives 0,
            // 1, 2, 3, 4 and 5.
            y_Values[i] = range * i;
        }
        return y_Values;
        
    }
}
