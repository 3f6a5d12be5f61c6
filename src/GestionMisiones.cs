/*
 * Builds the mission list screen from mission records kept in PlayerPrefs. On Start it seeds the
 * permanent missions and today's daily mission if they are not stored yet, then rebuilds the grid.
 * Other code can set the static bRecargarMisiones flag to have Update rebuild it again two seconds
 * later. Each record is one pipe-separated string that Mision.GetMisionFromString turns into a
 * Mision object, and the permanent records are listed by number in the comma-separated
 * misionesActualesPermanentes key. A rebuild clears the grid, adds one row per listed mission from
 * the daily or permanent prefab, and shows oImgCompleto when a listed mission is complete but
 * unclaimed.
 */
using UnityEngine;
using System.Collections;

public class GestionMisiones : MonoBehaviour
{
	/// <summary>
	/// Set to true from outside to request a rebuild; Update clears it before starting the delayed
	/// reload, so one request starts one coroutine, and Start clears it because a static value
	/// survives scene loads.
	/// </summary>
	public static bool bRecargarMisiones = false;
	/// <summary>
	/// Parent that new rows are first created under, before the grid takes them over.
	/// </summary>
	public GameObject oUIRoot;
	/// <summary>
	/// Grid whose children are destroyed and re-added on every rebuild.
	/// </summary>
	public GameObject oGridMisiones;
	/// <summary>
	/// Indicator shown when at least one listed mission is complete but not yet claimed.
	/// </summary>
	public GameObject oImgCompleto;
	/// <summary>
	/// Row prefab for the daily mission; like the permanent one it needs lblMensaje, a btnObtener
	/// child holding txtObtener, txtTipoRecompensa, txtNroMision, imgObtener and txtAvance, and an
	/// Animator with a completo bool.
	/// </summary>
	public GameObject oMisionDiaria;
	public GameObject oMisionPermanente;

    // Use this for initialization
    void Start()
    {
		bRecargarMisiones = false;
		InicializarMisiones ();
    }

    // Update is called once per frame
    void Update()
    {
		// Polled every frame, so a request made by any script is picked up on the next frame of
		// this component.
		if(bRecargarMisiones)
		{
			bRecargarMisiones = false;
			StartCoroutine(DelayCargarMisiones());
		}
    }

	//----------------------------------------------------------
	//sInformacionMision = 
	//0| -> iNroMision
	//PCM1| -> ID (P,D) || (T)ipo Misión + (C)ategoria Misión + (M)oneda 1 || 
	//P| -> tipo de mision (P (Permanente))
	//Por ejemplo Consegui 100 Monedas| -> mensaje aKa
	//moneda| -> tipo recompensa (monedas, gemas, comidas)
	//100| -> valor recompensa
	//0| -> valor cumplimiento actual
	//100| -> valor cumplimiento máximo
	//1| -> completo
	//1| -> cobrado
	//0| -> fallido

