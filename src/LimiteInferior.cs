/*
 * Spawns obstacles and coins near the character once the game has started, driven by a coroutine
 * that ticks every second. The collision callbacks set bIncrementar while a "Player"-tagged
 * collider stays in contact and clear it on exit, and the coroutine reads that flag to choose what
 * to count. Obstacles only appear during contact, and coins only while the player stays away.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class LimiteInferior : MonoBehaviour
{

	/// <summary>
	/// An obstacle spawns when fTiempo exceeds 5, which then drops by 2.5; from 3.5 it goes 4.5,
	/// 5.5 (spawn, back to 3.0), 4, 5, 6 (spawn), so spawns alternate 2 and 3 seconds apart.
	/// </summary>
	private float fTiempoLimite = 5f;

	private float fTiempo;

	private bool bIncrementar;

    public GameObject oObstaculo;

    public GameObject oUIRoot;

    public GameObject oPersonaje;

    private float fTiempoMoneda;

    public GameObject oMoneda;

    /// <summary>
    /// A coin appears once fTiempoMoneda exceeds this, after 21 seconds out of contact, and each
    /// coin raises the threshold by one.
    /// </summary>
    private float fTiempoGenerarMoneda = 20f;

	// Use this for initialization
	void Start ()
	{

		this.fTiempo = 0;
        StartCoroutine(IncrementarTiempo());
		
	}
	
	// Update is called once per frame
	void Update ()
	{

	}

	public IEnumerator IncrementarTiempo()
	{
		while (true)
		{
			yield return new WaitForSeconds(1f);
            // Seconds before the game starts add to neither counter.
            if (Personaje.bJuegoIniciado)
            {
                this.fTiempoMoneda++;
                if (bIncrementar)
                {

                    // Reset every second of contact, so coins never spawn while touching.
                    this.fTiempoMoneda = 0;
                    this.fTiempo++;
                    if (this.fTiempo > this.fTiempoLimite)
                    {

                        this.fTiempo -= (fTiempoLimite / 2);

                        var nuevo = NGUITools.AddChild(oUIRoot, oObstaculo);
                        // Placed 4 units ahead in x at the character's height, under the UI root.
                        nuevo.transform.position = new Vector2(oPersonaje.transform.position.x + 4, oPersonaje.transform.position.y);

                    }
                }
                if (this.fTiempoMoneda > fTiempoGenerarMoneda)
                {
                    
                    fTiempoGenerarMoneda++;
                    this.fTiempoMoneda = 0;
                    var nuevo = NGUITools.AddChild(oUIRoot, oMoneda);
                    nuevo.transform.position = new Vector2(oPersonaje.transform.position.x + 3, oPersonaje.transform.position.y);
                }

            }
		}
	}


	/// <summary>
	/// Esto ocurre cuando el personaje choca con el limite
	/// </summary>
	/// <param name="collision">Informacion de colision.</param>

	void OnCollisionStay2D(Collision2D collision)
	{
		switch (collision.collider.tag)
		{

			case "Player":
                
				// Set on every physics step of contact.
				this.bIncrementar = true;

				break;

			default:
				break;
		}
	}

	/// <summary>
	/// Esto ocurre cuando el personaje se aleja del limite
	/// </summary>
	/// <param name="collision">Informacion de colision</param>
	void OnCollisionExit2D(Collision2D collision)
	{

		switch (collision.collider.tag)
		{

			case "Player":
                
				// Leaving contact restarts the obstacle count from zero.
				this.fTiempo = 0;
				this.bIncrementar = false;
				break;

			default:
				break;
		}
	}

	void OnTriggerEnter2D (Collider2D collider)
	{

		switch (collider.tag)
		{

			case "Player":
				break;

			default:
				break;
		}
	}

    
}
