/*
 * Concrete word component created by the component factory; adds nothing to its base.
 */
using UnityEngine;

namespace Vuforia
{
    public class WordBehaviour : WordAbstractBehaviour
    {
    }
}
