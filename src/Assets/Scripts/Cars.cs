using UnityEngine;

// A car of the garage: its unlock cost and its paint.
public class Cars : MonoBehaviour {

	public int carUnlockCost;
	public bool isCarUnlocked;
	public Material myBodyMaterial;
	public Color[] myColorOptions;
	public int currentColor;

	public void SwitchColor (int colorNumber) {
		currentColor = colorNumber;
		myBodyMaterial.color = myColorOptions [colorNumber];
	}
}
