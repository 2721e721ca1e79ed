using UnityEngine;

public class DetectBareerCollision : MonoBehaviour {

    public GameObject bareerObj;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnTriggerEnter(Collider other)
    {
        // Only a collider on an object named exactly Object023 opens the arm.
        if (other.gameObject.name == "Object023")
        {
            // Turns 45 degrees about z over 10 seconds, which is 4.5 degrees per second.
            iTween.RotateAdd(bareerObj, iTween.Hash("z", 45, "easeType", "linearTween", "time", 10, "loopType", "none", "delay", 0));
        }

    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name == "Object023")
        {
            // On exit the opening tween stops and the arm snaps back to zero rotation at once.
            iTween.Stop(bareerObj);
            bareerObj.transform.localRotation = Quaternion.Euler(0, 0, 0);
        }            
    }

}
