/*
 * Buys a character by passing its number to ControlDatosPlayer.AgregarPersonaje, then plays the
 * purchase sound when that returns true and the plain button sound otherwise.
 */
using UnityEngine;

public class GestionAves : MonoBehaviour {

	public ControlDatosPlayer cdp = new ControlDatosPlayer();

	public GameObject oUIRoot;
	public GameObject oGridPersonajes;
	public GameObject oPersonaje;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

	}

	public void ComprarPersonaje(string sGemaMoneda, string nroPersonajeAgregar){
		bool resultado = cdp.AgregarPersonaje (nroPersonajeAgregar);

		if (resultado == true) {
			AudioManager.PlaySoundComprar ();
		} else {
			AudioManager.PlaySoundButton ();
		}

	}
}
