/*
 * Shows how many stars a locked car needs, and unlocks that car once the player's total reaches
 * the count. Start maps myCarNumber to a GameConstants threshold and writes it into the first
 * child's Text. If the total suffices, it marks the car chosen by the is…Stars flags as unlocked
 * in CarSelect.carSelect, refreshes PurchaseButtons if one exists, calls purchase and
 * UpdateAllStats, and hides this badge. OnEnable and Start both hide the Lambo badge when that car
 * is already owned. LogMyFlurry sends a per-car analytics event.
 */
using UnityEngine;
using UnityEngine.UI; 

public class StarsRequired : MonoBehaviour {

	/// <summary>
	/// Car numbers 1 to 10 read unlock_car_2 to unlock_car_11. Any other value leaves the
	/// requirement at 0, so any total of 0 or more passes the check in Start.
	/// </summary>
	public int myCarNumber;
	int starsRequiredForThisCar;
	/// <summary>
	/// Each flag picks the CarSelect index that Start unlocks: Porsche 6, MiniTruck 8, Cadillac 9,
	/// Merc 10, Lambo 4. If more than one flag is set, each set flag runs its own block.
	/// </summary>
	public bool isPorscheStars;
	public bool isMiniTruckStars;
	public bool isMercStars;
	public bool isCadillacStars;
	public bool isLamboStars;

