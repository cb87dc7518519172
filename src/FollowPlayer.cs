/*
 * Each frame moves this object to the player's position plus a fixed offset. A frame where any
 * coordinate is NaN is skipped, so the object keeps its last valid position.
 */
using UnityEngine;

public class FollowPlayer : MonoBehaviour
{

    public Transform player;
    public Vector3 offset;

    // Update is called once per frame
    void Update()
    {
        if (!float.IsNaN(player.position.x))
        {
            if (!float.IsNaN(player.position.y))
            {
                if (!float.IsNaN(player.position.z))
                {
                    transform.position = player.position + offset;
                }
            }
        }
    }
}
