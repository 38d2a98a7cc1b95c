using UnityEngine;

public static class CameraUtils {
	// Focal length, in the unit of size, of a view of fov degrees across size.
	public static float Fov2Focal(float fov, float size) {
		return size / 2f / Mathf.Tan(fov * Mathf.Deg2Rad / 2f);
	}

	public static float Focal2Fov(float focal, float size) {
		return 2f * (float)System.Math.Atan(size / 2f / focal) * Mathf.Rad2Deg;
	}
}
