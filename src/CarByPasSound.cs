using UnityEngine;
public class CarByPasSound : MonoBehaviour
{
    int randomValue;
    
    // Use this for initialization
    void Start()
    {
        

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Unity also calls this trigger message without a Collider parameter.
    /// </summary>
    void OnTriggerEnter()
    {

    }
    void OnCollisionEnter(Collision collision)
    {

    }
}
