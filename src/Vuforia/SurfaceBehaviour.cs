/*
 * Concrete subclass that lets the abstract surface behaviour be attached.
 */
using UnityEngine;

namespace Vuforia
{
    public class SurfaceBehaviour : SurfaceAbstractBehaviour
    {
    }
}
