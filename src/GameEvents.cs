public class GameEvents {
	public Signal GameStarted = new Signal();
	public Signal ActionStarted = new Signal();
	public Signal ActionGameOver = new Signal();
	public Signal ActionResume = new Signal();
	public Signal KittyActiveOrRevived = new Signal();
	public Signal KittyRevived = new Signal();
	public Signal KittyShooted = new Signal();
	public Signal KittyWasDamaged = new Signal();
	public Signal TimeForRateUsPopup = new Signal();
	public Signal<AEnemy, bool> EnemyKilled = new Signal<AEnemy, bool>();
	public Signal<int> BestScoreChanged = new Signal<int>();
	public Signal<int> ColaAmountChanged = new Signal<int>();
	public Signal<LanguageKind> LanguageChanged = new Signal<LanguageKind>();
}
