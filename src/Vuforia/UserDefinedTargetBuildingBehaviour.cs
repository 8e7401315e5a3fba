using UnityEngine;

namespace Vuforia
{
    /// <summary>
    /// Concrete subclass that lets the abstract user-defined-target building behaviour be attached.
    /// </summary>
    public class UserDefinedTargetBuildingBehaviour : UserDefinedTargetBuildingAbstractBehaviour
    {
    }
}
