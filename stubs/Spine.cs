// Stand-in for the Spine runtime (Spine, Spine.Unity): named bones and the animation component; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Spine {
	public class Bone {
		public string Name;
		public float X, Y, ScaleX = 1, ScaleY = 1;
	}

	public class Skeleton {
		private readonly List<Bone> bones;

		public Skeleton(params string[] boneNames) {
			bones = boneNames.Select(name => new Bone { Name = name }).ToList();
		}

		public Bone FindBone(string name) => bones.Find(bone => bone.Name == name);
	}
}

namespace Spine.Unity {
	public class SkeletonAnimation : MonoBehaviour {
		public Skeleton Skeleton;
		public string AnimationName;
		public bool loop;
	}

	public static class BoneExtensions {
		public static Vector2 GetLocalPosition(this Bone bone) => new Vector2(bone.X, bone.Y);

		public static void SetPosition(this Bone bone, Vector2 position) {
			bone.X = position.x;
			bone.Y = position.y;
		}

		public static Vector3 GetWorldPosition(this Bone bone, Transform transform) => transform.TransformPoint(new Vector3(bone.X, bone.Y));
	}

	public class SpineBone : Attribute {
		public SpineBone(string dataField = "") { }
	}

	public class SpineAnimation : Attribute {
		public SpineAnimation(string dataField = "") { }
	}
}
