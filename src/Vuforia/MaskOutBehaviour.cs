/*
 * When the toolkit is running, replaces every material on this object's renderer with the
 * inherited maskMaterial at start. A single material is swapped directly; a multi-material
 * renderer gets an array of the same length filled with the mask so every submesh uses it.
 */
using UnityEngine;

namespace Vuforia
{
    public class MaskOutBehaviour : MaskOutAbstractBehaviour
    {
        void Start()
        {
            if (VuforiaRuntimeUtilities.IsVuforiaEnabled())
            {
                Renderer rendererComponent = GetComponent<Renderer>();

                // Get the number of materials on the mesh
                int numberOfMaterials = rendererComponent.materials.Length;

                if (numberOfMaterials == 1)
                {
                    rendererComponent.sharedMaterial = maskMaterial;
                }
                else
                {
                    Material[] materials = new Material[numberOfMaterials];

                    // The occulsion detection mesh uses a main camera with no culling flags set.
                    // Add the mask material to all submeshes for it to work. Submeshes could be part
                    // of immovable geometry so set all materials instead of only the one 
                    // belonging to the image target.
                    for(int i = 0; i < numberOfMaterials; ++i)
                    {
                        materials[i] = maskMaterial;
                    }

                    // The whole array has to be assigned back, because the renderer only takes up
                    // a new material array through this assignment.
                    rendererComponent.sharedMaterials = materials;
                }
            }
        }
    }
}
