/*
 * Scrolls the grass texture as this object moves over the ground plane, and holds the grass at its
 * starting rotation every frame.
 */
using UnityEngine;

public class GrassTerrainController : MonoBehaviour
{

	#region Variables

	public Transform grass;
	public float offsetCoefficient;
	private Vector3 startingPosition;
	private Quaternion grassStartingRotation;

	#endregion

	// Use this for initialization
	private void Start()
	{
		startingPosition = transform.position;
		grassStartingRotation = grass.rotation;
	}

	// Update is called once per frame
	private void Update()
	{
		Vector3 currentPosition = transform.position;
		// The offset is offsetCoefficient times the x/z displacement since Start, with y ignored;
		// e.g. a coefficient of 0.1 after moving 30 on x and 10 on z gives (3, 1).
		grass.renderer.material.mainTextureOffset = offsetCoefficient * new Vector2(currentPosition.x - startingPosition.x, currentPosition.z - startingPosition.z);
		grass.rotation = grassStartingRotation;
	}
}
