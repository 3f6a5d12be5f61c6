/*
 * Exercises the menu scene Test3D by tapping methods on SeleccionPersonaje, GestionMejoras,
 * GestionAves and the ItemPersonaje_n objects. Each test then checks labels, sprites, panel flags,
 * Animator bools, the active scene and PlayerPrefs. Menu seeds Pepe's energy and tags today's
 * tries with this year before loading, because tries tagged with another year are renewed.
 * Purchases are checked by the currency left and by the text in MensajeA or MensajeB. Some tests
 * also read mission records to see which missions a purchase completes.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The menu's jobs (scene Test3D), run as the example host runs them.</summary>
public class MenuTests : Base
{
	/// <summary>
	/// Both keys end in today's day of year; the second holds the year that today's tries count
	/// belongs to.
	/// </summary>
	static readonly string Intentos = "iNroIntentosDiarios" + DateTime.Now.DayOfYear;
	static readonly string Anio = "iAnioIntentosDiarios" + DateTime.Now.DayOfYear;

	/// <summary>
	/// Energy is stored per bird; 8 is Pepe, the bird shown when nothing else is chosen.
	/// </summary>
	static void Menu(int energia = 50)
	{
		PlayerPrefs.SetInt("energiaPersonaje8", energia);
		PlayerPrefs.SetInt(Anio, DateTime.Now.Year);
		Ejecutar("load Test3D");
	}

	static string Tap(string metodo, string argumento = "") { return Ejecutar("tap SeleccionPersonaje " + metodo + " " + argumento); }
	static bool Visible(string nombre) { return Objeto(nombre).activeSelf; }

	[Fact]
	public void ElMenuMuestraContadoresAveEscenarioNivelesYPotenciadores()
	{
		PlayerPrefs.SetInt("iMonedasRecogidas", 12);
		PlayerPrefs.SetInt("nivelDesbloqueado", 2);
		PlayerPrefs.SetInt("estrellasNivel1", 2);
		PlayerPrefs.SetString("mejora1", "escudo");
		Menu(30);
		Assert.Equal("12", Texto("txtMonedas"));
		// With no tries pref and 12 coins, the day starts with five tries.
		Assert.Equal("5", Texto("txtIntentos"));
		Assert.Equal("Pepe", Texto("txtNombrePersonaje"));
		Assert.Equal("30/100", Texto("txtEnergia"));
		// At 30 energy the overlay takes the colour 248, 75, 24; the colours are compared as
		// strings.
		Assert.Equal(((Color)new Color32(248, 75, 24, 255)).ToString(), Objeto("Overlay").GetComponent<UISprite>().color.ToString());
		Assert.Equal("Escenario 1", Texto("txtEscenario"));
		// With two levels open, level 1 is drawn open with two of its three stars, from
		// estrellasNivel1, and level 3 is drawn locked.
		GameObject nivel1 = Objeto("Nivel_1"), nivel3 = Objeto("Nivel_3");
		Assert.Equal("nivelDesbloqueado", nivel1.transform.Find("imgNivel").GetComponent<UI2DSprite>().sprite2D.name);
		Assert.True(nivel1.transform.Find("star2").gameObject.activeSelf);
		Assert.False(nivel1.transform.Find("star3").gameObject.activeSelf);
		Assert.Equal("nivelBloqueado", nivel3.transform.Find("imgNivel").GetComponent<UI2DSprite>().sprite2D.name);
		Assert.Equal("mejoraEscudo", Objeto("Mejora1").transform.Find("imgMejora").GetComponent<UI2DSprite>().sprite2D.name);
	}

	[Fact]
	public void LosIntentosDelDiaSonDosConMasDeCienMonedas()
	{
		PlayerPrefs.SetInt("iMonedasRecogidas", 101);
		Menu();
		// With more than 100 coins, the day's tries start at two instead of five.
		Assert.Equal("2", Texto("txtIntentos"));
	}

	[Fact]
	public void SeRecorrenLasAvesAbiertasYSeUsaUnaComprada()
	{
		PlayerPrefs.SetString("personajesDesbloqueados", "8|3|5");
		Menu();
		// The open birds are 8, 3 and 5. Next from Pepe gives Chelo (3), and two steps back wrap
		// round to Jani (5).
		Tap("PersonajeSiguiente");
		Assert.Equal("Chelo", Texto("txtNombrePersonaje"));
		Tap("PersonajeAnterior");
		Tap("PersonajeAnterior");
		Assert.Equal("Jani", Texto("txtNombrePersonaje"));
		// UsarPersonaje takes the item object's name and stores the number after the underscore.
		Tap("UsarPersonaje", "ItemPersonaje_3");
		Assert.Equal(3, PlayerPrefs.GetInt("nroPersonajeSeleccionado"));
		Assert.Equal("3", Texto("txtNroPersonaje"));
	}

	[Fact]
	public void LosEscenariosDanLaVueltaYRedibujanLaGrilla()
	{
		// 18 open levels put the menu on scenario 1. Back wraps to 5, and two steps forward reach
		// 2; the redrawn grid labels level 2 as open (global 18) and leaves level 3 blank.
		PlayerPrefs.SetInt("nivelDesbloqueado", 18);
		Menu();
		Tap("EscenarioAnterior");
		Assert.Equal("Escenario 5", Texto("txtEscenario"));
		Tap("EscenarioSiguiente");
		Tap("EscenarioSiguiente");
		Assert.Equal(2, PlayerPrefs.GetInt("escenarioSeleccionado"));
		Assert.Equal("2", Objeto("Nivel_2").transform.Find("Label").GetComponent<UILabel>().text);
		Assert.Equal("", Objeto("Nivel_3").transform.Find("Label").GetComponent<UILabel>().text);
	}

	[Fact]
	public void ElegirUnNivelAbiertoCargaElNivel()
	{
		Menu();
		Tap("SeleccionarNivel", "Nivel_1");
		// An open level loads the scene GameLvl_1 and stores the level's number within its
		// scenario.
		Assert.Equal("GameLvl_1", SceneManager.GetActiveScene().name);
		Assert.Equal(1, PlayerPrefs.GetInt("nivelSeleccionado"));
	}

	[Fact]
	public void LosIntentosDelMismoDiaDeOtroAnioSeRenuevan()
	{
		// Tries stored as 0 but tagged with last year are renewed to 5 on load.
		PlayerPrefs.SetInt(Intentos, 0);
		PlayerPrefs.SetInt(Anio, DateTime.Now.Year - 1);
		Ejecutar("load Test3D");
		Assert.Equal("5", Texto("txtIntentos"));
	}

	[Fact]
	public void SinEnergiaSeAvisaYSeRegalanIntentos()
	{
		// With no energy and 0 tries, choosing a level stays on the menu and grants 4 tries with a
		// message. Iniciar then grants none more.
		PlayerPrefs.SetInt(Intentos, 0);
		Menu(0);
		Tap("SeleccionarNivel", "Nivel_1");
		Assert.Equal("Recibiste intentos para obtener comida: (+4)", Mensaje("MensajeB"));
		Assert.Equal(4, PlayerPrefs.GetInt(Intentos));
		Tap("Iniciar");
		Assert.Equal(4, PlayerPrefs.GetInt(Intentos));
		Assert.Equal("Test3D", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void ConPocosIntentosSeRegalaUno()
	{
		// With 2 tries and no energy, Iniciar grants one, giving 3.
		PlayerPrefs.SetInt(Intentos, 2);
		Menu(0);
		Tap("Iniciar");
		Assert.Equal(3, PlayerPrefs.GetInt(Intentos));
	}

	[Fact]
	public void ElUltimoNivelSeJuegaSoloConPepe()
	{
		// Level 80 is scenario 5 level 16; with bird 3 chosen it is refused with an English
		// message, and Iniciar on the same state also stays on the menu.
		PlayerPrefs.SetInt("nivelDesbloqueado", 80);
		PlayerPrefs.SetInt("escenarioSeleccionado", 5);
		PlayerPrefs.SetInt("nroPersonajeSeleccionado", 3);
		PlayerPrefs.SetInt("energiaPersonaje3", 50);
		PlayerPrefs.SetString("idioma", "EN");
		Menu();
		Tap("SeleccionarNivel", "Nivel_16");
		Assert.Equal("Your have to use 'Pepe' to play this level!", Mensaje("MensajeB"));
		Tap("Iniciar");
		Assert.Equal("Test3D", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void UnNivelCerradoSeCompraConGemas()
	{
		// Level 5 lies beyond the open level 1, so the panel asks 5 gems. Buying opens only the
		// next level, 2, leaving 2 gems, too few for a second purchase.
		PlayerPrefs.SetInt("iGemasRecogidas", 7);
		Menu();
		Tap("SeleccionarNivel", "Nivel_5");
		Assert.True(Visible("pnlComprarNivel"));
		Assert.Equal("5", Texto("txtMontoDesbloqueo"));
		Tap("DesbloquearNivelSiguiente");
		Assert.Equal(2, PlayerPrefs.GetInt("iGemasRecogidas"));
		Assert.Equal(2, PlayerPrefs.GetInt("nivelDesbloqueado"));
		Assert.Equal("2", Objeto("Nivel_2").transform.Find("Label").GetComponent<UILabel>().text);
		Assert.False(Visible("pnlComprarNivel"));
		Tap("SeleccionarNivel", "Nivel_5");
		Tap("DesbloquearNivelSiguiente");
		Assert.Equal("¡No tienes gemas suficientes!", Mensaje("MensajeB"));
		Assert.Equal(2, PlayerPrefs.GetInt("nivelDesbloqueado"));
		Tap("SeleccionarNivel", "Nivel_5");
		Tap("OcultarPanelComprarNivel");
		Assert.False(Visible("pnlComprarNivel"));
	}

	[Fact]
	public void CadaDieciseisNivelesElDesbloqueoCuestaDiez()
	{
		// With 15 open, the next level is the sixteenth of its scenario and costs 10 gems instead
		// of 5.
		PlayerPrefs.SetInt("nivelDesbloqueado", 15);
		Menu();
		Tap("SeleccionarNivel", "Nivel_16");
		Assert.Equal("10", Texto("txtMontoDesbloqueo"));
	}

	[Fact]
	public void ElInicioRapidoJuegaElUltimoNivelAbierto()
	{
		// Iniciar plays the highest open level: 19 is scenario 2 level 3, which still loads
		// GameLvl_1.
		PlayerPrefs.SetInt("nivelDesbloqueado", 19);
		Menu();
		Tap("Iniciar");
		Assert.Equal("GameLvl_1", SceneManager.GetActiveScene().name);
		Assert.Equal(2, PlayerPrefs.GetInt("escenarioSeleccionado"));
		Assert.Equal(3, PlayerPrefs.GetInt("nivelSeleccionado"));
	}

	[Fact]
	public void AlimentarLlenaHastaCienOLoQueAlcance()
	{
		// Feeding tops energy up to 100 with the food there is: 90 + 10 uses 10 of the 30 food,
		// and at 100 it refuses. From 50, the last 20 food give 70; with none left it warns and
		// shows the shop panel.
		PlayerPrefs.SetInt("iComidasRecogidas", 30);
		Menu(90);
		Tap("Alimentar", "0");
		Assert.Equal(100, PlayerPrefs.GetInt("energiaPersonaje8"));
		Assert.Equal(20, PlayerPrefs.GetInt("iComidasRecogidas"));
		Assert.Equal("Tu ave recuperó energía (10)", Mensaje("MensajeA"));
		Tap("Alimentar", "0");
		Assert.Equal("Tu ave está bien alimentada", Mensaje("MensajeA"));
		PlayerPrefs.SetInt("energiaPersonaje8", 50);
		Tap("Alimentar", "0");
		Assert.Equal(70, PlayerPrefs.GetInt("energiaPersonaje8"));
		Assert.Equal(0, PlayerPrefs.GetInt("iComidasRecogidas"));
		Assert.Equal("70/100", Texto("txtEnergia"));
		Tap("Alimentar", "0");
		Assert.Equal("No tienes comida para alimentar", Mensaje("MensajeB"));
		Assert.True(Objeto("PanelTienda").GetComponent<Animator>().GetBool("mostrar"));
	}

	[Fact]
	public void ComidaPorAnuncio()
	{
		Menu();
		// Offline the ad is refused. Online with no queued result, the day's tries end at 7, and
		// from 0 they reach 4; with 20 food stored the same tap reports the ad as not ready.
		Application.internetReachability = NetworkReachability.NotReachable;
		Tap("ObtenerComidaxAnuncio");
		Assert.Equal("!No estás conectado a internet!", Mensaje("MensajeB"));
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Tap("ObtenerComidaxAnuncio");
		Assert.Equal(7, PlayerPrefs.GetInt(Intentos));
		PlayerPrefs.SetInt(Intentos, 0);
		Tap("ObtenerComidaxAnuncio");
		Assert.Equal(4, PlayerPrefs.GetInt(Intentos));
		PlayerPrefs.SetInt("iComidasRecogidas", 20);
		Tap("ObtenerComidaxAnuncio");
		Assert.Equal("El anuncio no está listo... Revisa tu conexión a internet y reinicia el juego", Mensaje("MensajeB"));
	}

	[Fact]
	public void UnAnuncioTerminadoDaTreintaYAvanzaLaMisionDiaria()
	{
		Menu();
		// Queues the outcome the ad stub returns next. A finished ad gives 30 food, shows
		// MensajeBloqueo and counts one step of today's daily mission.
		Advertisement.EncolarResultado(ShowResult.Finished);
		Tap("ObtenerComidaxAnuncio");
		Assert.Equal(30, PlayerPrefs.GetInt("iComidasRecogidas"));
		Assert.True(Visible("MensajeBloqueo"));
		// The daily mission key is the day of year followed by the year.
		string clave = "misionDiaria" + DateTime.Now.DayOfYear + DateTime.Now.Year;
		Assert.Equal(1, Leer(clave).iValorCumplimientoActual);
		Tap("OcultarMensajeBloqueo");
		Assert.False(Visible("MensajeBloqueo"));
		// Skipped and failed ads only show their own message; the food stays at 30.
		Advertisement.EncolarResultado(ShowResult.Skipped);
		Tap("ObtenerComidaxAnuncio");
		Assert.Equal("Tienes que ver el anuncio completo para obtener la comida", Mensaje("MensajeB"));
		Advertisement.EncolarResultado(ShowResult.Failed);
		Tap("ObtenerComidaxAnuncio");
		Assert.Equal("Parece que no se pudo ver el anuncio. Inténtalo más tarde.", Mensaje("MensajeB"));
		Assert.Equal(30, PlayerPrefs.GetInt("iComidasRecogidas"));
	}

	[Fact]
	public void PaquetesDeComida()
	{
		// 20 food for 10 of the 15 coins, then 20 and 50 food for the 2 gems, leave 90 food, 5
		// coins and 0 gems. The same packs then fail for lack of coins and of gems.
		PlayerPrefs.SetInt("iMonedasRecogidas", 15);
		PlayerPrefs.SetInt("iGemasRecogidas", 2);
		Menu();
		Tap("CompraComida_20");
		Tap("CompraComidaGemas_20");
		Tap("CompraComidaGemas_50");
		Assert.Equal(90, PlayerPrefs.GetInt("iComidasRecogidas"));
		Assert.Equal(5, PlayerPrefs.GetInt("iMonedasRecogidas"));
		Assert.Equal(0, PlayerPrefs.GetInt("iGemasRecogidas"));
		Tap("CompraComida_20");
		Assert.Equal("¡No tienes monedas suficientes!", Mensaje("MensajeB"));
		Tap("CompraComidaGemas_50");
		Assert.Equal("¡No tienes gemas suficientes!", Mensaje("MensajeB"));
		Assert.Equal(90, PlayerPrefs.GetInt("iComidasRecogidas"));
	}

	[Fact]
	public void PotenciadoresOcupanDosEspaciosYVidasHastaTres()
	{
		// An extra life and a shield fill the two power-up slots for 35 of the 100 coins and raise
		// starting lives to 2. A third power-up finds no slot and costs nothing, and at 3 lives no
		// extra life can be bought.
		PlayerPrefs.SetInt("iMonedasRecogidas", 100);
		Menu();
		Tap("CompraVidaExtra");
		Tap("ComprarEscudo");
		Assert.Equal(2, PlayerPrefs.GetInt("nroVidasIniciales"));
		Assert.Equal("vidaExtra", PlayerPrefs.GetString("mejora1"));
		Assert.Equal("escudo", PlayerPrefs.GetString("mejora2"));
		Assert.Equal(65, PlayerPrefs.GetInt("iMonedasRecogidas"));
		Assert.Equal("mejoraEscudo", Objeto("Mejora2").transform.Find("imgMejora").GetComponent<UI2DSprite>().sprite2D.name);
		Tap("ComprarEscudo");
		Assert.Equal("¡No hay espacio para otro potenciador!", Mensaje("MensajeB"));
		Assert.Equal(65, PlayerPrefs.GetInt("iMonedasRecogidas"));
		PlayerPrefs.SetInt("nroVidasIniciales", 3);
		Tap("CompraVidaExtra");
		Assert.Equal("¡Ya compraste el máximo de vidas!", Mensaje("MensajeB"));
		// Buying an extra life completes permanent mission 3, and buying a shield completes
		// mission 4.
		Assert.Equal(1, Leer("misionPermanente3").bCompleto);
		Assert.Equal(1, Leer("misionPermanente4").bCompleto);
		// The menu draws each slot from its own pref, also when both hold the same kind.
		foreach (string mejora in new[] { "vidaExtra", "escudo" })
		{
			PlayerPrefs.SetString("mejora1", mejora);
			PlayerPrefs.SetString("mejora2", mejora);
			Menu();
			string imagen = mejora == "escudo" ? "mejoraEscudo" : "mejoraVida";
			Assert.Equal(imagen, Objeto("Mejora1").transform.Find("imgMejora").GetComponent<UI2DSprite>().sprite2D.name);
			Assert.Equal(imagen, Objeto("Mejora2").transform.Find("imgMejora").GetComponent<UI2DSprite>().sprite2D.name);
		}
	}

	[Fact]
	public void LasMejorasSubenDePrecioHastaElMaximo()
	{
		// Two upgrades cost 20 of the 200 coins. The energy upgrade then shows 40 as its next
		// price and bar sprite barra2; the label keeps its two spaces before 'units'.
		PlayerPrefs.SetInt("iMonedasRecogidas", 200);
		Menu();
		Ejecutar("tap GestionMejoras ComprarMejoraEnergia");
		Ejecutar("tap GestionMejoras ComprarMejoraCartasx2");
		Assert.Equal(180, PlayerPrefs.GetInt("iMonedasRecogidas"));
		Assert.Equal("40", Objeto("MejoraEnergia").transform.Find("btnComprar").Find("txtComprar").GetComponent<UILabel>().text);
		Assert.Equal("7  units", Objeto("MejoraEnergia").transform.Find("txtMejoraActual").GetComponent<UILabel>().text);
		Assert.Equal("4 s.", Objeto("MejoraComidax2").transform.Find("txtMejoraActual").GetComponent<UILabel>().text);
		Assert.Equal("barra2", Objeto("MejoraEnergia").transform.Find("imgBarraMejora").GetComponent<UI2DSprite>().sprite2D.name);
		// Forcing the energy level to 4 makes it count as maxed; 39 coins fall short of the cards
		// upgrade's price.
		PlayerPrefs.SetInt("iAumentoEnergiaCantidad", 4);
		Ejecutar("tap GestionMejoras ComprarMejoraEnergia");
		Assert.Equal("¡La mejora está al máximo!", Mensaje("MensajeB"));
		PlayerPrefs.SetInt("iMonedasRecogidas", 39);
		Ejecutar("tap GestionMejoras ComprarMejoraCartasx2");
		Assert.Equal("¡No tienes monedas suficientes!", Mensaje("MensajeB"));
	}

	[Fact]
	public void UnAveSeCompraConSuPrecioJustoYNoConMenos()
	{
		// Bird 3 costs exactly the 100 coins and completes permanent mission 2. Bird 4 refuses 9
		// gems and takes 10.
		PlayerPrefs.SetInt("iMonedasRecogidas", 100);
		PlayerPrefs.SetInt("iGemasRecogidas", 9);
		Menu();
		Ejecutar("tap ItemPersonaje_3 ComprarPersonajeMonedas");
		Assert.Equal(0, PlayerPrefs.GetInt("iMonedasRecogidas"));
		Assert.Equal("8|3", PlayerPrefs.GetString("personajesDesbloqueados"));
		Assert.Equal("Chelo", Objeto("ItemPersonaje_3").transform.Find("lblNombre").GetComponent<UILabel>().text);
		Assert.True(Objeto("ItemPersonaje_3").transform.Find("btnUsar").gameObject.activeSelf);
		Assert.Equal(1, Leer("misionPermanente2").bCompleto);
		Ejecutar("tap ItemPersonaje_4 ComprarPersonajeMonedas");
		Assert.Equal("¡No tienes monedas suficientes!", Mensaje("MensajeB"));
		Ejecutar("tap ItemPersonaje_4 ComprarPersonajeGemas");
		Assert.Equal("¡No tienes gemas suficientes!", Mensaje("MensajeB"));
		PlayerPrefs.SetInt("iGemasRecogidas", 10);
		Ejecutar("tap ItemPersonaje_4 ComprarPersonajeGemas");
		Assert.True(new ControlDatosPlayer().IsPersonajeDesbloqueado("4"));
		// GestionAves takes the currency and the bird number as text arguments; each bird is
		// appended to the list in purchase order.
		Ejecutar("tap GestionAves ComprarPersonaje gema 6");
		Assert.Equal("8|3|4|6", PlayerPrefs.GetString("personajesDesbloqueados"));
	}

	[Fact]
	public void PanelesNavegacionYMensajes()
	{
		// Showing a panel sets its Animator bool, hides the panel shown before and dims the other
		// tab buttons to half alpha.
		Menu();
		Tap("MostrarPanelMejoras");
		Assert.True(Objeto("PanelMejoras").GetComponent<Animator>().GetBool("mostrar"));
		Assert.Equal(1f, Objeto("BtnMejoras").GetComponent<UI2DSprite>().alpha);
		Assert.Equal(0.5f, Objeto("BtnNiveles").GetComponent<UI2DSprite>().alpha);
		Tap("MostrarPanelMisiones");
		Assert.True(Objeto("PanelMisiones").GetComponent<Animator>().GetBool("mostrar"));
		Assert.False(Objeto("PanelMejoras").GetComponent<Animator>().GetBool("mostrar"));
		Tap("MostrarMensajeBloqueo");
		Assert.True(Visible("MensajeBloqueo"));
		// Despite its name, IncrementarMonedas leaves 500 in the gems label.
		Tap("IncrementarMonedas");
		Assert.Equal("500", Texto("txtGemas"));
		Tap("SeleccionarNivel", "Nivel_2");
		// The first escape closes the purchase panel; the second leaves the menu for the scene
		// Inicio.
		Ejecutar("key escape");
		Assert.False(Visible("pnlComprarNivel"));
		Ejecutar("key escape");
		Assert.Equal("Inicio", SceneManager.GetActiveScene().name);
		Ejecutar("load Test3D");
		Tap("IniciarJuegoComida");
		Assert.Equal("JuegoComida", SceneManager.GetActiveScene().name);
		Ejecutar("load Test3D");
		// Salir is checked through the host's closed flag instead of a real quit.
		Tap("Salir");
		Assert.True(Application.cerrada);
	}
}
