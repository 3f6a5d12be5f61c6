/*
 * Lets a player claim a mission reward from one UI row. It reads the mission's type, number,
 * progress, reward type and amount from child labels. If progress has reached the target, it
 * updates the stored mission in PlayerPrefs. Permanent missions are reset for another round and
 * daily missions are marked as claimed. It then removes the row, credits the reward counter and
 * shows a localized message on panel A; otherwise it shows a warning on panel B. Start must run
 * before any claim because MostrarMensaje uses the panels it caches.
 */
using UnityEngine;

public class BtnRecompensaMision : MonoBehaviour {

	private GameObject oMensajeA;
	private GameObject oMensajeB;
	private GameObject oMensajeBloqueo;

	// Use this for initialization
	void Start () {
		// Caches the popup panels under "PanelesEmergentes"; MostrarMensaje dereferences oMensajeA
		// and oMensajeB, so it fails if called before Start.
		oMensajeA = GameObject.Find("PanelesEmergentes").transform.Find("MensajeA").gameObject;
		oMensajeB = GameObject.Find("PanelesEmergentes").transform.Find("MensajeB").gameObject;
		oMensajeBloqueo = GameObject.Find("PanelesEmergentes").transform.Find("MensajeBloqueo").gameObject;
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void ObtenerRecompensa()
	{

		// The daily key concatenates day-of-year and year with no separator, so it changes every
		// day and each day has its own stored record.
		int iDiaSeleccionado = System.DateTime.Now.DayOfYear;
		int iAnioActual = System.DateTime.Now.Year;

		// int.Parse throws if the label text is not an integer, so the reward label must hold a
		// plain number.
		int iCantidadObtenida = int.Parse (transform.Find ("txtObtener").GetComponent<UILabel> ().text);
		string sAvanceMision = transform.Find ("txtAvance").GetComponent<UILabel> ().text;
		string sTipoRecompensa = transform.Find ("txtTipoRecompensa").GetComponent<UILabel> ().text;
		string sNroMision = transform.Find ("txtNroMision").GetComponent<UILabel> ().text;

		string sTipoMision = transform.Find ("txtTipoMision").GetComponent<UILabel> ().text;

		Mision m = new Mision ();

		string s = string.Empty;

		// Progress is read as "current/required"; "3/5" compares 3 >= 5, which is false, so the
		// warning branch runs. Text without a '/' throws an index error.
		if (int.Parse( sAvanceMision.Split ('/')[0] ) >= int.Parse( sAvanceMision.Split ('/')[1]) )
		{
			
			// A permanent mission is recycled rather than closed: claimed, progress and complete
			// are cleared so it can be earned again.
			if (sTipoMision == "P") {
				s = PlayerPrefs.GetString("misionPermanente" + sNroMision);
				m = m.GetMisionFromString(s);

				// PPC1 always returns to a target of 1, whatever it was before.
				if(m.sCodigo == "PPC1")
				{
					m.bReclamado = 0;
					m.iValorCumplimientoActual = 0;
					m.iValorCumplimientoRequerido = 1;
					m.bCompleto = 0;

					// Unity defers Destroy to the end of the frame, so the save and the reward
					// code below still run.
					Destroy(transform.parent.gameObject);
					PlayerPrefs.SetString("misionPermanente" + sNroMision, m.ToString());
				}
			
				else if (m.sCodigo == "PTC1") {
					// PTC1 and PTC2 step the same way: reward +1 capped at 100, target +5 capped
					// at 20, so a target of 18 becomes 23 and is clamped to 20.
					m.bReclamado = 0;
					m.iValorRecompensa = m.iValorRecompensa + 1;
					if(m.iValorRecompensa>100){
						m.iValorRecompensa = 100;
					}
					m.iValorCumplimientoActual = 0;
					m.iValorCumplimientoRequerido = m.iValorCumplimientoRequerido +5;
					if(m.iValorCumplimientoRequerido>20){
						m.iValorCumplimientoRequerido = 20;
					}
					m.bCompleto = 0;

					Destroy (transform.parent.gameObject);
					PlayerPrefs.SetString ("misionPermanente" + sNroMision, m.ToString ());
				} 
				else if (m.sCodigo == "PTC2") {
					m.bReclamado = 0;
					m.iValorRecompensa = m.iValorRecompensa + 1;
					if(m.iValorRecompensa>100){
						m.iValorRecompensa = 100;
					}
					m.iValorCumplimientoActual = 0;
					m.iValorCumplimientoRequerido = m.iValorCumplimientoRequerido +5;
					if(m.iValorCumplimientoRequerido>20){
						m.iValorCumplimientoRequerido = 20;
					}
					m.bCompleto = 0;

					Destroy (transform.parent.gameObject);
					PlayerPrefs.SetString ("misionPermanente" + sNroMision, m.ToString ());
				}
				else if (m.sCodigo == "PCG1") {
					m.bReclamado = 0;
					m.iValorCumplimientoActual = 0;
					m.bCompleto = 0;

					Destroy (transform.parent.gameObject);
					PlayerPrefs.SetString ("misionPermanente" + sNroMision, m.ToString ());
				}
				else {
					// Every other permanent code raises the target by 50 up to 700, so 680 becomes
					// 730 and is clamped to 700.
					m.bReclamado = 0;
					m.iValorCumplimientoActual = 0;
					m.iValorCumplimientoRequerido = m.iValorCumplimientoRequerido + 50;
					if(m.iValorCumplimientoRequerido>700){
						m.iValorCumplimientoRequerido = 700;
					}
					m.bCompleto = 0;

					Destroy (transform.parent.gameObject);
					PlayerPrefs.SetString ("misionPermanente" + sNroMision, m.ToString ());
				}
			}

			
			// A daily mission is not recycled; today's record is marked complete and claimed, so
			// it stays finished for the rest of the day.
			if (sTipoMision == "D") {
				s = PlayerPrefs.GetString("misionDiaria" + iDiaSeleccionado + "" + iAnioActual);
				m = m.GetMisionFromString(s);
				m.bCompleto=1;
				m.bReclamado=1;
				
				Destroy (transform.parent.gameObject);
				PlayerPrefs.SetString ("misionDiaria" + iDiaSeleccionado + "" + iAnioActual, m.ToString ());
			}
			
			// This is set for any completed claim, including a mission type that is neither "P"
			// nor "D".
			GestionMisiones.bRecargarMisiones = true;

			string sTipoRec = string.Empty;

			// An unknown reward type credits nothing and leaves sTipoRec empty, but the success
			// message below still shows the amount.
			switch (sTipoRecompensa)
			{
			case "gema":
				if (PlayerPrefs.GetString ("idioma") == "EN")
				{
					sTipoRec = "Gems";
				}
				else
				{
					sTipoRec = "Gemas";
				}
				PlayerPrefs.SetInt ("iGemasRecogidas", PlayerPrefs.GetInt ("iGemasRecogidas") + iCantidadObtenida);
				break;
			case "moneda":
				if (PlayerPrefs.GetString ("idioma") == "EN")
				{
					sTipoRec = "Coins";
				}
				else
				{
					sTipoRec = "Monedas";
				}
				PlayerPrefs.SetInt ("iMonedasRecogidas", PlayerPrefs.GetInt ("iMonedasRecogidas") + iCantidadObtenida);
				break;
			case "comida":
				if (PlayerPrefs.GetString ("idioma") == "EN")
				{
					sTipoRec = "Food";
				}
				else
				{
					sTipoRec = "Comida";
				}
				PlayerPrefs.SetInt ("iComidasRecogidas", PlayerPrefs.GetInt ("iComidasRecogidas") + iCantidadObtenida);
				break;
			default:
				break;
			}
		
			if (PlayerPrefs.GetString ("idioma") == "EN")
			{
				MostrarMensaje("You have obtain " + iCantidadObtenida + " " + sTipoRec + "", "A");
			}
			else
			{
				MostrarMensaje("Has obtenido " + iCantidadObtenida + " " + sTipoRec + "", "A");
			}
			AudioManager.PlaySoundRecompensa();
		}
		else {
			if (PlayerPrefs.GetString ("idioma") == "EN"){
				MostrarMensaje("You need to complete the mision!", "B");
			}
			else{
			MostrarMensaje("¡Necesitas completar la misión!", "B");
			}
			AudioManager.PlaySoundButton();
		}

	}

	/// <summary>
	/// Type "A" uses panel A and any other value uses panel B. If that panel is already in its
	/// "MostrarOcultarMensaje" state, "cancelarAnim" is fired before "mostrar".
	/// </summary>
	public void MostrarMensaje(string sMensaje, string sTipo = "B"){
		switch (sTipo) {
		case "A":
			AnimatorStateInfo stateInfo = oMensajeA.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
			if (stateInfo.IsName("MostrarOcultarMensaje"))
			{
				oMensajeA.GetComponent<Animator>().SetTrigger("cancelarAnim");
			}
			oMensajeA.GetComponent<Animator>().SetTrigger("mostrar");
			oMensajeA.transform.Find("Label").GetComponent<UILabel>().text = sMensaje;
			break;
		default:
			AnimatorStateInfo stateInfo2 = oMensajeB.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
			if (stateInfo2.IsName("MostrarOcultarMensaje"))
			{
				oMensajeB.GetComponent<Animator>().SetTrigger("cancelarAnim");
			}
			oMensajeB.GetComponent<Animator>().SetTrigger("mostrar");
			oMensajeB.transform.Find("Label").GetComponent<UILabel>().text = sMensaje;
			break;
		}
	}

}
