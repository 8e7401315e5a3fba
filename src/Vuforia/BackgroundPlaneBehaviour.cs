/*
 * Concrete subclass that lets the abstract background-plane behaviour be attached.
 */
using UnityEngine;

namespace Vuforia
{
    public class BackgroundPlaneBehaviour : BackgroundPlaneAbstractBehaviour
    {
    }
}
