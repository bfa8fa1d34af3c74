/*
 * Saves Point when the Player enters; on start, removes itself if Point is already saved.
 */
using UnityEngine;

public class SaveCheckpoint : MonoBehaviour {
	public Vector3 Point;

	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag ("Player")) {
		print ("CheckPoint");
		CheckPointSystem.Save(Point);
		}
	}
	void Start()
	{
		if(CheckPointSystem.Point==Point)
		{
			Destroy(gameObject);
		}
	}
}
