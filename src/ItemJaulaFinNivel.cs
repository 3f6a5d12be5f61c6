/*
 * Ends the level when the Player reaches it while Personaje.iVidas is above 0. It sets
 * Personaje.bNivelCompleto and replaces itself under UI Root with one of two prefabs. Level 16 of
 * the last scenario uses oAveLiberadaFin; every other level uses oAveLiberada.
 */
using UnityEngine;

public class ItemJaulaFinNivel : MonoBehaviour {
	
	private GameObject oUIRoot;
	
	public GameObject oAveLiberada;
	public GameObject oAveLiberadaFin;
	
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
				if (Personaje.iVidas>0)
				{
					Personaje.bNivelCompleto=true;
					
					// If UI Root was not found at Start, the level is still marked complete, but
					// no prefab spawns and this object stays.
					if (oUIRoot)
					{
						ControlDatosPlayer cd = new ControlDatosPlayer();
						if (PlayerPrefs.GetInt("escenarioSeleccionado") == cd.iEscenarioMaximo && PlayerPrefs.GetInt("nivelSeleccionado") == 16)
						{
							GameObject Item=NGUITools.AddChild(oUIRoot, oAveLiberadaFin);
							Item.transform.position=new Vector2(transform.position.x,transform.position.y);
							Item.transform.localScale=new Vector3(1f,1f,1f);
							Object.Destroy(this.gameObject);
						}
						else
						{
							GameObject Item=NGUITools.AddChild(oUIRoot, oAveLiberada);
							Item.transform.position=new Vector2(transform.position.x,transform.position.y);
							Item.transform.localScale=new Vector3(1f,1f,1f);
							Object.Destroy(this.gameObject);
						}
					}
				}
				break;
			case "obstaculoGeneral":
				break;
			default:
				break;
		}
	}
}
