/*
 * Counts damage to the player car from trigger hits and shows a timed warning. Hurdle1 hits add 1
 * to the shared GameManager.Instance.damagePlayer total, while hurdle2 and Tree1 hits add 2. Each
 * hit stores which message to show in checkHurdle and restarts the coroutine that shows it for
 * three seconds and then hides both messages.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DamageCar : MonoBehaviour {

    private float damageValue;
    private int checkHurdle;
    public GameObject hurdle1Message;
    public GameObject hurdle2Message;
    // Use this for initialization
    void Start () {

        // Both message objects must be assigned in the Inspector, since Start hides them and the
        // coroutine switches them without checks.
        checkHurdle = 0;
        damageValue = 10;
        hurdle1Message.SetActive(false);
        hurdle2Message.SetActive(false);
        GameManager.Instance.damagePlayer = 0;
    }
	
	// Update is called once per frame
	void Update () {

	}
    void OnTriggerEnter(Collider other)
    {        
               
        if (this.gameObject.tag == "Player")
        {
            if (other.gameObject.CompareTag("hurdle1"))
            {
                checkHurdle = 1;
                GameManager.Instance.damagePlayer = GameManager.Instance.damagePlayer + 1;
                StopAllCoroutines();
                StartCoroutine(Alert_Message_CoRoutine());
                
            }
            if (other.gameObject.CompareTag("hurdle2"))
            {
                checkHurdle = 2;
                GameManager.Instance.damagePlayer = GameManager.Instance.damagePlayer + 2;
                StopAllCoroutines();
                StartCoroutine(Alert_Message_CoRoutine());
            }

            // Trees count like hurdle2: they add 2 and show the hurdle2 message.
            if (other.gameObject.CompareTag("Tree1"))
            {
                checkHurdle = 2;
                GameManager.Instance.damagePlayer = GameManager.Instance.damagePlayer + 2;
                StopAllCoroutines();
                StartCoroutine(Alert_Message_CoRoutine());
            }
            Debug.Log("GameManager.Instance.damagePlayer"+ GameManager.Instance.damagePlayer);
        }   

    }



    IEnumerator Alert_Message_CoRoutine()
    {

        // A message left on by an interrupted run stays visible, so a hurdle1 hit followed by a
        // hurdle2 hit within three seconds shows both until this timer ends.
        if (checkHurdle==1)
        {
            hurdle1Message.SetActive(true);
        }
        if (checkHurdle == 2)
        {
            hurdle2Message.SetActive(true);
        }
        


        // A second hit within 3 seconds stops this coroutine and starts the timer again.
        yield return new WaitForSeconds(3f);
        hurdle1Message.SetActive(false);
        hurdle2Message.SetActive(false);

        checkHurdle = 0;
        StopCoroutine(Alert_Message_CoRoutine());

    }

}
