/*
 * Drives the level scene GameLvl_1 through Ejecutar commands (load, tap, touch, hit, leave, wait,
 * key) and checks PlayerPrefs, the static state of Personaje and the scene objects. Nivel writes
 * the PlayerPrefs the level reads at load, always for character 8, and then loads the scene. Poner
 * places a copy of one of GenerarNivel's prefabs just ahead of the bird, so a later touch command
 * can collide with it. Waits advance game time, so several assertions come in pairs placed just
 * before and just after a delay the level uses.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>A level's jobs (scene GameLvl_1), run as the example host runs them.</summary>
public class NivelTests : Base
{
	/// <summary>
	/// Writes the selection the level reads at load: character 8 with the given energy, one
	/// starting life, and nivelDesbloqueado set to the level's global number, nivel + 16 ×
	/// (escenario − 1). For example, escenario 2 and nivel 3 give 19. The defaults give level 1 of
	/// scenario 1 with 50 energy.
	/// </summary>
	static void Nivel(int energia = 50, int escenario = 1, int nivel = 1)
	{
		PlayerPrefs.SetInt("nroPersonajeSeleccionado", 8);
		PlayerPrefs.SetInt("energiaPersonaje8", energia);
		PlayerPrefs.SetInt("escenarioSeleccionado", escenario);
		PlayerPrefs.SetInt("nivelSeleccionado", nivel);
		PlayerPrefs.SetInt("nivelDesbloqueado", nivel + 16 * (escenario - 1));
		PlayerPrefs.SetInt("nroVidasIniciales", 1);
		Ejecutar("load GameLvl_1");
	}

	/// <summary>A copy of one of the level's prefabs ahead of the bird, as the level's spawners place them.</summary>
	static GameObject Poner(Func<GenerarNivel, GameObject> prefab)
	{
		// AddChild parents the copy under UI Root, and bird x + 2 puts it in front of the bird;
		// the 0.02 s wait lets it run a frame before it is returned.
		GameObject item = NGUITools.AddChild(Objeto("UI Root"), prefab(Objeto("GenerarNivel").GetComponent<GenerarNivel>()));
		item.transform.position = new Vector3(Objeto("Personaje").transform.position.x + 2f, 0f, 0f);
		Ejecutar("wait 0.02");
		return item;
	}

	static Vector3 Posicion(string nombre) { return Objeto(nombre).transform.position; }
	static bool Visible(string nombre) { return Objeto(nombre).activeSelf; }

	[Fact]
	public void ElNivelSeTiendeDelanteDelAveYTerminaEnLaJaula()
	{
		Nivel();
		// There is exactly one end cage, and every collider placed under UI Root lies between x =
		// 3 and the cage's x.
		GameObject[] jaulas = GameObject.FindGameObjectsWithTag("itemJaulaFin");
		Assert.Single(jaulas);
		var puestos = Motor.Objetos.Where(g => g.transform.parent == Objeto("UI Root").transform && g.GetComponent<Collider2D>() != null).ToList();
		Assert.True(puestos.Count > 1);
		Assert.All(puestos, g => Assert.True(g.transform.position.x >= 3f && g.transform.position.x <= jaulas[0].transform.position.x));
		int cartas = GameObject.FindGameObjectsWithTag("carta").Length;
		Ejecutar("tap Personaje Volar");
		// Zeroing energy after the first flap ends the run; the end panel then shows 0 out of the
		// card total counted before the flap.
		PlayerPrefs.SetInt("energiaPersonaje8", 0);
		Ejecutar("wait 0.02");
		Assert.Equal("0/" + cartas, Texto("txtCartasRecogidas1"));
	}

	[Fact]
	public void UnJugadorNuevoJuegaSuPrimerNivelConUnaVida()
	{
		Ejecutar("load Test3D");
		Assert.Equal("Pepe", Texto("txtNombrePersonaje"));
		Assert.Equal("Escenario 1", Texto("txtEscenario"));
		Assert.Equal("1", Objeto("Nivel_1").transform.Find("Label").GetComponent<UILabel>().text);
		Assert.Equal("", Objeto("Nivel_2").transform.Find("Label").GetComponent<UILabel>().text);
		// A new player's path: the food game, the first prize, escape back, and feeding, which
		// must leave character 8 with at least 5 energy; then level 1 opens.
		Ejecutar("tap SeleccionPersonaje IniciarJuegoComida");
		Ejecutar("tap JuegoComida ReclamarPremio 1_Premio");
		Ejecutar("wait 3");
		Ejecutar("key escape");
		Ejecutar("tap SeleccionPersonaje Alimentar 0");
		Assert.True(PlayerPrefs.GetInt("energiaPersonaje8") >= 5);
		Ejecutar("tap SeleccionPersonaje SeleccionarNivel Nivel_1");
		Assert.Equal("GameLvl_1", SceneManager.GetActiveScene().name);
		Ejecutar("tap Personaje Volar");
		Ejecutar("wait 1");
		Assert.Equal(1, Personaje.iVidas);
		Assert.False(Personaje.bFinJuego);
		// With a single life, one blade obstacle brings up the end panel.
		Poner(g => g.oObsAspa1);
		Ejecutar("touch ObsAspa1");
		Assert.True(Visible("pnlFinJuego"));
	}

	[Fact]
	public void ElPrimerAleteoEmpiezaLaCarrera()
	{
		Nivel();
		Vector3 intro = Posicion("AveIntro");
		Ejecutar("tap Personaje Volar");
		// The first flap plays the bird's sound, sets the animator's iniciar flag and starts the
		// clock.
		Assert.True(Objeto("Personaje").GetComponent<AudioSource>().isPlaying);
		Assert.True(Objeto("Personaje").GetComponent<Animator>().GetBool("iniciar"));
		Ejecutar("wait 2");
		Assert.Equal("00:02", Texto("txtTiempo"));
		// After 2 s the horizontal speed is 0.675, so x ≈ 0.675 × 2 = 1.35, inside the 1.2–1.5
		// range; the camera stays 1 unit ahead of the bird.
		Assert.Equal(0.675f, Objeto("Personaje").GetComponent<Rigidbody2D>().velocity.x, 3);
		float x = Posicion("Personaje").x;
		Assert.InRange(x, 1.2f, 1.5f);
		Assert.Equal(x + 1f, Posicion("Main Camera").x, 3);
		Assert.InRange(Objeto("BarraDistancia").GetComponent<UISlider>().value, 0.01f, 0.1f);
		Ejecutar("wait 4");
		// By about 6 s the intro bird has moved right and down from where it started.
		Assert.True(Posicion("AveIntro").x > intro.x + 1f && Posicion("AveIntro").y < intro.y);
	}

	[Fact]
	public void LaBarraDeDistanciaCuentaDesdeLaSalida()
	{
		Nivel();
		// Starting the bird at x 10 still gives a small bar value, so the distance is measured
		// from the starting point, not from x 0.
		Objeto("Personaje").transform.position = new Vector3(10f, 0f, 0f);
		Ejecutar("tap Personaje Volar");
		Ejecutar("wait 2");
		Assert.InRange(Objeto("BarraDistancia").GetComponent<UISlider>().value, 0.01f, 0.15f);
	}

	[Fact]
	public void LosFondosSeSaltanUnoAlOtro()
	{
		Nivel();
		// Touching one group's end marker moves the other group ahead in steps of 32 (GrupoFondo2
		// 16 → 48); three touches leave the generation counter at 2.
		Ejecutar("touch finGrupoFondo1");
		Assert.Equal(16f, Posicion("GrupoFondo2").x);
		Ejecutar("touch finGrupoFondo2");
		Assert.Equal(48f, Posicion("GrupoFondo1").x);
		Assert.Equal(64f, Posicion("finGrupoFondo1").x);
		Ejecutar("touch finGrupoFondo1");
		Assert.Equal(48f, Posicion("GrupoFondo2").x);
		Assert.Equal(2, Personaje.iNroGeneracionesItem);
	}

	[Fact]
	public void LaComidaSumaGastaEnergiaYAvanzaMisiones()
	{
		// Loading Test3D first creates the missions, so collecting food can advance
		// misionPermanente1 and misionPermanente5.
		Ejecutar("load Test3D");
		Nivel();
		Ejecutar("tap Personaje Volar");
		Poner(g => g.oItemCarta);
		// One card gives 1 food, takes energy from 50 to 49, and sets both missions' progress to
		// 1.
		Ejecutar("touch ItemCarta");
		Assert.Equal("1", Texto("txtCartas"));
		Assert.Equal(1, PlayerPrefs.GetInt("iComidasRecogidas"));
		Assert.Equal(49, PlayerPrefs.GetInt("energiaPersonaje8"));
		Assert.Equal(1, Leer("misionPermanente1").iValorCumplimientoActual);
		Assert.Equal(1, Leer("misionPermanente5").iValorCumplimientoActual);
		// With the x2 upgrade stored, the x2 item turns on Destello and each card counts 2 (1 → 3
		// → 5); after 3.5 + 0.6 s the effect has ended and a card counts 1 again (5 → 6).
		PlayerPrefs.SetInt("iAumentoComidax2", 1);
		Poner(g => g.oItemComidax2);
		Ejecutar("touch ItemComidax2");
		Assert.True(Objeto("Destello").activeSelf);
		Poner(g => g.oItemCarta);
		Ejecutar("touch ItemCarta");
		Assert.Equal("3", Texto("txtCartas"));
		Ejecutar("wait 3.5");
		Poner(g => g.oItemCarta);
		Ejecutar("touch ItemCarta");
		Assert.Equal("5", Texto("txtCartas"));
		Ejecutar("wait 0.6");
		Assert.False(Objeto("Destello").activeSelf);
		Poner(g => g.oItemCarta);
		Ejecutar("touch ItemCarta");
		Assert.Equal("6", Texto("txtCartas"));
	}

	[Fact]
	public void MonedaGemaYEnergia()
	{
		Nivel(98);
		// With iAumentoEnergia 2, one energy item takes 90 to 97; a second one from 97 stops at
		// 100.
		PlayerPrefs.SetInt("iAumentoEnergia", 2);
		Poner(g => g.oItemMoneda);
		Ejecutar("touch ItemMoneda");
		Poner(g => g.oItemGema);
		Ejecutar("touch ItemGema");
		Assert.Equal("1", Texto("txtMonedas"));
		Assert.Equal("1", Texto("txtGemas"));
		Assert.Equal(1, PlayerPrefs.GetInt("iGemasRecogidas"));
		PlayerPrefs.SetInt("energiaPersonaje8", 90);
		Poner(g => g.oItemEnergia);
		Ejecutar("touch ItemEnergia");
		Assert.Equal(97, PlayerPrefs.GetInt("energiaPersonaje8"));
		Poner(g => g.oItemEnergia);
		Ejecutar("touch ItemEnergia");
		Assert.Equal(100, PlayerPrefs.GetInt("energiaPersonaje8"));
		// Once bFinJuego is set, the gem total stays at 1, while the stored coins still go up to
		// 2.
		Personaje.bFinJuego = true;
		Poner(g => g.oItemGema);
		Ejecutar("touch ItemGema");
		Poner(g => g.oItemMoneda);
		Ejecutar("touch ItemMoneda");
		Assert.Equal(1, PlayerPrefs.GetInt("iGemasRecogidas"));
		Assert.Equal(2, PlayerPrefs.GetInt("iMonedasRecogidas"));
	}

	[Fact]
	public void LosObstaculosQuitanVidaSalvoConEscudo()
	{
		// The shield upgrade is stored in mejora2; the second load is needed so that
		// nroVidasIniciales 3 takes effect, since Nivel wrote 1.
		PlayerPrefs.SetString("mejora2", "escudo");
		Nivel();
		PlayerPrefs.SetInt("nroVidasIniciales", 3);
		Ejecutar("load GameLvl_1");
		Assert.True(Visible("imgVida3"));
		Ejecutar("tap Personaje Volar");
		Poner(g => g.oObsAspa2);
		// A blade costs one life and hides the third life icon.
		Ejecutar("touch ObsAspa2");
		Assert.Equal(2, Personaje.iVidas);
		Assert.False(Visible("imgVida3"));
		// While the shield is on, a bird obstacle and the ceiling cost nothing; within 5 s the
		// shield is gone and mejora2 is cleared.
		Ejecutar("tap Personaje ActivarEscudo");
		Assert.True(Objeto("Escudo").activeSelf);
		Assert.False(Visible("btnActivarEscudo"));
		Poner(g => g.oObsAve1);
		Ejecutar("touch ObsAve1");
		Ejecutar("touch Techo");
		Assert.Equal(2, Personaje.iVidas);
		Assert.False(Personaje.bFinJuego);
		Ejecutar("wait 5");
		Assert.False(Objeto("Escudo").activeSelf);
		Assert.Equal("", PlayerPrefs.GetString("mejora2"));
		Poner(g => g.oObsAspa1);
		Ejecutar("touch ObsAspa1");
		Assert.Equal(1, Personaje.iVidas);
		// At one life, touching the ceiling ends the game.
		Ejecutar("touch Techo");
		Assert.True(Personaje.bFinJuego);
	}

	[Fact]
	public void LosObstaculosMovilesSeMueven()
	{
		Nivel();
		// Three placed obstacles: Ave1 moves vertically, Ave2 horizontally, and the blade turns
		// 900° in 3 s, which is 300° per second.
		GameObject mover = Poner(g => g.oObsAve1), aleatorio = Poner(g => g.oObsAve2), aspa = Poner(g => g.oObsAspa2);
		Vector3 a = mover.transform.position, b = aleatorio.transform.position;
		float giro = aspa.transform.eulerAngles.z;
		Ejecutar("wait 3");
		Assert.NotEqual(a.y, mover.transform.position.y);
		Assert.NotEqual(b.x, aleatorio.transform.position.x);
		Assert.Equal(900f, aspa.transform.eulerAngles.z - giro, 0);
	}

	[Fact]
	public void LosBordesQuitanLoPerdidoYTraenObstaculosOMonedas()
	{
		Nivel();
		Ejecutar("tap Personaje Volar");
		int cartas = GameObject.FindGameObjectsWithTag("carta").Length;
		// A card reaching the lost-food limit costs 1 energy at once, but it is removed only
		// between 1.9 s and 2.1 s later.
		Ejecutar("touch ItemCarta LimiteComidaPerdida");
		Assert.Equal(49, PlayerPrefs.GetInt("energiaPersonaje8"));
		Ejecutar("wait 1.9");
		Assert.Equal(cartas, GameObject.FindGameObjectsWithTag("carta").Length);
		Ejecutar("wait 0.2");
		Assert.Equal(cartas - 1, GameObject.FindGameObjectsWithTag("carta").Length);

		int obstaculos = GameObject.FindGameObjectsWithTag("obstaculoGeneral").Length;
		// Staying on the lower limit for 6.1 s adds one obstacle; after leaving it, one coin
		// appears between 20 s and 22 s, about 3 units ahead of the bird.
		Ejecutar("hit LimiteInferior");
		Ejecutar("wait 6.1");
		Assert.Equal(obstaculos + 1, GameObject.FindGameObjectsWithTag("obstaculoGeneral").Length);
		Ejecutar("leave LimiteInferior");
		int monedas = GameObject.FindGameObjectsWithTag("moneda").Length;
		Ejecutar("wait 20");
		Assert.Equal(monedas, GameObject.FindGameObjectsWithTag("moneda").Length);
		Ejecutar("wait 2");
		GameObject nueva = GameObject.FindGameObjectsWithTag("moneda").Last();
		Assert.Equal(monedas + 1, GameObject.FindGameObjectsWithTag("moneda").Length);
		Assert.Equal(Posicion("Personaje").x + 3f, nueva.transform.position.x, 0);
	}

	[Fact]
	public void SinVidasSeAcabaConDosEstrellasComoMucho()
	{
		// Starting with 1 energy, two lives and the extra-life upgrade, touching every card ends
		// the run. The panel shows two stars but not three, plus the energy icon; mejora1 is
		// cleared, 2 stars are stored, the music switches and starting lives go back to 1.
		PlayerPrefs.SetString("mejora1", "vidaExtra");
		Nivel(1);
		PlayerPrefs.SetInt("nroVidasIniciales", 2);
		Ejecutar("tap Personaje Volar");
		foreach (GameObject c in GameObject.FindGameObjectsWithTag("carta")) Motor.Tocar(c, Objeto("Personaje"));
		Ejecutar("wait 0.02");
		Assert.True(Visible("pnlFinJuego"));
		Assert.True(Objeto("imgEstrella2").activeSelf);
		Assert.False(Objeto("imgEstrella3").activeSelf);
		Assert.True(Objeto("pnlFinJuego").transform.Find("Contenido").Find("imgEnergia").gameObject.activeSelf);
		Assert.Equal("", PlayerPrefs.GetString("mejora1"));
		Assert.Equal(2, PlayerPrefs.GetInt("estrellasNivel1"));
		Assert.False(Objeto("ScriptPrincipal").GetComponent<AudioSource>().isPlaying);
		Assert.True(Objeto("SonidoFinJuego").GetComponent<AudioSource>().isPlaying);
		Assert.Equal(1, PlayerPrefs.GetInt("nroVidasIniciales"));
		// Escape from the end panel returns to Test3D.
		Ejecutar("key escape");
		Assert.Equal("Test3D", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void LaJaulaCompletaElNivel()
	{
		PlayerPrefs.SetInt("iMonedasRecogidas", 10);
		Nivel();
		Ejecutar("tap Personaje Volar");
		// With every card collected, the cage unlocks level 2, pays 15 coins (10 → 25) and stores
		// 3 stars; the panel appears between 2.9 s and 3.1 s.
		foreach (GameObject c in GameObject.FindGameObjectsWithTag("carta")) Motor.Tocar(c, Objeto("Personaje"));
		Ejecutar("touch ItemJaulaFinNivel");
		Assert.Single(Motor.Objetos, g => g.name == "AveLiberada");
		Assert.Equal(2, PlayerPrefs.GetInt("nivelDesbloqueado"));
		Assert.Equal(25, PlayerPrefs.GetInt("iMonedasRecogidas"));
		Assert.Equal(3, PlayerPrefs.GetInt("estrellasNivel1"));
		Ejecutar("wait 2.9");
		Assert.False(Visible("pnlNivelCompleto"));
		Ejecutar("wait 0.2");
		Assert.True(Visible("pnlNivelCompleto"));
		Assert.Equal("15", Objeto("pnlNivelCompleto").transform.Find("Contenido").Find("imgCuadro").Find("txtRecompensa").GetComponent<UILabel>().text);
		Assert.True(Objeto("pnlNivelCompleto").transform.Find("Contenido").Find("imgEstrella3").gameObject.activeSelf);
	}

	[Fact]
	public void ElUltimoNivelLiberaAPepita()
	{
		// Level 16 of scenario 5 has global number 16 + 16 × 4 = 80; its cage unlocks character
		// 22, and the panel appears only after about 10 s.
		Nivel(50, 5, 16);
		Ejecutar("tap Personaje Volar");
		Ejecutar("touch ItemJaulaFinNivel");
		Assert.Single(Motor.Objetos, g => g.name == "AveLiberadaFin");
		Assert.True(new ControlDatosPlayer().IsPersonajeDesbloqueado("22"));
		Assert.Equal("¡Has encontrado a Pepita, Felicidades!", Mensaje("MensajeA"));
		Assert.Equal(80, PlayerPrefs.GetInt("nivelDesbloqueado"));
		Ejecutar("wait 9.9");
		Assert.False(Visible("pnlNivelCompleto"));
		Ejecutar("wait 0.2");
		Assert.True(Visible("pnlNivelCompleto"));
	}

	[Fact]
	public void PausaReanudarYTeclaAtras()
	{
		Nivel();
		Ejecutar("tap Personaje Volar");
		// Escape pauses the game with timeScale 0, so the bird stays still for the 1 s wait; a
		// second escape resumes it.
		Ejecutar("key escape");
		Assert.True(Visible("pnlPausa"));
		Assert.Equal(0f, Time.timeScale);
		float x = Posicion("Personaje").x;
		Ejecutar("wait 1");
		Assert.Equal(x, Posicion("Personaje").x);
		Ejecutar("key escape");
		Assert.False(Visible("pnlPausa"));
		Assert.Equal(1f, Time.timeScale);
		Ejecutar("tap Personaje MostrarConfirmarSalir");
		Assert.True(Visible("pnlPausa"));
		Ejecutar("tap Personaje CancelarSalir");
		Assert.False(Visible("pnlPausa"));
		Ejecutar("tap Personaje Pausa");
		// Salir restores timeScale 1; Reiniciar reloads the level with timeScale 1 and the bird
		// back at x 0.
		Ejecutar("tap Personaje Salir");
		Assert.Equal(1f, Time.timeScale);
		Ejecutar("tap Personaje Pausa");
		Ejecutar("tap Personaje Reiniciar");
		Assert.Equal("GameLvl_1", SceneManager.GetActiveScene().name);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0f, Posicion("Personaje").x);
		// After touching the ceiling, escape keeps the level scene, and the pause panel appears
		// only 0.1 s later.
		Ejecutar("touch Techo");
		Ejecutar("key escape");
		Assert.Equal("GameLvl_1", SceneManager.GetActiveScene().name);
		Ejecutar("wait 0.1");
		Assert.True(Visible("pnlPausa"));
	}

	[Fact]
	public void VolverAlMenuYReiniciarSinEnergia()
	{
		// With 0 energy, Reiniciar returns to Test3D instead of reloading the level; Regresar also
		// returns and resets starting lives from 3 to 1.
		Nivel(0);
		PlayerPrefs.SetInt("nroVidasIniciales", 3);
		Ejecutar("tap Personaje Reiniciar");
		Assert.Equal("Test3D", SceneManager.GetActiveScene().name);
		Nivel();
		PlayerPrefs.SetInt("nroVidasIniciales", 3);
		Ejecutar("tap Personaje Regresar");
		Assert.Equal("Test3D", SceneManager.GetActiveScene().name);
		Assert.Equal(1, PlayerPrefs.GetInt("nroVidasIniciales"));
	}

	/// <summary>
	/// Level 3 advances to 4 within its scenario, level 16 of scenario 2 moves to scenario 3 level
	/// 1, and scenario 5 level 16 wraps to scenario 1 level 1.
	/// </summary>
	[Theory]
	[InlineData(1, 3, 1, 4)]
	[InlineData(2, 16, 3, 1)]
	[InlineData(5, 16, 1, 1)]
	public void ElSiguienteNivel(int escenario, int nivel, int escenarioNuevo, int nivelNuevo)
	{
		Nivel(50, escenario, nivel);
		Ejecutar("tap Personaje SiguienteNivel");
		Assert.Equal("GameLvl_1", SceneManager.GetActiveScene().name);
		Assert.Equal(escenarioNuevo, PlayerPrefs.GetInt("escenarioSeleccionado"));
		Assert.Equal(nivelNuevo, PlayerPrefs.GetInt("nivelSeleccionado"));
	}

	[Fact]
	public void DelPenultimoNivelSeVuelveAlMenu()
	{
		// From level 15 of scenario 5, SiguienteNivel goes back to the menu instead of loading
		// level 16.
		Nivel(50, 5, 15);
		Ejecutar("tap Personaje SiguienteNivel");
		Assert.Equal("Test3D", SceneManager.GetActiveScene().name);
	}
}
