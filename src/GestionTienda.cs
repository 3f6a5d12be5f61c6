/*
 * Fills the shop's six purchasable items from the in-app purchase catalog. Start calls
 * CargarProductosTienda, which asks IAPButtonStoreManager.Instance for each product by its store
 * ID. When a product is found, its localized title, description, price text and currency code go
 * into the item's labels and the item is shown; a product that is not returned hides its item. If
 * any product is missing, one more pass is scheduled three seconds later, guarded by bRecargado so
 * only a single retry happens.
 */
using UnityEngine;
using System.Collections;
using IAPButtonStoreManager = UnityEngine.Purchasing.IAPButton.IAPButtonStoreManager;


public class GestionTienda : MonoBehaviour {
    /// <summary>
    /// Each item object needs lblNombre and lblMensaje labels and a btnComprar child holding
    /// txtComprar and txtSimbolo labels.
    /// </summary>
    public GameObject oItemGemas_8;

    public GameObject oItemGemas_22;

    public GameObject oItemGemas_40;

    public GameObject oItemGemas_85;

    public GameObject oItemGemas_120;

    public GameObject oItemMonedas_120;
    /// <summary>
    /// Set once the retry is scheduled and never cleared here, so each component instance retries
    /// at most once.
    /// </summary>
    private bool bRecargado;
	
	/// <summary>
	/// Store product IDs; HideInInspector only hides them, and as public fields they are still
	/// serialized, so a value saved in the scene or prefab takes precedence over these
	/// initializers.
	/// </summary>
	[HideInInspector]
	public string kGemas_8 = "freebirds_gemas_8";
	
	[HideInInspector]
	public string kGemas_22 = "freebirds_gemas_22";
	
	[HideInInspector]
	public string kGemas_40 = "freebirds_gemas_40";
	
	[HideInInspector]
	public string kGemas_85 = "freebirds_gemas_85";
	
	[HideInInspector]
	public string kGemas_120 = "freebirds_gemas_120";
	
	[HideInInspector]
	public string kMonedas_120 = "freebirds_monedas_120";

    /// <summary>
    /// Starts true and is set false by any missing product; nothing here sets it back, so after the
    /// retry it stays false, and bRecargado is what stops further retries.
    /// </summary>
    private bool bCargados = true;

