// Stand-in for Vuforia: the abstract behaviours the project's concrete Vuforia scripts derive from.
using UnityEngine;

namespace Vuforia
{
	public abstract class ImageTargetAbstractBehaviour : TrackableBehaviour { }
	public abstract class MultiTargetAbstractBehaviour : TrackableBehaviour { }
	public abstract class CylinderTargetAbstractBehaviour : TrackableBehaviour { }
	public abstract class ObjectTargetAbstractBehaviour : TrackableBehaviour { }
	public abstract class VuMarkAbstractBehaviour : TrackableBehaviour { }
	public abstract class WordAbstractBehaviour : TrackableBehaviour { }
	public abstract class PropAbstractBehaviour : TrackableBehaviour { }
	public abstract class SurfaceAbstractBehaviour : TrackableBehaviour { }

	public abstract class BackgroundPlaneAbstractBehaviour : MonoBehaviour { }
	public abstract class CloudRecoAbstractBehaviour : MonoBehaviour { }
	public abstract class HideExcessAreaAbstractBehaviour : MonoBehaviour { }
	public abstract class ReconstructionAbstractBehaviour : MonoBehaviour { }
	public abstract class ReconstructionFromTargetAbstractBehaviour : MonoBehaviour { }
	public abstract class TextRecoAbstractBehaviour : MonoBehaviour { }
	public abstract class TurnOffAbstractBehaviour : MonoBehaviour { }
	public abstract class UserDefinedTargetBuildingAbstractBehaviour : MonoBehaviour { }
	public abstract class VirtualButtonAbstractBehaviour : MonoBehaviour { }

	public abstract class MaskOutAbstractBehaviour : MonoBehaviour
	{
		public Material maskMaterial;
	}

	public abstract class VuforiaAbstractConfiguration : ScriptableObject { }
}