	//----------------------------------------------------------
    // Inicializa misiones.
    //----------------------------------------------------------
	public void InicializarMisiones()
	{
		//--------------------------------------
		//MM1 - Misión Monedas 1
		//--------------------------------------

		if(PlayerPrefs.GetString ("misionesActualesPermanentes") == string.Empty)
		{
			// Runs only when no permanent list is stored yet; it writes missions 1 to 4 and
			// rewrites the list key after each one, so the list ends as 1,2,3,4.
			PlayerPrefs.SetString ("misionesActualesPermanentes", "1");

			string sMensaje = string.Empty;
			string sMensajeEN = string.Empty;
			sMensaje = "Obtén comida en el juego";
			sMensajeEN = "Obtain food in the game";

			string sInformacionMision = string.Empty;
			// Fields in order: number, ID, type P, Spanish message, reward type, reward value,
			// current progress, required progress, then four zero fields, and the English message
			// last with no trailing separator; mission 1 here has reward 10 of type moneda and
			// required progress 50.
			sInformacionMision += "1|";
			sInformacionMision += "PCM1|";
			sInformacionMision += "P|";
			sInformacionMision += sMensaje +"|";
			sInformacionMision += "moneda|";
			sInformacionMision += "10|";
			sInformacionMision += "0|";
			sInformacionMision += "50|";
			sInformacionMision += "0|";
			sInformacionMision += "0|";
			sInformacionMision += "0|";
			sInformacionMision += "0|";
			sInformacionMision += sMensajeEN;
			// Each record is stored under misionPermanente plus its number, which is how
			// CargarMisiones finds it from the list.
			PlayerPrefs.SetString ("misionPermanente1", sInformacionMision);

			//--------------------------------------
			//MPC1 - Misión Personaje 1
			//--------------------------------------
			PlayerPrefs.SetString ("misionesActualesPermanentes", "1,2");

			sMensaje = "Compra un nuevo personaje";
			sMensajeEN = "Buy a new character";

			sInformacionMision = string.Empty;
			sInformacionMision += "2|";
			sInformacionMision += "PPC1|";
			sInformacionMision += "P|";
			sInformacionMision += sMensaje +"|";
			sInformacionMision += "comida|";
			sInformacionMision += "20|";
			sInformacionMision += "0|";
			sInformacionMision += "1|";
			sInformacionMision += "0|";
			sInformacionMision += "0|";
			sInformacionMision += "0|";
			sInformacionMision += "0|";
			sInformacionMision += sMensajeEN;
			PlayerPrefs.SetString ("misionPermanente2", sInformacionMision);

			//--------------------------------------
			//MPT1 - Misión Potenciador 1
			//--------------------------------------
			PlayerPrefs.SetString ("misionesActualesPermanentes", "1,2,3");

			sMensaje = "Compra potenciadores: 'Vida Extra'";
			sMensajeEN = "Buy power-ups: 'Extra Life'";

			sInformacionMision = string.Empty;
			sInformacionMision += "3|";
			sInformacionMision += "PTC1|";
			sInformacionMision += "P|";
			sInformacionMision += sMensaje +"|";
			sInformacionMision += "comida|";
			sInformacionMision += "10|";
			sInformacionMision += "0|";
			sInformacionMision += "1|";
			sInformacionMision += "0|";
			sInformacionMision += "0|";
			sInformacionMision += "0|";
			sInformacionMision += "0|";
			sInformacionMision += sMensajeEN;
			PlayerPrefs.SetString ("misionPermanente3", sInformacionMision);

			//--------------------------------------
			//MPT2 - Misión Potenciador 2
			//--------------------------------------
			PlayerPrefs.SetString ("misionesActualesPermanentes", "1,2,3,4");

			sMensaje = "Compra potenciadores: 'Escudo'";
			sMensajeEN = "Buy power-ups: 'Shield'";

			sInformacionMision = string.Empty;
			sInformacionMision += "4|";
			sInformacionMision += "PTC2|";
			sInformacionMision += "P|";
			sInformacionMision += sMensaje + "|";
			sInformacionMision += "comida|";
			sInformacionMision += "10|";
			sInformacionMision += "0|";
			sInformacionMision += "1|";
			sInformacionMision += "0|";
			sInformacionMision += "0|";
			sInformacionMision += "0|";
			sInformacionMision += "0|";
			sInformacionMision += sMensajeEN;
			PlayerPrefs.SetString ("misionPermanente4", sInformacionMision);
		}

		//--------------------------------------
		//MCG1 - Misión Comida 1
		//--------------------------------------
		if(PlayerPrefs.GetString ("misionesActualesPermanentes") == "1,2,3,4")
		{
			string sMensaje = string.Empty;
			string sMensajeEN = string.Empty;

			// Matches only the exact list written above, so on a first launch both blocks run in
			// the same call and the list ends as 1,2,3,4,5; a stored list of 1,2,3,4 gets mission
			// 5 on its next start, and any other list skips this block.
			PlayerPrefs.SetString ("misionesActualesPermanentes", "1,2,3,4,5");

			sMensaje = "Obtén comida en el juego";
			sMensajeEN = "Obtain food in the game";

			string sInformacionMision = string.Empty;
			sInformacionMision += "5|";
			sInformacionMision += "PCG1|";
			sInformacionMision += "P|";
			sInformacionMision += sMensaje +"|";
			sInformacionMision += "gema|";
			sInformacionMision += "1|";
			sInformacionMision += "0|";
			sInformacionMision += "500|";
			sInformacionMision += "0|";
			sInformacionMision += "0|";
			sInformacionMision += "0|";
			sInformacionMision += "0|";
			sInformacionMision += sMensajeEN;
			PlayerPrefs.SetString ("misionPermanente5", sInformacionMision);
		}

		
		//--------------------------------------
		// INICIAR MISIONES DIARIAS
		//--------------------------------------
		int nroDia = System.DateTime.Now.DayOfYear;
		int nroAnho = System.DateTime.Now.Year;
		// The key joins misionDiaria, the day-of-year number and the four-digit year with no
		// separator, so day 45 gives misionDiaria45 followed by the year; a record is written the
		// first time this runs on each calendar day, and CargarMisiones builds the same key on its
		// own, so both must keep this format.
		if (PlayerPrefs.GetString("misionDiaria" + nroDia.ToString () + string.Empty + nroAnho) == string.Empty)
		{
			//--------------------------------------
			//MTD1 - Misión Daily 1
			//--------------------------------------

		    string sMensaje = string.Empty;
			string sMensajeEN = string.Empty;

			sMensaje = "Ve anuncios durante el día y obtén comida";
			sMensajeEN = "See ads during the day and obtain food";
			
			string sInformacionMision = string.Empty;
			sInformacionMision += "1|";
			sInformacionMision += "DAM1|";
			sInformacionMision += "D|";
			sInformacionMision += sMensaje + "|";
			sInformacionMision += "moneda|";
			sInformacionMision += "15|";
			sInformacionMision += "0|";
			// The daily mission requires progress 2 for a reward of 15 of type moneda.
			sInformacionMision += "2|";
			sInformacionMision += "0|";
			sInformacionMision += "0|";
			sInformacionMision += "0|";
			sInformacionMision += "0|";
			sInformacionMision += sMensajeEN;
			PlayerPrefs.SetString("misionDiaria" + nroDia.ToString () + string.Empty + nroAnho, sInformacionMision);
		}
		
		// Rebuilds the UI at the end whether or not anything was seeded.
		CargarMisiones ();
	}

