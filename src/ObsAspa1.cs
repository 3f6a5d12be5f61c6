/*
 * Spins at 300 degrees per second around z, and a "Player"-tagged trigger hit costs a life unless
 * Personaje.bEscudoActivo is set, destroying the obstacle either way.
 */
using UnityEngine;

public class ObsAspa1 : MonoBehaviour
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

	void OnTriggerEnter2D (Collider2D collider)
	{

        switch (collider.tag)
        {

            case "Player":
                if (!Personaje.bEscudoActivo) {
                    Personaje.iVidas--;
                }
                DestroyObject(gameObject);
                break;

            default:
                break;
        }
	}

}
