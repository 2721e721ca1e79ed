// A plain stand-in of the third-party car-following camera: it holds what the level sets on it.
using UnityEngine;

public class RCCCarCamera : MonoBehaviour
{
	public float height, distance;
	public Transform playerCar;
}
