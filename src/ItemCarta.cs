/*
 * Handles a collectible touched by the Player-tagged collider while neither Personaje.bFinJuego
 * nor Personaje.bNivelCompleto is set. It adds 1, or 2 when Personaje.bComidax2Activo is on, to
 * both the static and the stored count, and passes the same amount to mission progress. It also
 * costs the selected character one energy point, spawns oEfecto under the UI Root found at Start,
 * and destroys itself.
 */
using UnityEngine;

public class ItemCarta : MonoBehaviour {
	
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
				if(!Personaje.bFinJuego && !Personaje.bNivelCompleto){
					if (Personaje.bComidax2Activo)
					{
						Personaje.iComidasRecogidas+=2;
						PlayerPrefs.SetInt("iComidasRecogidas",PlayerPrefs.GetInt("iComidasRecogidas")+2);
						ProcesarMisiones(2);
					}
					else
					{
						Personaje.iComidasRecogidas++;
						PlayerPrefs.SetInt("iComidasRecogidas",PlayerPrefs.GetInt("iComidasRecogidas")+1);
						ProcesarMisiones(1);
					}
					
					int nroPersonajeSeleccionado=PlayerPrefs.GetInt("nroPersonajeSeleccionado");
					
					// The check keeps energy from going below 0: at 0 it stays 0, at 5 it becomes
					// 4.
					if (PlayerPrefs.GetInt("energiaPersonaje" + nroPersonajeSeleccionado) - 1>=0)
						PlayerPrefs.SetInt("energiaPersonaje" + nroPersonajeSeleccionado, PlayerPrefs.GetInt("energiaPersonaje" + nroPersonajeSeleccionado) - 1);

					GameObject Carta1=NGUITools.AddChild(oUIRoot, oEfecto);
					Carta1.transform.position=new Vector2(transform.position.x,transform.position.y);
					DestroyObject(this.gameObject);
				}
				break;
			default:
				break;
		}
	}
	
	
	/// <summary>
	/// Walks the comma-separated codes in misionesActualesPermanentes and loads each stored mission
	/// string. Only missions coded PCM1 or PCG1 are advanced and written back; other missions and
	/// empty entries are left untouched.
	/// </summary>
	private void ProcesarMisiones(int iCantidadComida)
	{
		string[] sCodigosMisionesActuales=PlayerPrefs.GetString("misionesActualesPermanentes").Split(',');
		for(int i=0; i<sCodigosMisionesActuales.Length; i++)
		{						
			string sMisionActual = PlayerPrefs.GetString("misionPermanente" + sCodigosMisionesActuales[i]);
			if (sMisionActual!=string.Empty)
			{
				Mision misionSeleccionadaTemporal= new Mision();
				misionSeleccionadaTemporal=misionSeleccionadaTemporal.GetMisionFromString(sMisionActual);
				
				if (misionSeleccionadaTemporal.sCodigo=="PCM1")
				{
					misionSeleccionadaTemporal.iValorCumplimientoActual+=iCantidadComida;
					
					// bCompleto is tested before being set, so the completion message shows only
					// on the 0-to-1 transition. With 9 of 10 required, one more pickup reaches 10
					// and shows it once; later pickups stay silent.
					if (misionSeleccionadaTemporal.iValorCumplimientoActual>=misionSeleccionadaTemporal.iValorCumplimientoRequerido)
					{
						if (misionSeleccionadaTemporal.bCompleto==0)
							Mensajes.MostrarMensajeMisionCompleta();
						misionSeleccionadaTemporal.bCompleto=1;
					}
					
					PlayerPrefs.SetString("misionPermanente" + sCodigosMisionesActuales[i],misionSeleccionadaTemporal.ToString());
				}
				else if (misionSeleccionadaTemporal.sCodigo=="PCG1")
				{
					misionSeleccionadaTemporal.iValorCumplimientoActual+=iCantidadComida;
					
					if (misionSeleccionadaTemporal.iValorCumplimientoActual>=misionSeleccionadaTemporal.iValorCumplimientoRequerido)
					{
						if (misionSeleccionadaTemporal.bCompleto==0)
							Mensajes.MostrarMensajeMisionCompleta();
						misionSeleccionadaTemporal.bCompleto=1;
					}
					PlayerPrefs.SetString("misionPermanente" + sCodigosMisionesActuales[i],misionSeleccionadaTemporal.ToString());					
				}
				
			}
		}		
		
	}
	
	void OnCollisionEnter2D(Collision2D coll)
	{
	}
}
