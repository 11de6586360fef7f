/*
 * Turns this object to face GameController.ActiveCamera every frame; that camera must be set.
 */
using UnityEngine;

public class LookAtCamera : MonoBehaviour
{

	#region Unity Lifecycle

	// Use this for initialization
	private void Start()
	{
	}

	// Update is called once per frame
	private void Update()
	{
		transform.LookAt(GameController.ActiveCamera.transform);
	}

	#endregion
}
