/*
 * Drives the daily prize game and the gift modal of scene JuegoComida through the host's load,
 * tap, wait and key commands, then checks labels, active flags and PlayerPrefs. Daily tries live
 * in a pref keyed by today's day of year. The gift tests set JuegoComida's private day by
 * reflection and rerun its private gift check, so gift days can be tried on any date.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The daily prize game and the gift (scene JuegoComida).</summary>
public class JuegoComidaTests : Base
{
	/// <summary>
	/// The same key the menu tests use for today's tries; tests write it before loading the scene.
	/// </summary>
	static readonly string Intentos = "iNroIntentosDiarios" + DateTime.Now.DayOfYear;

	static GameObject Hijo(string premio, string nombre) { return Objeto(premio).transform.Find(nombre).gameObject; }
	static string Premio(string premio) { return Hijo(premio, "txtPremio").GetComponent<UILabel>().text; }

	[Fact]
	public void ElegirUnPremioGastaUnIntentoYAcreditaLaComida()
	{
		PlayerPrefs.SetInt(Intentos, 2);
		Ejecutar("load JuegoComida");
		// The second tap comes while the first card is still turning: only one try is spent and
		// card 1 stays blank.
		Ejecutar("tap JuegoComida ReclamarPremio 2_Premio");
		Ejecutar("tap JuegoComida ReclamarPremio 1_Premio");
		Assert.Equal("1", Texto("txtIntentos"));
		Assert.Equal("", Premio("2_Premio"));
		// After 1.25 s the chosen card shows the credited food as '+' and the amount, and the food
		// label matches the stored total.
		Ejecutar("wait 1.25");
		int comida = PlayerPrefs.GetInt("iComidasRecogidas");
		Assert.Equal("+" + comida, Premio("2_Premio"));
		Assert.Equal(comida.ToString(), Texto("txtComida"));
		Assert.Equal("", Premio("1_Premio"));
		Ejecutar("tap JuegoComida IntentarDeNuevo");
		Assert.Equal("+" + comida, Premio("2_Premio"));
		// IntentarDeNuevo keeps the chosen card, and 1.5 s later the other two are revealed; the
		// three amounts are 5, 10 and 15 in some order.
		Ejecutar("wait 1.5");
		var valores = new[] { comida, int.Parse(Premio("1_Premio")), int.Parse(Premio("3_Premio")) }.OrderBy(v => v);
		Assert.Equal(new[] { 5, 10, 15 }, valores);
		Assert.True(Hijo("3_Premio", "imgPremio").activeSelf);

		// A second IntentarDeNuevo clears the cards for a new round. The last try brings the count
		// to 0, and asking again only shows the message, leaving the revealed cards as they are.
		Ejecutar("tap JuegoComida IntentarDeNuevo");
		Assert.Equal("", Premio("1_Premio"));
		Assert.False(Hijo("2_Premio", "imgPremio").activeSelf);
		Ejecutar("tap JuegoComida ReclamarPremio 3_Premio");
		Assert.Equal(0, PlayerPrefs.GetInt(Intentos));
		Ejecutar("wait 3");
		Ejecutar("tap JuegoComida IntentarDeNuevo");
		Assert.Equal("¡Ya no tienes más intentos, regresa luego!", Mensaje("MensajeB"));
		Assert.NotEqual("", Premio("1_Premio"));
	}

	[Fact]
	public void SinIntentosSeAvisa()
	{
		PlayerPrefs.SetString("idioma", "EN");
		Ejecutar("load JuegoComida");
		Ejecutar("tap JuegoComida ReclamarPremio 1_Premio");
		// With no tries pref the count is 0, so the tap only warns, here in English, and credits
		// no food.
		Assert.Equal("You don't have tries, come back later!", Mensaje("MensajeB"));
		Assert.Equal(0, PlayerPrefs.GetInt("iComidasRecogidas"));
	}

	[Fact]
	public void ElRegaloSoloSeAbreLosDiasDeRegalo()
	{
		Ejecutar("load JuegoComida");
		int dia = DateTime.Now.DayOfYear;
		// The gift modal is active after load only on days of year 326, 327 and 1.
		Assert.Equal(dia == 326 || dia == 327 || dia == 1, Objeto("ModalRegalo").activeSelf);
	}

	static void ValidarRegaloEnDia(int dia)
	{
		var jc = Objeto("JuegoComida").GetComponent<JuegoComida>();
		// Overrides the day the scene read on load, then runs the check again.
		typeof(JuegoComida).GetField("iDiaActual", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(jc, dia);
		typeof(JuegoComida).GetMethod("ValidarOtorgarRegalo", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(jc, null);
	}

	[Fact]
	public void ElRegaloSeDaUnaVezPorDiaYAnio()
	{
		Ejecutar("load JuegoComida");
		ValidarRegaloEnDia(326);
		Assert.True(Objeto("ModalRegalo").activeSelf);
		// The gift is recorded per day and year, so a second check on day 326 leaves the modal
		// shut.
		Assert.True(PlayerPrefs.HasKey("regalo326_" + DateTime.Now.Year));
		Ejecutar("tap JuegoComida OcultarModalPremio");
		ValidarRegaloEnDia(326);
		Assert.False(Objeto("ModalRegalo").activeSelf);
		// With birds 1 to 17 all unlocked, the day-1 gift does not open.
		PlayerPrefs.SetString("personajesDesbloqueados", string.Join("|", Enumerable.Range(1, 17)));
		Ejecutar("load JuegoComida");
		ValidarRegaloEnDia(1);
		Assert.False(Objeto("ModalRegalo").activeSelf);
	}

	[Fact]
	public void AbrirElRegaloMuestraYAbreUnAve()
	{
		Ejecutar("load JuegoComida");
		ValidarRegaloEnDia(327);
		Ejecutar("tap JuegoComida AbrirRegalo");
		Ejecutar("wait 2.2");
		Assert.True(Objeto("RegaloParte2").activeSelf);
		string sprite = Objeto("imgRecompensa").GetComponent<UI2DSprite>().sprite2D.name;
		// The bird number is read from the sprite name after its first character.
		int ave = int.Parse(sprite.Substring(1));
		var cdp = new ControlDatosPlayer();
		Assert.Equal(cdp.DevuelveNombrePersonaje(ave), Texto("lblRecompensa"));
		Assert.True(cdp.IsPersonajeDesbloqueado(ave.ToString()));
		Ejecutar("wait 1.6");
		Assert.True(Objeto("JuegoComida").GetComponent<AudioSource>().isPlaying);
		Ejecutar("tap JuegoComida OcultarModalPremio");
		Assert.False(Objeto("ModalRegalo").activeSelf);
		// Escape from the prize game returns to the menu scene Test3D.
		Ejecutar("key escape");
		Assert.Equal("Test3D", SceneManager.GetActiveScene().name);
	}
}
