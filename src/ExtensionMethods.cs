using UnityEngine;

namespace Assets.Scripts.Utils.ExtensionMethods {
	public static class ExtensionMethods {
		public static Vector3 WithZ(this Vector3 vector, float z) {
			return new Vector3(vector.x, vector.y, z);
		}

		/// <summary>
		/// Degrees from `from`, counter-clockwise positive, in (-180, 180].
		/// </summary>
		public static float ToAngleNegative180(this Vector3 vector, Vector2 from) {
			var angle = (Mathf.Atan2(vector.y, vector.x) - Mathf.Atan2(from.y, from.x)) * Mathf.Rad2Deg;
			return angle > 180 ? angle - 360 : angle <= -180 ? angle + 360 : angle;
		}

		public static float ToAngle360(this Vector3 vector, Vector2 from) {
			var angle = vector.ToAngleNegative180(from);
			return angle < 0 ? angle + 360 : angle;
		}

		/// <summary>
		/// `from` turned counter-clockwise by the angle in degrees.
		/// </summary>
		public static Vector3 ToDirection(this float angle, Vector3 from) {
			var sin = Mathf.Sin(angle * Mathf.Deg2Rad);
			var cos = Mathf.Cos(angle * Mathf.Deg2Rad);
			return new Vector3(from.x * cos - from.y * sin, from.x * sin + from.y * cos);
		}
	}
}
