/*
 * Starts the linked AI car moving when a Car enters, then deactivates this trigger so it fires
 * once.
 */
using UnityEngine;

namespace SWS {
	public class TriggerVehicle : MonoBehaviour {

		public minimalMove aicar;
		void OnTriggerEnter(Collider obj)
		{

			if(obj.gameObject.tag == "Car")
			{
				aicar.StartMove();
				this.gameObject.SetActive(false);
			}
		}

	}
}
