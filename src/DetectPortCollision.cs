using UnityEngine;

public class DetectPortCollision : MonoBehaviour {

    void OnTriggerEnter(Collider other)
    {
        // The truck reaching the port delivers the cargo; GameLogicScript ends the level on it.
        if (other.gameObject.tag == "Player")
        {
            GameManager.Instance.collideWithPort = true;
        }
    }

}
