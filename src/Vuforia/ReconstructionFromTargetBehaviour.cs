/*
 * Concrete subclass that lets the abstract reconstruction-from-target behaviour be attached.
 */
using UnityEngine;

namespace Vuforia
{
    public class ReconstructionFromTargetBehaviour : ReconstructionFromTargetAbstractBehaviour
    {
    }
}
