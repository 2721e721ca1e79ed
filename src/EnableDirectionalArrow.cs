/*
 * When an object enters this trigger and matches one of the first four playerDirectionalArrow
 * entries, the currentArrow entry at the same index is switched on.
 */
using UnityEngine;

public class EnableDirectionalArrow : MonoBehaviour {

    public GameObject[] playerDirectionalArrow;
    public GameObject[] currentArrow;
    
	void Start () {
		
	}
	
	void Update () {
		
	}

    void OnTriggerEnter(Collider other)
    {
        Debug.Log(other.gameObject.name);
        // Both arrays need at least four elements, or the index throws.
        for (int i= 0; i<4;i++)
        {
            if(other.gameObject== playerDirectionalArrow[i])
            {
                Debug.Log("Enter in Arrow Directoin________________");
                currentArrow[i].SetActive(true);
            }             
        }
    }

}
