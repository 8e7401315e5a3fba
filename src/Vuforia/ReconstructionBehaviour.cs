/*
 * Concrete subclass that lets the abstract reconstruction behaviour be attached.
 */
using UnityEngine;

namespace Vuforia
{
    public class ReconstructionBehaviour : ReconstructionAbstractBehaviour
    {
    }
}
