/*
 * Concrete subclass that lets the abstract prop behaviour be attached.
 */
using UnityEngine;

namespace Vuforia
{
    public class PropBehaviour : PropAbstractBehaviour
    {
    }
}
