namespace Assets.Scripts.Ads {
	/// <summary>
	/// The promotion is due once while the player has no cola, then not again until Reset.
	/// </summary>
	public class AdPromotionController {
		private bool shown;

		public bool IsOkayToShowADsProm() {
			if (shown || Game.Settings.ColaAmount != 0) {
				return false;
			}
			shown = true;
			return true;
		}

		public void Reset() {
			shown = false;
		}
	}
}
