/*
 * Replays a particle system every 0.7 to 1.6 seconds with a ready sound. Each LateUpdate compares
 * every particle slot's remaining lifetime with the value stored last frame in m_times. A rise
 * means a new particle, and a bomb sound is scheduled for the moment it should expire.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ParticleCollisionTest : MonoBehaviour
{
    ParticleSystem ps;
    public bool exit = false;
    ParticleSystem.Particle[] m_particles;
    float[] m_times;
    
    private void Awake()
    {
        ps = GetComponent<ParticleSystem>();
        // Both arrays are sized to maxParticles once in Awake, so later changes to that setting do
        // not resize them.
        m_times = new float[ps.main.maxParticles];
        m_particles = new ParticleSystem.Particle[ps.main.maxParticles];
    }

    private void Start()
    {
        StartCoroutine(ParticleCoroutine());
    }

    IEnumerator ParticleCoroutine()
    {
        while (true)
        {
            ps.Play();
            AudioManager.Instance.PlaySFX("fireworks_ready");

            yield return new WaitForSeconds(Random.Range(0.7f, 1.6f));
        }
    }

    private void LateUpdate()
    {
        ps.GetParticles(m_particles);
        
        for (int i = 0; i < m_particles.Length; i++)
        {
            // For example, a slot at 0.1 last frame and 2.0 now holds a fresh particle, so a bomb
            // sound plays 2.0 seconds later.
            if (m_times[i] < m_particles[i].remainingLifetime && m_particles[i].remainingLifetime > 0)
            {
                StartCoroutine(Play(m_particles[i].remainingLifetime));
            }

            m_times[i] = m_particles[i].remainingLifetime;
        }
    }

    IEnumerator Play(float lifetime)
    {
        yield return new WaitForSeconds(lifetime);

        // The integer Range excludes its upper bound, so the suffix is 1 to 4.
        string str = "fireworks_bomb" + Random.Range(1, 5);
        AudioManager.Instance.PlaySFX(str);
    }
}
