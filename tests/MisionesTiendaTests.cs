/*
 * Exercises the missions list and the gem store through scripted commands passed to Ejecutar, then
 * checks the results in PlayerPrefs, on-screen labels and messages. Mission state is kept in
 * PlayerPrefs as strings that Leer reads back as Mision objects. Completar rewrites one of those
 * strings as finished, so the next scene load or redraw picks it up. Most tests load Test3D first,
 * because that is when the rows and store items are built. Store tests drive Purchaser through the
 * UnityPurchasing types and clear their static controllers by reflection when a fresh
 * initialization is needed.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>Missions (GestionMisiones, BtnRecompensaMision) and the gem store (GestionTienda, ItemTiendaIAP, Purchaser).</summary>
public class MisionesTiendaTests : Base
{
	/// <summary>
	/// Key of today's daily mission: the day of the year and the year are joined with no separator,
	/// so it matches only while the test runs within a single day.
	/// </summary>
	static readonly string Diaria = "misionDiaria" + DateTime.Now.DayOfYear + DateTime.Now.Year;

	/// <summary>
	/// Takes one Find per slash-separated segment, starting from the object's transform, and
	/// returns the UILabel text at the end; if a segment is missing, t becomes null and the next
	/// step throws.
	/// </summary>
	static string Hijo(GameObject go, string ruta)
	{
		Transform t = go.transform;
		foreach (string parte in ruta.Split('/')) t = t.Find(parte);
		return t.GetComponent<UILabel>().text;
	}
	/// <summary>
	/// Mission rows are objects whose names start with Mision and that have a parent; the order
	/// follows Motor.Objetos, and the tests index rows by that order.
	/// </summary>
	static GameObject[] Filas() { return Motor.Objetos.Where(g => g.name.StartsWith("Mision") && g.transform.parent != null).ToArray(); }

	/// <summary>
	/// Sets current progress equal to the required value and bCompleto to 1, then writes the string
	/// form back under the same key; the screen shows this only after a reload or redraw.
	/// </summary>
	static void Completar(string clave)
	{
		Mision m = Leer(clave);
		m.iValorCumplimientoActual = m.iValorCumplimientoRequerido;
		m.bCompleto = 1;
		PlayerPrefs.SetString(clave, m.ToString());
	}

	[Fact]
	public void LasMisionesSeCreanUnaVezYSeDibujanComoFilas()
	{
		Ejecutar("load Test3D");
		// The five permanent missions are assigned on the first load; the identical list after the
		// reload below shows they are not created again.
		Assert.Equal("1,2,3,4,5", PlayerPrefs.GetString("misionesActualesPermanentes"));
		GameObject[] filas = Filas();
		// Six rows: the daily mission first, then the five permanent ones.
		Assert.Equal(6, filas.Length);
		Assert.Equal("MisionDiaria", filas[0].name);
		Assert.Equal("Ve anuncios durante el día y obtén comida", Hijo(filas[0], "lblMensaje"));
		Assert.Equal("0/2", Hijo(filas[0], "btnObtener/txtAvance"));
		Assert.Equal("gema", filas[5].transform.Find("btnObtener").Find("imgObtener").GetComponent<UI2DSprite>().sprite2D.name);
		Assert.Equal("0/500", Hijo(filas[5], "btnObtener/txtAvance"));
		Assert.False(Objeto("imgCompleto").activeSelf);

		Completar("misionPermanente2");
		// Setting idioma to EN before the reload checks that the row texts are rebuilt in English.
		PlayerPrefs.SetString("idioma", "EN");
		Ejecutar("load Test3D");
		Assert.Equal("1,2,3,4,5", PlayerPrefs.GetString("misionesActualesPermanentes"));
		filas = Filas();
		Assert.Equal("Buy a new character", Hijo(filas[2], "lblMensaje"));
		Assert.Equal("1/1", Hijo(filas[2], "btnObtener/txtAvance"));
		Assert.True(filas[2].GetComponent<Animator>().GetBool("completo"));
		Assert.True(Objeto("imgCompleto").activeSelf);
	}

	[Fact]
	public void LaListaSeRedibujaDosSegundosDespuesDePedirlo()
	{
		Ejecutar("load Test3D");
		Completar("misionPermanente1");
		// The static flag requests the redraw; the text is still stale at 1.5 s and reads 50/50 by
		// 2.5 s, so the redraw lands between the two.
		GestionMisiones.bRecargarMisiones = true;
		Ejecutar("wait 1.5");
		Assert.Equal("0/50", Hijo(Filas()[1], "btnObtener/txtAvance"));
		Ejecutar("wait 1");
		Assert.Equal("50/50", Hijo(Filas()[1], "btnObtener/txtAvance"));
	}

	[Fact]
	public void ReclamarUnaMisionAcabadaPagaYLaReinicia()
	{
		Ejecutar("load Test3D");
		Completar("misionPermanente1");
		Completar("misionPermanente3");
		Completar("misionPermanente5");
		Completar(Diaria);
		Ejecutar("load Test3D");
		// Row #2 is misionPermanente1: claiming it pays 10 coins, removes one row (6 → 5) and
		// renews the mission with bCompleto 0 and a requirement of 100.
		Ejecutar("tap btnObtener#2 ObtenerRecompensa");
		Assert.Equal(10, PlayerPrefs.GetInt("iMonedasRecogidas"));
		Assert.Equal("Has obtenido 10 Monedas", Mensaje("MensajeA"));
		Mision pcm1 = Leer("misionPermanente1");
		Assert.Equal(0, pcm1.bCompleto);
		Assert.Equal(100, pcm1.iValorCumplimientoRequerido);
		Assert.Equal(5, Filas().Length);

		// Claiming row #3 pays 10 food and renews the mission with a reward of 11 and a
		// requirement of 6.
		Ejecutar("tap btnObtener#3 ObtenerRecompensa");
		Mision ptc1 = Leer("misionPermanente3");
		Assert.Equal(10, PlayerPrefs.GetInt("iComidasRecogidas"));
		Assert.Equal(11, ptc1.iValorRecompensa);
		Assert.Equal(6, ptc1.iValorCumplimientoRequerido);

		// The wait lets the list redraw before row #6 is tapped; that claim pays one gem and
		// renews misionPermanente5 at 500.
		Ejecutar("wait 2.5");
		Ejecutar("tap btnObtener#6 ObtenerRecompensa");
		Assert.Equal(1, PlayerPrefs.GetInt("iGemasRecogidas"));
		Assert.Equal(500, Leer("misionPermanente5").iValorCumplimientoRequerido);
		Assert.Equal(0, Leer("misionPermanente5").bCompleto);

		// The daily claim takes coins from 10 to 25 and sets bReclamado; after the redraw the
		// daily row no longer heads the list.
		Ejecutar("tap btnObtener#1 ObtenerRecompensa");
		Assert.Equal(25, PlayerPrefs.GetInt("iMonedasRecogidas"));
		Assert.Equal(1, Leer(Diaria).bReclamado);
		Ejecutar("wait 2.5");
		Assert.Equal(5, Filas().Length);
		Assert.Equal("MisionPermanente", Filas()[0].name);
	}

	[Fact]
	public void ComprarUnAveCompletaPPC1YReclamarlaLaVuelveAPedir()
	{
		PlayerPrefs.SetInt("iMonedasRecogidas", 100);
		Ejecutar("load Test3D");
		// Buying character 2 with the 100 coins set above completes misionPermanente2; claiming it
		// pays 20 food and resets progress to 0 of 1.
		Ejecutar("tap ItemPersonaje_2 ComprarPersonajeMonedas");
		Assert.Equal(1, Leer("misionPermanente2").bCompleto);
		Ejecutar("wait 2.5");
		Ejecutar("tap btnObtener#3 ObtenerRecompensa");
		Assert.Equal(20, PlayerPrefs.GetInt("iComidasRecogidas"));
		Mision ppc1 = Leer("misionPermanente2");
		Assert.Equal(0, ppc1.iValorCumplimientoActual);
		Assert.Equal(1, ppc1.iValorCumplimientoRequerido);
	}

	[Fact]
	public void UnaMisionSinAcabarPideCompletarla()
	{
		Ejecutar("load Test3D");
		// Nothing is completed, so the claim shows a warning, pays nothing and keeps all six rows.
		Ejecutar("tap btnObtener#2 ObtenerRecompensa");
		Assert.Equal("¡Necesitas completar la misión!", Mensaje("MensajeB"));
		Assert.Equal(0, PlayerPrefs.GetInt("iMonedasRecogidas"));
		Assert.Equal(6, Filas().Length);
	}

	static void TiendaNueva()
	{
		// Writes null into the private static controller fields of Purchaser and UnityPurchasing,
		// so the next load starts with no store controller.
		typeof(Purchaser).GetField("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		typeof(UnityPurchasing).GetField("controlador", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
	}

	[Fact]
	public void LaTiendaListaLosProductosTrasReintentar()
	{
		TiendaNueva();
		Ejecutar("load Test3D");
		// Right after loading, the item is hidden; by 3.1 s the items show, with the product id in
		// both title labels.
		Assert.False(Objeto("ItemGemas_8").activeSelf);
		Ejecutar("wait 3.1");
		Assert.True(Objeto("ItemMonedas_120").activeSelf);
		Assert.Equal(Purchaser.kGemas_8, Objeto("ItemGemas_8").transform.Find("lblNombre").GetComponent<UILabel>().text);
		Assert.Equal(Purchaser.kGemas_8, Objeto("ItemGemas_8").transform.Find("txtIAPTitulo").GetComponent<UnityEngine.UI.Text>().text);
	}

	[Fact]
	public void UnaCompraSinPagarFallaYNoAcredita()
	{
		Ejecutar("load Test3D");
		// With no approval queued, the purchase fails and nothing is credited.
		Ejecutar("tap Purchaser ComprarGemas_40");
		Assert.Equal("Compra fallida!", Mensaje("MensajeB"));
		Assert.Equal(0, PlayerPrefs.GetInt("iGemasRecogidas"));
	}

	[Theory]
	[InlineData("ComprarGemas_8", "iGemasRecogidas", 8)]
	[InlineData("ComprarGemas_22", "iGemasRecogidas", 22)]
	[InlineData("ComprarGemas_40", "iGemasRecogidas", 40)]
	[InlineData("ComprarGemas_85", "iGemasRecogidas", 85)]
	[InlineData("ComprarGemas_120", "iGemasRecogidas", 120)]
	[InlineData("ComprarMonedas_120", "iMonedasRecogidas", 120)]
	public void UnaCompraPagadaAcredita(string boton, string clave, int cantidad)
	{
		Ejecutar("load Test3D");
		// Approving the next purchase before the tap makes it succeed and credit the amount given
		// in the test data.
		UnityPurchasing.AprobarSiguienteCompra();
		Ejecutar("tap Purchaser " + boton);
		Assert.Equal(cantidad, PlayerPrefs.GetInt(clave));
		Assert.Equal("Compra correcta", Mensaje("MensajeA"));
	}

	[Fact]
	public void UnProductoDesconocidoSeRechaza()
	{
		Ejecutar("load Test3D");
		// Calls ProcessPurchase directly with a product id that none of the buttons use.
		Objeto("Purchaser").GetComponent<Purchaser>().ProcessPurchase(new PurchaseEventArgs(new Product("otro")));
		Assert.Equal("La compra no se ha realizado correctamente", Mensaje("MensajeB"));
		Assert.Equal(0, PlayerPrefs.GetInt("iGemasRecogidas"));
	}
}
