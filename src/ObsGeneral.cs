using UnityEngine;

public class ObsGeneral : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
		

	/// <summary>
	/// Touching the player removes this obstacle and costs a life unless the shield is on.
	/// </summary>
	void OnTriggerEnter2D (Collider2D collider)
	{

        switch (collider.tag)
        {

            case "Player":
                if (!Personaje.bEscudoActivo)
                {
                    Personaje.iVidas--;
                }
                Destroy(gameObject);
                break;

            default:
                break;
        }
	}
}
