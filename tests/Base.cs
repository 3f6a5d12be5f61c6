using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from empty PlayerPrefs, normal time, a reachable network and the example's scenes.</summary>
public abstract class Base
{
	protected Base()
	{
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1f;
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Random.InitState(7);
		Escenas.Registrar();
	}

	protected static string Ejecutar(string linea) { return Program.Ejecutar(linea); }
	protected static GameObject Objeto(string nombre) { return Program.Buscar(nombre, false); }
	protected static string Texto(string nombre) { return Objeto(nombre).GetComponent<UILabel>().text; }
	/// <summary>A mission record kept in PlayerPrefs under that key.</summary>
	protected static Mision Leer(string clave) { return new Mision().GetMisionFromString(PlayerPrefs.GetString(clave)); }
	/// <summary>The text of the pop-up message MensajeA or MensajeB.</summary>
	protected static string Mensaje(string caja) { return Objeto(caja).transform.Find("Label").GetComponent<UILabel>().text; }
}
