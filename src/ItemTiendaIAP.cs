/*
 * Mirrors the IAP product details into the shop item's labels. Start looks up four label fields
 * and four UnityEngine.UI.Text source fields among the children by name. Every frame, Update
 * copies the title, description, price and symbol text across.
 */
using UnityEngine;

public class ItemTiendaIAP : MonoBehaviour {

	private UILabel lblTitulo; 
	private UILabel lblDescripcion;
	private UILabel lblPrecio;
	private UILabel lblSimbolo;

	private UnityEngine.UI.Text txtIAPTitulo;
	private UnityEngine.UI.Text txtIAPDescripcion;
	private UnityEngine.UI.Text txtIAPPrecio;
	private UnityEngine.UI.Text txtIAPSimbolo;

	// Use this for initialization
	void Start () {
		lblTitulo = transform.Find("lblNombre").GetComponent<UILabel>();
		lblDescripcion = transform.Find("lblMensaje").GetComponent<UILabel>();
		lblPrecio = transform.Find("btnComprar").transform.Find("txtComprar").GetComponent<UILabel>();
		lblSimbolo = transform.Find("btnComprar").transform.Find("txtSimbolo").GetComponent<UILabel>();

		// These four Text children are the only sources Update reads. Any text written into them
		// reaches the visible labels on the next frame.
		txtIAPTitulo = transform.Find("txtIAPTitulo").GetComponent<UnityEngine.UI.Text>();
		txtIAPDescripcion = transform.Find("txtIAPDescripcion").GetComponent<UnityEngine.UI.Text>();
		txtIAPPrecio = transform.Find("txtIAPPrecio").GetComponent<UnityEngine.UI.Text>();
		txtIAPSimbolo = transform.Find("txtIAPSimbolo").GetComponent<UnityEngine.UI.Text>();
	}
	
	// Update is called once per frame
	void Update () {
		// Update copies the text again every frame, so the labels follow the Text fields without
		// any callback.
		lblTitulo.text = txtIAPTitulo.text;
		lblDescripcion.text = txtIAPDescripcion.text;
		lblPrecio.text = txtIAPPrecio.text;
		lblSimbolo.text = txtIAPSimbolo.text;
	}
}
