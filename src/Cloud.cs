/*
 * Scrolls background clouds to the left, each at its own speed, and wraps each one back to the
 * right once it leaves the left edge.
 */
using UnityEngine;

public class Cloud : MonoBehaviour
{
    public CloudInfo[] clouds;
    void Update()
    {
        for (int i = 0; i < clouds.Length; i++)
        {
            clouds[i].myTrans.position = clouds[i].myTrans.position + (clouds[i].moveSpeed * Time.deltaTime * Vector3.left);
            // The jump of 16 units wraps a cloud across the band; for example, a cloud at x -8.1
            // moves to 7.9.
            if (clouds[i].myTrans.position.x < -8f)
            {
                clouds[i].myTrans.position = clouds[i].myTrans.position + new Vector3(16f, 0, 0);
            }
        }
    }
}

/// <summary>
/// Per-cloud speed in units per second and the transform to move; it is serializable so that
/// Cloud's array can be filled in the inspector.
/// </summary>
[System.Serializable]
public class CloudInfo
{
    public float moveSpeed;
    public Transform myTrans;
}
