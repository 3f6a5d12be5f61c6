/*
 * Reads and writes player progress kept in PlayerPrefs and holds fixed per-character lookup
 * tables. Levels share one global index, level + 16 × (scenario − 1), which unlocking and stars
 * both use. Unlocked characters are stored as one '|'-separated string. Apart from three limits an
 * instance holds no state, so every instance sees the same stored data.
 */
using UnityEngine;
using System.Text;
using System;

public class ControlDatosPlayer
{
	/// <summary>
	/// Unlocking stops at 16 × 5 = 80 global levels.
	/// </summary>
	public int iEscenarioMaximo = 5;
	public int iPersonajeMaximo=22;	
	public int iUltimoNivel=80;
	
	public ControlDatosPlayer()
	{	
	}
	
	/// <summary>
	/// Unlocks the next level only when the finished level is the furthest unlocked one. Example:
	/// scenario 2, level 3 gives 3 + 16 = 19, so a stored 19 becomes 20, while replaying level 2
	/// leaves it at 19. The stored value is returned whether or not it changed.
	/// </summary>
	public int IncrementarNivelDesbloqueado(int nivelJugado)
	{		
		if (nivelJugado + (16 * (PlayerPrefs.GetInt("escenarioSeleccionado")-1))==PlayerPrefs.GetInt("nivelDesbloqueado")
			&& PlayerPrefs.GetInt("nivelDesbloqueado")+1<=16*iEscenarioMaximo)
		{
			PlayerPrefs.SetInt("nivelDesbloqueado",PlayerPrefs.GetInt("nivelDesbloqueado") + 1);
			PlayerPrefs.Save();
		}
		return PlayerPrefs.GetInt("nivelDesbloqueado");
	}
	
	public void IncrementarEstrellasNivel(int iEstrellasGanadas)
	{
		int nivelSeleccionado = PlayerPrefs.GetInt("nivelSeleccionado");
		int escenarioSeleccionado = PlayerPrefs.GetInt("escenarioSeleccionado");
		int nivelGlobal = nivelSeleccionado + ((escenarioSeleccionado-1)*16);				
		int iEstrellasActuales = PlayerPrefs.GetInt("estrellasNivel" + nivelGlobal);
		// Keeps the best result: a lower count never overwrites a higher one, and an unset level
		// reads as 0.
		if (iEstrellasGanadas > iEstrellasActuales)
			PlayerPrefs.SetInt("estrellasNivel" + nivelGlobal, iEstrellasGanadas);		
	}
	
	public void IncrementarComida(int aumento)
	{
		// The amount is added without any bound, so a negative argument lowers the stored total.
		int iComidasRecogidas = PlayerPrefs.GetInt("iComidasRecogidas") + aumento;		
		PlayerPrefs.SetInt("iComidasRecogidas",iComidasRecogidas);
		PlayerPrefs.Save();		
	}
	
