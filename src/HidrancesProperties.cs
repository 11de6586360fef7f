/*
 * Exposes a scene-wide list of Obstacle entries through a static Instance that is set in Awake.
 */
using UnityEngine;
using System.Collections.Generic;

public class HidrancesProperties : MonoBehaviour {

    public static HidrancesProperties Instance { get; private set; }
    public List<Obstacle> obstacles;

    void Awake() 
    {
        Instance = this;
    }
   	
	void Start () {
	
	}	
	
	void Update () {
	
	}
}
