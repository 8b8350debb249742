using System.Collections.Generic;
using System.Linq;
using Spine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scene files' stand-ins: objects made under an inactive root, fields set, then the root activated.
/// </summary>
public static class Scenes {

	public static void Register() {
		Player.Scenes["Loading"] = Loading;
		Player.Scenes["Menu"] = Menu;
		Player.Scenes["Action"] = Action;
	}

	public static void MakeGame() {
		var game = new GameObject("Game");
		game.AddComponent<AudioSource>();
		game.AddComponent<Game>();
	}

	private static GameObject Child(GameObject parent, string name, bool active = true) {
		var child = new GameObject(name);
		child.transform.SetParent(parent.transform);
		child.SetActive(active);
		return child;
	}

	private static T Add<T>(GameObject parent, string name) where T : Component, new() {
		return Child(parent, name).AddComponent<T>();
	}

	private static GameObject Root(string name) {
		var root = new GameObject(name);
		root.SetActive(false);
		return root;
	}

	private static void Loading() {
		MakeGame();
		var root = Root("Loading");
		root.AddComponent<LoadingRoot>()
			.With("gameLogoDelay", 2f)
			.With("EngLogo", Add<Image>(root, "EngLogo"))
			.With("CnLogo", Add<Image>(root, "CnLogo"));
		root.SetActive(true);
	}

	private static void Menu() {
		var root = Root("Menu");
		root.AddComponent<MenuRoot>()
			.With("scoreText", Add<Text>(root, "Score"))
			.With("engLogo", Add<Image>(root, "EngLogo"))
			.With("cnLogo", Add<Image>(root, "CnLogo"))
			.With("numbersSprites", Enumerable.Range(0, 10).Select(i => Resources.Load<Sprite>("Numbers/" + i)).ToArray())
			.With("meomiNumbersImage", Add<Image>(root, "MeomiNumbers"));
		root.AddComponent<MenuAnimationController>().With("gearMenu", Child(root, "GearMenu", false));
		root.SetActive(true);
	}

	private static void Action() {
		var root = Root("Action");
		root.AddComponent<ActionRoot>();
		root.AddComponent<ActionData>().Waves = new List<Wave> {
			new Wave { Index = 1, Blocks = { new EnemyData(), new EnemyData(), new EnemyData() } },
			new Wave { Index = 2, Blocks = { new EnemyData(), new EnemyData { IsMeomiImmune = true }, new EnemyData { Type = EnemyType.Destroyer, Points = 50 } } },
		};
		root.AddComponent<DebugSettings>();
		root.AddComponent<MonstersSpawner>().With("spawnWidth", 0f);
		var camera = Add<Camera>(root, "Camera");

		var kitty = Child(root, "Kitty");
		kitty.transform.position = new Vector3(0, -4);
		var skeleton = kitty.AddComponent<SkeletonAnimation>();
		skeleton.Skeleton = new Skeleton("bow", "arrow");
		kitty.AddComponent<MeshRenderer>();
		kitty.AddComponent<KittyAimGraphics>()
			.With("kittySkeleton", skeleton)
			.With("aimLine", Add<LineRenderer>(kitty, "AimLine"))
			.With("lineTextureScale", 1f)
			.With("bowBoneName", "bow");
		kitty.AddComponent<KittyAim>()
			.With("kittySkeleton", skeleton)
			.With("bowBoneName", "bow")
			.With("camera", camera)
			.With("aimStartTransform", kitty.transform)
			.With("maxRotationAngle", 10f);
		kitty.AddComponent<KittyController>()
			.With("kittySkeleton", skeleton)
			.With("resurectionEffect", Add<ParticleSystem>(kitty, "Resurection"))
			.With("ultimateEffect", Add<ParticleSystem>(kitty, "Ultimate"))
			.With("destroyerDeathEffect", Add<ParticleSystem>(kitty, "DestroyerDeath"))
			.With("bowBoneName", "bow")
			.With("arrowBoneName", "arrow")
			.With("deathAnimName", "Death");

		Add<ActionUIHandler>(root, "UI");

		var background = Child(root, "Background");
		background.AddComponent<BackgroundController>();
		background.AddComponent<ForestSwapper>()
			.With("back", Add<SpriteRenderer>(background, "Back"))
			.With("particlesObj1", Child(background, "Particles1", false))
			.With("particlesObj2", Child(background, "Particles2", false))
			.With("fireflyes1", Child(background, "Fireflies1", false))
			.With("fireflyes2", Child(background, "Fireflies2", false))
			.With("fireflyes3", Child(background, "Fireflies3", false))
			.With("particles", new List<ParticleSystem> { Add<ParticleSystem>(background, "Leaves") })
			.With("fog", new List<SpriteRenderer> { Add<SpriteRenderer>(background, "Fog") });

		Add<SpriteRenderer>(root, "Fader").gameObject.AddComponent<SpriteFader>();
		var laser = Child(root, "Laser", false);
		laser.AddComponent<LaserBeamParticle>()
			.With("shotParticles", Add<ParticleSystem>(laser, "Shot"))
			.With("chargeParticles", Add<ParticleSystem>(laser, "Charge"));
		root.SetActive(true);
	}
}