	// Use this for initialization
	void Start () 
	{
		CargarProductosTienda ();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

    private void CargarProductosTienda(){
		//------------------------------------
		// PRODUCTO: GEMAS_8
		//------------------------------------
		UnityEngine.Purchasing.Product p1 = IAPButtonStoreManager.Instance.GetProduct (kGemas_8);
		if (p1 != null)
		{
			oItemGemas_8.transform.Find("lblNombre").GetComponent<UILabel>().text = p1.metadata.localizedTitle;
			oItemGemas_8.transform.Find("lblMensaje").GetComponent<UILabel>().text = p1.metadata.localizedDescription;
			
			oItemGemas_8.transform.Find("btnComprar").transform.Find("txtComprar").GetComponent<UILabel>().text = p1.metadata.localizedPriceString;
			// Shows the ISO currency code, such as USD, next to the localized price string.
			oItemGemas_8.transform.Find("btnComprar").transform.Find("txtSimbolo").GetComponent<UILabel>().text = p1.metadata.isoCurrencyCode;
			
			oItemGemas_8.SetActive(true);
		}
		else
		{
			bCargados = false;
			oItemGemas_8.SetActive (false);
		}
		//------------------------------------
		// PRODUCTO: GEMAS_22
		//------------------------------------
		UnityEngine.Purchasing.Product p2 = IAPButtonStoreManager.Instance.GetProduct (kGemas_22);
		if (p2 != null)
		{
			oItemGemas_22.transform.Find("lblNombre").GetComponent<UILabel>().text = p2.metadata.localizedTitle;
			oItemGemas_22.transform.Find("lblMensaje").GetComponent<UILabel>().text = p2.metadata.localizedDescription;
			
			oItemGemas_22.transform.Find("btnComprar").transform.Find("txtComprar").GetComponent<UILabel>().text = p2.metadata.localizedPriceString;
			oItemGemas_22.transform.Find("btnComprar").transform.Find("txtSimbolo").GetComponent<UILabel>().text = p2.metadata.isoCurrencyCode;
			
			oItemGemas_22.SetActive(true);
		}
		else
		{
			bCargados = false;
			oItemGemas_22.SetActive (false);
		}
		//------------------------------------
		// PRODUCTO: GEMAS_40
		//------------------------------------
		UnityEngine.Purchasing.Product p3 = IAPButtonStoreManager.Instance.GetProduct (kGemas_40);
		if (p3 != null)
		{
			oItemGemas_40.transform.Find("lblNombre").GetComponent<UILabel>().text = p3.metadata.localizedTitle;
			oItemGemas_40.transform.Find("lblMensaje").GetComponent<UILabel>().text = p3.metadata.localizedDescription;
			
			oItemGemas_40.transform.Find("btnComprar").transform.Find("txtComprar").GetComponent<UILabel>().text = p3.metadata.localizedPriceString;
			oItemGemas_40.transform.Find("btnComprar").transform.Find("txtSimbolo").GetComponent<UILabel>().text = p3.metadata.isoCurrencyCode;
			
			oItemGemas_40.SetActive(true);
		}
		else
		{
			bCargados = false;
			oItemGemas_40.SetActive (false);
		}
		//------------------------------------
		// PRODUCTO: GEMAS_85
		//------------------------------------
		UnityEngine.Purchasing.Product p4 = IAPButtonStoreManager.Instance.GetProduct (kGemas_85);
		if (p4 != null)
		{
			oItemGemas_85.transform.Find("lblNombre").GetComponent<UILabel>().text = p4.metadata.localizedTitle;
			oItemGemas_85.transform.Find("lblMensaje").GetComponent<UILabel>().text = p4.metadata.localizedDescription;
			
			oItemGemas_85.transform.Find("btnComprar").transform.Find("txtComprar").GetComponent<UILabel>().text = p4.metadata.localizedPriceString;
			oItemGemas_85.transform.Find("btnComprar").transform.Find("txtSimbolo").GetComponent<UILabel>().text = p4.metadata.isoCurrencyCode;
			
			oItemGemas_85.SetActive(true);
		}
		else
		{
			bCargados = false;
			oItemGemas_85.SetActive (false);
		}
		//------------------------------------
		// PRODUCTO: GEMAS_120
		//------------------------------------
		UnityEngine.Purchasing.Product p5 = IAPButtonStoreManager.Instance.GetProduct (kGemas_120);
		if (p5 != null)
		{
			oItemGemas_120.transform.Find("lblNombre").GetComponent<UILabel>().text = p5.metadata.localizedTitle;
			oItemGemas_120.transform.Find("lblMensaje").GetComponent<UILabel>().text = p5.metadata.localizedDescription;
			
			oItemGemas_120.transform.Find("btnComprar").transform.Find("txtComprar").GetComponent<UILabel>().text = p5.metadata.localizedPriceString;
			oItemGemas_120.transform.Find("btnComprar").transform.Find("txtSimbolo").GetComponent<UILabel>().text = p5.metadata.isoCurrencyCode;
			
			oItemGemas_120.SetActive(true);
		}
		else
		{
			bCargados = false;
			oItemGemas_120.SetActive (false);
		}
		//------------------------------------
		// PRODUCTO: MONEDAS_120
		//------------------------------------
		UnityEngine.Purchasing.Product p6 = IAPButtonStoreManager.Instance.GetProduct (kMonedas_120);
		if (p6 != null)
		{
			oItemMonedas_120.transform.Find("lblNombre").GetComponent<UILabel>().text = p6.metadata.localizedTitle;
			oItemMonedas_120.transform.Find("lblMensaje").GetComponent<UILabel>().text = p6.metadata.localizedDescription;
			
			oItemMonedas_120.transform.Find("btnComprar").transform.Find("txtComprar").GetComponent<UILabel>().text = p6.metadata.localizedPriceString;
			oItemMonedas_120.transform.Find("btnComprar").transform.Find("txtSimbolo").GetComponent<UILabel>().text = p6.metadata.isoCurrencyCode;
			
			oItemMonedas_120.SetActive(true);
		}
		else
		{
			bCargados = false;
			oItemMonedas_120.SetActive (false);
		}

        // Retries only when something was missing and no retry was scheduled yet; e.g. with two
        // items missing on the first pass, one retry runs, and items still missing then stay
        // hidden.
        if (!bCargados && !bRecargado)
        {
            bRecargado = true;
            StartCoroutine(DelayRecargarProductosTienda());
        }
    }

    public IEnumerator DelayRecargarProductosTienda()
    {
        // Waits three seconds of scaled time before asking the catalog again.
        yield return new WaitForSeconds(3);
        CargarProductosTienda();
        StopCoroutine("DelayRecargarProductosTienda");
    }
}
