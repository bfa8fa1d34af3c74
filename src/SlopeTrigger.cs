/*
 * Starts the player's Slope activity while the Player is inside this trigger; the handler is found
 * by tag in Awake, so a Player must exist then.
 */
using UnityEngine;

public class SlopeTrigger : MonoBehaviour
{
		private vp_FPPlayerEventHandler Player;

		void Awake ()
		{
				Player = GameObject.FindGameObjectWithTag ("Player").GetComponent<vp_FPPlayerEventHandler> ();
		}

		void OnTriggerEnter (Collider other)
		{
				if (other.CompareTag ("Player")) {
						Player.Slope.TryStart ();
				}
		}

		void OnTriggerExit (Collider other)
		{
				if (other.CompareTag ("Player")) {
						Player.Slope.TryStop ();
				}
		}
}
