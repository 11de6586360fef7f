/*
 * Declares a component whose Start, Update and FixedUpdate callbacks do nothing.
 */
using UnityEngine;

public class wind : MonoBehaviour 
{
	void Start () 
	{
            
	}
	
	
	void Update ()
    {
        
	}

    void FixedUpdate()
    {
       
    }
}
