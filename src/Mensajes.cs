/*
 * Provides static helpers that any script can use to show short pop-up messages and a blocking
 * panel. Start caches scene objects into static fields: the Sonido1 sound object and the MensajeA,
 * MensajeB and MensajeBloqueo children of PanelesEmergentes. The static methods use those
 * references, so a Mensajes component must have run Start in the current scene before they are
 * called. MostrarMensaje picks panel A or B, cancels any message animation playing on either, and
 * triggers the chosen one; the other helpers only pick the Spanish or English text and the panel.
 */
using UnityEngine;

public class Mensajes : MonoBehaviour 
{
	public static GameObject oMensajeA;
	public static GameObject oMensajeB;
	public static GameObject oMensajeBloqueo;
	public static GameObject oSonido1;

	// Use this for initialization
	void Start () 
	{
		// Each object is assigned only if found; a missing one leaves its static field unchanged.
		if(GameObject.Find("Sonido1"))
		{
			oSonido1 = GameObject.Find("Sonido1").gameObject;
		}
		
		if(GameObject.Find ("PanelesEmergentes"))
		{
			if(GameObject.Find ("PanelesEmergentes").transform.Find("MensajeA"))
			{
				oMensajeA = GameObject.Find ("PanelesEmergentes").transform.Find("MensajeA").gameObject;
			}
			
			if(GameObject.Find ("PanelesEmergentes").transform.Find("MensajeB"))
			{
				oMensajeB = GameObject.Find ("PanelesEmergentes").transform.Find("MensajeB").gameObject;
			}

			if(GameObject.Find ("PanelesEmergentes").transform.Find("MensajeBloqueo"))
			{
				oMensajeBloqueo = GameObject.Find ("PanelesEmergentes").transform.Find("MensajeBloqueo").gameObject;
			}
		}
	}
	
	// Update is called once per frame
	void Update () 
    {
	}

	public static void PlaySoundButtom()
	{
		if(oSonido1 != null)
		{
			oSonido1.GetComponent<AudioSource>().Play ();
		}
	}

	/// <summary>
	/// Type A uses panel A and any other value, including the default B, uses panel B; both panels
	/// are sent cancelarAnim if their layer 0 is in MostrarOcultarMensaje, so only one message
	/// animates before the chosen panel gets mostrar and the new text.
	/// </summary>
	public static void MostrarMensaje(string sMensaje, string sTipo = "B")
	{
		//Mientras no exista ningún alerta avanzar, se puede cancelar
		switch(sTipo)
		{
			case "A":

				AnimatorStateInfo currentBaseStateA = oMensajeA.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
				if (currentBaseStateA.IsName ("MostrarOcultarMensaje")) 
				{
					oMensajeA.GetComponent<Animator> ().SetTrigger("cancelarAnim");
				} 

				AnimatorStateInfo currentBaseStateA2 = oMensajeB.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
				if (currentBaseStateA2.IsName ("MostrarOcultarMensaje")) 
				{
					oMensajeB.GetComponent<Animator> ().SetTrigger("cancelarAnim");
				} 

				oMensajeA.GetComponent<Animator>().SetTrigger("mostrar");
				oMensajeA.transform.Find("Label").GetComponent<UILabel>().text = sMensaje;
				break;
			default:
				
				//Verificar la animación del mensaje
				AnimatorStateInfo currentBaseState = oMensajeB.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
				if (currentBaseState.IsName ("MostrarOcultarMensaje")) 
				{
					oMensajeB.GetComponent<Animator> ().SetTrigger("cancelarAnim");
				} 

				AnimatorStateInfo currentBaseState2 = oMensajeA.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
				if (currentBaseState2.IsName ("MostrarOcultarMensaje")) 
				{
					oMensajeA.GetComponent<Animator> ().SetTrigger("cancelarAnim");
				} 

				oMensajeB.GetComponent<Animator>().SetTrigger("mostrar");
				oMensajeB.transform.Find("Label").GetComponent<UILabel>().text = sMensaje;
				break;
		}
	}

	public static void MostrarMensajeBloqueo()
	{
        // The blocking panel is only toggled active, so showing it twice and hiding it once leaves
        // it hidden.
        oMensajeBloqueo.SetActive (true);
	}

	public static void OcultarMensajeBloqueo()
	{
        oMensajeBloqueo.SetActive (false);
	}

	public static void MostrarMensajeCompraCorrecta()
	{
		// Success and mission-complete messages use panel A; failure and limit messages use panel
		// B.
		if(PlayerPrefs.GetString("idioma") == "EN"){
			MostrarMensaje("Correct purchase", "A");
		}
		else
		{
            MostrarMensaje("Compra correcta", "A");
		}
	}

	public static void MostrarMensajeCompraIncorrecta()
	{
		if(PlayerPrefs.GetString("idioma") == "EN"){
			MostrarMensaje("Process Purchase FAIL", "B");
		}
		else
		{
            MostrarMensaje("La compra no se ha realizado correctamente", "B");
		}
	}
	
	public static void MostrarMensajeFaltaMonedas()
	{
		if(PlayerPrefs.GetString("idioma") == "EN"){
			MostrarMensaje("You don't have enough coins!", "B");
		}
		else
		{
			MostrarMensaje("¡No tienes monedas suficientes!", "B");
		}
	}

	public static void MostrarMensajeFaltaGemas()
	{
		if(PlayerPrefs.GetString("idioma") == "EN"){
			MostrarMensaje("You don't have enough gems!", "B");
		}
		else
		{
			MostrarMensaje("¡No tienes gemas suficientes!", "B");
		}
	}

	public static void MostrarMensajeMejoraFull()
	{
		if(PlayerPrefs.GetString("idioma") == "EN"){
			MostrarMensaje("The improvement is to the maximum!", "B");
		}
		else
		{
			MostrarMensaje("¡La mejora está al máximo!", "B");
		}
	}
	
	public static void MostrarMensajeMisionCompleta()
	{
		if(PlayerPrefs.GetString("idioma") == "EN"){
			MostrarMensaje("Mission Complete!", "A");
		}
		else
		{
			MostrarMensaje("¡Misión Completa!", "A");
		}
	}

	/// <summary>
	/// Instance wrapper so UI events set in the Inspector, which bind to instance methods, can show
	/// a message on panel B.
	/// </summary>
	public void pMostrarMensaje(string Mensaje)//EVENTO PARA USAR EN EL UI
	{
		Mensajes.MostrarMensaje (Mensaje,"B");
	}
}
