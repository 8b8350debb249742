/*
 * Scene root for the loading screen. On Awake it registers in Game.Roots, shows the Chinese logo
 * only for the Chinese language and the English logo otherwise, raises the game-started event and
 * schedules a switch to the menu state after gameLogoDelay on the common layer; Unload clears the
 * registration.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingRoot : RootBase {

	[SerializeField]
	private float gameLogoDelay;

    [SerializeField]
    private Image EngLogo;

    [SerializeField]
    private Image CnLogo;

    private void Awake()
	{
		base.Awake();
		Game.Roots.LoadingRoot = this;

        CnLogo.gameObject.SetActive(Game.Settings.Language == LanguageKind.Chinese);
        EngLogo.gameObject.SetActive(Game.Settings.Language != LanguageKind.Chinese);

        Game.TimerManager.Start(gameLogoDelay, GoToMenu, TimeScaleLayer.Common);
		Game.Events.GameStarted.Invoke();
	}

	private void GoToMenu()
	{
		Game.StateManager.SetState(GameState.Menu);
	}

	public override void Unload()
	{
		Game.Roots.LoadingRoot = null;

		base.Unload();
	}
}
