/*
 * Sets up a level-select button from the PlayerPrefs value stored under "Level" plus
 * myButtonNumber. A value of 0 locks the button and hides its stars and text, except for button 1,
 * which always stays open. Values 2, 3 and 4 fill one, two or three stars. A value of 1 plays the
 * pingpong animation, which OnEnable repeats when the button is shown again.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectLevelButtons : MonoBehaviour {
	public string mode = string.Empty;
	public int myButtonNumber = 1;
	public bool isNight;
	public Sprite star;
	public Sprite noStar;
	public Sprite lockIcon;
	public Image star1;
	public Image star2;
	public Image star3;
	public GameObject locksprite;
	public GameObject text;
	public int licensePattern;
	Animator _anim;
	void Start () {
		_anim = GetComponent<Animator> ();
		if (PlayerPrefs.GetInt("Level"+myButtonNumber) == 0 && myButtonNumber !=1) {
			GetComponent<Button> ().interactable = false;
			star2.gameObject.SetActive(false);
			star1.gameObject.SetActive(false);
			star3.gameObject.SetActive(false);
			text.SetActive(false);
			locksprite.SetActive(true);
		}
		else
			locksprite.SetActive(false);
		
		// The stored value is one more than the stars shown, so 3 fills star1 and star2. Stars
		// that are not filled keep their Inspector sprite.
		if(PlayerPrefs.GetInt("Level"+myButtonNumber) == 4)
		{
			star1.sprite = star;
			star2.sprite = star;
			star3.sprite = star;
			text.SetActive(true);
			locksprite.SetActive(false);
		}
		else if(PlayerPrefs.GetInt("Level"+myButtonNumber) == 3)
		{
			star1.sprite = star;
			star2.sprite = star;
			text.SetActive(true);
			locksprite.SetActive(false);
		}
		else if(PlayerPrefs.GetInt("Level"+myButtonNumber) == 2)
		{
			star1.sprite = star;
			text.SetActive(true);
			locksprite.SetActive(false);
		}
		else if(PlayerPrefs.GetInt("Level"+myButtonNumber) == 1)
		{
			_anim.Play("pingpong");
		}
	}

	void OnEnable()
	{
		_anim = GetComponent<Animator> ();
		if(PlayerPrefs.GetInt("Level"+myButtonNumber) == 1)
		{
			_anim.Play("pingpong");
		}
	}
}
