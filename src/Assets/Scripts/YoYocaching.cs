using UnityEngine;
using UnityEngine.UI;

// The in-level promo: shown with YoyoImageCache's image once that has loaded.
public class YoYocaching : MonoBehaviour {

	public void CheckForYoYo () {
		gameObject.SetActive (YoyoImageCache.bUrlLoad);
		if (YoyoImageCache.bUrlLoad) {
			GetComponent<RawImage> ().texture = YoyoImageCache.wwwUrl.texture;
		}
	}
}
