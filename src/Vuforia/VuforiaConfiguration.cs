/*
 * Concrete configuration asset created by the component factory; adds nothing to its base.
 */
using UnityEngine;

namespace Vuforia
{
    public class VuforiaConfiguration : VuforiaAbstractConfiguration
    {
    }
}
