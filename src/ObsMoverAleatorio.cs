/*
 * Moves its object between its start point and a randomly offset point, switching direction every
 * two seconds and easing in as each leg goes on.
 */
using UnityEngine;

public class ObsMoverAleatorio : MonoBehaviour
{
    Vector3 vPosicionInicial;
    Vector3 vPosicionFinal;
    bool bPosicionA = true;
    bool bPosicionB;
    float tiempoEnEspera = 2f;
    float currentLerpTime;
    float fVelocidad = 0.2f;

	// Use this for initialization
	void Start ()
    {
        vPosicionInicial = transform.position;
        float y = UnityEngine.Random.Range(0.3f, 0.6f);
        float x = UnityEngine.Random.Range(0.3f, 0.6f);
        // Each axis gets its own offset between 0.3 and 0.6 units, fixed once here for the
        // object's lifetime.
        vPosicionFinal = new Vector3(transform.position.x + x, transform.position.y + y, transform.position.z);
        // Integer Range excludes 3, so this is a 50/50 choice of starting end.
        if (UnityEngine.Random.Range(1, 3) == 1)
        {
            transform.position = vPosicionInicial;
            bPosicionA = true;
            bPosicionB = false;
        }
        else
        {
            bPosicionA = false;
            bPosicionB = true;
            transform.position = vPosicionFinal;
        }
    }
	
	// Update is called once per frame
	void Update ()
    { 
        // Tiempo en espera y control de posicion
        currentLerpTime += Time.deltaTime;
        if (currentLerpTime >= tiempoEnEspera)
        {
            currentLerpTime = tiempoEnEspera;
            // Flipping the flag and zeroing the timer starts the next leg toward the other point.
            if (bPosicionA)
            {
                bPosicionA = false;
                bPosicionB = true;
                currentLerpTime = 0;
            }
            else
            {
                bPosicionA = true;
                bPosicionB = false;
                currentLerpTime = 0;
            }
        }

        // Mecanica de movimiento de la plataforma
        if (bPosicionA)
        {
            float perc = currentLerpTime / tiempoEnEspera;
            // Because the start of the lerp is the current position, the object approaches the
            // target gradually rather than reaching it exactly; at perc 1 each frame closes 20% of
            // the gap.
            transform.position = Vector3.Lerp(transform.position, vPosicionFinal, perc * fVelocidad);
        }
        else
        {
            float perc = currentLerpTime / tiempoEnEspera;
            transform.position = Vector3.Lerp(transform.position, vPosicionInicial, perc * fVelocidad);
        }

    }
}
