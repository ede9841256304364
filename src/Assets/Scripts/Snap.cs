/*
 * Snaps a horizontally scrolled RectTransform to the nearest of a set of x positions. Start picks
 * an initial page from the last played level. Releasing the left mouse button picks the closest
 * point again, and while the button is up the scroller eases toward that point each frame.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Snap : MonoBehaviour
{

	public RectTransform scroller;
	public float[] snapPoints;
	public float toSnapPoint;
	float[] distances;
	public int index = -1;
	public float snapSpeed = 10;
	float minValue = float.MaxValue;
	int minIndex = -1;

	void Start () {
		distances = new float[snapPoints.Length];
		print (GameConstants.fromScreen);
		print (GameConstants.themeNumber);

		// Levels 0–20 give page 0, 21–40 page 1 and 41–60 page 2. Any other value leaves index at
		// -1, so nothing snaps until the first release.
		if (GameConstants.lastPlayedLevel >= 0 && GameConstants.lastPlayedLevel <= 20) {
			index = 0;
		}
		else if (GameConstants.lastPlayedLevel >= 21 && GameConstants.lastPlayedLevel <= 40) {
			index = 1;
		}
		else if (GameConstants.lastPlayedLevel >= 41 && GameConstants.lastPlayedLevel <= 60) {
			index = 2;
		}
			
	}
		
		// Update is called once per frame
	void Update () {

		if (Input.GetMouseButtonUp (0)) {
			for (int i = 0; i < snapPoints.Length; i++) {
				distances [i] = Mathf.Abs (scroller.anchoredPosition.x - snapPoints [i]);

				if (distances [i] < minValue) {
					minValue = distances [i];

				}

			}
			for (int i = 0; i < distances.Length; i++) {
				// On a tie, the last of the closest points wins, because later matches overwrite
				// index.
				if (distances [i] == distances.Min ()) {
					index = i;
				}

			}
		}
		if (index != -1) toSnapPoint = snapPoints [index];
		if (!Input.GetMouseButton (0) && index != -1) {
			// With snapSpeed 10 at 0.02 s per frame, each frame closes 20% of the remaining gap.
			scroller.anchoredPosition = Vector2.Lerp (scroller.anchoredPosition,
				new Vector2 (snapPoints [index], scroller.anchoredPosition.y), snapSpeed * Time.deltaTime);
		}

	}
}