	public void OnEnable(){
		// The Lambo badge hides if PlayerPrefs key car4 is 1, if CarSelect already lists index 4
		// as unlocked, or if the pink Lamborghini was bought. Any one of these is enough.
		if (isLamboStars) {
			if (PlayerPrefs.GetInt ("car4") == 1) {
				gameObject.SetActive (false);

			}
				
			if (CarSelect.carSelect.isCarUnlocked [4]) {
				gameObject.SetActive (false);
			}
			if (GameConstants.isPinkLamborghiniPurchased) {
				gameObject.SetActive (false);
			}
		}

	}
	// Use this for initialization
	public void Start () {

		// For example, myCarNumber 3 shows GameConstants.unlock_car_4 as the required count.
		if (myCarNumber == 1) {
			starsRequiredForThisCar = GameConstants.unlock_car_2;
		} else if (myCarNumber == 2) {
			starsRequiredForThisCar = GameConstants.unlock_car_3;

		} else if (myCarNumber == 3) {
			starsRequiredForThisCar = GameConstants.unlock_car_4;

		} else if (myCarNumber == 4) {
			starsRequiredForThisCar = GameConstants.unlock_car_5;

		} else if (myCarNumber == 5) {
			starsRequiredForThisCar = GameConstants.unlock_car_6;

		} else if (myCarNumber == 6) {
			starsRequiredForThisCar = GameConstants.unlock_car_7;

		} else if (myCarNumber == 7) {
			starsRequiredForThisCar = GameConstants.unlock_car_8;

		} else if (myCarNumber == 8) {
			starsRequiredForThisCar = GameConstants.unlock_car_9;

		} else if (myCarNumber == 9) {
			starsRequiredForThisCar = GameConstants.unlock_car_10;

		}else if (myCarNumber == 10) {
			starsRequiredForThisCar = GameConstants.unlock_car_11;

		}

		// convert the value to string and set the text
		transform.GetChild (0).GetComponent<Text> ().text = starsRequiredForThisCar.ToString ();


		// This repeats the OnEnable check. SetActive(false) here does not leave Start, so the star
		// test below still runs.
		if (isLamboStars) {
			if (PlayerPrefs.GetInt ("car4") == 1) {
				gameObject.SetActive (false);

			}

			if (CarSelect.carSelect.isCarUnlocked [4]) {
				gameObject.SetActive (false);
			}
			if (GameConstants.isPinkLamborghiniPurchased) {
				gameObject.SetActive (false);
			}
		}

		// if all the stars are more than that of this car
		if (GameConstants.allStarsInTotal () >= starsRequiredForThisCar) {

			print("all stars in total " + GameConstants.allStarsInTotal());
			print("stars required " + starsRequiredForThisCar);


			if (isPorscheStars) {				
				// The flag is set before the PurchaseButtons refresh and the purchase call, so
				// both run after the car counts as unlocked. The check just below is always true
				// at this point, so the badge hides.
				CarSelect.carSelect.isCarUnlocked [6] = true;
				PlayerPrefs.GetInt ("car6", 1);
				PlayerPrefs.Save();

				// hide the store buttons
				if (FindObjectOfType<PurchaseButtons> () != null)
					FindObjectOfType<PurchaseButtons> ().UpdateThisButton ();
				if (CarSelect.carSelect.isCarUnlocked [6]) {
					gameObject.SetActive (false);
				}

				CarSelect.carSelect.purchase ();
			}


			if (isMiniTruckStars) {
				PlayerPrefs.GetInt("car8",1);
				CarSelect.carSelect.isCarUnlocked [8] = true;

				// hide the store buttons
				if (FindObjectOfType<PurchaseButtons> () != null)
					FindObjectOfType<PurchaseButtons> ().UpdateThisButton ();
				if (CarSelect.carSelect.isCarUnlocked [8]) {
					gameObject.SetActive (false);
				}

				CarSelect.carSelect.purchase ();


			}

			if (isMercStars) {
				PlayerPrefs.GetInt("car10",1);
				CarSelect.carSelect.isCarUnlocked [10] = true;
				// hide the store buttons
				if (FindObjectOfType<PurchaseButtons> () != null)
					FindObjectOfType<PurchaseButtons> ().UpdateThisButton ();

				if (CarSelect.carSelect.isCarUnlocked [10]) {
					gameObject.SetActive (false);
				}
				CarSelect.carSelect.purchase ();
			}

			if (isCadillacStars) {
				PlayerPrefs.GetInt("car9",1);
				CarSelect.carSelect.isCarUnlocked [9] = true;
				// hide the store buttons
				if (FindObjectOfType<PurchaseButtons> () != null)
					FindObjectOfType<PurchaseButtons> ().UpdateThisButton ();


				if (CarSelect.carSelect.isCarUnlocked [9]) {
					gameObject.SetActive (false);
				}
				CarSelect.carSelect.purchase ();
			}

			// if the car is lambo
			if (isLamboStars) {
				PlayerPrefs.GetInt("car4",1);
				CarSelect.carSelect.isCarUnlocked [4] = true;
				// hide the store buttons
				if (FindObjectOfType<PurchaseButtons> () != null)
					FindObjectOfType<PurchaseButtons> ().UpdateThisButton ();



				if (CarSelect.carSelect.isCarUnlocked [4]) {
					gameObject.SetActive (false);

				}
				if (GameConstants.isPinkLamborghiniPurchased) {
					gameObject.SetActive (false);
				}
				CarSelect.carSelect.purchase ();
			}
		

			// update the car select script
			CarSelect.carSelect.UpdateAllStats ();

			// everything is purchased by the sttar. 
			gameObject.SetActive (false);
		}	
	}
		
	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// Sends one analytics event through FlurryHelper for each car number from 1 to 10; other
	/// numbers log nothing. Only cars 1 to 3 also print to the console.
	/// </summary>
	public void LogMyFlurry(){
		if (myCarNumber == 1) {
			FlurryHelper.LogEvent ("Select Police car - Locked");
			print ("Select Blue Sedan - Locked");
		} else if (myCarNumber == 2) {
			FlurryHelper.LogEvent ("Select SUV - Locked");
			print ("Select Suv Sedan - Locked");
		} else if (myCarNumber == 3) {
			FlurryHelper.LogEvent ("Select Red Sedan - Locked");
			print ("Select Red Sedan - Locked");
		} else if (myCarNumber == 4) {
			FlurryHelper.LogEvent ("Select Lambhorgini - Locked");
		} else if (myCarNumber == 5) {
			FlurryHelper.LogEvent ("Select Beetle - Locked");
		} else if (myCarNumber == 6) {
			FlurryHelper.LogEvent ("Select Porche - Locked");
		} else if (myCarNumber == 7) {
			FlurryHelper.LogEvent ("Select Mustang - Locked");
		} else if (myCarNumber == 8) {
			FlurryHelper.LogEvent ("Select Pickup Truck - Locked");
		} else if (myCarNumber == 9) {
			FlurryHelper.LogEvent ("Select Cadillac - Locked");
		} else if (myCarNumber == 10) {
			FlurryHelper.LogEvent ("Select Mercedes - Locked");
		}
	}
}
