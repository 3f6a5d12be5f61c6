/*
 * Shows one character entry in the shop and handles buying it. It reads the character number from
 * a child label and asks ControlDatosPlayer whether that character is unlocked, then switches
 * between the buy buttons and the use button. Both purchase methods read the price from the
 * button's own label and check it against a coin or gem total kept in PlayerPrefs. On success they
 * unlock the character, deduct the price, refresh the entry and advance the saved permanent
 * missions with code PPC1.
 */
using UnityEngine;

public class ItemCompraPersonaje : MonoBehaviour {

	ControlDatosPlayer cdp = new ControlDatosPlayer();

	// Use this for initialization
	void Start () {
		ValidarDesbloqueo();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// When the character is unlocked, this hides both buy buttons, shows the use button, tints the
	/// sprite white and fills the name, weight and speed bars from cdp. When it is locked, only the
	/// buttons change, so the name, bars and tint keep whatever the scene set.
	/// </summary>
	void ValidarDesbloqueo(){
		string nPersonaje =  transform.Find("txtNroPersonaje").GetComponent<UILabel>().text;

		if(cdp.IsPersonajeDesbloqueado(nPersonaje)){
			// The same label text is parsed as an integer here, so a non-numeric character number
			// makes int.Parse throw.
			var nPer = int.Parse(transform.Find("txtNroPersonaje").GetComponent<UILabel>().text);
			transform.Find("btnComprarMoneda").gameObject.SetActive(false);
			transform.Find("btnComprarGema").gameObject.SetActive(false);
			transform.Find("btnUsar").gameObject.SetActive(true);
			transform.Find("imgPersonaje").GetComponent<UI2DSprite>().color = Color.white;
			transform.Find("lblNombre").GetComponent<UILabel>().text = cdp.DevuelveNombrePersonaje(nPer);
			transform.Find("BarraPeso").GetComponent<UISlider>().value = cdp.DevuelvePesoPersonaje(nPer,true);
			transform.Find("BarraVelocidad").GetComponent<UISlider>().value = cdp.DevuelveVelocidadPersonaje(nPer,true);
		} else {
			transform.Find("btnComprarMoneda").gameObject.SetActive(true);
			transform.Find("btnComprarGema").gameObject.SetActive(true);
			transform.Find("btnUsar").gameObject.SetActive(false);
		}
	}

	public void ComprarPersonajeMonedas(){
		// The price is the text of the button's label, for example "150" means 150 coins; text
		// that is not an integer throws.
		int numMonedas = int.Parse(transform.Find("btnComprarMoneda").transform.Find("txtComprar").GetComponent<UILabel>().text);
		string nPersonaje =  transform.Find("txtNroPersonaje").GetComponent<UILabel>().text;
		if(!cdp.IsPersonajeDesbloqueado(nPersonaje)){
			// A balance equal to the price is accepted: 150 coins buying a 150-coin character
			// leaves 0.
			if(PlayerPrefs.GetInt("iMonedasRecogidas") >= numMonedas){
				cdp.AgregarPersonaje(nPersonaje);
				PlayerPrefs.SetInt("iMonedasRecogidas", PlayerPrefs.GetInt("iMonedasRecogidas") - numMonedas);
				// This runs after AgregarPersonaje so the entry now takes the unlocked branch and
				// shows the use button.
				ValidarDesbloqueo();
				ProcesarMisiones();
				Mensajes.MostrarMensajeCompraCorrecta();
			}else{
				Mensajes.MostrarMensajeFaltaMonedas();
				AudioManager.PlaySoundButton();
			}
		}


	}

	public void ComprarPersonajeGemas(){
		int numGemas = int.Parse(transform.Find("btnComprarGema").transform.Find("txtComprar").GetComponent<UILabel>().text);
		string nPersonaje =  transform.Find("txtNroPersonaje").GetComponent<UILabel>().text;
		// An already unlocked character leaves gems and missions untouched.
		if(!cdp.IsPersonajeDesbloqueado(nPersonaje)){
			if(PlayerPrefs.GetInt("iGemasRecogidas") >= numGemas){
				cdp.AgregarPersonaje(nPersonaje);
				PlayerPrefs.SetInt("iGemasRecogidas", PlayerPrefs.GetInt("iGemasRecogidas") - numGemas);
				ValidarDesbloqueo();
				ProcesarMisiones();
				Mensajes.MostrarMensajeCompraCorrecta();
				AudioManager.PlaySoundComprar();
			}else{
				Mensajes.MostrarMensajeFaltaGemas();
			}
		}
		else{

		}

	}

	// <summary>
	// Procesas las misiones que involucran el desbloqueo de personajes
	// </summary>
	private void ProcesarMisiones(){
		// The mission list is a comma-separated string of ids, and each id points to its own key
		// "misionPermanente" + id.
		string[] misionesActuales = PlayerPrefs.GetString("misionesActualesPermanentes").Split(',');
		
		for (int i = 0; i < misionesActuales.Length; i++) {
			string cadMision = PlayerPrefs.GetString("misionPermanente" + misionesActuales[i]);
			
			if(cadMision != string.Empty){
				Mision mision = new Mision();
				mision = mision.GetMisionFromString(cadMision);
				
				// Each purchase adds exactly one to every PPC1 mission's progress. The completion
				// message shows only when bCompleto changes from 0, and the mission is saved even
				// when it is not yet complete.
				if(mision.sCodigo == "PPC1"){
					mision.iValorCumplimientoActual ++;
					
					if(mision.iValorCumplimientoActual >= mision.iValorCumplimientoRequerido){
						if(mision.bCompleto == 0){
							Mensajes.MostrarMensajeMisionCompleta();
						}
						mision.bCompleto = 1;
					}
					
					PlayerPrefs.SetString("misionPermanente" + misionesActuales[i], mision.ToString());

				  // This shared static flag is set after each PPC1 mission is saved.
				  GestionMisiones.bRecargarMisiones = true;
				}
			}
		}
	}


}
