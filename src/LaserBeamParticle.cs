/*
 * Wraps a charge and a shot particle system for a laser beam and skips either one when unassigned.
 * Init and Deactivate toggle the object and reset both systems; Charging starts the charge effect,
 * and Shoot stops it and plays the shot effect.
 */
using DG.Tweening;
using UnityEngine;

public class LaserBeamParticle : MonoBehaviour
{
    [SerializeField]
    private ParticleSystem shotParticles;

    [SerializeField]
    private ParticleSystem chargeParticles;

    [SerializeField]
    private Vector2 displacement;
	
	public void Init() {
        gameObject.SetActive(true);
        StopAll();
    }

    public void Deactivate() {
        gameObject.SetActive(false);
        StopAll();
    }

    public void Charging() {
        if (chargeParticles != null) {
            chargeParticles.Play();
        }
    }

    public void Shoot(float duration) {
        if (chargeParticles != null)
            chargeParticles.Stop();
        if (shotParticles != null)
            shotParticles.Play();
    }

    public void StopAll() {
        if (chargeParticles != null) {
            chargeParticles.Stop();
            // Rewinding time to zero makes the next Play start from the beginning.
            chargeParticles.time = 0;
        }
        if (shotParticles != null)
        {
            shotParticles.Stop();
            shotParticles.time = 0;
        }
    }
}
