/*
 * Loads the Action scene and calls effect components directly, then steps frames and checks sprite
 * alpha, particle playback and printed output.
 */
using UnityEngine;
using Xunit;

public class EffectTests {
	[Fact]
	public void ForestFadesOutAndInAndActivatesSpecials() {
		Run.Scene("Action");
		var forest = Game.Roots.ActionRoot.BackController.GetComponent<ForestSwapper>();
		var back = Run.Find<SpriteRenderer>("Back");
		forest.FadeOut(1);
		Assert.False(Run.Find<ParticleSystem>("Leaves").isPlaying);
		// Halfway through a 1 s fade the alpha sits between 0.1 and 0.9; just past the end back
		// and fog are fully clear.
		Run.Wait(0.5f);
		Assert.InRange(back.color.a, 0.1f, 0.9f);
		Run.Wait(0.55f);
		Assert.Equal((0, 0), (back.color.a, Run.Find<SpriteRenderer>("Fog").color.a));
		forest.FadeIn(1);
		Run.Wait(1.05f);
		Assert.Equal(1, back.color.a);
		forest.ActivateSpecials();
		Assert.All(new[] { "Particles1", "Particles2", "Fireflies1", "Fireflies2", "Fireflies3" }, name => Assert.NotNull(GameObject.Find(name)));
	}

	[Fact]
	public void SpriteFaderFadesOverItsTime() {
		Run.Scene("Action");
		var sprite = Run.Find<SpriteRenderer>("Fader");
		sprite.GetComponent<SpriteFader>().FadeOut();
		// An alpha near 0.5 at 1.25 s and near 0 at 2.55 s mean FadeOut takes about 2.5 s.
		Run.Wait(1.25f);
		Assert.InRange(sprite.color.a, 0.45f, 0.55f);
		Run.Wait(1.3f);
		Assert.InRange(sprite.color.a, 0, 0.05f);
		sprite.GetComponent<SpriteFader>().FadeIn();
		Run.Wait(2.6f);
		Assert.InRange(sprite.color.a, 0.95f, 1);
	}

	[Fact]
	public void LaserChargesShootsAndDeactivates() {
		Run.Scene("Action");
		var laser = Game.Roots.ActionRoot.GetComponentInChildren<LaserBeamParticle>();
		laser.Init();
		var charge = Run.Find<ParticleSystem>("Charge");
		var shot = Run.Find<ParticleSystem>("Shot");
		Assert.Equal((false, false), (charge.isPlaying, shot.isPlaying));
		laser.Charging();
		Assert.True(charge.isPlaying);
		// Shoot hands over from the charge particles to the shot ones; Deactivate removes the
		// Laser object and stops the shot.
		laser.Shoot(1);
		Assert.Equal((false, true), (charge.isPlaying, shot.isPlaying));
		laser.Deactivate();
		Assert.Null(GameObject.Find("Laser"));
		Assert.False(shot.isPlaying);
	}

	[Fact]
	public void PrintJoinsTheValues() {
		Run.Scene("Action");
		var aim = Game.Roots.ActionRoot.Kitty.GetComponent<KittyAim>();
		var log = Run.Log(() => {
			aim.print(1, "b");
			aim.print(1, null, 2.5);
		});
		// print joins its values with " : ", shows null as empty and ends each call with a
		// newline, hence the trailing empty entry.
		Assert.Equal(new[] { "1 : b", "1 :  : 2.5", "" }, log.Split('\n'));
	}
}
