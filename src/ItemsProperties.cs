/*
 * Holds the obstacles list and exposes the last awakened instance through the static Instance,
 * which is set in Awake so it is ready before any Start.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemsProperties : MonoBehaviour
{

	#region Instance Properties

	public static ItemsProperties Instance { get; private set; }

	#endregion

	#region Variables

	public List<Obstacle> obstacles;

	#endregion

	#region Unity Lifecycle

	private void Awake()
	{
		Instance = this;
	}

	private void Start()
	{
	}

	// Update is called once per frame
	private void Update()
	{
	}

	#endregion
}
