using DG.Tweening;
using UnityEngine;

public class BackSwapper : MonoBehaviour {

	[SerializeField]
	private SpriteRenderer back;

	public virtual void FadeOut(float time = 3) {
		back.DOFade(0f, time);
	}

	public virtual void FadeIn(float time = 3) {
		back.DOFade(1f, time);
	}

	public virtual void ActivateSpecials() {
	}
}
