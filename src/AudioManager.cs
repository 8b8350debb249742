using UnityEngine;

public enum AudioId { Meomi_Shoot_Bow_VO, Meomi_Defeated_VO, Kitty_Revive, Meomi_Attack_Effect, Meoki_Attack_VO }

/// <summary>
/// The clips are blank placeholders named by their path.
/// </summary>
public class AudioManager {
	public void PlaySound(AudioId id, float volume) {
		GameObject.Find("Game").GetComponent<AudioSource>().PlayOneShot(Resources.Load<AudioClip>("Sounds/" + id), volume);
	}
}
