using UnityEngine;

/// <summary>
/// Spins its object 300 degrees per second around z, independent of frame rate.
/// </summary>
public class Rotar : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
        transform.Rotate(0, 0, Time.deltaTime * 300);
	}
}
