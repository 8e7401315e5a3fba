/*
 * Shows or hides everything under a recognised target as its tracking status changes. Start
 * registers this component with the TrackableBehaviour on the same object, which then calls
 * OnTrackableStateChanged; detected or tracked statuses go to OnTrackingFound and all others to
 * OnTrackingLost. Found enables every child renderer and collider and then asks the FoundTarget
 * child to speak, while lost only disables them.
 */
using UnityEngine;

namespace Vuforia
{
    /// <summary>
    /// A custom handler that implements the ITrackableEventHandler interface.
    ///
    /// Changes made to this file could be overwritten when upgrading the Vuforia version.
    /// When implementing custom event handler behavior, consider inheriting from this class instead.
    /// </summary>
    public class DefaultTrackableEventHandler : MonoBehaviour,
                                                ITrackableEventHandler
    {
        #region PRIVATE_MEMBER_VARIABLES
 
        private TrackableBehaviour mTrackableBehaviour;
 
        #endregion // PRIVATE_MEMBER_VARIABLES
 
 
 
        #region UNTIY_MONOBEHAVIOUR_METHODS
 
        void Start()
        {
            // If no TrackableBehaviour is on this object, nothing is registered and the handler
            // never fires.
            mTrackableBehaviour = GetComponent<TrackableBehaviour>();
            if (mTrackableBehaviour)
            {
                mTrackableBehaviour.RegisterTrackableEventHandler(this);
            }
        }
 
        #endregion // UNTIY_MONOBEHAVIOUR_METHODS
 
 
 
        #region PUBLIC_METHODS
 
        /// <summary>
        /// Implementation of the ITrackableEventHandler function called when the
        /// tracking state changes.
        /// </summary>
        public void OnTrackableStateChanged(
                                        TrackableBehaviour.Status previousStatus,
                                        TrackableBehaviour.Status newStatus)
        {
            // A change between two of these statuses, such as TRACKED to EXTENDED_TRACKED, also
            // lands in OnTrackingFound, so its effects, including SpeakOn, can repeat.
            if (newStatus == TrackableBehaviour.Status.DETECTED ||
                newStatus == TrackableBehaviour.Status.TRACKED ||
                newStatus == TrackableBehaviour.Status.EXTENDED_TRACKED)
            {
                OnTrackingFound();
            }
            else
            {
                OnTrackingLost();
            }
        }
 
        #endregion // PUBLIC_METHODS
 
 
 
        #region PRIVATE_METHODS
 
        private void OnTrackingFound()
        {
            // Passing true includes inactive children, so components under disabled child objects
            // are collected too.
            Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
            Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);
 
            // Enable rendering:
            foreach (Renderer component in rendererComponents)
            {
                component.enabled = true;
            }
 
            // Enable colliders:
            foreach (Collider component in colliderComponents)
            {
                component.enabled = true;
            }
			// A direct child named GameObject, when present with a FoundTarget, gets SpeakOn on
			// every found event.
			if( transform.FindChild("GameObject") && transform.FindChild("GameObject").GetComponent<FoundTarget>() ){
				transform.FindChild("GameObject").GetComponent<FoundTarget>().SpeakOn();
			}
        }
 
 
        /// <summary>
        /// Unlike OnTrackingFound, nothing is notified here beyond switching the components off.
        /// </summary>
        private void OnTrackingLost()
        {
            Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
            Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);
 
            // Disable rendering:
            foreach (Renderer component in rendererComponents)
            {
                component.enabled = false;
            }
 
            // Disable colliders:
            foreach (Collider component in colliderComponents)
            {
                component.enabled = false;
            }
        }
 
        #endregion // PRIVATE_METHODS
    }
}
