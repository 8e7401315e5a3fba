/*
 * Shakes a camera while shake is above zero by offsetting it randomly, up to shakeAmount, around
 * the position captured in OnEnable. It then restores that position and disables itself.
 */
using UnityEngine;


public class CameraShake : MonoBehaviour
{
	
	public Transform camTransform;
	public float shakeAmount = 12f;
	public float decreaseFactor = 1.0f;
	
	public float shake;
	
	Vector3 originalPos;
	
	
	void Awake()
	{
		if (camTransform == null)
		{
			camTransform = GetComponent(typeof(Transform)) as Transform;
		}
	}
	
	void OnEnable()
	{
		originalPos = camTransform.localPosition;
	}
	
	void Update()
	{
		if (shake > 0)
		{
			camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
			shake -= Time.deltaTime * decreaseFactor;
		}
		else
		{
			// Leaves one second of shake at the default decreaseFactor for the next enable, unless
			// a caller sets shake first.
			shake = 1f;
			camTransform.localPosition = originalPos;
			GetComponent<CameraShake>().enabled = false;
		}
	}
}
