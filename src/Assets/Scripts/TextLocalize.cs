/*
 * Looks its key up in a fixed table of English strings and writes the result to the Text on the
 * same object. It does this only in a frame where the key has changed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// Shows the text of its key from the game's strings table.
public class TextLocalize : MonoBehaviour {

	static readonly Dictionary<string, string> strings = new Dictionary<string, string> {
		{ "License_Instr_Chapter_Comeplete", "YOU HAVE COMPLETED THE LICENSE INSTRUCTIONS. COMPLETE ALL CHAPTERS TO GET YOUR LICENSE!" },
		{ "Parking_Garg_Chapter_Complete", "YOU HAVE COMPLETED THE PARKING GARAGE. COMPLETE ALL CHAPTERS TO GET YOUR LICENSE!" },
		{ "Car_Con_Chapter_Complete", "YOU HAVE COMPLETED CAR CONTROL. COMPLETE ALL CHAPTERS TO GET YOUR LICENSE!" },
		{ "First_hit_On_Not_following_the_roadsign", "FOLLOW THE ROAD SIGNS! YOU LOST A LIFE." },
		{ "Last_Hit_On_Not_following_the_roadsign", "YOU IGNORED THE ROAD SIGNS ONCE TOO OFTEN!" },
		{ "First_Damage_Friend_1", "CAREFUL! THAT COST US A LIFE." },
		{ "First_Damage_Friend_2", "OUCH! WATCH THE ROAD SIGNS." },
	};

	public string key;
	string shownKey;

	void Update () {
		if (key != shownKey && !string.IsNullOrEmpty (key)) {
			// shownKey is stored before the lookup, so a key missing from the table throws
			// KeyNotFoundException once, not every frame.
			shownKey = key;
			GetComponent<Text> ().text = strings [key];
		}
	}
}
