using UnityEngine;

public class MainUICharacter : MonoBehaviour
{
    [SerializeField] GameObject jumpParticle;

    /// <summary>
    /// Spawns the jump particle at this object's position and scale, under the same parent.
    /// </summary>
    public void Jump()
    {
        GameObject obj = Instantiate(jumpParticle, transform.parent);

        Transform trans = obj.transform;

        trans.localScale = transform.localScale;
        trans.position = transform.position;

        AudioManager.Instance.PlaySFX("player_jump");
    }
}
