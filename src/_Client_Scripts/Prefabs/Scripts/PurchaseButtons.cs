/*
 * Decides, each time a shop button is enabled, whether the button for one purchasable car stays
 * visible. It hides the button once that car is owned, not purchasable or unlocked by stars.
 * UpdateThisButton only ever deactivates the button and never reactivates it. Ownership comes from
 * PlayerPrefs keys made of "car" plus a number, and star totals from
 * GameConstants.allStarsInTotal. When a car is owned or star-unlocked, the first StarsRequired
 * object found in the scene is hidden as well.
 */
using UnityEngine;
using UnityEngine.UI;

public class PurchaseButtons : MonoBehaviour {

	/// <summary>
	/// The PlayerPrefs numbers checked below do not follow these enum values: miniTruck reads
	/// "car8", porsche "car6", cadillac "car9", merc "car10" and pinkLambo "car4".
	/// </summary>
	public enum allPurchasableCars
	{
		pinkLambo = 0,
		porsche = 1,
		miniTruck = 2,
		combo = 3,
		cadillac = 4,
		merc = 5
	};
	/// <summary>
	/// Set per button in the Inspector; it selects which block of UpdateThisButton applies.
	/// </summary>
	public allPurchasableCars myType;
	// Use this for initialization
	void OnEnable()
	{
		UpdateThisButton();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// The blocks run in sequence with no early return, so several conditions may each deactivate
	/// the same button in one call.
	/// </summary>
	public void UpdateThisButton()
	{

		if(myType == allPurchasableCars.miniTruck)
		{
			if(!GameConstants.isMiniTruckPurchasable)
			{
				this.gameObject.SetActive(false);
			}
			// The concatenation gives the key "car8". GetInt returns 0 for a missing key, so a car
			// never saved counts as not owned.
			if(PlayerPrefs.GetInt("car"+8)==1)
			{
				this.gameObject.SetActive(false);
				if( FindObjectOfType<StarsRequired>()!=null)
					FindObjectOfType<StarsRequired>().gameObject.SetActive(false);
			}
			// Reaching the star threshold unlocks the car without buying it, so the buy button and
			// the stars hint are hidden.
			if(GameConstants.allStarsInTotal()>=GameConstants.unlock_car_9)
			{
				this.gameObject.SetActive(false);
				if( FindObjectOfType<StarsRequired>()!=null)
					FindObjectOfType<StarsRequired>().gameObject.SetActive(false);
			}
		}

		if(myType == allPurchasableCars.combo)
		{
			GetComponentInChildren<Text>().text =  "Buy";
			// The combo button is relabelled and moved on every enable, before the ownership check
			// runs.
			GetComponent<RectTransform>().anchoredPosition = new Vector2(-306.8f,-255);
			if(GameConstants.ComboPurchased)
			{

				this.gameObject.SetActive(false);
			}
		}
		if(myType == allPurchasableCars.porsche)
		{
			if(!GameConstants.isPorschePurchasable)
			{
				this.gameObject.SetActive(false);
			}
			if(PlayerPrefs.GetInt("car"+6)==1)
			{
				this.gameObject.SetActive(false);
				if( FindObjectOfType<StarsRequired>()!=null)
					FindObjectOfType<StarsRequired>().gameObject.SetActive(false);
			}
			if(GameConstants.allStarsInTotal()>=GameConstants.unlock_car_7)
			{
				this.gameObject.SetActive(false);
				if( FindObjectOfType<StarsRequired>()!=null)
					FindObjectOfType<StarsRequired>().gameObject.SetActive(false);
			}
		}
		if(myType == allPurchasableCars.cadillac)
		{
			print("updated cadillac");
			// The label comes from index 3 of DynamicPrices, so that array needs at least four
			// entries by the time this button is enabled.
			GetComponentInChildren<Text>().text = QueryPRoducts.DynamicPrices[3];
			if(PlayerPrefs.GetInt("car"+9)==1)
			{
				this.gameObject.SetActive(false);
				if( FindObjectOfType<StarsRequired>()!=null)
					FindObjectOfType<StarsRequired>().gameObject.SetActive(false);
			}
			if(GameConstants.allStarsInTotal()>=GameConstants.unlock_car_10)
			{
				this.gameObject.SetActive(false);
				if( FindObjectOfType<StarsRequired>()!=null)
					FindObjectOfType<StarsRequired>().gameObject.SetActive(false);
			}
		}

		if(myType == allPurchasableCars.merc)
		{
			print("updated merc");
			// Index 4 is read here, so DynamicPrices needs at least five entries.
			GetComponentInChildren<Text>().text = QueryPRoducts.DynamicPrices[4];
			if(PlayerPrefs.GetInt("car"+10)==1)
			{
				this.gameObject.SetActive(false);
				if( FindObjectOfType<StarsRequired>()!=null)
					FindObjectOfType<StarsRequired>().gameObject.SetActive(false);
			}
			if(GameConstants.allStarsInTotal()>=GameConstants.unlock_car_11)
			{
				this.gameObject.SetActive(false);
				if( FindObjectOfType<StarsRequired>()!=null)
					FindObjectOfType<StarsRequired>().gameObject.SetActive(false);
			}
		}

		if(myType == allPurchasableCars.pinkLambo)
		{
			if(PlayerPrefs.GetInt("car"+4)==1)
			{
				this.gameObject.SetActive(false);
			}
			// Also hides the button when isPinkLamborghiniPurchased is set, even if PlayerPrefs
			// holds no record of the purchase.
			if(PlayerPrefs.GetInt("car"+4)==1 || GameConstants.isPinkLamborghiniPurchased)
			{
				this.gameObject.SetActive(false);
				if( FindObjectOfType<StarsRequired>()!=null)
					FindObjectOfType<StarsRequired>().gameObject.SetActive(false);
			}
			if(GameConstants.allStarsInTotal()>=GameConstants.unlock_car_5)
			{
				this.gameObject.SetActive(false);
				if( FindObjectOfType<StarsRequired>()!=null)
					FindObjectOfType<StarsRequired>().gameObject.SetActive(false);
			}
		}
	}
}
