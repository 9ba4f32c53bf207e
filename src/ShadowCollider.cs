/*
 * Reports each frame whether ground lies just below three probe points. checkCollision casts a
 * downward ray from the x and y of bottomLeft, bottomRight and bottomCenter, using this object's
 * own z. It stores each result as a bool in collisionLeft, collisionRight and collisionCenter for
 * other code to read. With showRays on, matching red lines are drawn as well.
 */
using UnityEngine;

public class ShadowCollider : MonoBehaviour {
    public bool collisionLeft;
    public bool collisionRight;
    public bool collisionCenter;
    public bool showRays;
    public float rayDistance;
    private RaycastHit TileHit;
    private Vector3 pos;

    private int layerMaskAE = 8192;
    private int layerMaskE = 4096;
    /// <summary>
    /// Only this mask is passed to the raycasts, so colliders on other layers never set a flag.
    /// </summary>
    private int layerMask = 768; 

    private Ray LFloorRay;
    private Ray RFloorRay;
    private Ray CFloorRay;

    public GameObject bottomLeft;
    public GameObject bottomRight;
    public GameObject bottomCenter;

    #region Unity Standard
    void Update()
    {
        checkCollision();

        if (showRays)
        {
            drawRaycast();
        }
    }

    void drawRaycast()
    {
        Debug.DrawLine(bottomLeft.gameObject.transform.position, new Vector3(bottomLeft.gameObject.transform.position.x, bottomLeft.gameObject.transform.position.y - rayDistance, bottomLeft.gameObject.transform.position.z), Color.red);
        Debug.DrawLine(bottomRight.gameObject.transform.position, new Vector3(bottomRight.gameObject.transform.position.x, bottomRight.gameObject.transform.position.y - rayDistance, bottomRight.gameObject.transform.position.z), Color.red);
        Debug.DrawLine(bottomCenter.gameObject.transform.position, new Vector3(bottomCenter.gameObject.transform.position.x, bottomCenter.gameObject.transform.position.y - rayDistance, bottomCenter.gameObject.transform.position.z), Color.red);
    }
    void checkCollision()
    {

        LFloorRay = new Ray(new Vector3(bottomLeft.gameObject.transform.position.x, bottomLeft.gameObject.transform.position.y,gameObject.transform.position.z), Vector3.down);
        RFloorRay = new Ray(new Vector3(bottomRight.gameObject.transform.position.x, bottomRight.gameObject.transform.position.y,gameObject.transform.position.z), Vector3.down);
        CFloorRay = new Ray(new Vector3(bottomCenter.gameObject.transform.position.x, bottomCenter.gameObject.transform.position.y,gameObject.transform.position.z), Vector3.down);

        // Each ray is rayDistance plus 0.001 long, so a surface lying exactly rayDistance below a
        // point still counts; with rayDistance 0.5 the rays are 0.501 long. Only the bool result
        // is kept, and TileHit is overwritten by each cast.
        TileHit = new RaycastHit();
     
     

        //position left
        if (Physics.Raycast(LFloorRay, out TileHit, rayDistance +0.001f, layerMask ))
        {
            collisionLeft = true;
        }
        else
        {
            collisionLeft = false;
        }

        //position right
        if (Physics.Raycast(RFloorRay,out TileHit, rayDistance + 0.001f,layerMask))
        {
            collisionRight = true;
        }
        else
        {
            collisionRight = false;
        }
   

        if (Physics.Raycast(CFloorRay, out TileHit, rayDistance + 0.001f, layerMask))
        {
            collisionCenter = true;
        }
        else
        {
            collisionCenter = false;
        }
   
    }
    #endregion


}
