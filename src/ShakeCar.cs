using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShakeCar : MonoBehaviour
{
    float shakeTime, shakeDelay;
    bool isShaking;
    // Start is called before the first frame update
    void Start()
    {
        shakeTime = Time.time;
        // The integer overload excludes the upper bound, so the delay is 5 to 14 whole seconds.
        shakeDelay = Random.Range(5, 15);
        GameManager.Instance.isCarShake = true;
    }

    // Update is called once per frame
    void Update()
    {
        if(GameManager.Instance.isCarShake)
        {
            // Example: starting at 2 s with a delay of 7 gives shaking from 9 s to 19 s.
            if (Time.time > (shakeTime + shakeDelay) && Time.time < (shakeTime + shakeDelay + 10))
            {
                // One shaking coroutine for the whole window.
                if (!isShaking)
                {
                    isShaking = true;
                    StartCoroutine(Shake_CoRoutine());
                }
                Debug.Log("Enter in shaking_____________________________________________________");
            }
            else if (Time.time > (shakeTime + shakeDelay + 10))
            {
                StopAllCoroutines();
                gameObject.transform.localRotation = Quaternion.Euler(0, 180, 0);
                Debug.Log("Else Part Execute________________________" + transform.rotation.eulerAngles.z);
                // Clearing the flag makes this reset run only once.
                GameManager.Instance.isCarShake = false;
            }
        }
    }

    /// <summary>
    /// Alternates ±0.5° on z every 0.1 s, one full cycle per 0.2 s, until Update stops it.
    /// </summary>
    IEnumerator Shake_CoRoutine()
    {
        while (true)
        {
            Debug.Log("ExampleMethod....................-");
            gameObject.transform.localRotation = Quaternion.Euler(0, 180, 0.5f);
            yield return new WaitForSeconds(0.1f);
            gameObject.transform.localRotation = Quaternion.Euler(0, 180, -0.5f);
            yield return new WaitForSeconds(0.1f);
        }
    }
}