	public IEnumerator DelayCargarMisiones()
	{
        // WaitForSeconds counts scaled time, so with Time.timeScale at 0 the rebuild waits until
        // time resumes.
        yield return new WaitForSeconds(2);
		
		CargarMisiones();
		StopCoroutine("DelayCargarMisiones");
	}

	public void CargarMisiones()
	{ 
		// Hidden first so that only the records loaded below can turn it back on.
		oImgCompleto.SetActive(false);
		// Removes the previous rows so repeated rebuilds do not duplicate them.
		NGUITools.DestroyChildren(oGridMisiones.transform);
		
		//--------------------------------------
		// CARGANDO MISIONES DIARIAS
		//--------------------------------------
		int nroDia = System.DateTime.Now.DayOfYear;
		int nroAnho = System.DateTime.Now.Year;
		if(PlayerPrefs.GetString("misionDiaria" + nroDia.ToString () + string.Empty + nroAnho) != string.Empty)
		{
			string sInforMisionDiaria = PlayerPrefs.GetString("misionDiaria" + nroDia.ToString () + string.Empty + nroAnho);

			if(sInforMisionDiaria != string.Empty)
			{
				Mision oMision = new Mision();
				oMision = oMision.GetMisionFromString(sInforMisionDiaria);
				
				// The daily mission is listed only while it is neither claimed nor failed; once
				// listed, only completeness decides whether the indicator shows.
				if(oMision.bReclamado == 0 && oMision.bFallido == 0)
				{
					if(oMision.bCompleto==1 && oMision.bReclamado==0)
					{
						oImgCompleto.SetActive(true);
					}

					AgregarUIMisionDiaria(oMision);
				}
			}
		}

		//--------------------------------------
		// CARGANDO MISIONES PERMANENTES
		//--------------------------------------
		string[] splitMisionesPermanentes = PlayerPrefs.GetString("misionesActualesPermanentes").Split(',');
		for (int i=0; i<splitMisionesPermanentes.Length; i++)
		{
			string sInforMisionPermanente = PlayerPrefs.GetString("misionPermanente" + splitMisionesPermanentes[i]);

			if(sInforMisionPermanente != string.Empty)
			{
				Mision oMision = new Mision();
				oMision = oMision.GetMisionFromString(sInforMisionPermanente);
				
				if(oMision.bCompleto==1 && oMision.bReclamado==0)
				{
					oImgCompleto.SetActive(true);
				}

				AgregarUIMisionPermanente(oMision);
			}
		}
	}

