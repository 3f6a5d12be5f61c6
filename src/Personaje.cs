/*
 * Drives one level of a side-scrolling flight game: the character is pushed right at a set speed,
 * flaps upward on Volar, and the HUD (energy bar, counters, lives, clock and progress bar) is
 * refreshed every frame. Nothing moves until the first Volar call, which starts the clock, records
 * the start position and distance to the object tagged "itemJaulaFin", and counts the "carta"
 * items on the level. Update watches the static flags bFinJuego and bNivelCompleto; other scripts
 * can change them because they are static. Each end state runs once, then scores stars, resets the
 * saved upgrades and lives and shows its panel. Pausa, Reanudar, Regresar, Reiniciar and
 * SiguienteNivel handle time scale and scene changes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class Personaje : MonoBehaviour {

	private Animator anim;
	/// <summary>
	/// Set on the first Volar call; until then Update neither checks for game over nor applies
	/// horizontal speed.
	/// </summary>
	private bool bIniciarAnimacion;

	public Sprite fondo1;
	public Sprite fondo2;

	public GameObject oGrupoFondo1;
	public GameObject oGrupoFondo2;

	// Textos en pantalla
	public UILabel txtCartas;
	public UILabel txtMonedas;
	public UILabel txtGemas;
	public UILabel txtTiempo;
	public GameObject imgVida1;
	public GameObject imgVida2;
	public GameObject imgVida3;

	public GameObject oPanelFinJuego;
	public GameObject oPanelNivelCompleto;

	// Mejoras del escenario
	public GameObject oMejora1;
	public GameObject oMejora2;

	// Barra de energia
	public UISlider barraEnergia;

	// barra progreso distancia [lo resta la posicionx - posicionxinicial / max] -> value=porcentaje nivel
	public UISlider oBarraDistancia;
	private Vector3 vPosicionInicial;
	/// <summary>
	/// Stays 0 when no "itemJaulaFin" object existed at the first flap, and FixedUpdate then leaves
	/// the progress bar alone.
	/// </summary>
	private float fDistanciaInicial;


	// Textos paneles fin
	public UILabel txtCartasRecogidas1;
	public UILabel txtCartasRecogidas2;

	private int tiempo;

	// Estado del juego
	public static bool bFinJuego;
	/// <summary>
	/// Static, so it survives scene reloads; Start clears this and the other static flags and
	/// counters on each level load.
	/// </summary>
	public static bool bNivelCompleto;

	// Cartas
	public static int iVidas = 1;
	public static int iComidasRecogidas;
	public static int iMonedasRecogidas;
	public static int iGemasRecogidas;

	// Nro de veces que se genera una comida (cada ciclo de fondo1 y fondo2)
	public static int iNroGeneracionesItem = 1;

	/// <summary>
	/// Set only when the completed level is level 16 of scenario cdp.iEscenarioMaximo.
	/// </summary>
	private bool bUltimoNivel;

	public GameObject btnActivarEscudo;

	public static bool bEscudo;
	public static bool bEscudoActivo;

	public static bool bComidax2Activo;
	public static bool bComidax2;

	/// <summary>
	/// Number of "carta" objects present at the first flap; star ratings compare iComidasRecogidas
	/// against it.
	/// </summary>
	private int iCartasGeneradas;
	private int iMonedasGeneradas;
	private int iGemasGeneradas;

	public static bool bJuegoIniciado;

	// Movimiento
	private float movimiento = 0.5f;
	public int jumpForce = 1000;

	private bool bProcesarFinJuego = true;
	private bool bProcesarNivelCompleto = true;

	public ControlDatosPlayer cdp = new ControlDatosPlayer();

	// Colores del indicador de energía
	private Color32 cVerde = new Color32(50, 169, 4, 255);
	private Color32 cNaranja = new Color32(248, 75, 24, 255);
	private Color32 cRojo = new Color32(255, 16, 4, 255);

	/// <summary>
	/// The first "finGrupoFondo1" trigger is skipped, so group 2 only starts moving from the second
	/// pass onward.
	/// </summary>
	bool bFirstChoqueGrupo1 = true;

	/// <summary>
	/// Written by Pausa just before the time scale is set to 0, and read back wherever a paused
	/// game is resumed or left.
	/// </summary>
	public float originalTimeScale;

	// Use this for initialization
	private void Awake() {
		// GetInt returns 0 for a missing key, so a fresh install gets character 1 before Start or
		// CargarCaracteristicasAve read it.
		if (PlayerPrefs.GetInt("nroPersonajeSeleccionado") == 0) {
			PlayerPrefs.SetInt("nroPersonajeSeleccionado", 1);
		}
	}

	/// <summary>
	/// Sets the rigidbody mass and the horizontal speed that Update applies each frame from the
	/// selected character's data in cdp.
	/// </summary>
	public void CargarCaracteristicasAve() {
		int p = PlayerPrefs.GetInt("nroPersonajeSeleccionado");
		GetComponent<Rigidbody2D>().mass = cdp.DevuelvePesoPersonaje(p, false);
		movimiento = cdp.DevuelveVelocidadPersonaje(p, false);
	}

	/// <summary>
	/// Statics keep their values across scene loads, so every flag and counter is reset here before
	/// play starts.
	/// </summary>
	void Start() {
		bJuegoIniciado = false;
		bIniciarAnimacion = false;
		bEscudo = false;
		bEscudoActivo = false;
		bComidax2 = false;
		bComidax2Activo = false;
		bFinJuego = false;
		bNivelCompleto = false;
		// If this key was never written it reads 0, and Update treats zero lives as game over once
		// flight starts.
		iVidas = PlayerPrefs.GetInt("nroVidasIniciales");
		iComidasRecogidas = 0;
		iMonedasRecogidas = 0;
		iGemasRecogidas = 0;
		iNroGeneracionesItem = 1;

		anim = transform.gameObject.GetComponent<Animator>();

		anim.SetInteger("nroPersonaje", PlayerPrefs.GetInt("nroPersonajeSeleccionado"));

		// Pj escogido con sus caracteristicas
		CargarCaracteristicasAve();

		// The shield button is offered when either stored upgrade slot holds "escudo".
		if (PlayerPrefs.GetString("mejora1") == "escudo" || PlayerPrefs.GetString("mejora2") == "escudo") {
			btnActivarEscudo.SetActive(true);
		}
	}

	/// <summary>
	/// Counts whole seconds of scaled time, so a paused game (time scale 0) does not advance the
	/// clock; the loop ends when either end flag is set.
	/// </summary>
	private IEnumerator IniciarTiempo() {
		int min = 0, seg = 0;

		while (!bFinJuego && !bNivelCompleto) {
			yield return new WaitForSeconds(1f);
			tiempo++;
			min = tiempo / 60;
			// For tiempo = 125: min = 2, seg = 185 % 60 = 5, shown as "02:05".
			seg = (tiempo + 60) % 60;


			txtTiempo.GetComponent<UILabel>().text = (min < 10 ? "0" + min : string.Empty + min) + ":" + (seg < 10 ? "0" + seg : string.Empty + seg);

		}
		StopCoroutine("IniciarTiempo");
	}

	/// <summary>
	/// Sets only the request flag; Update turns it into an active shield and starts the
	/// DesactivarEscudo countdown.
	/// </summary>
	public void ActivarEscudo() {
		bEscudo = true;

		btnActivarEscudo.SetActive(false);

		AudioManager.PlaySoundRecompensa();
	}

	/// <summary>
	/// Fills the progress bar from the character's x position relative to the cage's current x,
	/// both measured from the start position.
	/// </summary>
	public void FixedUpdate() {
		if (GameObject.FindGameObjectsWithTag("itemJaulaFin").Length > 0 && fDistanciaInicial != 0) {
			if (GameObject.FindGameObjectsWithTag("itemJaulaFin")[0]) {
				float fDistancia = GameObject.FindGameObjectsWithTag("itemJaulaFin")[0].transform.position.x - vPosicionInicial.x;
				float newValue = 0;

				// Example: start x = 0, cage at x = 50 (fDistanciaInicial = 50), character at x =
				// 20 gives 1 - |20 - 0 - 50| / 50 = 0.4.
				newValue = 1 - (Mathf.Abs(gameObject.transform.position.x - vPosicionInicial.x - fDistancia) / fDistanciaInicial);

				// For newValue between 0 and 1, Mathf.Round gives 0 or 1, so the product is 0 or
				// 100 and the modulo test passes; values below 0 are not written.
				if (Mathf.Round(newValue) * 100 % 10 == 0 && newValue >= 0) {
					oBarraDistancia.value = newValue;
				}
			}
		}
	}

	// Update is called once per frame
	void Update() {
		// Actualizo indicador Energia Actual
		barraEnergia.value = (cdp.DevuelveEnergiaPersonaje(PlayerPrefs.GetInt("nroPersonajeSeleccionado"))) / 100f;
		// Energy is read on a 0–100 scale, so 65 shows the bar at 0.65 and the label "65/100".
		barraEnergia.transform.Find("txtEnergia").GetComponent<UILabel>().text = cdp.DevuelveEnergiaPersonaje(PlayerPrefs.GetInt("nroPersonajeSeleccionado")).ToString() + "/100";
		
		// Color indicador energía
		if ( cdp.DevuelveEnergiaPersonaje ( PlayerPrefs.GetInt ( "nroPersonajeSeleccionado" ) ) > 40f ) {
			// Above 40 is green, above 20 is orange, otherwise red; exactly 40 is orange and
			// exactly 20 is red.
			barraEnergia.transform.Find ("Overlay").GetComponent<UISprite>().color = cVerde;
		} else if ( cdp.DevuelveEnergiaPersonaje ( PlayerPrefs.GetInt ( "nroPersonajeSeleccionado" ) ) > 20f ) {
			barraEnergia.transform.Find ("Overlay").GetComponent<UISprite>().color = cNaranja;
		} else {
			barraEnergia.transform.Find ("Overlay").GetComponent<UISprite>().color = cRojo;
		}

		// Actualizo cuadro de Cartas recogidas
		txtCartas.GetComponent<UILabel>().text = iComidasRecogidas.ToString();
		txtMonedas.GetComponent<UILabel>().text = iMonedasRecogidas.ToString();
		txtGemas.GetComponent<UILabel>().text = iGemasRecogidas.ToString();

		// Only 1, 2 or 3 lives change the icons; any other count leaves them as they were.
		if (iVidas == 1) {
			imgVida1.SetActive(true);
			imgVida2.SetActive(false);
			imgVida3.SetActive(false);
		} if (iVidas == 2) {
			imgVida1.SetActive(true);
			imgVida2.SetActive(true);
			imgVida3.SetActive(false);
		} if (iVidas == 3) {
			imgVida1.SetActive(true);
			imgVida2.SetActive(true);
			imgVida3.SetActive(true);
		}

		if (bIniciarAnimacion) {
			// An energy bar at exactly 0 also ends the run, even with lives left.
			if (iVidas <= 0 || barraEnergia.value == 0) {
				bFinJuego = true;
				// bProcesarFinJuego makes the game-over block run only once, although Update keeps
				// seeing the end condition.
				if (bProcesarFinJuego) {
					bProcesarFinJuego = false;

					anim.SetTrigger("caer");
					GetComponent<AudioSource>().Stop();

					// Hides the last life icon, because the lives display above does not handle
					// zero lives.
					imgVida1.SetActive(false);

					oPanelFinJuego.SetActive(true);
					oPanelFinJuego.transform.Find("Contenido").GetComponent<Animator>().SetBool("finJuego", true);

					GameObject.Find("ScriptPrincipal").GetComponent<AudioSource>().Stop();
					AudioManager.PlaySoundFinJuego();

					// reset al iniciar el juego
					// vidas restantes
					PlayerPrefs.SetInt("nroVidasIniciales", 1);
					// Clears the stored upgrades so the next run starts without them.
					PlayerPrefs.SetString("mejora1", string.Empty);
					PlayerPrefs.SetString("mejora2", string.Empty);

					// cartas
					int iEstrellas = 1;
					// A failed run earns at most 2 stars. Example with 10 cards: 7 or more
					// collected gives 2 and 6 gives 1.
					if (iComidasRecogidas >= iCartasGeneradas) {
						iEstrellas = 2;
					} else if (iComidasRecogidas >= (iCartasGeneradas * 0.7)) {
						iEstrellas = 2;
					} else {
						iEstrellas = 1;
					}

					txtCartasRecogidas1.text = iComidasRecogidas + "/" + iCartasGeneradas;
					ActualizarDatosPanelesFin(txtCartasRecogidas1.text, iEstrellas, "FIN", 0);
					cdp.IncrementarEstrellasNivel(iEstrellas);
				}
			}
		}

		if (!bFinJuego) {
			// Mejoras
			if (bComidax2) {
				// Each request flag is cleared as its active flag is set, so every request starts
				// its timer coroutine once.
				bComidax2 = false;
				bComidax2Activo = true;
				StartCoroutine(DesactivarComidax2());
			}
			if (bEscudo) {
				bEscudo = false;
				bEscudoActivo = true;
				StartCoroutine(DesactivarEscudo());
			}

			// bProcesarNivelCompleto makes the level-complete rewards, saves and unlock run only
			// once.
			if (bNivelCompleto && bProcesarNivelCompleto) {
				// Reaching the final level also unlocks character "22" through cdp.
				if (PlayerPrefs.GetInt("escenarioSeleccionado") == cdp.iEscenarioMaximo && PlayerPrefs.GetInt("nivelSeleccionado") == 16) {
					bUltimoNivel = true;
					cdp.AgregarPersonaje("22");
				}

				bProcesarNivelCompleto = false;

				if (bUltimoNivel) {
					GameObject.Find("ScriptPrincipal").GetComponent<AudioSource>().Stop();
					AudioManager.PlaySoundFinalTodoJuego();
					// The final level waits 10 seconds before showing the panel, and any other
					// level waits 3.
					StartCoroutine(DelayPanelNivelCompleto(10f));
					if(PlayerPrefs.GetString("idioma") == "EN") {
						Mensajes.MostrarMensaje("You found Pepita, congratulations!", "A");
					} else {
						Mensajes.MostrarMensaje("¡Has encontrado a Pepita, Felicidades!", "A");
					}
				} else {
					StartCoroutine(DelayPanelNivelCompleto(3f));
					AudioManager.PlaySoundNivelCompleto();
				}

				// Zeroing speed, velocity and gravity leaves the character hanging in place behind
				// the panel.
				movimiento = 0f;
				GetComponent<Rigidbody2D>().velocity = Vector3.zero;
				GetComponent<Rigidbody2D>().gravityScale = 0f;

				// reset
				PlayerPrefs.SetInt("nroVidasIniciales", 1);
				PlayerPrefs.SetString("mejora1", string.Empty);
				PlayerPrefs.SetString("mejora2", string.Empty);

				int iEstrellas = 1;
				// Example with 10 cards: 10 gives 3 stars, 7 to 9 give 2 and fewer give 1. With 0
				// cards generated, any count reaches the top tier.
				if (iComidasRecogidas >= iCartasGeneradas) {
					iEstrellas = 3;
				} else if (iComidasRecogidas >= (iCartasGeneradas * 0.7)) {
					iEstrellas = 2;
				} else {
					iEstrellas = 1;
				}

				txtCartasRecogidas2.text = iComidasRecogidas + "/" + iCartasGeneradas;

				// The coin reward is 5 per star, so 5, 10 or 15, and it is added to the saved
				// "iMonedasRecogidas" total below.
				int monedasRecompensa = (5 * iEstrellas);
				ActualizarDatosPanelesFin(txtCartasRecogidas1.text, iEstrellas, "COMPLETO", monedasRecompensa);

				cdp.IncrementarEstrellasNivel(iEstrellas);
				PlayerPrefs.SetInt("iMonedasRecogidas", PlayerPrefs.GetInt("iMonedasRecogidas") + monedasRecompensa);
				// desbloquear siguiente nivel
				cdp.IncrementarNivelDesbloqueado(PlayerPrefs.GetInt("nivelSeleccionado"));
			}

			if (bIniciarAnimacion) {
				// Horizontal speed is forced every frame while vertical velocity is kept, so flaps
				// and gravity only affect y.
				GetComponent<Rigidbody2D>().velocity = new Vector2(movimiento, GetComponent<Rigidbody2D>().velocity.y);
			}
		}

		// escape android
		if (Input.GetKeyDown(KeyCode.Escape)) {
			// The pause panel is checked before Pausa so Pausa does not run while already paused,
			// which would overwrite originalTimeScale with 0.
			if (oPanelFinJuego.activeSelf || oPanelNivelCompleto.activeSelf) {
				Regresar();
			} else if (GameObject.Find("PanelesEmergentes").transform.Find("pnlPausa").gameObject.activeSelf) {
				Reanudar();
			} else {
				Pausa();
			}
		}
	}

	/// <summary>
	/// Fills both end panels on each call, whichever one will be shown: reward coins, the
	/// freed-bird answer, the star images and, on the game-over panel, the no-energy icon.
	/// </summary>
	void ActualizarDatosPanelesFin(string sCartas, int iEstrellasGanadas, string sTipoFin, int iMonedasRecompensa) {
		Transform pnlNivelCompleto = oPanelNivelCompleto.transform.Find("Contenido");
		Transform pnlFinJuego = oPanelFinJuego.transform.Find("Contenido");
		pnlNivelCompleto.transform.Find("imgCuadro").Find("txtRecompensa").GetComponent<UILabel>().text = iMonedasRecompensa.ToString();

		// The no-energy icon appears only on the game-over panel, when the character's energy is 0
		// or less.
		if (cdp.DevuelveEnergiaPersonaje(PlayerPrefs.GetInt("nroPersonajeSeleccionado")) <= 0) {
			pnlFinJuego.transform.Find("imgEnergia").gameObject.SetActive(true);
		}

		if (PlayerPrefs.GetString("idioma") == "EN") {
			pnlNivelCompleto.transform.Find("imgCuadro").Find("txtAveLiberada").GetComponent<UILabel>().text = "YES";
			pnlFinJuego.transform.Find("imgCuadro").Find("txtAveLiberada").GetComponent<UILabel>().text = "NO";
		} else {
			pnlNivelCompleto.transform.Find("imgCuadro").Find("txtAveLiberada").GetComponent<UILabel>().text = "SI";
			pnlFinJuego.transform.Find("imgCuadro").Find("txtAveLiberada").GetComponent<UILabel>().text = "NO";
		}
		

		// Star counts outside 1–3 leave the star images unchanged.
		if (iEstrellasGanadas == 3) {
			pnlNivelCompleto.transform.Find("imgEstrella1").gameObject.SetActive(true);
			pnlNivelCompleto.transform.Find("imgEstrella2").gameObject.SetActive(true);
			pnlNivelCompleto.transform.Find("imgEstrella3").gameObject.SetActive(true);

			pnlFinJuego.transform.Find("imgEstrella1").gameObject.SetActive(true);
			pnlFinJuego.transform.Find("imgEstrella2").gameObject.SetActive(true);
			pnlFinJuego.transform.Find("imgEstrella3").gameObject.SetActive(true);
		} else if (iEstrellasGanadas == 1) {
			pnlNivelCompleto.transform.Find("imgEstrella1").gameObject.SetActive(true);
			pnlNivelCompleto.transform.Find("imgEstrella2").gameObject.SetActive(false);
			pnlNivelCompleto.transform.Find("imgEstrella3").gameObject.SetActive(false);

			pnlFinJuego.transform.Find("imgEstrella1").gameObject.SetActive(true);
			pnlFinJuego.transform.Find("imgEstrella2").gameObject.SetActive(false);
			pnlFinJuego.transform.Find("imgEstrella3").gameObject.SetActive(false);
		} else if (iEstrellasGanadas == 2) {
			pnlNivelCompleto.transform.Find("imgEstrella1").gameObject.SetActive(true);
			pnlNivelCompleto.transform.Find("imgEstrella2").gameObject.SetActive(true);
			pnlNivelCompleto.transform.Find("imgEstrella3").gameObject.SetActive(false);

			pnlFinJuego.transform.Find("imgEstrella1").gameObject.SetActive(true);
			pnlFinJuego.transform.Find("imgEstrella2").gameObject.SetActive(true);
			pnlFinJuego.transform.Find("imgEstrella3").gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Started from Update once the level is complete; the delay lets the finishing sound play
	/// before the panel animates in.
	/// </summary>
	public IEnumerator DelayPanelNivelCompleto(float tiempo) {
		yield return new WaitForSeconds(tiempo);
		oPanelNivelCompleto.SetActive(true);
		oPanelNivelCompleto.transform.Find("Contenido").GetComponent<Animator>().SetBool("finJuego", true);
		StopCoroutine("DelayPanelCompleto");
	}

	public IEnumerator DesactivarComidax2() {
		transform.gameObject.transform.Find("Destello").gameObject.SetActive(true);

		// The double-food effect lasts 3 seconds plus the saved "iAumentoComidax2" bonus, and the
		// "Destello" child is shown for that time.
		int tiempoMejora = 3 + PlayerPrefs.GetInt("iAumentoComidax2");
		yield return new WaitForSeconds(tiempoMejora);

		bComidax2Activo = false;
		transform.gameObject.transform.Find("Destello").gameObject.SetActive(false);
		StopCoroutine("DesactivarComidax2");
	}

	public IEnumerator DesactivarEscudo() {
		transform.gameObject.transform.Find("Escudo").gameObject.SetActive(true);

		// The shield lasts 5 seconds of scaled time, with the "Escudo" child shown meanwhile.
		int tiempoMejora = 5;
		yield return new WaitForSeconds(tiempoMejora);

		bEscudoActivo = false;
		transform.gameObject.transform.Find("Escudo").gameObject.SetActive(false);
		// si hay otro escudo usable activar el boton
		if (PlayerPrefs.GetString("mejora1") == "escudo" || PlayerPrefs.GetString("mejora2") == "escudo") {

			// Uses up one stored shield, taking slot 1 first, and shows the button again only if
			// the other slot still holds a shield.
			if (PlayerPrefs.GetString("mejora1") == "escudo") {
				PlayerPrefs.SetString("mejora1", string.Empty);

				if (PlayerPrefs.GetString("mejora2") == "escudo") {
					btnActivarEscudo.SetActive(true);
				}
			} else {
				PlayerPrefs.SetString("mejora2", string.Empty);

				if (PlayerPrefs.GetString("mejora1") == "escudo") {
					btnActivarEscudo.SetActive(true);
				}
			}
		}
		StopCoroutine("DesactivarEscudo");
	}

	public IEnumerator MostrarMensajeFinJuego() {
		yield return new WaitForSeconds(1);
	}

	/// <summary>
	/// While paused, the flap force is skipped, but a first call still starts the run.
	/// </summary>
	public void Volar() {
		if (!bFinJuego) {
			// Solo si no está pausado
			if (Time.timeScale != 0) {
				if (!bNivelCompleto) {
					// Strong upward speed is damped before the push so repeated taps do not stack.
					// Example: vy 0.9 becomes 0.3; vy 3.3 becomes 1.1 and then 0.55; vy 0.6
					// becomes 0.3.
					if (GetComponent<Rigidbody2D>().velocity.y > 0.5) {
						if (GetComponent<Rigidbody2D>().velocity.y > 0.65) {
							GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x, GetComponent<Rigidbody2D>().velocity.y / 3);
							if (GetComponent<Rigidbody2D>().velocity.y > 1) {
								GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x, GetComponent<Rigidbody2D>().velocity.y / 2);
							}
						} else {
							GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x, GetComponent<Rigidbody2D>().velocity.y / 2);
						}
					}
					GetComponent<Rigidbody2D>().AddForce(new Vector2(0f, jumpForce));
				}
			}
			// The first call starts the timer, the animation and the delayed audio, and takes the
			// measurements used for the progress bar and the star count.
			if (!bIniciarAnimacion) {
				GetComponent<AudioSource>().PlayDelayed(0.5f);
				bJuegoIniciado = true;

				bIniciarAnimacion = true;
				anim.SetBool("iniciar", true);
				StartCoroutine(IniciarTiempo());

				// The start position and the distance to the cage are fixed here; FixedUpdate
				// divides by fDistanciaInicial, so the bar stays inactive when no cage exists.
				vPosicionInicial = gameObject.transform.position;
				if (GameObject.FindGameObjectsWithTag("itemJaulaFin").Length > 0) {
					fDistanciaInicial = GameObject.FindGameObjectsWithTag("itemJaulaFin")[0].transform.position.x - gameObject.transform.position.x;
				}

				// Counted once at the first flap, so cards added later are not in the total.
				iCartasGeneradas = GameObject.FindGameObjectsWithTag("carta").Length;
			}
		}

	}

	/// <summary>
	/// Handles hits with obstacles and the two background-loop markers; any other tag is ignored.
	/// </summary>
	public void OnTriggerEnter2D(Collider2D collider) {
		switch (collider.tag) {
			case "Obstaculo":
				// While an object named "HEscudo" exists, obstacles do nothing. Otherwise the
				// character is knocked forward and up and the run is flagged as ended.
				if (!GameObject.Find("HEscudo")) {
					GetComponent<Rigidbody2D>().AddForce(new Vector2(1000f, jumpForce));
					movimiento = 3f;
					bFinJuego = true;
				}
				break;

			case "finGrupoFondo1":
				// Leapfrog scrolling: passing the end of one group moves the other group 32 units
				// ahead of its current place.
				if (bFirstChoqueGrupo1) {
					bFirstChoqueGrupo1 = false;
				} else {
					oGrupoFondo2.transform.position = new Vector2(oGrupoFondo2.transform.position.x + 32, oGrupoFondo2.transform.position.y);
				}
				break;
			case "finGrupoFondo2":
				// Group 1 is placed 32 units past group 2's x. Each full cycle also increases
				// iNroGeneracionesItem.
				oGrupoFondo1.transform.position = new Vector2(oGrupoFondo2.transform.position.x + 32, oGrupoFondo1.transform.position.y);

				iNroGeneracionesItem++;

				break;

			default:
				break;
		}
	}

	/// <summary>
	/// Restores time first, because a scene loaded with time scale 0 would stay frozen.
	/// </summary>
	public void Reiniciar() {
		if (Time.timeScale == 0) {
			Time.timeScale = originalTimeScale;
		}
		float fEnergia = cdp.DevuelveEnergiaPersonaje(PlayerPrefs.GetInt("nroPersonajeSeleccionado"));

		// With no energy left the player goes to "Test3D" instead of replaying the current scene.
		if (fEnergia <= 0) {
			SceneManager.LoadScene("Test3D", LoadSceneMode.Single);
		} else {
			SceneManager.LoadScene(SceneManager.GetActiveScene().name, LoadSceneMode.Single);
		}
		
		// These writes still run because LoadScene in Single mode finishes on the next frame, not
		// during this call.
		PlayerPrefs.SetString("mejora1", string.Empty);
		PlayerPrefs.SetString("mejora2", string.Empty);
	}

	/// <summary>
	/// Stopping every coroutine ends the clock, upgrade timers and the delayed panel before the
	/// pause panel is closed and time is restored.
	/// </summary>
	public void Salir() {
		StopAllCoroutines();
		Reanudar();
	}

	/// <summary>
	/// Restores time, clears the saved lives and upgrades, then loads "Test3D".
	/// </summary>
	public void Regresar() {
		if (Time.timeScale == 0) {
			Time.timeScale = originalTimeScale;
		}

		PlayerPrefs.SetInt("nroVidasIniciales", 1);
		PlayerPrefs.SetString("mejora1", string.Empty);
		PlayerPrefs.SetString("mejora2", string.Empty);
		SceneManager.LoadScene("Test3D", LoadSceneMode.Single);
	}

	public void SiguienteNivel() {

		// Levels run 1–16 per scenario. Past 16 the next scenario starts at level 1, and past
		// cdp.iEscenarioMaximo it wraps to scenario 1.
		int iSiguienteNivel = PlayerPrefs.GetInt("nivelSeleccionado") + 1;
		int iSiguienteEscenario = PlayerPrefs.GetInt("escenarioSeleccionado");

		if (iSiguienteNivel > 16) {
			iSiguienteNivel = 1;
			iSiguienteEscenario = PlayerPrefs.GetInt("escenarioSeleccionado") + 1;
			if (iSiguienteEscenario > cdp.iEscenarioMaximo) {
				iSiguienteEscenario = 1;
			}
		}

		// Example: with cdp.iEscenarioMaximo = 3, scenario 3 level 15 moves to level 16 and loads
		// "Test3D" instead of "GameLvl_1", without saving the new selection.
		if (iSiguienteEscenario == cdp.iEscenarioMaximo && iSiguienteNivel == 16) {
			SceneManager.LoadScene("Test3D", LoadSceneMode.Single);
		} else {
			PlayerPrefs.SetInt("escenarioSeleccionado", iSiguienteEscenario);
			PlayerPrefs.SetInt("nivelSeleccionado", iSiguienteNivel);
			SceneManager.LoadScene("GameLvl_1", LoadSceneMode.Single);
		}
	}

	public void MostrarConfirmarSalir() {
		Pausa();
	}

	public void CancelarSalir() {
		Reanudar();
	}

	/// <summary>
	/// Saves the current time scale before freezing it, so Reanudar can restore the same value.
	/// </summary>
	public void Pausa() {
		AudioManager.PlaySoundButton();

		GameObject.Find("PanelesEmergentes").transform.Find("pnlPausa").gameObject.SetActive(true);
		originalTimeScale = Time.timeScale;
		Time.timeScale = 0f;
	}

	/// <summary>
	/// Time is restored only if it is still frozen, so a resume without a pause leaves the time
	/// scale as it is.
	/// </summary>
	public void Reanudar() {
		GameObject.Find("PanelesEmergentes").transform.Find("pnlPausa").gameObject.SetActive(false);
		if (Time.timeScale == 0) {
			Time.timeScale = originalTimeScale;
		}
	}
}
