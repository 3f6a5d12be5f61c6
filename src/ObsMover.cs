/*
 * Moves its object back and forth between its start point and 0.5 units above it, switching
 * direction every two seconds.
 */
using UnityEngine;

public class ObsMover : MonoBehaviour
{
    Vector3 vPosicionInicial;
    Vector3 vPosicionFinal;
    bool bPosicionA = true;
    bool bPosicionB;
    /// <summary>
    /// Length of each leg in seconds, and the divisor that turns elapsed time into perc.
    /// </summary>
    float tiempoEnEspera = 2f;
    float currentLerpTime;
    float fVelocidad = 0.2f;

	// Use this for initialization
	void Start ()
    {
        vPosicionInicial = transform.position;
        // Random.Range(1, 3) on integers returns 1 or 2, so each end is equally likely as the
        // starting spot.
        vPosicionFinal = new Vector3(transform.position.x, transform.position.y + 0.5f, transform.position.z);
        // Elegir la posicion inicial de la plataforma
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
            // The lerp runs from the current position, so each frame closes perc × 0.2 of the
            // remaining gap; one second in, perc is 0.5 and each frame covers 10%.
            transform.position = Vector3.Lerp(transform.position, vPosicionFinal, perc * fVelocidad);
        }
        else
        {
            float perc = currentLerpTime / tiempoEnEspera;
            transform.position = Vector3.Lerp(transform.position, vPosicionInicial, perc * fVelocidad);
        }
    }
}
