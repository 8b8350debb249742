/*
 * Tracks the player's aim while the pointer is held and passes it to KittyAimGraphics.
 * Pointer-down and pointer-up signals from Game.InputHandler set the held flag, recompute the
 * shared AimData and call the matching graphics handler. While the pointer is held, Update keeps
 * recomputing and calls the move handler. All three paths do nothing when the common time scale is
 * zero. FakeAim fills the same AimData from a given direction instead of the mouse.
 */
using UnityEngine;
using Assets.Scripts.Utils.ExtensionMethods;
using Spine.Unity;
using Spine;

[RequireComponent(typeof(KittyAimGraphics))]
public class KittyAim : ExtendedBehaviour {

    /// <summary>
    /// AimPoint is an offset from FirePoint, so WorldAimPoint adds the two and Distance equals the
    /// length of AimPoint.
    /// </summary>
    public class AimData
    {
        public Vector3 AimPoint;
        public Vector3 FirePoint;
        public Vector3 Direction;
        public Vector3 WorldAimPoint { get { return FirePoint + AimPoint; } }
        public float Angle { get { return Direction.ToAngle360(Vector2.up); } }
        public float Distance { get { return Vector3.Distance(WorldAimPoint, FirePoint); } }
    }

    [SerializeField]
    private SkeletonAnimation kittySkeleton;

    [SpineBone(dataField: "skeletonAnimation")]
    [SerializeField]
    private string bowBoneName;

    [SerializeField]
    private new Camera camera;

    [SerializeField]
    private Transform aimStartTransform;

    [SerializeField]
    private float maxRotationAngle;

    private KittyAimGraphics aimGraphics;
    private AimData aimData = new AimData();
    private bool isPointerDown;
    private Bone bowBone;

	private void Awake()
    {
        aimGraphics = GetComponent<KittyAimGraphics>();
        isPointerDown = false;
        Game.InputHandler.OnDownSignal.Listen(OnPointerDown);
		Game.InputHandler.OnUpSignal.Listen(OnPointerUp);
        bowBone = kittySkeleton.Skeleton.FindBone(bowBoneName);
        aimData.FirePoint = bowBone.GetWorldPosition(aimStartTransform);
    }

    public void FakeAim(Vector2 direction) {
	    CalculateAimDataByDirection(direction);
	    aimGraphics.OnPointerMove(aimData);
	}

    public void OnPointerDown(Vector3 point)
    {
	    // A press made while the common scale is zero never sets isPointerDown, so Update draws no
	    // aim for it.
	    if (Game.TimeScale.GetScale(TimeScaleLayer.Common) == 0) {
		    return;
	    }
	    isPointerDown = true;
        CalculateAimData();
        aimGraphics.OnPointerDown(aimData);
    }

    public void OnPointerUp(Vector3 point)
    {
	    if (Game.TimeScale.GetScale(TimeScaleLayer.Common) == 0) {
		    return;
	    }
	    isPointerDown = false;
        CalculateAimData();
        aimGraphics.OnPointerUp(aimData);
    }

    private void Update()
    {
	    if (Game.TimeScale.GetScale(TimeScaleLayer.Common) == 0) {
		    return;
	    }
	    if (isPointerDown) {
            CalculateAimData();
            aimGraphics.OnPointerMove(aimData);
        }
    }

    private void CalculateAimData()
    {
        aimData.FirePoint = bowBone.GetWorldPosition(aimStartTransform);
        aimData.AimPoint = GetAimPoint();
        aimData.Direction = aimData.AimPoint.normalized;
    }

    private void CalculateAimDataByDirection(Vector2 direction) {
        aimData.FirePoint = bowBone.GetWorldPosition(aimStartTransform);
        // Scales the given direction by the length of the fire point's world position, not by any
        // pointer distance.
        aimData.AimPoint = direction * aimData.FirePoint.magnitude;
        aimData.Direction = aimData.AimPoint.normalized;
    }

    private Vector2 GetAimPoint()
    {
        return GetAimPoint(camera.ScreenToWorldPoint(Input.mousePosition));
    }

    private Vector2 GetAimPoint(Vector3 position)
    {
        // Moves the pointer into aimStartTransform's local space with z dropped, so the angle and
        // distance are measured from the aim start.
        var local = aimStartTransform.InverseTransformPoint(position).WithZ(0);

        var dist = local.magnitude;
        var angle = local.ToAngleNegative180(Vector2.up);
        
        // Clamps the angle to half of maxRotationAngle on either side of up; with maxRotationAngle
        // 120, an angle of -75 becomes -60 and the distance is kept.
        if (Mathf.Abs(angle) > maxRotationAngle / 2) angle = (maxRotationAngle/2) * Mathf.Sign(angle);

        return angle.ToDirection(Vector3.up) * dist;
    }

    /// <summary>
    /// Returns the shared instance, which later pointer events overwrite in place.
    /// </summary>
    public AimData GetAimData()
    {
        return aimData;
    }

    public Vector2 GetBowDir()
    {
        return aimGraphics.GetDir();
    }
}
