/*
 * Restores energy to the selected character when the Player tag touches it during play. It also
 * counts the pickup in iEnergiasRecogidas, spawns oEfecto under UI Root and destroys itself.
 */
using UnityEngine;

public class ItemEnergia : MonoBehaviour {
	
	public GameObject oEfecto;
	private GameObject oUIRoot;
	
	// Use this for initialization
	void Start () {
		oUIRoot=GameObject.Find("UI Root");
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void OnTriggerEnter2D(Collider2D collider) {
        switch(collider.tag)
		{
			case "Player":
				int iPuntos = 5 + PlayerPrefs.GetInt("iAumentoEnergia");
				if(!Personaje.bFinJuego && !Personaje.bNivelCompleto)
				{
					int nroPersonajeSeleccionado=PlayerPrefs.GetInt("nroPersonajeSeleccionado");	
					// The gain is 5 plus the stored iAumentoEnergia, and the total is capped at
					// 100: with 97 energy and no bonus, 97 + 5 = 102 is stored as 100.
					if (PlayerPrefs.GetInt("energiaPersonaje" + nroPersonajeSeleccionado)  + iPuntos> 100)
					{
						PlayerPrefs.SetInt("energiaPersonaje" + nroPersonajeSeleccionado,100);
					}
					else
					{
						PlayerPrefs.SetInt("energiaPersonaje" + nroPersonajeSeleccionado,PlayerPrefs.GetInt("energiaPersonaje" + nroPersonajeSeleccionado) + iPuntos);
					}					
					
					PlayerPrefs.SetInt("iEnergiasRecogidas",PlayerPrefs.GetInt("iEnergiasRecogidas")+1);	
										
					GameObject Item=NGUITools.AddChild(oUIRoot, oEfecto);
					Item.transform.position=new Vector2(transform.position.x,transform.position.y);
					DestroyObject(this.gameObject);
				}
				break;
			default:
				break;
		}
	}
}
