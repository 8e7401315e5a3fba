/*
 * Caches the first scene object of type T; returns null while none exists and searches again next
 * call.
 */
using UnityEngine;

public class Singletons<T> : MonoBehaviour where T : MonoBehaviour {
	protected static T instance;
	public static T GetInstance {
		get {
			if( instance == null ) {
				instance = (T)FindObjectOfType( typeof( T ) );
				
				
				
				if( instance == null ) {
					return null;
				}
				
			}
			return instance;
		}
	}

}
