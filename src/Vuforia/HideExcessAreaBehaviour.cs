/*
 * Concrete subclass that lets the abstract hide-excess-area behaviour be attached.
 */
using UnityEngine;

namespace Vuforia
{
    public class HideExcessAreaBehaviour : HideExcessAreaAbstractBehaviour
    {
    }
}
