/*
 * Checks the mission record's string round trip and ControlDatosPlayer's level, star, bird and
 * scenario rules. Each test writes PlayerPrefs directly and reads back either the method's result
 * or the pref it writes.
 */
using UnityEngine;
using Xunit;

/// <summary>The mission record and ControlDatosPlayer's rules that the jobs rest on.</summary>
public class DatosTests : Base
{
	[Fact]
	public void UnRegistroDeGestionMisionesSeLeeYSeEscribeIgual()
	{
		Ejecutar("load Test3D");
		string registro = PlayerPrefs.GetString("misionPermanente3");
		Mision m = new Mision().GetMisionFromString(registro);
		Assert.Equal("PTC1", m.sCodigo);
		Assert.Equal("Buy power-ups: 'Extra Life'", m.sMensajeEN);
		Assert.Equal(1, m.iValorCumplimientoRequerido);
		Assert.Equal(registro, m.ToString());
	}

	[Fact]
	public void ElSiguienteNivelSeAbreSoloDesdeElMasAltoYHastaElUltimo()
	{
		var cdp = new ControlDatosPlayer();
		PlayerPrefs.SetInt("escenarioSeleccionado", 2);
		PlayerPrefs.SetInt("nivelDesbloqueado", 19);
		// Scenario 2 level 2 is global level 18 (16 + 2), below the open 19, so nothing changes;
		// level 3 is global 19, the highest open one, so 20 opens.
		Assert.Equal(19, cdp.IncrementarNivelDesbloqueado(2));
		Assert.Equal(20, cdp.IncrementarNivelDesbloqueado(3));
		PlayerPrefs.SetInt("escenarioSeleccionado", 5);
		PlayerPrefs.SetInt("nivelDesbloqueado", 80);
		// Scenario 5 level 16 is global level 80, the last, so the count stays at 80.
		Assert.Equal(80, cdp.IncrementarNivelDesbloqueado(16));
	}

	[Fact]
	public void SeGuardanLasMejoresEstrellasPorNivelGlobal()
	{
		var cdp = new ControlDatosPlayer();
		PlayerPrefs.SetInt("escenarioSeleccionado", 3);
		PlayerPrefs.SetInt("nivelSeleccionado", 5);
		cdp.IncrementarEstrellasNivel(2);
		cdp.IncrementarEstrellasNivel(1);
		// Scenario 3 level 5 is global level 37 (2 × 16 + 5); the later, lower score of 1 does not
		// replace the 2.
		Assert.Equal(2, PlayerPrefs.GetInt("estrellasNivel37"));
	}

	[Fact]
	public void LasAvesSeAbrenComoListaConPepeSembrado()
	{
		var cdp = new ControlDatosPlayer();
		Assert.True(cdp.AgregarPersonaje("3"));
		Assert.False(cdp.AgregarPersonaje("3"));
		// Pepe, bird 8, is seeded ahead of the first bird added, and a duplicate is refused.
		Assert.Equal("8|3", PlayerPrefs.GetString("personajesDesbloqueados"));
		Assert.True(cdp.IsPersonajeDesbloqueado("8"));
		Assert.False(cdp.IsPersonajeDesbloqueado("4"));
	}

	/// <summary>
	/// Unlocked 0 maps to scenario 1 level 1; unlocked 19 maps to scenario 2 level 3, since 19 = 16
	/// + 3.
	/// </summary>
	[Theory]
	[InlineData(0, 1, 1)]
	[InlineData(19, 2, 3)]
	public void ElEscenarioSaleDelNivelAbierto(int nivel, int escenario, int nivelEnEscenario)
	{
		var cdp = new ControlDatosPlayer();
		PlayerPrefs.SetInt("nivelDesbloqueado", nivel);
		Assert.Equal(escenario, cdp.DevuelveEscenarioDesbloqueado());
		Assert.Equal(nivelEnEscenario, cdp.DevuelveNivelDesbloqueado16());
	}
}
