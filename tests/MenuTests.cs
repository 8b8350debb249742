/*
 * Covers the Loading and Menu scenes: saved settings surviving a restart, the language logo, the
 * menu's live bindings to settings and its buttons.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests {
	/// <summary>
	/// Single throws unless exactly one logo object exists, so it also fails when both or neither
	/// are shown.
	/// </summary>
	private static string Logo() => new[] { "CnLogo", "EngLogo" }.Single(name => GameObject.Find(name) != null);

	[Fact]
	public void SettingsSurviveANewRun() {
		Run.Scene("Loading");
		Game.Settings.BestScore = 42;
		Game.Settings.Language = LanguageKind.Chinese;
		Game.Settings.ColaAmount = 3;
		Game.Settings.SessionsPlayed = 2;
		// Clearing the player and loading directly skips the PlayerPrefs wipe in Run.Scene, so
		// this acts as a restart that must read the saved values back.
		Player.Clear();
		SceneManager.LoadScene("Loading");
		var settings = Game.Settings;
		Assert.Equal((42, LanguageKind.Chinese, 3, 2), (settings.BestScore, settings.Language, settings.ColaAmount, settings.SessionsPlayed));
	}

	[Fact]
	public void LoadingShowsTheLogoOfTheLanguageThenTheMenu() {
		Run.Scene("Loading");
		Assert.Equal("EngLogo", Logo());
		Game.Settings.Language = LanguageKind.Chinese;
		Player.Clear();
		SceneManager.LoadScene("Loading");
		Assert.Equal("CnLogo", Logo());
		// About 2 s of loading hands control to the Menu root.
		Run.Wait(2.05f);
		Assert.Null(Game.Roots.LoadingRoot);
		Assert.Equal("Menu", Game.StateManager.CurrentRoot.gameObject.name);
	}

	[Fact]
	public void MenuShowsAndFollowsTheSettings() {
		Run.Scene("Menu");
		var score = Run.Find<Text>("Score");
		var cola = Run.Find<Image>("MeomiNumbers");
		Assert.Equal(("0", "Numbers/0", "EngLogo"), (score.text, cola.sprite.name, Logo()));
		Game.Settings.BestScore = 7;
		Game.Settings.ColaAmount = 2;
		Game.Settings.Language = LanguageKind.Chinese;
		// Changing settings updates text, sprite and logo in place, with no reload.
		Assert.Equal(("7", "Numbers/2", "CnLogo"), (score.text, cola.sprite.name, Logo()));
	}

	[Fact]
	public void PlayOffersColaOnceWhenThereIsNoneThenStartsTheAction() {
		Run.Scene("Menu");
		var menu = Game.Roots.MenuRoot;
		// With no cola the first click only opens the GetCola popup and stays on the menu; the
		// second starts the action anyway, while owning one cola starts it at once.
		Assert.Contains("Popup GetCola", Run.Log(menu.OnPlayClick));
		Assert.Same(menu, Game.Roots.MenuRoot);
		menu.OnPlayClick();
		Assert.Null(Game.Roots.MenuRoot);
		Assert.NotNull(Game.Roots.ActionRoot);

		Run.Scene("Menu");
		Game.Settings.ColaAmount = 1;
		Game.Roots.MenuRoot.OnPlayClick();
		Assert.NotNull(Game.Roots.ActionRoot);
	}

	[Fact]
	public void MenuButtonsToggleTheGearMenuAndOpenPopups() {
		Run.Scene("Menu");
		var menu = Game.Roots.MenuRoot;
		menu.OnGearClick();
		Assert.NotNull(GameObject.Find("GearMenu"));
		menu.OnGearClick();
		Assert.Null(GameObject.Find("GearMenu"));
		menu.OnSettingsClick();
		menu.OnInfoClick();
		menu.OnHelpClick();
		menu.OnMeomiClick();
		Assert.All(new[] { "Settings", "Info", "Help", "GetCola" }, id => Assert.NotNull(GameObject.Find(id)));
	}
}