	/// <summary>
	/// Looks up a per-character value for numbers 1 to 22, with 0.5 for any other number, and
	/// multiplies it by 2.5 when bBarra is false. Character 3, for example, gives 0.95, or 2.375
	/// when bBarra is false.
	/// </summary>
	public float DevuelvePesoPersonaje(int iNroPersonaje, bool bBarra)
	{
		float valor=1f;
		switch(iNroPersonaje)
		{
			case 1: valor=0.3f;
				break;
			case 2: valor=0.45f;
					break;
			case 3: valor=0.95f;
					break;
			case 4: valor=0.4f;
					break;
			case 5: valor=0.3f;
					break;
			case 6: valor=0.4f;
					break;
			case 7: valor=0.65f;
					break;
			case 8: valor=0.4f;
					break;
			case 9: valor=0.38f;
					break;
			case 10: valor=0.3f;
					break;
			case 11: valor=0.33f;
					break;
			case 12: valor=0.32f;
					break;
			case 13: valor=0.7f;
					break;
			case 14: valor=0.33f;
					break;
			case 15: valor=0.35f;
					break;
			case 16: valor=0.55f;
					break;
			case 17: valor=0.31f;
					break;
			case 18: valor=0.85f;
					break;
			case 19: valor=0.53f;
					break;
			case 20: valor=0.4f;
					break;
			case 21: valor=0.5f;
					break;
			case 22: valor=0.42f;
					break;
			default : valor=0.5f;
					break;
		}
		
		if (!bBarra)
			valor= valor*2.5f;
		
		return valor;
	}
	/// <summary>
	/// Same shape with its own table: unknown numbers get 0.05, and a false bBarra multiplies by
	/// 1.5, so character 17 gives 0.9 or 1.35.
	/// </summary>
	public float DevuelveVelocidadPersonaje(int iNroPersonaje, bool bBarra)
	{
		float valor=1f;
		switch(iNroPersonaje)
		{
			case 1: valor=0.25f;
				break;
			case 2: valor=0.3f;
					break;
			case 3: valor=0.3f;
					break;
			case 4: valor=0.5f;
					break;
			case 5: valor=0.55f;
					break;
			case 6: valor=0.3f;
					break;
			case 7: valor=0.7f;
					break;
			case 8: valor=0.45f;
					break;
			case 9: valor=0.48f;
					break;
			case 10: valor=0.3f;
					break;
			case 11: valor=0.35f;
					break;
			case 12: valor=0.4f;
					break;
			case 13: valor=0.6f;
					break;
			case 14: valor=0.3f;
					break;
			case 15: valor=0.65f;
					break;
			case 16: valor=0.4f;
					break;
			case 17: valor=0.9f;
					break;
			case 18: valor=0.6f;
					break;
			case 19: valor=0.3f;
					break;
			case 20: valor=0.4f;
					break;
			case 21: valor=0.55f;
					break;
			case 22: valor=0.44f;
					break;
			default : valor=0.05f;
					break;
		}
		
		if (!bBarra)
			valor= valor*1.5f;
		
		return valor;
	}
	
	/// <summary>
	/// Returns an empty string for any number outside 1 to 22.
	/// </summary>
	public string DevuelveNombrePersonaje(int iNroPersonaje)
	{
		string sNombre=string.Empty;
		switch(iNroPersonaje)
		{
			case 1: sNombre="Lalo";
					break;
			case 2: sNombre="Memo";
					break;
			case 3: sNombre="Chelo";
					break;
			case 4: sNombre="Tito";
					break;
			case 5: sNombre="Jani";
					break;
			case 6: sNombre="Bety";
					break;
			case 7: sNombre="Quena";
					break;
			case 8: sNombre="Pepe";
					break;
			case 9: sNombre="Toni";
					break;
			case 10: sNombre="Isa";
					break;
			case 11: sNombre="Fran";
					break;
			case 12: sNombre="Chofi";
					break;
			case 13: sNombre="Fer";
					break;
			case 14: sNombre="Guille";
					break;
			case 15: sNombre="Alex";
					break;
			case 16: sNombre="Beto";
					break;
			case 17: sNombre="Coni";
					break;
			case 18: sNombre="Lucho";
					break;
			case 19: sNombre="Dani";
					break;
			case 20: sNombre="Vico";
					break;
			case 21: sNombre="Checho";
					break;
			case 22: sNombre="Pepita";
					break;
			default: sNombre=string.Empty;
					break;
		}
		return sNombre;
	}
	
	/// <summary>
	/// Rounds unlocked/16 up to get the scenario: 16 gives 1, 17 gives 2, and 0 gives 0, which is
	/// raised to 1. Besides returning the result it stores it, and it seeds nivelSeleccionado to 1
	/// when that is unset.
	/// </summary>
	public int DevuelveEscenarioDesbloqueado()
	{
		int excenarioDesbloqueado=1;	
		if (PlayerPrefs.GetInt("nivelSeleccionado")==0)
			PlayerPrefs.SetInt("nivelSeleccionado",1);
		int nivelDesbloqueado=PlayerPrefs.GetInt("nivelDesbloqueado");
		float nivelEscenario=nivelDesbloqueado/16f;
		
		excenarioDesbloqueado=(Mathf.CeilToInt(nivelEscenario));
		if (excenarioDesbloqueado<=0)
		{
			excenarioDesbloqueado=1;
		}
		
		PlayerPrefs.SetInt("escenarioDesbloqueado",excenarioDesbloqueado);
		return excenarioDesbloqueado;
	}
	
