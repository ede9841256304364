using UnityEngine;

// A paint button of the garage: the colour it picks.
public class ColorButtons : MonoBehaviour {
	public int myColorNumber;
}
