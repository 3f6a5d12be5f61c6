/*
 * Runs a pre-game menu where the player picks a bird, a stage and a level, feeds the bird, buys
 * food and power-ups, and earns free tries or food from rewarded ads. Nearly all state lives in
 * PlayerPrefs. The selected character and stage, unlocked level, currency counters, per-character
 * energy, power-up slots and daily try counts are read and written directly by each handler, and
 * Update redraws the counters every frame from those keys. Start must run first, because it seeds
 * defaults and fixes the day used by every daily-tries key. Choosing a stage redraws the level
 * grid, choosing a character redraws the stat bars, and purchases and finished ads also advance
 * stored missions.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using System;

public class SeleccionPersonaje : MonoBehaviour {
	/// <summary>
	/// Data helper that supplies character names, stats and energy, the unlocked character list,
	/// the highest stage and unlocked-level values used throughout this screen.
	/// </summary>
	public ControlDatosPlayer cdp = new ControlDatosPlayer();
	public UILabel txtNroPersonaje;
	public UILabel txtNombrePersonaje;
	public GameObject oMejora1;
	public GameObject oMejora2;
	public UISlider barraPeso;
	public UISlider barraVelocidad;
	public UISlider barraEnergia;
	public Sprite imgVacio;
	public Sprite imgMejoraVida;
	public Sprite imgMejoraEscudo;
	/// <summary>
	/// Overlay colours for the energy bar, picked in CargarDatosPersonaje by energy thresholds.
	/// </summary>
	private Color32 cVerde = new Color32(50,169,4,255);
	private Color32 cNaranja = new Color32(248,75,24,255);
	private Color32 cRojo = new Color32(255,16,4,255);
	public UILabel txtCartas;
	public UILabel txtMonedas;
	public UILabel txtGemas;
	public GameObject oEscenarioSeleccionado;
	public Sprite imgNivelBloqueado;
	public Sprite imgNivelDesbloqueado;
	public GameObject oPanelNiveles;
	public GameObject oPanelMisiones;
	public GameObject oPanelPotenciadores;
	public GameObject oPanelMejoras;
	public GameObject oPanelTienda;
	public GameObject oPanelPersonajes;
	public GameObject oBtnNiveles;
	public GameObject oBtnMisiones;
	public GameObject oBtnPotenciadores;
	public GameObject oBtnMejoras;
	public GameObject oBtnTienda;
	public GameObject oBtnPersonajes;
	public UILabel txtIntentos;
	/// <summary>
	/// Day of the year, captured once in Start and appended to every daily-tries key. A session
	/// that crosses midnight keeps reading and writing the day it started on.
	/// </summary>
	private int iDiaActualGlobal;
	public GameObject oMensajeA;
	public GameObject oMensajeB;
	public GameObject oMensajeBloqueo;
	public GameObject oPersonajeSeleccionado;
	/// <summary>
	/// The character whose stats are on screen. PersonajeSiguiente and PersonajeAnterior look this
	/// number up in the unlocked list to find their neighbour.
	/// </summary>
	private int iNroUltimoPersonajeSeleccionado;
	
	// Use this for initialization
	void Start () {
		// Daily tries are keyed by day of the year. The key is created on the first visit of each
		// day with 5 tries, or only 2 when the player already has more than 100 food or coins.
		// Later visits that day keep the stored count. The year is kept beside it, so the same day
		// a year later starts afresh.
		iDiaActualGlobal = System.DateTime.Now.DayOfYear;
		if(!PlayerPrefs.HasKey("iNroIntentosDiarios"+iDiaActualGlobal) || PlayerPrefs.GetInt("iAnioIntentosDiarios"+iDiaActualGlobal)!=System.DateTime.Now.Year){
			PlayerPrefs.SetInt("iAnioIntentosDiarios"+iDiaActualGlobal,System.DateTime.Now.Year);
			PlayerPrefs.SetInt("iNroIntentosDiarios"+iDiaActualGlobal,5);
			if(PlayerPrefs.GetInt("iComidasRecogidas")>100 || PlayerPrefs.GetInt("iMonedasRecogidas")>100){
				PlayerPrefs.SetInt("iNroIntentosDiarios"+iDiaActualGlobal,2);
			}
		}
		// A fresh install starts with Pepe on stage 1, with level 1 open and one starting life.
		if(PlayerPrefs.GetInt("nroPersonajeSeleccionado")==0){
			PlayerPrefs.SetInt("nroPersonajeSeleccionado",8);
		}
		if(PlayerPrefs.GetInt("escenarioSeleccionado")==0){
			PlayerPrefs.SetInt("escenarioSeleccionado",1);
		}
		if(PlayerPrefs.GetInt("nroVidasIniciales")==0){
			PlayerPrefs.SetInt("nroVidasIniciales",1);
		}
		cdp.DevuelveNivelDesbloqueado();
	
		oPersonajeSeleccionado.GetComponent<Animator>().SetInteger("nroPersonaje",PlayerPrefs.GetInt("nroPersonajeSeleccionado"));
		CargarEscenario(PlayerPrefs.GetInt("escenarioSeleccionado"));
		CargarDatosPersonaje(PlayerPrefs.GetInt("nroPersonajeSeleccionado"));
		iNroUltimoPersonajeSeleccionado = PlayerPrefs.GetInt("nroPersonajeSeleccionado");
		CargarMejorasImagenes();
	}
	/// <summary>
	/// Each slot is drawn from its own pref, mejora1 for slot 1 and mejora2 for slot 2. The empty-slot
	/// image is never set here, so a slot with nothing stored keeps whatever sprite the scene gives it.
	/// </summary>
	public void CargarMejorasImagenes(){
		if(PlayerPrefs.GetString("mejora1") == "escudo"){
			oMejora1.transform.Find("imgMejora").GetComponent<UI2DSprite>().sprite2D = imgMejoraEscudo;
		}
		if(PlayerPrefs.GetString("mejora2") == "escudo"){
			oMejora2.transform.Find("imgMejora").GetComponent<UI2DSprite>().sprite2D = imgMejoraEscudo;
		}
		if(PlayerPrefs.GetString("mejora1") == "vidaExtra"){
			oMejora1.transform.Find("imgMejora").GetComponent<UI2DSprite>().sprite2D = imgMejoraVida;
		}
		if(PlayerPrefs.GetString("mejora2") == "vidaExtra"){
			oMejora2.transform.Find("imgMejora").GetComponent<UI2DSprite>().sprite2D = imgMejoraVida;
		}
	}
	// Update is called once per frame
	void Update () {
		// Reads the same day-suffixed key that Start seeded, so the count shown is the one Start
		// created or kept.
		txtIntentos.text = PlayerPrefs.GetInt("iNroIntentosDiarios"+iDiaActualGlobal).ToString();
		txtCartas.GetComponent<UILabel>().text = PlayerPrefs.GetInt("iComidasRecogidas").ToString();
		txtMonedas.GetComponent<UILabel>().text = PlayerPrefs.GetInt("iMonedasRecogidas").ToString();
		txtGemas.GetComponent<UILabel>().text = PlayerPrefs.GetInt("iGemasRecogidas").ToString();
		txtNroPersonaje.GetComponent<UILabel>().text = PlayerPrefs.GetInt("nroPersonajeSeleccionado").ToString();
		// Escape first closes the buy-level popup if it is open. Only when the popup is already
		// hidden does Escape leave for the Inicio scene.
		if(Input.GetKeyDown(KeyCode.Escape)){
			if(GameObject.Find("PanelesEmergentes").transform.Find("pnlComprarNivel").gameObject.activeSelf){
				GameObject.Find("PanelesEmergentes").transform.Find("pnlComprarNivel").gameObject.SetActive(false);
			}
			else{
				Regresar();
			}
		}
	}
	/// <summary>
	/// The character number comes from the txtNroPersonaje label inside the clicked item, so that
	/// label must hold a plain integer. The 8 assigned first is always overwritten, and a
	/// non-numeric label makes int.Parse throw before anything is stored.
	/// </summary>
	public void UsarPersonaje(GameObject oItemComprarPersonaje){
		int iNroPersonaje = 8;
		iNroPersonaje = int.Parse(oItemComprarPersonaje.transform.Find("txtNroPersonaje").GetComponent<UILabel>().text);
		PlayerPrefs.SetInt("nroPersonajeSeleccionado",iNroPersonaje);
		CargarDatosPersonaje(iNroPersonaje);
		AudioManager.PlaySoundButton();
	}
	/// <summary>
	/// Refreshes the animator, name and three stat bars for one character and records it as the one
	/// on screen. Every caller stores the same number in nroPersonajeSeleccionado first, and the
	/// colour choice below relies on that, because it reads the stored pref rather than the
	/// parameter.
	/// </summary>
	public void CargarDatosPersonaje(int iNroPersonaje){
		iNroUltimoPersonajeSeleccionado = iNroPersonaje;
		oPersonajeSeleccionado.GetComponent<Animator>().SetInteger("nroPersonaje",iNroPersonaje);
		oPersonajeSeleccionado.GetComponent<Animator>().SetTrigger("cambiar");
		txtNombrePersonaje.text = cdp.DevuelveNombrePersonaje(iNroPersonaje);
		// The true argument is passed to both speed and weight lookups, and the returned values go
		// straight into the sliders' 0 to 1 range.
		barraVelocidad.value = cdp.DevuelveVelocidadPersonaje(iNroPersonaje,true);
		barraPeso.value = cdp.DevuelvePesoPersonaje(iNroPersonaje,true);
		// Energy is on a 0 to 100 scale. For example, 60 fills the bar to 0.6 and the label reads
		// 60/100.
		barraEnergia.value = cdp.DevuelveEnergiaPersonaje(iNroPersonaje)/100f;
		barraEnergia.transform.Find("txtEnergia").GetComponent<UILabel>().text = cdp.DevuelveEnergiaPersonaje(iNroPersonaje).ToString()+"/100";
		// Above 40 is green, 21 to 40 is orange, and 20 or less is red. For example, energy 35
		// fails the first test and passes the second, giving orange.
		if(cdp.DevuelveEnergiaPersonaje(PlayerPrefs.GetInt("nroPersonajeSeleccionado"))>40){
			barraEnergia.transform.Find("Overlay").GetComponent<UISprite>().color = cVerde;
		}
		else if(cdp.DevuelveEnergiaPersonaje(PlayerPrefs.GetInt("nroPersonajeSeleccionado"))>20){
			barraEnergia.transform.Find("Overlay").GetComponent<UISprite>().color = cNaranja;
		}
		else{
			barraEnergia.transform.Find("Overlay").GetComponent<UISprite>().color = cRojo;
		}
	}
	/// <summary>
	/// Steps forward through the unlocked character list, wrapping from the last entry to the
	/// first. For example, with the list 3, 8, 5 and 5 on screen, the loop finds index 2, which has
	/// no next entry, so it picks 3.
	/// </summary>
	public void PersonajeSiguiente(){
		int iNroPersonajeNuevo = 8;
		string[] oPersonajesDesbloqueados = cdp.DevuelvePersonajesDesbloqueados();
		// Each entry is parsed as an integer, so the list must hold numeric strings. If the
		// character on screen is not in the list, no branch fires and character 8 is chosen.
		for(int i=0; i<oPersonajesDesbloqueados.Length;i++){
			if(int.Parse(oPersonajesDesbloqueados[i])==iNroUltimoPersonajeSeleccionado){
				if(i+1<oPersonajesDesbloqueados.Length){
					iNroPersonajeNuevo = int.Parse(oPersonajesDesbloqueados[i+1]);
					break;
				}
				else{
					iNroPersonajeNuevo = int.Parse(oPersonajesDesbloqueados[0]);
					break;
				}
			}
		}
		// Writing the pref before CargarDatosPersonaje matters, because that method colours the
		// energy bar from the stored character.
		PlayerPrefs.SetInt("nroPersonajeSeleccionado",iNroPersonajeNuevo);
		iNroUltimoPersonajeSeleccionado = iNroPersonajeNuevo;
		CargarDatosPersonaje(iNroPersonajeNuevo);
		AudioManager.PlaySoundButton();
	}
	/// <summary>
	/// Mirror of PersonajeSiguiente that steps backward and wraps from the first entry to the last.
	/// For example, with the list 3, 8, 5 and 3 on screen, it picks 5. An unknown current character
	/// again falls back to 8.
	/// </summary>
	public void PersonajeAnterior(){
		int iNroPersonajeNuevo = 8;
		string[] oPersonajesDesbloqueados = cdp.DevuelvePersonajesDesbloqueados();
		for(int i=0; i<oPersonajesDesbloqueados.Length;i++){
			if(int.Parse(oPersonajesDesbloqueados[i])==iNroUltimoPersonajeSeleccionado){
				if(i-1>=0){
					iNroPersonajeNuevo = int.Parse(oPersonajesDesbloqueados[i-1]);
					break;
				}
				else{
					iNroPersonajeNuevo = int.Parse(oPersonajesDesbloqueados[oPersonajesDesbloqueados.Length-1]);
					break;
				}
			}
		}
		PlayerPrefs.SetInt("nroPersonajeSeleccionado",iNroPersonajeNuevo);
		iNroUltimoPersonajeSeleccionado = iNroPersonajeNuevo;
		CargarDatosPersonaje(iNroPersonajeNuevo);
		AudioManager.PlaySoundButton();
	}
	/// <summary>
	/// Cycles stages from 1 to cdp.iEscenarioMaximo and back to 1. For example, with a maximum of
	/// 3, stage 3 goes to 1 and stage 2 goes to 3.
	/// </summary>
	public void EscenarioSiguiente(){
		int iEscenario = PlayerPrefs.GetInt("escenarioSeleccionado");
		int iEscenarioNuevo = iEscenario;
		if(iEscenario+1>cdp.iEscenarioMaximo){
			iEscenarioNuevo = 1;
		}
		else{
			iEscenarioNuevo = iEscenarioNuevo + 1;
		}
		CargarEscenario(iEscenarioNuevo);
	}
	/// <summary>
	/// Cycles backward, so stage 1 wraps to cdp.iEscenarioMaximo.
	/// </summary>
	public void EscenarioAnterior(){
		int iEscenario = PlayerPrefs.GetInt("escenarioSeleccionado");
		int iEscenarioNuevo = iEscenario;
		if(iEscenario-1<1){
			iEscenarioNuevo = cdp.iEscenarioMaximo;
		}
		else{
			iEscenarioNuevo = iEscenarioNuevo - 1;
		}
		CargarEscenario(iEscenarioNuevo);
	}
	/// <summary>
	/// Stores the stage first, so the title and CargarNivelesDesbloqueados can both read it back
	/// from PlayerPrefs.
	/// </summary>
	public void CargarEscenario(int iNroEscenarioNuevo){
		PlayerPrefs.SetInt("escenarioSeleccionado",iNroEscenarioNuevo);
		// The thumbnail is loaded by the path Escenarios/EscenariosMini-N under Resources. If no
		// such sprite exists, Resources.Load returns null and the thumbnail is cleared.
		oEscenarioSeleccionado.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Escenarios/EscenariosMini-"+iNroEscenarioNuevo.ToString());
		// Only the exact value EN selects English. Any other or missing idioma value shows
		// Spanish.
		if(PlayerPrefs.GetString("idioma")=="EN"){
			oEscenarioSeleccionado.transform.Find("txtEscenario").GetComponent<UILabel>().text = "Stage "+PlayerPrefs.GetInt("escenarioSeleccionado").ToString();
		}
		else{
			oEscenarioSeleccionado.transform.Find("txtEscenario").GetComponent<UILabel>().text = "Escenario "+PlayerPrefs.GetInt("escenarioSeleccionado").ToString();
		}
		CargarNivelesDesbloqueados(iNroEscenarioNuevo);
	}
	/// <summary>
	/// Redraws the 16 level buttons of the current stage, using the stage stored in
	/// escenarioSeleccionado rather than the argument. Levels are numbered globally, 16 per stage,
	/// so stage 2 covers levels 17 to 32.
	/// </summary>
	public void CargarNivelesDesbloqueados(int iNroEscenario){
		int iNroMaximoNiveles = 16*(PlayerPrefs.GetInt("escenarioSeleccionado")-1);
		int iNroNivel = 0;
		GameObject oGridNiveles = oPanelNiveles.transform.Find("Scroll View").transform.Find("Grid").gameObject;
		
		for(int i=1;i<=16;i++){
				// Slot i maps to global level i plus the stage offset. On stage 2, slot 5 is level
				// 21 and shows as open only when nivelDesbloqueado is at least 21.
				iNroNivel = i + iNroMaximoNiveles;
				if(iNroNivel <= PlayerPrefs.GetInt("nivelDesbloqueado")){
					oGridNiveles.transform.Find("Nivel_"+i).transform.Find("imgNivel").GetComponent<UI2DSprite>().sprite2D = imgNivelDesbloqueado;
					// The label shows the slot number 1 to 16, not the global level number.
					oGridNiveles.transform.Find("Nivel_"+i).transform.Find("Label").GetComponent<UILabel>().text = i.ToString();
					// Stars are keyed by global level. A stored value of 2 lights star1 and star2
					// and hides star3, and a missing key reads as 0 and lights none.
					oGridNiveles.transform.Find("Nivel_"+i).transform.Find("star1").gameObject.SetActive((PlayerPrefs.GetInt("estrellasNivel"+iNroNivel) >= 1) ? true : false);
					oGridNiveles.transform.Find("Nivel_"+i).transform.Find("star2").gameObject.SetActive((PlayerPrefs.GetInt("estrellasNivel"+iNroNivel) >= 2) ? true : false);
					oGridNiveles.transform.Find("Nivel_"+i).transform.Find("star3").gameObject.SetActive((PlayerPrefs.GetInt("estrellasNivel"+iNroNivel) >= 3) ? true : false);
				}
				else{
					oGridNiveles.transform.Find("Nivel_"+i).transform.Find("imgNivel").GetComponent<UI2DSprite>().sprite2D = imgNivelBloqueado;
					oGridNiveles.transform.Find("Nivel_"+i).transform.Find("Label").GetComponent<UILabel>().text = string.Empty;
					oGridNiveles.transform.Find("Nivel_"+i).transform.Find("star1").gameObject.SetActive(false);
					oGridNiveles.transform.Find("Nivel_"+i).transform.Find("star2").gameObject.SetActive(false);
					oGridNiveles.transform.Find("Nivel_"+i).transform.Find("star3").gameObject.SetActive(false);
				}
		}
	}
	/// <summary>
	/// The button name must look like Nivel_N. The number after the underscore is the slot, and the
	/// stage offset turns it into a global level number to compare with nivelDesbloqueado.
	/// </summary>
	public void SeleccionarNivel(GameObject oNivel){
		GameObject.Find("Sonido1").GetComponent<AudioSource>().Play();
		int iNroMaximoNiveles = 16*(PlayerPrefs.GetInt("escenarioSeleccionado")-1);
		int iNrNivel = int.Parse(oNivel.name.Split('_')[1]) + iNroMaximoNiveles;
		if(iNrNivel <= PlayerPrefs.GetInt("nivelDesbloqueado")){
			// A bird with exactly 0 stored energy cannot play. In that case the player may be
			// granted extra food tries through ValidarObsequiarIntentos.
			if(PlayerPrefs.GetInt("energiaPersonaje"+PlayerPrefs.GetInt("nroPersonajeSeleccionado")) == 0){
				if(PlayerPrefs.GetString("idioma")=="EN"){
					Mensajes.MostrarMensaje("Your bird has no energy to fly, Feed it!","B");
				}
				else{
					Mensajes.MostrarMensaje("Tu ave no tiene energía para volar. !Aliméntala!!","B");
				}
				ValidarObsequiarIntentos();
			}
			else if(int.Parse(oNivel.name.Split('_')[1]) == 16 && PlayerPrefs.GetInt("escenarioSeleccionado") == cdp.iEscenarioMaximo && PlayerPrefs.GetInt("nroPersonajeSeleccionado") != 8){
				if(PlayerPrefs.GetString("idioma")=="EN"){
					Mensajes.MostrarMensaje("Your have to use 'Pepe' to play this level!","B");
				}
				else{
					Mensajes.MostrarMensaje("¡Tienes que usar a 'Pepe' para jugar este nivel!","B");
				}		
			}
			else{
				// The slot number 1 to 16 is stored here, not the global level. The game scene
				// receives the stage separately through escenarioSeleccionado.
				PlayerPrefs.SetInt("nivelSeleccionado",int.Parse(oNivel.name.Split('_')[1]));
				SceneManager.LoadScene("GameLvl_1");
			}
		}
		else if(PlayerPrefs.GetInt("nivelDesbloqueado")+1 <= 16*cdp.iEscenarioMaximo){
			GameObject oPanel = GameObject.Find("PanelesEmergentes").transform.Find("pnlComprarNivel").gameObject;
			oPanel.SetActive(true);
			// The last level of each stage costs 10 gems and the others cost 5. For example,
			// nivelDesbloqueado 31 makes level 32 next, and 32 % 16 is 0, so the price is 10.
			if((PlayerPrefs.GetInt("nivelDesbloqueado")+1) % 16 == 0){
				oPanel.transform.Find("ContenidoMensaje").transform.Find("btnDesbloquear").transform.Find("txtMontoDesbloqueo").GetComponent<UILabel>().text = "10";
			}
			else{
				oPanel.transform.Find("ContenidoMensaje").transform.Find("btnDesbloquear").transform.Find("txtMontoDesbloqueo").GetComponent<UILabel>().text = "5";
			}
		}
	}
	public void OcultarPanelComprarNivel(){
		GameObject oPanel = GameObject.Find("PanelesEmergentes").transform.Find("pnlComprarNivel").gameObject;
		oPanel.SetActive(false);
	}
	/// <summary>
	/// Buys one more unlocked level. It must follow SeleccionarNivel, because the price is read
	/// back from the label that method wrote into the popup.
	/// </summary>
	public void DesbloquearNivelSiguiente(){
		GameObject oPanel = GameObject.Find("PanelesEmergentes").transform.Find("pnlComprarNivel").gameObject;
		int iMonto = int.Parse(oPanel.transform.Find("ContenidoMensaje").transform.Find("btnDesbloquear").transform.Find("txtMontoDesbloqueo").GetComponent<UILabel>().text);
		// The balance must cover the full price. With 7 gems and a price of 10, the difference is
		// negative and nothing is bought.
		if(PlayerPrefs.GetInt("iGemasRecogidas") - iMonto >= 0){
			PlayerPrefs.SetInt("iGemasRecogidas",PlayerPrefs.GetInt("iGemasRecogidas") - iMonto);
			PlayerPrefs.SetInt("nivelDesbloqueado",PlayerPrefs.GetInt("nivelDesbloqueado")+1);
			// The purchase is written to disk immediately with Save.
			PlayerPrefs.Save();
			Mensajes.MostrarMensajeCompraCorrecta();
			AudioManager.PlaySoundComprar();
			CargarNivelesDesbloqueados(PlayerPrefs.GetInt("escenarioSeleccionado"));
		}
		else{
			Mensajes.MostrarMensajeFaltaGemas();
		}
		// The popup closes whether or not the purchase succeeded.
		oPanel.SetActive(false);
	}
	/// <summary>
	/// Tops the selected bird's energy up toward 100 from the food counter, spending only what is
	/// needed. The iCantidad argument is not read.
	/// </summary>
	public void Alimentar(int iCantidad){
		int iNroPersonaje = PlayerPrefs.GetInt("nroPersonajeSeleccionado");
		int iCantidadComidaAveActual = PlayerPrefs.GetInt("iComidasRecogidas");
		float fCantActualEnergia = cdp.DevuelveEnergiaPersonaje(iNroPersonaje);
		// This is the energy missing to reach 100. The energy is turned into text and parsed as an
		// integer, so it must be a whole number.
		int iCantidadPorAlimentar = 100 - int.Parse(fCantActualEnergia.ToString());
		// A full bird costs nothing and only shows a notice.
		if(iCantidadPorAlimentar==0){
			AudioManager.PlaySoundButton();
			if(PlayerPrefs.GetString("idioma")=="EN"){
				Mensajes.MostrarMensaje("Your bird is well fed","A");
			}
			else{
				Mensajes.MostrarMensaje("Tu ave está bien alimentada","A");
			}
		}
		else if(iCantidadComidaAveActual < iCantidadPorAlimentar){
			if(iCantidadComidaAveActual>0){
				PlayerPrefs.SetInt("energiaPersonaje"+iNroPersonaje,PlayerPrefs.GetInt("energiaPersonaje"+iNroPersonaje) + iCantidadComidaAveActual);
				PlayerPrefs.SetInt("iComidasRecogidas",PlayerPrefs.GetInt("iComidasRecogidas") - iCantidadComidaAveActual);
				if(PlayerPrefs.GetString("idioma")=="EN"){
					Mensajes.MostrarMensaje("Your bird recovered energy ("+iCantidadComidaAveActual.ToString()+")","A");
				}
				else{
					Mensajes.MostrarMensaje("Tu ave recuperó energía ("+iCantidadComidaAveActual.ToString()+")","A");
				}				
				CargarDatosPersonaje(iNroPersonaje);
				AudioManager.PlaySoundAlimentar();
			}
			else{
				if(PlayerPrefs.GetString("idioma")=="EN"){
					Mensajes.MostrarMensaje("You don´t have food to fed","B");
				}
				else{
					Mensajes.MostrarMensaje("No tienes comida para alimentar","B");
				}
				// With no food at all, the shop panel is opened.
				MostrarPanelTienda();
			}	
			AudioManager.PlaySoundButton();			
		}
		else{
			// With enough food, only the missing amount is spent. For example, energy 70 and 50
			// food give energy 100 and leave 20 food.
			PlayerPrefs.SetInt("energiaPersonaje"+iNroPersonaje,PlayerPrefs.GetInt("energiaPersonaje"+iNroPersonaje) + iCantidadPorAlimentar);
			PlayerPrefs.SetInt("iComidasRecogidas",PlayerPrefs.GetInt("iComidasRecogidas") - iCantidadPorAlimentar);
			if(PlayerPrefs.GetString("idioma")=="EN"){
				Mensajes.MostrarMensaje("Your bird recovered energy ("+iCantidadPorAlimentar.ToString()+")","A");
			}
			else{
				Mensajes.MostrarMensaje("Tu ave recuperó energía ("+iCantidadPorAlimentar.ToString()+")","A");
			}
			
			CargarDatosPersonaje(iNroPersonaje);
			AudioManager.PlaySoundAlimentar();
		}
	}
	/// <summary>
	/// Gets food through a rewarded ad. When there is no connection it only shows a notice. When an
	/// ad is ready, the reward is handled by HandleShowResult. Otherwise a low-balance player is
	/// compensated with food tries instead.
	/// </summary>
	public void ObtenerComidaxAnuncio(){
		if(Application.internetReachability == NetworkReachability.NotReachable){
			if(PlayerPrefs.GetString("idioma")=="EN"){
				Mensajes.MostrarMensaje("You are not connected to the internet!","B");
			}
			else{
				Mensajes.MostrarMensaje("!No estás conectado a internet!","B");
			}
		}
		else if(Advertisement.IsReady("rewardedVideo")){
			// HandleShowResult is called back once the ad ends, whether it was finished, skipped
			// or failed.
			var options = new ShowOptions { resultCallback = HandleShowResult };
			Advertisement.Show("rewardedVideo", options);
		}
		else{
			// Compensation applies only when food is under 20 and coins are under 15.
			if(PlayerPrefs.GetInt("iComidasRecogidas")<20 && PlayerPrefs.GetInt("iMonedasRecogidas")<15){
				// A player with no tries left gets 4, and one with tries left gets 2. For example,
				// 0 tries becomes 4, and 3 tries becomes 5.
				if(PlayerPrefs.GetInt("iNroIntentosDiarios"+iDiaActualGlobal)<=0){
					if(PlayerPrefs.GetString("idioma")=="EN"){
						Mensajes.MostrarMensaje("Ad is not ready... Here are tries to get food: (+4)!","B");
					}
					else{
						Mensajes.MostrarMensaje("El anuncio no está listo... Acá tienes intento para obtener comida: (+4)","B");
					}
					PlayerPrefs.SetInt("iNroIntentosDiarios"+iDiaActualGlobal,PlayerPrefs.GetInt("iNroIntentosDiarios"+iDiaActualGlobal)+4);
				}
				else{
					if(PlayerPrefs.GetString("idioma")=="EN"){
						Mensajes.MostrarMensaje("Ad is not ready... Here are tries to get food: (+2)!","B");
					}
					else{
						Mensajes.MostrarMensaje("El anuncio no está listo... Acá tienes intentos para obtener comida: (+2)","B");
					}
					PlayerPrefs.SetInt("iNroIntentosDiarios"+iDiaActualGlobal,PlayerPrefs.GetInt("iNroIntentosDiarios"+iDiaActualGlobal)+2);
				}
			}
			else{
				if(PlayerPrefs.GetString("idioma")=="EN"){
					Mensajes.MostrarMensaje("Ad is not ready... Check you internet conexion and restart the app","B");
				}
				else{
					Mensajes.MostrarMensaje("El anuncio no está listo... Revisa tu conexión a internet y reinicia el juego","B");
				}
			}
		}	
	}
	/// <summary>
	/// Only a finished ad pays out. Skipped and failed ads just show a message.
	/// </summary>
	void HandleShowResult(ShowResult result)
        {
            switch (result)
            {
                case ShowResult.Finished:
                    Debug.Log("The ad was successfully shown.");
                    // The reward is 30 food, granted through the data helper rather than written
                    // directly.
                    cdp.IncrementarComida(30);
					int iDiaActual = System.DateTime.Now.DayOfYear;
					int iAnioActual = System.DateTime.Now.Year;
					// The daily mission key is built from the day of the year followed by the
					// year, with no separator. A missing key reads as an empty string and skips
					// mission progress.
					string sMisionDiaria = PlayerPrefs.GetString("misionDiaria"+iDiaActual+""+iAnioActual);
					if(sMisionDiaria!=string.Empty){
						Mision oMisionDiaria = new Mision();
						oMisionDiaria = oMisionDiaria.GetMisionFromString(sMisionDiaria);
						// Only a daily mission with code DAM1 counts watched ads. It gains one
						// step per finished ad and is marked complete once the required count is
						// reached.
						if(oMisionDiaria.sCodigo=="DAM1"){
							oMisionDiaria.iValorCumplimientoActual++;
							if(oMisionDiaria.iValorCumplimientoActual>=oMisionDiaria.iValorCumplimientoRequerido){
								oMisionDiaria.bCompleto=1;
							}
							PlayerPrefs.SetString("misionDiaria"+iDiaActual+""+iAnioActual,oMisionDiaria.ToString());
							// Setting this shared static flag marks the stored missions as
							// changed.
							GestionMisiones.bRecargarMisiones = true;
						}
					}
					// The blocking message is shown after every finished ad, and
					// OcultarMensajeBloqueo hides it again.
					MostrarMensajeBloqueo();
					break;
                case ShowResult.Skipped:
                    if(PlayerPrefs.GetString("idioma")=="EN"){
						Mensajes.MostrarMensaje("You have to see the whole ad to get the food","B");
					}
					else{
						Mensajes.MostrarMensaje("Tienes que ver el anuncio completo para obtener la comida","B");
					}
                    break;
                case ShowResult.Failed:
                    if(PlayerPrefs.GetString("idioma")=="EN"){
						Mensajes.MostrarMensaje("It looks like the ad could not be seen. Please try again later.","B");
					}
					else{
						Mensajes.MostrarMensaje("Parece que no se pudo ver el anuncio. Inténtalo más tarde.","B");
					}
                    break;
            }
        }
	/// <summary>
	/// Application.Quit has no effect inside the Unity editor.
	/// </summary>
	public void Salir(){
		Application.Quit();
	}
	/// <summary>
	/// Grants extra food tries only to a player who is out of resources on every front.
	/// </summary>
	public void ValidarObsequiarIntentos(){
		int iEnergiaActual = 0;
		//por si no tiene suficiente comida perder un intento para obtener comida y otro intento para jugar, le regalamos intentos para obtener comida.
		for(int i = 1;i<cdp.iPersonajeMaximo;i++){
			if (cdp.IsPersonajeDesbloqueado(i.ToString())){
				iEnergiaActual = iEnergiaActual + (int)cdp.DevuelveEnergiaPersonaje(i);
			}
		}
		Debug.Log("energia:"+iEnergiaActual);
		
		// All four conditions must hold: food under 25, coins under 50, total energy under 100,
		// and the selected bird at 20 energy or less.
		if(PlayerPrefs.GetInt("iComidasRecogidas")<25 && PlayerPrefs.GetInt("iMonedasRecogidas")<50
		 && iEnergiaActual<100
		 && PlayerPrefs.GetInt("energiaPersonaje"+PlayerPrefs.GetInt("nroPersonajeSeleccionado"))<=20){
			// The grant is 4 when no tries are left, and 1 when tries are between 1 and 3. For
			// example, 3 tries becomes 4. At 4 or more tries nothing is granted, so repeated calls
			// stop adding once the count reaches 4.
			if(PlayerPrefs.GetInt("iNroIntentosDiarios"+iDiaActualGlobal)<=0){
				Mensajes.MostrarMensaje("Recibiste intentos para obtener comida: (+4)","B");
				PlayerPrefs.SetInt("iNroIntentosDiarios"+iDiaActualGlobal,PlayerPrefs.GetInt("iNroIntentosDiarios"+iDiaActualGlobal)+4);
			}
			else if(PlayerPrefs.GetInt("iNroIntentosDiarios"+iDiaActualGlobal)<4){
				Mensajes.MostrarMensaje("Recibiste intentos para obtener comida: (+1)","B");
				PlayerPrefs.SetInt("iNroIntentosDiarios"+iDiaActualGlobal,PlayerPrefs.GetInt("iNroIntentosDiarios"+iDiaActualGlobal)+1);
			}
		}
	}
	/// <summary>
	/// Starts play at the furthest unlocked point, using the stage and level returned by the data
	/// helper, instead of the level grid. It applies the same zero-energy and final-level character
	/// checks as SeleccionarNivel.
	/// </summary>
	public void Iniciar(){
		if(PlayerPrefs.GetInt("energiaPersonaje"+PlayerPrefs.GetInt("nroPersonajeSeleccionado")) == 0){
			if(PlayerPrefs.GetString("idioma")=="EN"){
				Mensajes.MostrarMensaje("Your bird has no energy to fly, Feed it!","B");
			}
			else{
				Mensajes.MostrarMensaje("Tu ave no tiene energía para volar. !Aliméntala!!","B");
			}
			ValidarObsequiarIntentos();
		}
		else if(cdp.DevuelveEscenarioDesbloqueado() == cdp.iEscenarioMaximo && cdp.DevuelveNivelDesbloqueado16() == 16 && PlayerPrefs.GetInt("nroPersonajeSeleccionado") != 8){
			if(PlayerPrefs.GetString("idioma")=="EN"){
				Mensajes.MostrarMensaje("Your have to use 'Pepe' to play this level!","B");
			}
			else{
				Mensajes.MostrarMensaje("¡Tienes que usar a 'Pepe' para jugar este nivel!","B");
			}		
		}
		else{
			// Both prefs are overwritten before loading, so the stage previously shown on this
			// screen is replaced.
			PlayerPrefs.SetInt("escenarioSeleccionado",cdp.DevuelveEscenarioDesbloqueado());
			PlayerPrefs.SetInt("nivelSeleccionado",cdp.DevuelveNivelDesbloqueado16());
			SceneManager.LoadScene("GameLvl_1");
		}
	}
	/// <summary>
	/// Leaves for the food minigame scene, with no tries or energy checks here.
	/// </summary>
	public void IniciarJuegoComida(){
		SceneManager.LoadScene("JuegoComida");
	}
	public void Regresar(){
		SceneManager.LoadScene("Inicio");
	}
	/// <summary>
	/// Trades 10 coins for 20 food. A balance of exactly 10 is enough.
	/// </summary>
	public void CompraComida_20(){
		if(PlayerPrefs.GetInt("iMonedasRecogidas")>=10){
			PlayerPrefs.SetInt("iComidasRecogidas",PlayerPrefs.GetInt("iComidasRecogidas")+20);
			PlayerPrefs.SetInt("iMonedasRecogidas",PlayerPrefs.GetInt("iMonedasRecogidas")-10);
			AudioManager.PlaySoundComprar();
			Mensajes.MostrarMensajeCompraCorrecta();
		}
		else{
			AudioManager.PlaySoundButton();
			Mensajes.MostrarMensajeFaltaMonedas();
		}
	}
	/// <summary>
	/// Trades 1 gem for 20 food.
	/// </summary>
	public void CompraComidaGemas_20(){
		if(PlayerPrefs.GetInt("iGemasRecogidas")>=1){
			PlayerPrefs.SetInt("iComidasRecogidas",PlayerPrefs.GetInt("iComidasRecogidas")+20);
			PlayerPrefs.SetInt("iGemasRecogidas",PlayerPrefs.GetInt("iGemasRecogidas")-1);
			AudioManager.PlaySoundComprar();
			Mensajes.MostrarMensajeCompraCorrecta();
		}
		else{
			AudioManager.PlaySoundButton();
			Mensajes.MostrarMensajeFaltaGemas();
		}
	}
	/// <summary>
	/// Trades 1 gem for 50 food, with the same single-gem balance check as CompraComidaGemas_20.
	/// </summary>
	public void CompraComidaGemas_50(){
		if(PlayerPrefs.GetInt("iGemasRecogidas")>=1){
			PlayerPrefs.SetInt("iComidasRecogidas",PlayerPrefs.GetInt("iComidasRecogidas")+50);
			PlayerPrefs.SetInt("iGemasRecogidas",PlayerPrefs.GetInt("iGemasRecogidas")-1);
			AudioManager.PlaySoundComprar();
			Mensajes.MostrarMensajeCompraCorrecta();
		}
		else{
			AudioManager.PlaySoundButton();
			Mensajes.MostrarMensajeFaltaGemas();
		}
	}
	/// <summary>
	/// Buys an extra starting life for 10 coins and places it in the first empty power-up slot.
	/// Coins are only spent once a slot is found.
	/// </summary>
	public void CompraVidaExtra(){
		if(PlayerPrefs.GetInt("iMonedasRecogidas")>=10){
			// Starting lives are capped at 3. Since Start seeds 1, at most two lives can be
			// bought. A stored value of 3 would make 4 and is rejected.
			if(PlayerPrefs.GetInt("nroVidasIniciales")+1<=3){
				bool bGuardarMejora = true;
				// Slot 1 is tried before slot 2. The slot's image is set immediately so the screen
				// matches without calling CargarMejorasImagenes.
				if(PlayerPrefs.GetString("mejora1")==string.Empty){
					PlayerPrefs.SetString("mejora1","vidaExtra");
					oMejora1.transform.Find("imgMejora").GetComponent<UI2DSprite>().sprite2D = imgMejoraVida;
				}
				else if(PlayerPrefs.GetString("mejora2")==string.Empty){
					PlayerPrefs.SetString("mejora2","vidaExtra");
					oMejora2.transform.Find("imgMejora").GetComponent<UI2DSprite>().sprite2D = imgMejoraVida;
				}
				else{
					bGuardarMejora = false;
				}
				// Mission progress and the life count change only when a slot was actually filled.
				if(bGuardarMejora){
					PlayerPrefs.SetInt("nroVidasIniciales",PlayerPrefs.GetInt("nroVidasIniciales")+1);
					PlayerPrefs.SetInt("iMonedasRecogidas",PlayerPrefs.GetInt("iMonedasRecogidas")-10);
					ProcesarMisionesVida();
					Mensajes.MostrarMensajeCompraCorrecta();
					AudioManager.PlaySoundComprar();
				}
				else{
					AudioManager.PlaySoundButton();
					if(PlayerPrefs.GetString("idioma")=="EN"){
						Mensajes.MostrarMensaje("There isn't space for another power-up!","B");
					}
					else{
						Mensajes.MostrarMensaje("¡No hay espacio para otro potenciador!","B");
					}
				}
			}
			else{
				AudioManager.PlaySoundButton();
				if(PlayerPrefs.GetString("idioma")=="EN"){
					Mensajes.MostrarMensaje("You already bought the maximum of extra lifes!","B");
				}
				else{
					Mensajes.MostrarMensaje("¡Ya compraste el máximo de vidas!","B");
				}
			}
		}
		else{
			Mensajes.MostrarMensajeFaltaMonedas();
		}
	}
	/// <summary>
	/// Buys a shield for 25 coins using the same first-empty-slot rule as CompraVidaExtra. Shields
	/// have no cap beyond the two slots.
	/// </summary>
	public void ComprarEscudo(){
		if(PlayerPrefs.GetInt("iMonedasRecogidas")>=25){
			bool bGuardarMejora = true;
			if(PlayerPrefs.GetString("mejora1")==string.Empty){
				PlayerPrefs.SetString("mejora1","escudo");
				oMejora1.transform.Find("imgMejora").GetComponent<UI2DSprite>().sprite2D = imgMejoraEscudo;
			}
			else if(PlayerPrefs.GetString("mejora2")==string.Empty){
				PlayerPrefs.SetString("mejora2","escudo");
				oMejora2.transform.Find("imgMejora").GetComponent<UI2DSprite>().sprite2D = imgMejoraEscudo;
			}
			else{
				bGuardarMejora = false;
			}
			if(bGuardarMejora){
				PlayerPrefs.SetInt("iMonedasRecogidas",PlayerPrefs.GetInt("iMonedasRecogidas")-25);
				ProcesarMisionesEscudo();
				Mensajes.MostrarMensajeCompraCorrecta();
				AudioManager.PlaySoundComprar();
			}
			else{
				AudioManager.PlaySoundButton();
				if(PlayerPrefs.GetString("idioma")=="EN"){
					Mensajes.MostrarMensaje("There isn't space for another power-up!","B");
				}
				else{
					Mensajes.MostrarMensaje("¡No hay espacio para otro potenciador!","B");
				}
			}
		}
		else{
			Mensajes.MostrarMensajeFaltaMonedas();
		}
	}
	/// <summary>
	/// Advances the permanent mission with code PTC1 after a life purchase.
	/// misionesActualesPermanentes holds comma-separated codes, and each one names its own
	/// misionPermanente key. Missions whose stored string is empty are skipped.
	/// </summary>
	private void ProcesarMisionesVida(){
		string[] sCodigosMisionesActuales = PlayerPrefs.GetString("misionesActualesPermanentes").Split(',');
		for(int i=0;i<sCodigosMisionesActuales.Length;i++){
			string sMisionPermanente = PlayerPrefs.GetString("misionPermanente"+sCodigosMisionesActuales[i]);
			if(sMisionPermanente != string.Empty){
				Mision oMision = new Mision();
				oMision = oMision.GetMisionFromString(sMisionPermanente);
				if(oMision.sCodigo=="PTC1"){
					oMision.iValorCumplimientoActual++;
					if(oMision.iValorCumplimientoActual>=oMision.iValorCumplimientoRequerido){
						// The completion notice appears only when the mission moves from
						// incomplete to complete. Later purchases keep counting without repeating
						// it.
						if(oMision.bCompleto==0){
							Mensajes.MostrarMensajeMisionCompleta();
						}
						oMision.bCompleto=1;
					}
					PlayerPrefs.SetString("misionPermanente"+sCodigosMisionesActuales[i],oMision.ToString());
					GestionMisiones.bRecargarMisiones = true;
				}
			}
		}
	}
	/// <summary>
	/// Same flow as ProcesarMisionesVida, but it advances the mission with code PTC2 after a shield
	/// purchase.
	/// </summary>
	private void ProcesarMisionesEscudo(){
		string[] sCodigosMisionesActuales = PlayerPrefs.GetString("misionesActualesPermanentes").Split(',');
		for(int i=0;i<sCodigosMisionesActuales.Length;i++){
			string sMisionPermanente = PlayerPrefs.GetString("misionPermanente"+sCodigosMisionesActuales[i]);
			if(sMisionPermanente != string.Empty){
				Mision oMision = new Mision();
				oMision = oMision.GetMisionFromString(sMisionPermanente);
				if(oMision.sCodigo=="PTC2"){
					oMision.iValorCumplimientoActual++;
					if(oMision.iValorCumplimientoActual>=oMision.iValorCumplimientoRequerido){
						if(oMision.bCompleto==0){
							Mensajes.MostrarMensajeMisionCompleta();
						}
						oMision.bCompleto=1;
					}
					PlayerPrefs.SetString("misionPermanente"+sCodigosMisionesActuales[i],oMision.ToString());
					GestionMisiones.bRecargarMisiones = true;
				}
			}
		}
	}
	/// <summary>
	/// Plays the AudioSource on the scene object named Sonido1, the same source used by
	/// SeleccionarNivel and MostrarPanel.
	/// </summary>
	public void PlaySoundButtom(){
		GameObject.Find("Sonido1").GetComponent<AudioSource>().Play();
	}
	/// <summary>
	/// Type A uses the oMensajeA banner, and any other value, including the default B, uses
	/// oMensajeB.
	/// </summary>
	public void MostrarMensaje(string sMensaje, string sTipo="B"){
		switch(sTipo){
			case "A":
				// If the banner is still in its show and hide animation, it is cancelled first so
				// the new text restarts the animation instead of being dropped.
				if(oMensajeA.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("MostrarOcultarMensaje")){
					oMensajeA.GetComponent<Animator>().SetTrigger("cancelarAnim");
                }
				oMensajeA.GetComponent<Animator>().SetTrigger("mostrar");
				oMensajeA.transform.Find("Label").GetComponent<UILabel>().text = sMensaje;
				break;
			default:
				if(oMensajeB.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("MostrarOcultarMensaje")){
					oMensajeB.GetComponent<Animator>().SetTrigger("cancelarAnim");
                }
				oMensajeB.GetComponent<Animator>().SetTrigger("mostrar");
				oMensajeB.transform.Find("Label").GetComponent<UILabel>().text = sMensaje;
				break;
		}
	}
	/// <summary>
	/// Activates the blocking message object. HandleShowResult calls this after a finished ad.
	/// </summary>
	public void MostrarMensajeBloqueo(){
		oMensajeBloqueo.SetActive(true);
	}
	public void OcultarMensajeBloqueo(){
		oMensajeBloqueo.SetActive(false);
	}
	public void MostrarPanelMisiones(){
		MostrarPanel(true,false,false,false,false,false);
	}
	public void MostrarPanelNiveles(){
		MostrarPanel(false,true,false,false,false,false);
	}
	public void MostrarPanelPotenciadores(){
		MostrarPanel(false,false,true,false,false,false);
	}
	public void MostrarPanelMejoras(){
		MostrarPanel(false,false,false,true,false,false);
	}
	public void MostrarPanelTienda(){
		MostrarPanel(false,false,false,false,true,false);
	}
	public void MostrarPanelPersonajes(){
		MostrarPanel(false,false,false,false,false,true);
	}
	/// <summary>
	/// Exactly one argument is true in every wrapper above. The animator of each panel gets its
	/// flag, so one panel shows while the rest are told to hide.
	/// </summary>
	public void MostrarPanel(bool misiones, bool niveles, bool potenciadores, bool mejoras, bool tienda, bool personajes){
		GameObject.Find("Sonido1").GetComponent<AudioSource>().Play();
		oPanelMisiones.GetComponent<Animator>().SetBool("mostrar",misiones);
		oPanelNiveles.GetComponent<Animator>().SetBool("mostrar",niveles);
		oPanelPotenciadores.GetComponent<Animator>().SetBool("mostrar",potenciadores);
		oPanelMejoras.GetComponent<Animator>().SetBool("mostrar",mejoras);
		oPanelTienda.GetComponent<Animator>().SetBool("mostrar",tienda);
		oPanelPersonajes.GetComponent<Animator>().SetBool("mostrar",personajes);
		// All tab buttons are first dimmed to half opacity, and then only the tab for the shown
		// panel is restored to full.
		oBtnMisiones.GetComponent<UI2DSprite>().alpha = 0.5f;
		oBtnNiveles.GetComponent<UI2DSprite>().alpha = 0.5f;
		oBtnPotenciadores.GetComponent<UI2DSprite>().alpha = 0.5f;
		oBtnMejoras.GetComponent<UI2DSprite>().alpha = 0.5f;
		oBtnTienda.GetComponent<UI2DSprite>().alpha = 0.5f;
		oBtnPersonajes.GetComponent<UI2DSprite>().alpha = 0.5f;
		
		if(misiones){
			oBtnMisiones.GetComponent<UI2DSprite>().alpha = 1;
		}
		if(niveles){
			oBtnNiveles.GetComponent<UI2DSprite>().alpha = 1;
		}
		if(potenciadores){
			oBtnPotenciadores.GetComponent<UI2DSprite>().alpha = 1;
		}
		if(mejoras){
			oBtnMejoras.GetComponent<UI2DSprite>().alpha = 1;
		}
		if(tienda){
			oBtnTienda.GetComponent<UI2DSprite>().alpha = 1;
		}
		if(personajes){
			oBtnPersonajes.GetComponent<UI2DSprite>().alpha = 1;
		}
	}
	/// <summary>
	/// Adds 500 coins and 500 gems without any cost. Update shows the new totals on the next frame.
	/// </summary>
	public void IncrementarMonedas(){
		PlayerPrefs.SetInt("iMonedasRecogidas", PlayerPrefs.GetInt("iMonedasRecogidas") + 500);
			PlayerPrefs.SetInt("iGemasRecogidas", PlayerPrefs.GetInt("iGemasRecogidas") + 500);
	}
}
