/*
 * On wake, while the toolkit is running, removes this object's MeshRenderer and destroys its
 * direct child named Text, if there is one.
 */
using UnityEngine;

namespace Vuforia
{
    public class TurnOffWordBehaviour : MonoBehaviour
    {
        void Awake()
        {
            if (VuforiaRuntimeUtilities.IsVuforiaEnabled())
            {
                MeshRenderer mr = GetComponent<MeshRenderer>();
                Destroy(mr);
                Transform textTransform = transform.FindChild("Text");
                if (textTransform != null)
                {
                    Destroy(textTransform.gameObject);
                }
            }
        }
    }
}
