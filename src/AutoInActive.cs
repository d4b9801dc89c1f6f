/*
 * Deactivates its GameObject duration scaled-time seconds after each enable; re-enabling restarts
 * the timer.
 */
using UnityEngine;

public class AutoInActive : MonoBehaviour
{ 
    public float duration = 0.6f;
    private void OnEnable()
    {
        Invoke("Inactive", duration);
    }
     
    private void Inactive()
    {
        gameObject.SetActive(false);
    }
}
