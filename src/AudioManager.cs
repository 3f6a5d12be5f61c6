/*
 * Plays game sounds through static helpers that any script can call without a reference to this
 * component. Each helper searches the active scene for a GameObject with a fixed name and plays
 * the AudioSource on it. When no such object exists, it writes a console message instead. No state
 * is kept between calls, and Start and Update do nothing.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// The object is looked up by name on every call, so the sound works in any scene that holds an
	/// active object with this name; every helper below follows this pattern with a different
	/// object name.
	/// </summary>
	public static void PlaySoundAlimentar()
	{
		if(GameObject.Find ("SonidoAlimentar"))
		{
		    GameObject.Find ("SonidoAlimentar").gameObject.GetComponent<AudioSource> ().Play ();
		}
        else
        {
			Debug.Log ("No existe sonido en el juego");
        }
	}

	public static void PlaySoundOk()
	{
		if(GameObject.Find ("SonidoOk"))
		{
		    GameObject.Find ("SonidoOk").gameObject.GetComponent<AudioSource> ().Play ();
		}
        else{
			Debug.Log ("No existe sonido en el juego");
        }
	}
	
	/// <summary>
	/// Uses the object named Sonido1, the same object that Mensajes caches in Start and plays from
	/// PlaySoundButtom.
	/// </summary>
	public static void PlaySoundButton()
	{
		if(GameObject.Find ("Sonido1"))
		{
		    GameObject.Find ("Sonido1").gameObject.GetComponent<AudioSource> ().Play ();
		}
        else{
			Debug.Log ("No existe sonido en el juego");
        }
	}
	
	public static void PlaySoundRecompensa()
	{
		if(GameObject.Find ("SonidoRecompensa"))
		{
		    GameObject.Find ("SonidoRecompensa").gameObject.GetComponent<AudioSource> ().Play ();
		}
        else{
			Debug.Log ("No existe sonido en el juego");
        }
	}
	
	public static void PlaySoundComprar()
	{
		if(GameObject.Find ("SonidoComprar"))
		{
		    GameObject.Find ("SonidoComprar").gameObject.GetComponent<AudioSource> ().Play ();
		}
        else{
			Debug.Log ("No existe sonido en el juego");
        }
	}

	public static void PlaySoundFinJuego()
	{
		if(GameObject.Find ("SonidoFinJuego"))
		{
		    GameObject.Find ("SonidoFinJuego").gameObject.GetComponent<AudioSource> ().Play ();
		}
        else{
            Debug.Log ("No existe sonido en el juego");
        }
	}

	public static void PlaySoundNivelCompleto()
	{
		if(GameObject.Find ("SonidoNivelCompleto"))
		{
		    GameObject.Find ("SonidoNivelCompleto").gameObject.GetComponent<AudioSource> ().Play ();
		}
        else{
			Debug.Log ("No existe sonido en el juego");
        }
	}

	public static void PlaySoundFinalTodoJuego()
	{
		if(GameObject.Find ("SonidoFinalTodoJuego"))
		{
		    GameObject.Find ("SonidoFinalTodoJuego").gameObject.GetComponent<AudioSource> ().Play ();
		}
        else{
			Debug.Log ("No existe sonido en el juego");
        }
	}
}
