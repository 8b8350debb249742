/*
 * Forest background swapper that adds its own effects to the base fade. Fading out stops every
 * listed particle system and tweens each fog sprite's alpha to zero over the same time, then runs
 * the base fade, while fading in relies wholly on the base.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class ForestSwapper : BackSwapper {

	[SerializeField]
	private GameObject particlesObj1;

	[SerializeField]
	private GameObject particlesObj2;

	[SerializeField]
	private GameObject fireflyes1;

	[SerializeField]
	private GameObject fireflyes2;

	[SerializeField]
	private GameObject fireflyes3;

	[SerializeField]
	private List<ParticleSystem> particles;

	[SerializeField]
	private List<SpriteRenderer> fog;

	private const float FOG_MOVE_DELTA = 32f;
	private const float FIREFLY_MOVE_DELTA = 3f;

	public override void FadeOut(float time = 3) {
		foreach (ParticleSystem particle in particles) {
			particle.Stop();
		}
		foreach (SpriteRenderer item in fog) {
			item.DOFade(0f, time);
		}

		base.FadeOut(time);
	}

	public override void FadeIn(float time = 3) {
		base.FadeIn(time);
	}

	/// <summary>
	/// Enables all five effect objects; FadeOut stops the listed particle systems but deactivates
	/// none of these objects.
	/// </summary>
	public override void ActivateSpecials() {
		particlesObj1.SetActive(true);
		particlesObj2.SetActive(true);
		fireflyes1.SetActive(true);
		fireflyes2.SetActive(true);
		fireflyes3.SetActive(true);
	}
}
