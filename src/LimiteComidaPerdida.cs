/*
 * A boundary trigger: any object carrying one of the listed pickup or obstacle tags that reaches
 * it is destroyed 2 seconds later. Objects with other tags pass untouched.
 */
using UnityEngine;

public class LimiteComidaPerdida : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		
	}
	
	public void OnTriggerEnter2D(Collider2D collider) {
        switch(collider.gameObject.tag)
		{
			case "carta":
				// A carta that reaches the boundary costs the selected character one energy point,
				// floored at 0 in the same way as when it is collected.
				int nroPersonajeSeleccionado=PlayerPrefs.GetInt("nroPersonajeSeleccionado");
				if (PlayerPrefs.GetInt("energiaPersonaje" + nroPersonajeSeleccionado) - 1>=0)
					PlayerPrefs.SetInt("energiaPersonaje" + nroPersonajeSeleccionado, PlayerPrefs.GetInt("energiaPersonaje" + nroPersonajeSeleccionado) - 1);
				
				DestroyObject(collider.gameObject,2f);
				break;
			case "gema":
				DestroyObject(collider.gameObject,2f);
				break;
			case "moneda":
				DestroyObject(collider.gameObject,2f);
				break;
			case "obstaculoGeneral":
				DestroyObject(collider.gameObject,2f);
				break;
			case "itemEnergia":
				DestroyObject(collider.gameObject,2f);
				break;
			case "itemComidax2":
				DestroyObject(collider.gameObject,2f);
				break;
			case "itemIman":
				DestroyObject(collider.gameObject,2f);
				break;
			default:
				break;
		}
	
	}
}
