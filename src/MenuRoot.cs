/*
 * Scene root for the main menu. It registers in Game.Roots and shows the best score, the logo for
 * the current language and a number sprite for the cola amount, then keeps all three current
 * through event subscriptions. Button handlers open popups or start the action state; Play first
 * asks AdPromotionController whether to open the get-cola popup instead.
 */
using Assets.Scripts.Ads;
using UnityEngine;
using UnityEngine.UI;

public class MenuRoot : RootBase
{
    [SerializeField]
    private Text scoreText;
    [SerializeField]
    private Image engLogo, cnLogo;

    [Header("Meomi numbers")]
    [SerializeField]
    private Sprite[] numbersSprites;
    [SerializeField]
    private Image meomiNumbersImage;

    private MenuAnimationController animController;
    private AdPromotionController adPromotionController;

    private void Awake()
    {
        base.Awake();
        Game.Roots.MenuRoot = this;

        animController = GetComponent<MenuAnimationController>();

        scoreText.text = Game.Settings.BestScore.ToString();

        UpdateLogo(Game.Settings.Language);

        // Calling the handler directly applies the current amount once, before the subscription
        // below takes over.
        OnColaAmountChanged(Game.Settings.ColaAmount);

        Game.Events.BestScoreChanged.Listen(OnBestScoreChanged);
        Game.Events.LanguageChanged.Listen(UpdateLogo);
        Game.Events.ColaAmountChanged.Listen(OnColaAmountChanged);

        adPromotionController = new AdPromotionController();
    }

    private void Start()
    {
        Game.Events.TimeForRateUsPopup.Invoke();
    }

    private void OnColaAmountChanged(int amount)
    {
        // Negative amounts are skipped; any other amount indexes numbersSprites directly, so
        // amount 3 shows numbersSprites[3] and the array needs an entry for each possible amount.
        if (amount >= 0)
        {
            meomiNumbersImage.sprite = numbersSprites[amount];
        }
    }

    private void OnBestScoreChanged(int value)
    {
        // Reads Settings.BestScore rather than the value passed with the event.
        scoreText.text = Game.Settings.BestScore.ToString();
    }

    public void OnPlayClick() {
        if (adPromotionController.IsOkayToShowADsProm())
        {
            Game.UiManager.Open(PopupId.GetCola);
        } else {
            // The reset happens only on the path that starts the game, not when the popup is
            // shown.
            adPromotionController.Reset();
            Game.StateManager.SetState(GameState.Action);
        }
    }

    public void OnGearClick() {
        animController.OnGearClick();
    }

    public void OnSettingsClick() {
        Game.UiManager.Open(PopupId.Settings);
    }

    public void OnInfoClick() {
        Game.UiManager.Open(PopupId.Info);
    }

    public void OnHelpClick() {
        Game.UiManager.Open(PopupId.Help);
    }

    public void OnMeomiClick() {
        Game.UiManager.Open(PopupId.GetCola);
    }

    private void UpdateLogo(LanguageKind kind)
    {
        cnLogo.gameObject.SetActive(kind == LanguageKind.Chinese);
        engLogo.gameObject.SetActive(kind != LanguageKind.Chinese);
    }

    public override void Unload()
    {
        Game.Roots.MenuRoot = null;

        base.Unload();
    }
}
