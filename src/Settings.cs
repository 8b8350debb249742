using UnityEngine;

public enum LanguageKind { English, Chinese }

public class Settings {
	public int BestScore {
		get { return PlayerPrefs.GetInt("BestScore"); }
		set {
			PlayerPrefs.SetInt("BestScore", value);
			Game.Events.BestScoreChanged.Invoke(value);
		}
	}

	public LanguageKind Language {
		get { return (LanguageKind)PlayerPrefs.GetInt("Language"); }
		set {
			PlayerPrefs.SetInt("Language", (int)value);
			Game.Events.LanguageChanged.Invoke(value);
		}
	}

	public int ColaAmount {
		get { return PlayerPrefs.GetInt("ColaAmount"); }
		set {
			PlayerPrefs.SetInt("ColaAmount", value);
			Game.Events.ColaAmountChanged.Invoke(value);
		}
	}

	public int SessionsPlayed {
		get { return PlayerPrefs.GetInt("SessionsPlayed"); }
		set { PlayerPrefs.SetInt("SessionsPlayed", value); }
	}
}
