using UnityEngine;

// Every car of the garage in a level; GameManager activates the chosen one.
public class AllCarsContainer : MonoBehaviour {
	public GameObject[] allCars;
}
