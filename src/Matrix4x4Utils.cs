/*
 * Extension methods that read rotation, position and scale from a matrix and build or decode an
 * OpenGL-style perspective projection. The field of view is converted to and from a focal value
 * through CameraUtils at a fixed sensor width of 2.
 */
using UnityEngine;

public static class Matrix4x4Utils {
	private const float focalSensorDefaultWidth = 2f;

	public static Quaternion GetRotation(this Matrix4x4 matrix) {
		// Forward is the third column and up is the second.
		return Quaternion.LookRotation(matrix.GetColumn(2), matrix.GetColumn(1));
	}
	
	public static Vector3 GetPosition(this Matrix4x4 matrix) {
		return matrix.GetColumn(3);
	}

	/// <summary>
	/// Each component is the length of the matching column of the upper 3x3 block; a plain scale
	/// matrix diag(2, 3, 4) gives (2, 3, 4), rotated or not.
	/// </summary>
	public static Vector3 GetScale(this Matrix4x4 matrix) {
		var xAxis = matrix.GetColumn(0);
		var yAxis = matrix.GetColumn(1);
		var zAxis = matrix.GetColumn(2);
		float scaleX = Mathf.Sqrt(xAxis.x * xAxis.x + xAxis.y * xAxis.y + xAxis.z * xAxis.z);
		float scaleY = Mathf.Sqrt(yAxis.x * yAxis.x + yAxis.y * yAxis.y + yAxis.z * yAxis.z);
		float scaleZ = Mathf.Sqrt(zAxis.x * zAxis.x + zAxis.y * zAxis.y + zAxis.z * zAxis.z);

		return new Vector3 (scaleX, scaleY, scaleZ);
	}

	public static Matrix4x4 Perspective(float fov, float aspect, float zNear, float zFar) {
		// Starts from all zeros; [3, 2] = -1 makes w equal to minus the view-space z, and [3, 3]
		// stays zero.
		var projectionMatrix = new Matrix4x4();
		projectionMatrix[3, 2] = -1;
		SetFieldOfView(ref projectionMatrix, fov, aspect);
		SetClipping(ref projectionMatrix, zNear, zFar);
		return projectionMatrix;
	}
	
	public static void SetFieldOfView(ref Matrix4x4 projectionMatrix, float fov, float aspect) {
		float focal = CameraUtils.Fov2Focal(fov, focalSensorDefaultWidth);
		projectionMatrix[0, 0] = focal / aspect;
		projectionMatrix[1, 1] = focal;
	}
	
	public static void SetClipping(ref Matrix4x4 projectionMatrix, float zNear, float zFar) {
		projectionMatrix[2, 2] = -(zFar + zNear) / (zFar - zNear);
		projectionMatrix[2, 3] = -(2f * zNear * zFar) / (zFar - zNear);
	}
	
	public static void GetProjParams(Matrix4x4 projectionMatrix, out float fov, out float aspect, 
	                             out float zNear, out float zFar) {
		GetFieldOfView(projectionMatrix, out fov, out aspect);
		GetClipping(projectionMatrix, out zNear, out zFar);
	}
	
	public static void GetFieldOfView(Matrix4x4 projectionMatrix, out float fov, out float aspect) {
		float focal = projectionMatrix[1, 1];
		fov = CameraUtils.Focal2Fov(focal, focalSensorDefaultWidth);
		// Inverts SetFieldOfView: with focal 2 and aspect 1.5, [0, 0] holds 1.333, and 2 / 1.333
		// gives 1.5 back.
		aspect = focal / projectionMatrix[0, 0];
	}
	
	public static void GetClipping(Matrix4x4 projectionMatrix, out float zNear, out float zFar) {
		float _22 = projectionMatrix[2, 2];
		float _23 = projectionMatrix[2, 3];
		// Inverts SetClipping: zNear 1 and zFar 3 store -2 and -3, then -3 / (-2 - 1) = 1 and -3 /
		// (-2 + 1) = 3.
		zNear = _23 / (_22 - 1f);
		zFar 	= _23 / (_22 + 1f);
	}
}
