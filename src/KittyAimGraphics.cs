/*
 * Draws the aim for KittyAim by moving the Spine bow bone toward the aim point and stretching a
 * two-point LineRenderer from the fire point along the bow direction. The line stays at zero width
 * until a press, scrolls its texture while moving and collapses on release.
 */
using UnityEngine;
using Spine.Unity;
using Spine;
using DG.Tweening;

public class KittyAimGraphics : ExtendedBehaviour {
	[SerializeField]
	private SkeletonAnimation kittySkeleton;

	[SerializeField]
	private LineRenderer aimLine;

	[SerializeField]
	private float aimLineScrollSpeed;

	[SerializeField]
	private float lineTextureScale;


	[Header("Bow")]
	[SpineBone(dataField: "skeletonAnimation")]
	[SerializeField]
	private string bowBoneName;

	private Bone bowBone;

	private Tween aimLineTween;

	private void Awake() {
		bowBone = kittySkeleton.Skeleton.FindBone(bowBoneName);
		// Starts the bow bone straight up so GetDir yields a nonzero direction before any pointer
		// input.
		bowBone.SetPosition(Vector2.up * 10);
		aimLine.SetWidth(0, 0);
		aimLine.SetVertexCount(2);
		aimLine.enabled = false;

		aimLine.material.mainTexture.wrapMode = TextureWrapMode.Repeat;
	}


	public void OnPointerDown(KittyAim.AimData aimData) {
		aimLine.enabled = true;
		aimLine.SetWidth(0, 0);
		aimLine.SetPosition(0, aimData.FirePoint);
		aimLine.SetPosition(1, aimData.FirePoint + GetDir() * aimData.Distance);
		aimLine.SetWidth(0.1f, 0.1f);
	}

	public void OnPointerMove(KittyAim.AimData aimData) {
		// Moves the bone 70 percent of the way toward the aim point on each call, so it trails the
		// pointer over several frames.
		bowBone.SetPosition(Vector2.Lerp(bowBone.GetLocalPosition(), aimData.AimPoint, 0.7f));
		
		aimLine.SetPosition(0, aimData.FirePoint);
		aimLine.SetPosition(1, aimData.FirePoint + GetDir() * aimData.Distance);
		// Tiles the texture once per lineTextureScale units of line length; the offset grows by
		// aimLineScrollSpeed on each call to scroll it.
		aimLine.material.mainTextureScale = new Vector2(Vector2.Distance(aimLine.GetPosition(0), aimLine.GetPosition(1)) / lineTextureScale, 1);
		aimLine.material.mainTextureOffset += new Vector2(aimLineScrollSpeed, 0);
	}

	public void OnPointerUp(KittyAim.AimData aimData) {
		aimLine.SetPosition(0, aimData.FirePoint);
		aimLine.SetPosition(1, aimData.FirePoint + GetDir() * aimData.Distance);
		aimLine.SetWidth(0, 0);
	}

	public Vector3 GetDir()
    {
		return bowBone.GetLocalPosition().normalized;
	}
}
