/*
 * Builds the AR test scene and wires its camera, image target, speaking child and hidden model
 * into ARManager. SetTarget, which Program's "target" command calls before a step, moves every
 * TrackableBehaviour in the scene to tracked or not found, so the target's handlers can react on
 * that step.
 */
using UnityEngine;
using Vuforia;

public static partial class Setup {

	// The AR camera, an image target whose child "GameObject" speaks and whose model shows when found.
	public static void ARTest() {
		Sounds();
		Make<ComponentFactoryStarterBehaviour>("ComponentFactoryStarter");
		// An existing CyterenTTS.current is reused, so loading this scene again does not add a
		// second speech object.
		CyterenTTS tts = CyterenTTS.current != null ? CyterenTTS.current : Make<CyterenTTS>("CyterenTTS");
		Camera cam = Make<Camera>("ARCamera");
		cam.transform.position = new Vector3(0, 0, -10);
		cam.orthographicSize = 5;
		GameObject target = Make("ImageTarget");
		target.AddComponent<ImageTargetBehaviour>();
		target.AddComponent<DefaultTrackableEventHandler>();
		target.AddComponent<MeshRenderer>();
		target.AddComponent<MeshFilter>();
		target.AddComponent<TurnOffBehaviour>();
		FoundTarget speaker = Make<FoundTarget>("GameObject", target);
		speaker.cyterenTTS = tts;
		speaker.message = "안녕하세요";
		GameObject model = Make("model", target);
		model.tag = "Character";
		model.transform.localScale = new Vector3(3, 3, 3);
		model.AddComponent<MeshRenderer>().enabled = false;
		model.AddComponent<BoxCollider>().enabled = false;
		model.AddComponent<Animator>();
		Make<MeshRenderer>("Mask").gameObject.AddComponent<MaskOutBehaviour>().maskMaterial = new Material { name = "mask" };
		ARManager ar = Make<ARManager>("ARManager");
		ar.OVcamera = cam;
		ar.character = model;
		ar.image = target;
		ar.UI = Make("UI");
	}

	public static void SetTarget(bool found) {
		// found true maps to TRACKED and false to NOT_FOUND; with no trackables in the scene the
		// loop does nothing.
		foreach( TrackableBehaviour t in Object.FindObjectsOfType<TrackableBehaviour>() )
			t.SetStatus(found ? TrackableBehaviour.Status.TRACKED : TrackableBehaviour.Status.NOT_FOUND);
	}
}
