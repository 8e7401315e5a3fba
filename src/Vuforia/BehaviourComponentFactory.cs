/*
 * Installs the project's factory for creating toolkit components. On Awake,
 * ComponentFactoryStarterBehaviour finds its methods marked FactorySetter by reflection and runs
 * each one; the setter shown stores a VuforiaBehaviourComponentFactory in
 * BehaviourComponentFactory.Instance. That factory answers each request for an abstract behaviour
 * by attaching the matching concrete subclass from this project and returning it typed as the
 * base.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Vuforia;

namespace Vuforia
{
    /// <summary>
    /// This class starts the behaviour component factory that is used
    /// upon behaviour component creation
    /// </summary>
    public class ComponentFactoryStarterBehaviour : MonoBehaviour
    {
        /// <summary>
        /// Found by Awake through the FactorySetter attribute; being private does not hide it
        /// because non-public methods are searched too.
        /// </summary>
        [FactorySetter]
        private void SetBehaviourComponentFactory()
        {
            BehaviourComponentFactory.Instance = new VuforiaBehaviourComponentFactory();
        }

        void Awake()
        { 
            // loop over all methods of this class and look for FactorySetter attribute
            // if the attribute is found, the factory method is executed
            // this allows adding custom setter methods that set BehaviourComponentFactory.Instance
            List<MethodInfo> methods = GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly).ToList();
            // GetType with DeclaredOnly covers only methods declared on the runtime type itself,
            // so a subclass would have to carry its own setters; non-public ones are listed before
            // public ones.
            methods.AddRange(GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            foreach (MethodInfo method in methods)
            {
                foreach (var attribute in method.GetCustomAttributes(true))
                {
                    if (attribute is FactorySetter)
                    {
                        // Binds the method to this instance as a parameterless Action; since
                        // setters store into the same shared Instance, the last one run decides
                        // which factory is used.
                        Action factorySetter = Delegate.CreateDelegate(typeof(Action), this, method) as Action;
                        if (factorySetter != null)
                        {
                            factorySetter();
                            // we call the delegate without searching for other setters to preserve
                            // the order of the factory calls
                        }
                    }
                }
            }
        }
    }

    public class VuforiaBehaviourComponentFactory : IBehaviourComponentFactory
    {
        #region PUBLIC_MEMBER_METHODS

        /// <summary>
        /// Each Add method attaches the concrete subclass to the given object and returns it as its
        /// abstract type, so callers never name the concrete classes.
        /// </summary>
        public MaskOutAbstractBehaviour AddMaskOutBehaviour(GameObject gameObject)
        {
            return gameObject.AddComponent<MaskOutBehaviour>();
        }

        public VirtualButtonAbstractBehaviour AddVirtualButtonBehaviour(GameObject gameObject)
        {
            return gameObject.AddComponent<VirtualButtonBehaviour>();
        }

        public TurnOffAbstractBehaviour AddTurnOffBehaviour(GameObject gameObject)
        {
            return gameObject.AddComponent<TurnOffBehaviour>();
        }

        public ImageTargetAbstractBehaviour AddImageTargetBehaviour(GameObject gameObject)
        {
            return gameObject.AddComponent<ImageTargetBehaviour>();
        }

        public MultiTargetAbstractBehaviour AddMultiTargetBehaviour(GameObject gameObject)
        {
            return gameObject.AddComponent<MultiTargetBehaviour>();
        }

        public CylinderTargetAbstractBehaviour AddCylinderTargetBehaviour(GameObject gameObject)
        {
            return gameObject.AddComponent<CylinderTargetBehaviour>();
        }

        public WordAbstractBehaviour AddWordBehaviour(GameObject gameObject)
        {
            return gameObject.AddComponent<WordBehaviour>();
        }

        public TextRecoAbstractBehaviour AddTextRecoBehaviour(GameObject gameObject)
        {
            return gameObject.AddComponent<TextRecoBehaviour>();
        }

        public ObjectTargetAbstractBehaviour AddObjectTargetBehaviour(UnityEngine.GameObject gameObject)
        {
            return gameObject.AddComponent<ObjectTargetBehaviour>();
        }

        public VuMarkAbstractBehaviour AddVuMarkBehaviour(UnityEngine.GameObject gameObject)
        {
            return gameObject.AddComponent<VuMarkBehaviour>();
        }

        public VuforiaAbstractConfiguration CreateVuforiaConfiguration()
        {
            // Creates a fresh in-memory ScriptableObject of the concrete configuration type rather
            // than loading a saved asset.
            return ScriptableObject.CreateInstance<VuforiaConfiguration>();
        }
        
        #endregion // PUBLIC_MEMBER_METHODS
    }
}