	public void AgregarUIMisionPermanente(Mision oMision)
	{
		// Creates the row from the permanent prefab under oUIRoot; the grid takes it over further
		// down.
		GameObject mMision = NGUITools.AddChild (oUIRoot, oMisionPermanente);

		// Any idioma value other than EN, including an unset one, shows the Spanish text.
		if(PlayerPrefs.GetString("idioma") == "EN")
		{
			mMision.transform.Find("lblMensaje").GetComponent<UILabel> ().text = oMision.sMensajeEN;
		}
		else
		{
			mMision.transform.Find("lblMensaje").GetComponent<UILabel> ().text = oMision.sMensaje;
		}

		mMision.transform.Find("btnObtener").transform.Find ("txtObtener").GetComponent<UILabel> ().text = oMision.iValorRecompensa.ToString();
		mMision.transform.Find("btnObtener").transform.Find("txtTipoRecompensa").GetComponent<UILabel> ().text = oMision.sTipoRecompensa;
		// The mission number is kept as label text on the button; the row holds no other link back
		// to its record.
		mMision.transform.Find("btnObtener").transform.Find("txtNroMision").GetComponent<UILabel> ().text = oMision.iNroMision.ToString();
		
		// Loads the sprite TipoRecompensa/ plus the type from Resources only for the three known
		// reward types; any other type keeps the prefab's sprite.
		if(oMision.sTipoRecompensa == "moneda" || oMision.sTipoRecompensa == "gema" || oMision.sTipoRecompensa == "comida")
		{
			mMision.transform.Find("btnObtener").transform.Find("imgObtener").GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("TipoRecompensa/" + oMision.sTipoRecompensa);
		}
		
		// Progress reads current/required, e.g. 0/50 for a freshly seeded mission 1.
		mMision.transform.Find("btnObtener").transform.Find("txtAvance").GetComponent<UILabel> ().text = oMision.iValorCumplimientoActual.ToString() + "/" + oMision.iValorCumplimientoRequerido.ToString();
		oGridMisiones.GetComponent<UIGrid> ().AddChild(mMision.transform);
		
		// Only ever sets completo to true; an incomplete mission keeps the Animator's default
		// value.
		if(oMision.bCompleto == 1)
		{
			mMision.GetComponent<Animator>().SetBool("completo", true);
		}
	}
	
	public void AgregarUIMisionDiaria(Mision oMision)
	{
		// Same steps as AgregarUIMisionPermanente but with the daily prefab, so both prefabs must
		// use the same child names.
		GameObject mMision = NGUITools.AddChild (oUIRoot, oMisionDiaria);

		if(PlayerPrefs.GetString("idioma") == "EN")
		{
			mMision.transform.Find("lblMensaje").GetComponent<UILabel> ().text = oMision.sMensajeEN;
		}
		else
		{
			mMision.transform.Find("lblMensaje").GetComponent<UILabel> ().text = oMision.sMensaje;
		}

		mMision.transform.Find("btnObtener").transform.Find ("txtObtener").GetComponent<UILabel> ().text = oMision.iValorRecompensa.ToString();
		mMision.transform.Find("btnObtener").transform.Find("txtTipoRecompensa").GetComponent<UILabel> ().text = oMision.sTipoRecompensa;
		mMision.transform.Find("btnObtener").transform.Find("txtNroMision").GetComponent<UILabel> ().text = oMision.iNroMision.ToString();

		if(oMision.sTipoRecompensa == "moneda" || oMision.sTipoRecompensa == "gema" || oMision.sTipoRecompensa == "comida")
		{
			mMision.transform.Find("btnObtener").transform.Find("imgObtener").GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("TipoRecompensa/" + oMision.sTipoRecompensa);
		}
		
		mMision.transform.Find("btnObtener").transform.Find("txtAvance").GetComponent<UILabel> ().text = oMision.iValorCumplimientoActual.ToString() + "/" + oMision.iValorCumplimientoRequerido.ToString();
		oGridMisiones.GetComponent<UIGrid> ().AddChild(mMision.transform);
		
		if(oMision.bCompleto == 1)
		{
			mMision.GetComponent<Animator>().SetBool("completo", true);
		}
	}
}
