/*
 * Geometry for UITextGradient: the unit corners of a glyph quad in vertex order, the gradient axis
 * for an angle, and the matrix that maps a point of a rect onto that axis. The y of the result runs
 * from 0 to 1 along the axis, so every corner of the rect lands within 0 to 1 at any angle.
 */
using UnityEngine;

public static class UIGradientUtils {

	public struct Matrix2x3 {
		public float m00, m01, m02, m10, m11, m12;

		public static Vector2 operator * (Matrix2x3 m, Vector2 v) {
			return new Vector2 (m.m00 * v.x + m.m01 * v.y + m.m02, m.m10 * v.x + m.m11 * v.y + m.m12);
		}
	}

	// Top left, top right, bottom right, bottom left: the order of a glyph's four vertices.
	public static readonly Vector2[] VerticePositions = {
		new Vector2 (0f, 1f), new Vector2 (1f, 1f), new Vector2 (1f, 0f), new Vector2 (0f, 0f)
	};

	// The axis along which the gradient rises: up at 0 degrees, turned anticlockwise by the angle.
	public static Vector2 RotationDir (float angle) {
		float radians = angle * Mathf.Deg2Rad;
		return new Vector2 (-Mathf.Sin (radians), Mathf.Cos (radians));
	}

	// The result's y is the point's offset from the rect's centre along dir, scaled so that the
	// farthest corners reach 0 and 1; its x is the offset across dir, scaled alike.
	public static Matrix2x3 LocalPositionMatrix (Rect rect, Vector2 dir) {
		float scale = 1f / (Mathf.Abs (dir.x) + Mathf.Abs (dir.y));
		float centreX = rect.x + rect.width / 2f, centreY = rect.y + rect.height / 2f;
		var m = new Matrix2x3 ();
		m.m00 = scale * dir.y / rect.width;
		m.m01 = -scale * dir.x / rect.height;
		m.m02 = 0.5f - m.m00 * centreX - m.m01 * centreY;
		m.m10 = scale * dir.x / rect.width;
		m.m11 = scale * dir.y / rect.height;
		m.m12 = 0.5f - m.m10 * centreX - m.m11 * centreY;
		return m;
	}
}
