/*
 * Fades the SpriteRenderer on this object linearly over FADE_TIME seconds in a coroutine, either
 * out from 1 to 0 or in from 0 to 1, keeping its RGB.
 */
using System.Collections;
using UnityEngine;

public class SpriteFader : MonoBehaviour {
    public const float FADE_TIME = 2.5f;

    public void FadeOut() {
	    StartCoroutine(FadeOutRoutine(GetComponent<SpriteRenderer>()));
    }

    private IEnumerator FadeOutRoutine(SpriteRenderer spriteRenderer) {
	    var startTime = Time.time;
	    var finishTime = startTime + FADE_TIME;

	    var tmpColor = spriteRenderer.color;
	    // At 1.25 seconds alpha is 0.5; values outside the window are clamped, and the loop ends
	    // once Time.time passes finishTime.
	    while (Time.time <= finishTime) {
		    tmpColor.a = 1f - Mathf.Clamp01((Time.time - startTime) / FADE_TIME);
		    spriteRenderer.color = tmpColor;
		    yield return new WaitForEndOfFrame();
	    }
    }

    public void FadeIn() {
        StartCoroutine(FadeInRoutine(GetComponent<SpriteRenderer>()));
    }

    private IEnumerator FadeInRoutine(SpriteRenderer spriteRenderer) {
        var startTime = Time.time;
        var finishTime = startTime + FADE_TIME;

        var tmpColor = spriteRenderer.color;
        while (Time.time <= finishTime) {
            tmpColor.a = Mathf.Clamp01((Time.time - startTime) / FADE_TIME);
            spriteRenderer.color = tmpColor;
            yield return new WaitForEndOfFrame();
        }
    }
}
