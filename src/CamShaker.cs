/*
 * On enable, waits _delay seconds, then jitters the local position randomly by up to 0.025 per
 * axis for a quarter second before restoring it.
 */
using UnityEngine;
using System.Collections;

public class CamShaker : MonoBehaviour {

	public float _delay;

	void OnEnable()
    {
        // A delay of zero or less skips the shake entirely.
        if (_delay > 0)
        {
            StartCoroutine(ShakeEvent());
        }
    }

	public IEnumerator ShakeEvent()
    {
		yield return new WaitForSeconds(_delay);
		StartCoroutine(Shake(0.25f, 0.025f));
	}

	public IEnumerator Shake (float _duration, float _magnitude)
	{
		Vector3 _defaultPos = transform.localPosition;
		
		float _elapsed = 0.0f;
		
		while (_elapsed < _duration)
		{
			
			float y = Random.Range(-1f, 1f) * _magnitude;
			float x = Random.Range(-1f, 1f) * _magnitude;
            float z = Random.Range(-1f, 1f) * _magnitude;

            transform.localPosition = _defaultPos + new Vector3(x, y, z);
			
			_elapsed += Time.deltaTime;
			
			yield return null;
		}
		
		// Restoring the starting offset keeps the last random jitter from leaving the object
		// displaced.
		transform.localPosition = _defaultPos;
	}
}
