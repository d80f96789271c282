using UnityEngine;
using System.Collections;

public class cameraShake : MonoBehaviour
{
    /// <summary>
    /// Jitters around the start position in x and y; z is kept.
    /// </summary>
    public IEnumerator Shake(float _duration, float _magnitude)
    {
        Vector3 _defaultPos = transform.localPosition;
        float _elapsed = 0f;

        while (_elapsed < _duration)
        {
            float y = Random.Range(-1f, 1f) * _magnitude;
            float x = Random.Range(-1f, 1f) * _magnitude;

            transform.localPosition = new Vector3(_defaultPos.x + x, _defaultPos.y + y, _defaultPos.z);

            _elapsed += Time.deltaTime;

            yield return null;
        }

        // Restores the position captured at the start once the shake ends.
        transform.localPosition = _defaultPos;
    }
}
