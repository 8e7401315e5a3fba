// Stand-in for Vuforia: the component factory hooks, the runtime check and the camera device.
using System;
using UnityEngine;

namespace Vuforia
{
	[AttributeUsage(AttributeTargets.Method)]
	public class FactorySetter : Attribute { }

	public interface IBehaviourComponentFactory
	{
		MaskOutAbstractBehaviour AddMaskOutBehaviour(GameObject gameObject);
		VirtualButtonAbstractBehaviour AddVirtualButtonBehaviour(GameObject gameObject);
		TurnOffAbstractBehaviour AddTurnOffBehaviour(GameObject gameObject);
		ImageTargetAbstractBehaviour AddImageTargetBehaviour(GameObject gameObject);
		MultiTargetAbstractBehaviour AddMultiTargetBehaviour(GameObject gameObject);
		CylinderTargetAbstractBehaviour AddCylinderTargetBehaviour(GameObject gameObject);
		WordAbstractBehaviour AddWordBehaviour(GameObject gameObject);
		TextRecoAbstractBehaviour AddTextRecoBehaviour(GameObject gameObject);
		ObjectTargetAbstractBehaviour AddObjectTargetBehaviour(GameObject gameObject);
		VuMarkAbstractBehaviour AddVuMarkBehaviour(GameObject gameObject);
		VuforiaAbstractConfiguration CreateVuforiaConfiguration();
	}

	public static class BehaviourComponentFactory
	{
		public static IBehaviourComponentFactory Instance { get; set; }
	}

	public static class VuforiaRuntimeUtilities
	{
		/// <summary>
		/// This is fixed true here, while Vuforia's reports whether Vuforia is enabled.
		/// </summary>
		public static bool IsVuforiaEnabled() { return true; }
	}

	public class CameraDevice
	{
		public enum CameraDirection { CAMERA_BACK, CAMERA_FRONT }

		public static CameraDevice Instance { get; } = new CameraDevice();

		CameraDirection direction = CameraDirection.CAMERA_BACK;

		public CameraDirection GetCameraDirection() { return direction; }
		/// <summary>
		/// It only stores the direction and reports success, whereas Vuforia's Init opens the
		/// camera and can fail.
		/// </summary>
		public bool Init(CameraDirection cameraDirection) { direction = cameraDirection; return true; }
		public bool Deinit() { return true; }
		public bool Start() { Engine.Log("camera: start " + direction); return true; }
		public bool Stop() { return true; }
	}
}