	public int DevuelveNivelDesbloqueado()
	{
		// An unset value reads as 0 and is replaced by 1, so a fresh store reports level 1.
		if (PlayerPrefs.GetInt("nivelDesbloqueado")==0)
			PlayerPrefs.SetInt("nivelDesbloqueado",1);
		
		return PlayerPrefs.GetInt("nivelDesbloqueado");
	}
	
	public int DevuelveNivelDesbloqueado16()
	{		
		int nivelDesbloqueado16=1;
		if (PlayerPrefs.GetInt("nivelDesbloqueado")==0)
			PlayerPrefs.SetInt("nivelDesbloqueado",1);
		
		// Converts the global index back to a position inside its scenario: 17 gives 17 − 16 = 1,
		// and 32 gives 32 − 16 = 16. The call also writes escenarioDesbloqueado.
		nivelDesbloqueado16=PlayerPrefs.GetInt("nivelDesbloqueado") - ((DevuelveEscenarioDesbloqueado()-1)*16);
		if (nivelDesbloqueado16<=0)
			nivelDesbloqueado16=1;
		
		return nivelDesbloqueado16;
	}
	
	public float DevuelveEnergiaPersonaje(int iNroPersonaje)
	{	
		// A missing key reads as 0, and the int is widened to float on return.
		int iEnergia=PlayerPrefs.GetInt("energiaPersonaje" + iNroPersonaje);				
		return iEnergia;
	}
	
	public string[] DevuelvePersonajesDesbloqueados()
	{
		string sPersonajesDesbloqueados=PlayerPrefs.GetString("personajesDesbloqueados");
		// Unlike the two methods below, this does not seed the list, so an empty store splits into
		// a single empty entry.
		string[] arrPersonajes= sPersonajesDesbloqueados.Split('|');
		return arrPersonajes;
	}
	/// <summary>
	/// Seeds the list with "8" when it is empty, then appends the number only if no entry matches
	/// it exactly as text, so "08" and "8" differ. Returns true only when something was added.
	/// </summary>
	public bool AgregarPersonaje(string nroPersonajeAgregar)
	{
		string sPersonajesDesbloqueados=PlayerPrefs.GetString("personajesDesbloqueados");	
		
		if (sPersonajesDesbloqueados == string.Empty)
		{
			PlayerPrefs.SetString("personajesDesbloqueados", "8");
			sPersonajesDesbloqueados = "8";
		}
		
		bool bExiste=false;
		string[] arrPersonajes= sPersonajesDesbloqueados.Split('|');
		for(int i=0; i<arrPersonajes.Length;i++)
		{
			if (arrPersonajes[i]==nroPersonajeAgregar)
			{
				bExiste=true;
				break;
			}			
		}
		
		if (!bExiste)
		{
			PlayerPrefs.SetString("personajesDesbloqueados", sPersonajesDesbloqueados + "|" + nroPersonajeAgregar);
		}
		
		return !bExiste;
	}
	public bool IsPersonajeDesbloqueado(string nroPersonaje)
	{
		string sPersonajesDesbloqueados=PlayerPrefs.GetString("personajesDesbloqueados");	
		// Even this check writes: an empty list is seeded with "8" before the lookup.
		if (sPersonajesDesbloqueados == string.Empty)
		{
			PlayerPrefs.SetString("personajesDesbloqueados", "8");
			sPersonajesDesbloqueados = "8";
		}
		
		bool bExiste=false;
		string[] arrPersonajes= sPersonajesDesbloqueados.Split('|');
		for(int i=0; i<arrPersonajes.Length;i++)
		{
			if (arrPersonajes[i]==nroPersonaje)
			{
				bExiste=true;
				break;
			}			
		}		
		return bExiste;
	}	
}
