/*
 * Shows and sells two coin-priced upgrades, energy and Comidax2, whose state lives entirely in
 * PlayerPrefs. Each upgrade has a purchase count from 0 to 4, a cost increase and a value
 * increase. CargarDatosMejoras derives the labels and bar sprite from these values. Each buy
 * method checks the cap and the coin balance, writes the new values, then calls CargarDatosMejoras
 * to refresh. Start must run first because it caches the labels and sprites that refresh writes
 * to.
 */
using UnityEngine;

public class GestionMejoras : MonoBehaviour {

	public GameObject oMejoraEnergia;
	public GameObject oMejoraComidax2;

	public Sprite sBarra1;
	public Sprite sBarra2;
	public Sprite sBarra3;
	public Sprite sBarra4;
	public Sprite sBarra5;

	private UILabel oCostoMejoraEnergia;
	private UILabel oActualMejoraEnergia;
	private UI2DSprite oImgMejoraEnergia;

	private UILabel oCostoMejoraComidax2;
	private UILabel oActualMejoraComidax2;
	private UI2DSprite oImgMejoraComidax2;

	// Use this for initialization
	void Start () {
		oCostoMejoraEnergia = oMejoraEnergia.transform.Find("btnComprar").transform.Find("txtComprar").GetComponent<UILabel>();
		oActualMejoraEnergia = oMejoraEnergia.transform.Find("txtMejoraActual").GetComponent<UILabel>();
		oImgMejoraEnergia = oMejoraEnergia.transform.Find("imgBarraMejora").GetComponent<UI2DSprite>();

		oCostoMejoraComidax2 = oMejoraComidax2.transform.Find("btnComprar").transform.Find("txtComprar").GetComponent<UILabel>();
		oActualMejoraComidax2 = oMejoraComidax2.transform.Find("txtMejoraActual").GetComponent<UILabel>();
		oImgMejoraComidax2 = oMejoraComidax2.transform.Find("imgBarraMejora").GetComponent<UI2DSprite>();

		CargarDatosMejoras ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void CargarDatosMejoras(){
		// Cost is 10 plus the stored increase, which grows by 30 per purchase, so the price runs
		// 10, 40, 70, 100. Energy shows 5 plus 2 per purchase, giving 5 up to 13.
		oCostoMejoraEnergia.text = (10 + PlayerPrefs.GetInt ("iAumentoCostoEnergia")).ToString ();
		oActualMejoraEnergia.text = (5 + PlayerPrefs.GetInt ("iAumentoEnergia")).ToString () + "  units";
		oImgMejoraEnergia.sprite2D = DevuelveSpriteBarra ( PlayerPrefs.GetInt ("iAumentoEnergiaCantidad") );

		// At the fourth purchase the buy button is hidden; the buy methods also reject a fifth
		// purchase.
		if ( PlayerPrefs.GetInt ("iAumentoEnergiaCantidad") >= 4) {
			oMejoraEnergia.transform.Find("btnComprar").gameObject.SetActive(false);
		}

		oCostoMejoraComidax2.text = (10 + PlayerPrefs.GetInt ("iAumentoCostoComidax2")).ToString ();
		// Comidax2 shows 3 plus 1 per purchase, giving 3 up to 7 seconds.
		oActualMejoraComidax2.text = (3 + PlayerPrefs.GetInt ("iAumentoComidax2")).ToString () + " s.";
		oImgMejoraComidax2.sprite2D = DevuelveSpriteBarra ( PlayerPrefs.GetInt ("iAumentoComidax2Cantidad") );

		if ( PlayerPrefs.GetInt ("iAumentoComidax2Cantidad") >= 4) {
			oMejoraComidax2.transform.Find("btnComprar").gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Maps purchase count 0–4 to bars 1–5; any other value, including a negative one, falls back
	/// to the full bar.
	/// </summary>
	private Sprite DevuelveSpriteBarra(int nroAumento){
		Sprite sprite;
		switch (nroAumento) {
		case 0:
			sprite = sBarra1;
			break;
		case 1:
			sprite = sBarra2;
			break;
		case 2:
			sprite = sBarra3;
			break;
		case 3:
			sprite = sBarra4;
			break;
		case 4:
			sprite = sBarra5;
			break;
		default:
			sprite = sBarra5;
			break;
		}

		return sprite;
	}

	public void ComprarMejoraEnergia(){

		// At count 4 the next purchase would be 5, which exceeds 4, so the method shows the full
		// message and returns before touching coins.
		if ( ( PlayerPrefs.GetInt ("iAumentoEnergiaCantidad") + 1 ) > 4 ) {
			Mensajes.MostrarMensajeMejoraFull();
			return;
		}

		// With 50 coins and a stored increase of 30, the cost is 40; afterwards coins drop to 10
		// and the increase becomes 60, so the next price is 70.
		if ( PlayerPrefs.GetInt ("iMonedasRecogidas") >= ( 10 + PlayerPrefs.GetInt ("iAumentoCostoEnergia") ) ) {
			PlayerPrefs.SetInt ("iMonedasRecogidas", PlayerPrefs.GetInt ("iMonedasRecogidas") - (10 + PlayerPrefs.GetInt ("iAumentoCostoEnergia")) );
			PlayerPrefs.SetInt ("iAumentoCostoEnergia", PlayerPrefs.GetInt ("iAumentoCostoEnergia") + 30);
			PlayerPrefs.SetInt ("iAumentoEnergia", PlayerPrefs.GetInt ("iAumentoEnergia") +2);
			PlayerPrefs.SetInt ("iAumentoEnergiaCantidad", PlayerPrefs.GetInt ("iAumentoEnergiaCantidad") + 1);
			// Refreshing after the writes keeps the labels, bar and button visibility in step with
			// the new PlayerPrefs values.
			CargarDatosMejoras ();
			Mensajes.MostrarMensajeCompraCorrecta ();
		}
		else {
			Mensajes.MostrarMensajeFaltaMonedas();
		}
	}

	/// <summary>
	/// Works like ComprarMejoraEnergia but on the Comidax2 keys, with a value step of 1 instead of
	/// 2.
	/// </summary>
	public void ComprarMejoraCartasx2(){

		if ( ( PlayerPrefs.GetInt ("iAumentoComidax2Cantidad") + 1 ) > 4 ) {
			Mensajes.MostrarMensajeMejoraFull();
			return;
		}

		if ( PlayerPrefs.GetInt ("iMonedasRecogidas") >= ( 10 + PlayerPrefs.GetInt ("iAumentoCostoComidax2") ) ) {
			PlayerPrefs.SetInt ("iMonedasRecogidas", PlayerPrefs.GetInt ("iMonedasRecogidas") - (10 + PlayerPrefs.GetInt ("iAumentoCostoComidax2")) );
			PlayerPrefs.SetInt ("iAumentoCostoComidax2", PlayerPrefs.GetInt ("iAumentoCostoComidax2") + 30);
			PlayerPrefs.SetInt ("iAumentoComidax2", PlayerPrefs.GetInt ("iAumentoComidax2") +1);
			PlayerPrefs.SetInt ("iAumentoComidax2Cantidad", PlayerPrefs.GetInt ("iAumentoComidax2Cantidad") + 1);
			CargarDatosMejoras ();
			Mensajes.MostrarMensajeCompraCorrecta ();
		}
		else {
			Mensajes.MostrarMensajeFaltaMonedas();
		}
	}
}
