/*
 * Burst feedback for the poison hazard: spawns the tempParticle prefab at this position and plays
 * one explosion clip.
 */
using UnityEngine;

public class PoisonEffect : FloorBreakEffect
{
    [SerializeField] private GameObject tempParticle;

    public override void BrokenEffect()
    {
        Instantiate(tempParticle, transform.position, Quaternion.identity);
    }

    public override void BrokenSound()
    {
        AudioManager.Instance.PlaySFX("poison_explosion");
    }

    /// <summary>
    /// Left empty, so hits make no sound.
    /// </summary>
    public override void HitSound()
    {
    }
}
