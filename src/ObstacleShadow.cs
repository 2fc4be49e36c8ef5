/*
 * Inspector settings for an obstacle's shadow: whether it is unparented, pinned in world space,
 * and which axes follow the obstacle.
 */
using UnityEngine;

[System.Serializable]
public class ObstacleShadow
{
    public GameObject   Obj;
    public bool         Unparent;
    public bool         WorldOverride;
    public float        WorldY;
    public Vector3      WorldRotOffset;
    public bool         FollowX;
    public bool         FollowY;
    public bool         FollowZ;


    public bool IsFollow()
    {
        return Obj != null && ( FollowX || FollowY || FollowZ );
    }
}
