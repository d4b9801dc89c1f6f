/*
 * Jump spawns the jump particle as a sibling with this character's position and scale, then plays
 * the jump sound.
 */
using UnityEngine;

public class MainUICharacter : MonoBehaviour
{
    [SerializeField] GameObject jumpParticle;

    public void Jump()
    {
        Transform trans = Instantiate(jumpParticle, transform.parent).transform;

        trans.localScale = transform.localScale;
        trans.position = transform.position;

        AudioManager.Instance.PlaySFX("player_jump");
    }
}
