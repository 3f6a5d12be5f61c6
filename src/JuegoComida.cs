/*
 * Runs a daily prize screen backed by PlayerPrefs. On start it records the day and year, and may
 * open a gift modal that unlocks a locked character. Update copies the attempt, food, coin and gem
 * counters into labels every frame. Picking one of three boxes spends an attempt and shuffles the
 * values 15, 10 and 5 among the boxes. A coroutine then reveals the picked value, credits it as
 * food and shows the other two. IntentarDeNuevo resets the boxes only after that coroutine ends,
 * and the flags bAnimando and bFinAnimacionPremio enforce that order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class JuegoComida : MonoBehaviour {
	public GameObject oPremio1;
	public GameObject oPremio2;
	public GameObject oPremio3;

	public UILabel txtIntentos;
	public UILabel txtComida;
	public UILabel txtMonedas;
	public UILabel txtGemas;
    public GameObject oSonidoRegalo;
    
	private GameObject oPremioElegido;
	/// <summary>
	/// The current value of each box, drawn again on every claim; iPremioObtenido is the value of
	/// the box the player picked.
	/// </summary>
	private int iPremio1;
	private int iPremio2;
	private int iPremio3;
	private int iPremioObtenido;
	/// <summary>
	/// bAnimando blocks new claims from the first click until IntentarDeNuevo clears it.
	/// bFinAnimacionPremio turns true only once the reveal coroutine has shown all three values.
	/// </summary>
	private bool bAnimando;
    private ControlDatosPlayer cdp = new ControlDatosPlayer();

    public GameObject oModalRegalo;
	private int iPersonajeRegalo;
	public GameObject oImgRecompensa;
	public GameObject oImgRegalo;
	public GameObject oImgLuz;
	private bool bAnimandoRegalo;
	private bool bFinAnimacionPremio;
	private int iDiaActual;
	private int iAnioActual;
	private bool bHayPersonajesBloqueados;
    
    // Use this for initialization
    private void Start () {
        // Validar día actual.
		iDiaActual = DateTime.Now.DayOfYear;
		iAnioActual = DateTime.Now.Year;

        ValidarOtorgarRegalo();
	}

    /// <summary>
    /// Takes the first locked character among ids 1..17, then tries a random id in the same range
    /// and keeps it only if that one is also locked. With no locked character, no gift is offered.
    /// The modal opens only on days 326, 327 or 1 of the year, and only while the
    /// "regalo&lt;day&gt;_&lt;year&gt;" key is absent. That key is written as the modal opens, not
    /// when the gift is opened.
    /// </summary>
    private void ValidarOtorgarRegalo() {
        // Debe existir al menos un personaje bloqueado.
        for (int i = 1; i < 18; i++) {
            if(cdp.IsPersonajeDesbloqueado(i.ToString()) == false) {
                iPersonajeRegalo = i;
                bHayPersonajesBloqueados = true;
                break;
            }
        }

        if(bHayPersonajesBloqueados) {
            // Elegimos un personaje aleatorio.
            int iPersonajeAleatorio = UnityEngine.Random.Range(1, 18);

            // Confirmar que el personaje aleatorio esté bloqueado.
            if(cdp.IsPersonajeDesbloqueado(iPersonajeAleatorio.ToString()) == false) {
                iPersonajeRegalo = iPersonajeAleatorio;
            }

            if(iDiaActual == 326 || iDiaActual == 327 || iDiaActual == 1) {
                if(PlayerPrefs.HasKey("regalo" + iDiaActual + "_" + iAnioActual) == false) {
                    PlayerPrefs.SetInt("regalo" + iDiaActual + "_" + iAnioActual, 1);
                    // The main audio is paused so the gift sound plays alone; AnimarAbrirRegalo
                    // starts it again.
                    GetComponent<AudioSource>().Pause();
                    oSonidoRegalo.GetComponent<AudioSource>().Play();  
                    oModalRegalo.SetActive(true);
                }
            }        
        }
    }

	// Update is called once per frame
	void Update () {
		// Attempt counts are keyed by day of year alone. A missing PlayerPrefs key reads as 0,
		// which shows 0 here and blocks claims.
		txtIntentos.text = PlayerPrefs.GetInt("iNroIntentosDiarios" + iDiaActual).ToString();
		txtComida.GetComponent<UILabel>().text = PlayerPrefs.GetInt("iComidasRecogidas").ToString();
        txtMonedas.GetComponent<UILabel>().text = PlayerPrefs.GetInt("iMonedasRecogidas").ToString();
		txtGemas.GetComponent<UILabel>().text = PlayerPrefs.GetInt("iGemasRecogidas").ToString();
		
		if(Input.GetKeyDown(KeyCode.Escape)) {
			Regresar();
		}
	}

	/// <summary>
	/// inicio (1..3) picks the box worth 15, and orden (1..2) picks which of the other two gets 10,
	/// giving six equally likely layouts. For example, inicio 2 with orden 2 gives the boxes 5, 15
	/// and 10.
	/// </summary>
	public void GenerarPremios() {
		// Elegimos qué premio recibe el valor mayor.
		int inicio = UnityEngine.Random.Range(1, 4);

		// Probabilidad para el orden de los premios restantes. 
		int orden = UnityEngine.Random.Range(1, 3);
		
		switch (inicio) {
			case 1:
				iPremio1 = 15;
				if(orden == 1) {
					iPremio2 = 10;
					iPremio3 = 5;
				} else {
					iPremio2 = 5;
					iPremio3 = 10;            
				}
				break;
			case 2:
				iPremio2 = 15;
				if(orden == 1) {
					iPremio1 = 10;
					iPremio3 = 5;
				} else {
					iPremio1 = 5;
					iPremio3 = 10;            
				}
				break;
			case 3:
				iPremio3 = 15;
				if(orden == 1) {
					iPremio2 = 10;
					iPremio1 = 5;
				} else {
					iPremio2 = 5;
					iPremio1 = 10;            
				}
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// A claim needs at least one attempt and no claim in progress. With zero attempts, a message
	/// in English or Spanish is shown instead, chosen by the "idioma" preference. The values are
	/// drawn only after the click.
	/// </summary>
	public void ReclamarPremio(GameObject btnPremio) {
		if(PlayerPrefs.GetInt("iNroIntentosDiarios" + iDiaActual) > 0) {
			if(bAnimando == false) {
				bFinAnimacionPremio = false;
				PlayerPrefs.SetInt("iNroIntentosDiarios" + iDiaActual, PlayerPrefs.GetInt("iNroIntentosDiarios" + iDiaActual) - 1);
				
				AudioManager.PlaySoundButton();

				GenerarPremios();

				bAnimando = true;

				// The part of the button name before the first underscore picks the box. "1" and
				// "2" map to the first two boxes and any other prefix maps to the third, so "2_x"
				// reads iPremio2.
				switch (btnPremio.name.Split('_')[0]) {
					case "1":
						iPremioObtenido = iPremio1;
						break;
					case "2":
						iPremioObtenido = iPremio2;
						break;
					default:
						iPremioObtenido = iPremio3;
						break;
				}

				oPremioElegido = btnPremio;

				StartCoroutine(AnimarObtenerPremio());
			}
		}
		else if (PlayerPrefs.GetString("idioma") == "EN") {
			Mensajes.MostrarMensaje("You don't have tries, come back later!", "B");
		} else {
			Mensajes.MostrarMensaje("¡Ya no tienes más intentos, regresa luego!", "B");
		}
	}

	/// <summary>
	/// Spins the picked box for 1.2 s, then shows its value with a plus sign and credits it as
	/// food. After 1 s the other boxes spin fast at 0.9 scale, and 0.5 s later their values appear.
	/// Each box needs children named Ruleta, imgPremio and txtPremio.
	/// </summary>
	public IEnumerator AnimarObtenerPremio() {
		oPremioElegido.GetComponent<Animator>().SetBool("girar", true);

		oPremioElegido.GetComponent<AudioSource>().Play();

		// Espera
		yield return new WaitForSeconds(1.2f);

		oPremioElegido.GetComponent<Animator>().SetBool("girar", false);
		oPremioElegido.GetComponent<AudioSource>().Stop();
		oPremioElegido.transform.Find("Ruleta").gameObject.SetActive(true);			
		oPremioElegido.transform.Find("imgPremio").gameObject.SetActive(true);
		oPremioElegido.transform.Find("txtPremio").GetComponent<UILabel>().text = "+" + iPremioObtenido;

		AudioManager.PlaySoundRecompensa();
        cdp.IncrementarComida(iPremioObtenido);

		// Espera
		yield return new WaitForSeconds(1);
		
		if(oPremio1 != oPremioElegido) {
			// Animamos primer premio.
			oPremio1.GetComponent<Animator>().SetBool("girarRapido", true);
			oPremio1.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
		}

		if(oPremio2 != oPremioElegido) {
			// Animamos segundo premio.
			oPremio2.GetComponent<Animator>().SetBool("girarRapido", true);
			oPremio2.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
		}

		if(oPremio3 != oPremioElegido) {
			// Animamos tercer premio.
			oPremio3.GetComponent<Animator>().SetBool("girarRapido", true);
			oPremio3.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
		}
			
		// Espera
		yield return new WaitForSeconds(0.5f);
		
		if(oPremio1 != oPremioElegido) {
			// Mostramos primer premio.
			oPremio1.transform.Find("imgPremio").gameObject.SetActive(true);
			oPremio1.transform.Find("txtPremio").GetComponent<UILabel>().text = iPremio1.ToString();
		}
		if(oPremio2 != oPremioElegido) {
			// Mostramos segundo premio.
			oPremio2.transform.Find("imgPremio").gameObject.SetActive(true);
			oPremio2.transform.Find("txtPremio").GetComponent<UILabel>().text = iPremio2.ToString();
		}
		if(oPremio3 != oPremioElegido) {
			// Mostramos tercer premio.
			oPremio3.transform.Find("imgPremio").gameObject.SetActive(true);
			oPremio3.transform.Find("txtPremio").GetComponent<UILabel>().text = iPremio3.ToString();
		}

		bFinAnimacionPremio = true;
	}

	public void IntentarDeNuevo () {
		AudioManager.PlaySoundButton();

		// A click before the reveal finishes only plays the button sound. With no attempts left,
		// the boxes stay revealed and only the message appears.
		if(bFinAnimacionPremio) {
			if(PlayerPrefs.GetInt("iNroIntentosDiarios" + iDiaActual) > 0) {
				oPremio1.transform.localScale = new Vector3(1f, 1f, 1f);
				oPremio2.transform.localScale = new Vector3(1f, 1f, 1f);
				oPremio3.transform.localScale = new Vector3(1f, 1f, 1f);
				
				oPremio1.transform.Find("imgPremio").gameObject.SetActive(false);
				oPremio2.transform.Find("imgPremio").gameObject.SetActive(false);
				oPremio3.transform.Find("imgPremio").gameObject.SetActive(false);
				
				oPremio1.transform.Find("Ruleta").gameObject.SetActive(false);
				oPremio2.transform.Find("Ruleta").gameObject.SetActive(false);
				oPremio3.transform.Find("Ruleta").gameObject.SetActive(false);

				oPremio1.transform.Find("txtPremio").GetComponent<UILabel>().text = string.Empty;
				oPremio2.transform.Find("txtPremio").GetComponent<UILabel>().text = string.Empty;
				oPremio3.transform.Find("txtPremio").GetComponent<UILabel>().text = string.Empty;

				bAnimando = false;
			}
			else if (PlayerPrefs.GetString("idioma") == "EN") {
				Mensajes.MostrarMensaje("You don't have tries, come back later!", "B");
			} else {
				Mensajes.MostrarMensaje("¡Ya no tienes más intentos, regresa luego!", "B");
			}
		}
	}

	#region regalo

	public void AbrirRegalo () {
		// Nothing in this class clears bAnimandoRegalo, so the gift opens only once per scene
		// load.
		if(bAnimandoRegalo == false) {
			bAnimandoRegalo = true;
			oModalRegalo.SetActive(true);
			StartCoroutine(AnimarAbrirRegalo());
		}
	}

	/// <summary>
	/// Shows part 1 of the gift, then replaces it with part 2 after about 2.1 s. Part 2 carries the
	/// character's name and the sprite loaded from Resources at "Personajes/p" plus the id, and the
	/// character is then added through AgregarPersonaje. After 1.5 s more, the gift sound stops and
	/// the main audio plays again.
	/// </summary>
	public IEnumerator AnimarAbrirRegalo() {
        oModalRegalo.transform.Find("ContenidoMensaje").transform.Find("RegaloParte1").gameObject.SetActive(true);
        oModalRegalo.transform.Find("ContenidoMensaje").transform.Find("RegaloParte2").gameObject.SetActive(false);

		oImgRegalo.GetComponent<Animator>().SetTrigger("abriendo");

		yield return new WaitForSeconds(1.1f);

		oImgLuz.GetComponent<Animator>().SetTrigger("iluminar");

		yield return new WaitForSeconds(0.5f);

        oModalRegalo.transform.Find("ContenidoMensaje").transform.Find("RegaloParte1").gameObject.SetActive(false);

		yield return new WaitForSeconds(0.5f);

		// Mostrar personaje.
		oModalRegalo.transform.Find("ContenidoMensaje").transform.Find("RegaloParte2").transform.Find("lblRecompensa").GetComponent<UILabel>().text = cdp.DevuelveNombrePersonaje(iPersonajeRegalo);
		oImgRecompensa.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Personajes/p" + iPersonajeRegalo);
        oModalRegalo.transform.Find("ContenidoMensaje").transform.Find("RegaloParte2").gameObject.SetActive(true);

		AudioManager.PlaySoundNivelCompleto();

        cdp.AgregarPersonaje(iPersonajeRegalo.ToString());
        
		yield return new WaitForSeconds(1.5f);

        oSonidoRegalo.GetComponent<AudioSource>().Stop();
		GetComponent<AudioSource>().Play();
	}

	public void OcultarModalPremio () {
		oModalRegalo.SetActive(false);
	}
	#endregion

	public void Regresar () {
		SceneManager.LoadScene("Test3D");
	}
}
