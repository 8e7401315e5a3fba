/*
 * On wake, while the toolkit is running, destroys this object's MeshRenderer and MeshFilter so its
 * mesh is neither drawn nor kept.
 */
using UnityEngine;

namespace Vuforia
{
    public class TurnOffBehaviour : TurnOffAbstractBehaviour
    {
        void Awake()
        {
            if (VuforiaRuntimeUtilities.IsVuforiaEnabled())
            {
                MeshRenderer mr = GetComponent<MeshRenderer>();
                Destroy(mr);
                MeshFilter mf = GetComponent<MeshFilter>();
                Destroy(mf);
            }
        }
    }
}
