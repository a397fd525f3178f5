using UnityEngine;
using System.Collections;

public class CameraShake : MonoBehaviour {
    public float duration = 0.5f; // how long it should last
    public float speed = 3f; // how fast should it be
    public float magnitude = 0.1f; // how far will it shake
    public bool IsCameraShake;
    public static CameraShake Instance;
    Vector3 originalCamPos;

    void Start()
    {
        IsCameraShake = false;
        Instance = this;
        originalCamPos = Camera.main.transform.position;
    }

    /// <summary>
    /// Other scripts request a shake through the flag, and it is cleared before playing so it fires
    /// once per request.
    /// </summary>
    void Update()
    {
        if(IsCameraShake)
        {
            IsCameraShake = false;
            PlayShake();
        }
    }

    /// <summary>
    /// Stops any running shake first, so a new request restarts the effect rather than stacking it.
    /// </summary>
    public void PlayShake()
    {
        StopAllCoroutines();
        StartCoroutine("Shake");
    }

    /// <summary>
    /// Shakes the camera around the origin on x and y, keeping its z. The camera goes back to its
    /// position from the start of the scene when the shake ends, even after a restarted shake.
    /// </summary>
    IEnumerator Shake ()
    {
        float elapsed = 0f;
        
        // Random phase offsets make each shake follow a different sine and cosine path.
        float randomStartX = Random.Range(-1000f,1000f);
        float randomStartY = Random.Range(-1000f,1000f);

        while (elapsed < duration) {
            
            elapsed += Time.deltaTime;           
            
            float percentComplete = elapsed / duration;         
            // Keeps full strength for the first 75% of the duration, then fades out linearly. For
            // example, at 87.5% complete, 4*0.875-3 = 0.5, so the damper is 0.5.
            float damper = 1f - Mathf.Clamp(4f * percentComplete - 3f, 0f, 1f);
            
            float x = Mathf.Sin(randomStartX + percentComplete * speed);
            float y = Mathf.Cos(randomStartY + percentComplete * speed);
            
            x *= magnitude * damper;
            y *= magnitude * damper;

            Camera.main.transform.position = new Vector3(x, y, originalCamPos.z);
            
            yield return null;
        }

        Camera.main.transform.position = originalCamPos;
    }

}
