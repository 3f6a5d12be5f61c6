// The example host's scenes: each builder lays out the objects, children, tags, components and
// inspector values that the scripts of that scene look up, as the Unity editor would.
using UnityEngine;
using UnityEngine.Purchasing;
using UI = UnityEngine.UI;

/// <summary>
/// Each builder here runs from Motor.Cargar after the previous scene has been cleared. Objects are
/// laid out in the order they are created, and everything the scripts need must already exist
/// before the next frame runs their Awake and Start.
/// </summary>
public static class Escenas
{
	/// <summary>
	/// Registrar must run before the first Motor.Cargar, since Cargar looks the builder up by name.
	/// A name with no registered builder leaves an empty scene.
	/// </summary>
	public static void Registrar()
	{
		Motor.RegistrarEscena("Test3D", Menu);
		Motor.RegistrarEscena("GameLvl_1", Nivel);
		Motor.RegistrarEscena("JuegoComida", JuegoComidaEscena);
	}

	/// <summary>
	/// The x and y offsets are relative to the parent. The object is first placed at the parent's
	/// position and then shifted. For example, GrupoFondo2 made at x 16 and its child
	/// finGrupoFondo2 made with x 16 ends at (32, 0).
	/// </summary>
	static GameObject O(string nombre, GameObject padre = null, bool activo = true, string tag = "Untagged", float x = 0f, float y = 0f)
	{
		var go = new GameObject(nombre) { tag = tag };
		if (padre != null)
		{
			go.transform.parent = padre.transform;
			go.transform.position = padre.transform.position;
		}
		go.transform.position = go.transform.position + new Vector3(x, y, 0f);
		// Activity is set last, so hidden objects are still parented and positioned. Show lists
		// them as hidden, and Buscar skips them unless asked not to.
		go.SetActive(activo);
		return go;
	}

	static UILabel L(string nombre, GameObject padre, string texto = "")
	{
		var l = O(nombre, padre).AddComponent<UILabel>();
		l.text = texto;
		return l;
	}

	static UI2DSprite S(string nombre, GameObject padre) { return O(nombre, padre).AddComponent<UI2DSprite>(); }
	static Animator A(string nombre, GameObject padre, bool activo = true) { return O(nombre, padre, activo).AddComponent<Animator>(); }
	static Sprite Imagen(string nombre) { return new Sprite { name = nombre }; }

	/// <summary>
	/// Both the menu and the level use this same energy bar: a slider with a txtEnergia label and
	/// an Overlay sprite under it.
	/// </summary>
	static UISlider BarraEnergia(GameObject padre)
	{
		var barra = O("BarraEnergia", padre).AddComponent<UISlider>();
		L("txtEnergia", barra.gameObject);
		O("Overlay", barra.gameObject).AddComponent<UISprite>();
		return barra;
	}

	/// <summary>What every scene holds: UI Root, the pop-up panels, the sounds and the message and sound managers.</summary>
	static GameObject Comunes()
	{
		// Only UI Root is returned. Callers reach PanelesEmergentes by name, so there must be one
		// object with that name.
		GameObject raiz = O("UI Root");
		GameObject paneles = O("PanelesEmergentes", raiz);
		L("Label", A("MensajeA", paneles).gameObject);
		L("Label", A("MensajeB", paneles).gameObject);
		// The blocking message, the level purchase panel and the pause panel all start hidden.
		O("MensajeBloqueo", paneles, false);
		GameObject comprar = O("pnlComprarNivel", paneles, false);
		// The innermost O call runs first, so each parent exists before its child. The label ends
		// four levels below pnlComprarNivel.
		L("txtMontoDesbloqueo", O("btnDesbloquear", O("ContenidoMensaje", comprar)));
		O("pnlPausa", paneles, false);
		// Each sound is a root object with its own AudioSource, outside UI Root.
		foreach (string sonido in new[] { "Sonido1", "SonidoAlimentar", "SonidoOk", "SonidoRecompensa", "SonidoComprar", "SonidoFinJuego", "SonidoNivelCompleto", "SonidoFinalTodoJuego" })
			O(sonido).AddComponent<AudioSource>();
		O("AudioManager").AddComponent<AudioManager>();
		O("Mensajes").AddComponent<Mensajes>();
		return raiz;
	}

	public static void Menu()
	{
		GameObject raiz = Comunes();
		// GameObject.Find is used here because Comunes hands back only the root.
		GameObject paneles = GameObject.Find("PanelesEmergentes");
		var sp = O("SeleccionPersonaje").AddComponent<SeleccionPersonaje>();
		sp.txtNroPersonaje = L("txtNroPersonaje", raiz);
		sp.txtNombrePersonaje = L("txtNombrePersonaje", raiz);
		sp.txtCartas = L("txtCartas", raiz);
		sp.txtMonedas = L("txtMonedas", raiz);
		sp.txtGemas = L("txtGemas", raiz);
		sp.txtIntentos = L("txtIntentos", raiz);
		sp.barraPeso = O("BarraPeso", raiz).AddComponent<UISlider>();
		sp.barraVelocidad = O("BarraVelocidad", raiz).AddComponent<UISlider>();
		sp.barraEnergia = BarraEnergia(raiz);
		sp.imgVacio = Imagen("vacio");
		sp.imgMejoraVida = Imagen("mejoraVida");
		sp.imgMejoraEscudo = Imagen("mejoraEscudo");
		sp.imgNivelBloqueado = Imagen("nivelBloqueado");
		sp.imgNivelDesbloqueado = Imagen("nivelDesbloqueado");
		sp.oPersonajeSeleccionado = A("PersonajeSeleccionado", raiz).gameObject;
		sp.oEscenarioSeleccionado = S("EscenarioSeleccionado", raiz).gameObject;
		L("txtEscenario", sp.oEscenarioSeleccionado);
		// These reuse the message panels made by Comunes. Their names must match the ones given
		// there.
		sp.oMensajeA = paneles.transform.Find("MensajeA").gameObject;
		sp.oMensajeB = paneles.transform.Find("MensajeB").gameObject;
		sp.oMensajeBloqueo = paneles.transform.Find("MensajeBloqueo").gameObject;

		sp.oPanelNiveles = A("PanelNiveles", raiz).gameObject;
		sp.oPanelMisiones = A("PanelMisiones", raiz).gameObject;
		sp.oPanelPotenciadores = A("PanelPotenciadores", raiz).gameObject;
		sp.oPanelMejoras = A("PanelMejoras", raiz).gameObject;
		sp.oPanelTienda = A("PanelTienda", raiz).gameObject;
		sp.oPanelPersonajes = A("PanelPersonajes", raiz).gameObject;
		sp.oBtnNiveles = S("BtnNiveles", raiz).gameObject;
		sp.oBtnMisiones = S("BtnMisiones", raiz).gameObject;
		sp.oBtnPotenciadores = S("BtnPotenciadores", raiz).gameObject;
		sp.oBtnMejoras = S("BtnMejoras", raiz).gameObject;
		sp.oBtnTienda = S("BtnTienda", raiz).gameObject;
		sp.oBtnPersonajes = S("BtnPersonajes", raiz).gameObject;

		GameObject grid = O("Grid", O("Scroll View", sp.oPanelNiveles));
		// Sixteen level entries, Nivel_1 to Nivel_16, each with an image, a label and three stars.
		for (int i = 1; i <= 16; i++)
		{
			GameObject nivel = O("Nivel_" + i, grid);
			S("imgNivel", nivel);
			L("Label", nivel);
			O("star1", nivel); O("star2", nivel); O("star3", nivel);
		}
		sp.oMejora1 = O("Mejora1", sp.oPanelPotenciadores);
		S("imgMejora", sp.oMejora1);
		sp.oMejora2 = O("Mejora2", sp.oPanelPotenciadores);
		S("imgMejora", sp.oMejora2);

		var misiones = O("GestionMisiones").AddComponent<GestionMisiones>();
		misiones.oUIRoot = raiz;
		misiones.oGridMisiones = O("GridMisiones", sp.oPanelMisiones);
		misiones.oGridMisiones.AddComponent<UIGrid>();
		misiones.oImgCompleto = O("imgCompleto", sp.oBtnMisiones);
		// Mission rows are prefabs taken out of the scene. They are not shown or updated per
		// frame; only the grid and the completed image under the missions button stay in it.
		misiones.oMisionDiaria = FilaMision("MisionDiaria", "D");
		misiones.oMisionPermanente = FilaMision("MisionPermanente", "P");

		var mejoras = O("GestionMejoras").AddComponent<GestionMejoras>();
		mejoras.oMejoraEnergia = ItemMejora("MejoraEnergia", sp.oPanelMejoras);
		mejoras.oMejoraComidax2 = ItemMejora("MejoraComidax2", sp.oPanelMejoras);
		mejoras.sBarra1 = Imagen("barra1"); mejoras.sBarra2 = Imagen("barra2"); mejoras.sBarra3 = Imagen("barra3");
		mejoras.sBarra4 = Imagen("barra4"); mejoras.sBarra5 = Imagen("barra5");

		var tienda = O("GestionTienda").AddComponent<GestionTienda>();
		O("Purchaser").AddComponent<Purchaser>();
		// The product id is read from the store's field right after AddComponent, so each item
		// gets that field's initial value.
		tienda.oItemGemas_8 = ItemTienda("ItemGemas_8", tienda.kGemas_8, sp.oPanelTienda);
		tienda.oItemGemas_22 = ItemTienda("ItemGemas_22", tienda.kGemas_22, sp.oPanelTienda);
		tienda.oItemGemas_40 = ItemTienda("ItemGemas_40", tienda.kGemas_40, sp.oPanelTienda);
		tienda.oItemGemas_85 = ItemTienda("ItemGemas_85", tienda.kGemas_85, sp.oPanelTienda);
		tienda.oItemGemas_120 = ItemTienda("ItemGemas_120", tienda.kGemas_120, sp.oPanelTienda);
		tienda.oItemMonedas_120 = ItemTienda("ItemMonedas_120", tienda.kMonedas_120, sp.oPanelTienda);

		var aves = O("GestionAves").AddComponent<GestionAves>();
		aves.oUIRoot = raiz;
		aves.oGridPersonajes = O("GridPersonajes", sp.oPanelPersonajes);
		aves.oPersonaje = sp.oPersonajeSeleccionado;
		// Twenty-one character entries. Each starts with a black image, the name "?", price labels
		// of 100 and 10, and the use button hidden.
		for (int n = 1; n <= 21; n++)
		{
			GameObject item = O("ItemPersonaje_" + n, aves.oGridPersonajes);
			item.AddComponent<ItemCompraPersonaje>();
			L("txtNroPersonaje", item, n.ToString());
			L("txtComprar", O("btnComprarMoneda", item), "100");
			L("txtComprar", O("btnComprarGema", item), "10");
			O("btnUsar", item, false);
			S("imgPersonaje", item).color = new Color(0f, 0f, 0f);
			L("lblNombre", item, "?");
			O("BarraPeso", item).AddComponent<UISlider>();
			O("BarraVelocidad", item).AddComponent<UISlider>();
		}
	}

	/// <summary>
	/// The row is built as a root object with no parent. Motor.Prefab then removes it and its
	/// children from the scene, and the detached object is returned.
	/// </summary>
	static GameObject FilaMision(string nombre, string tipo)
	{
		GameObject fila = O(nombre);
		fila.AddComponent<Animator>();
		L("lblMensaje", fila);
		GameObject boton = O("btnObtener", fila);
		boton.AddComponent<BtnRecompensaMision>();
		L("txtObtener", boton); L("txtTipoRecompensa", boton); L("txtNroMision", boton);
		L("txtTipoMision", boton, tipo);
		S("imgObtener", boton);
		L("txtAvance", boton);
		return Motor.Prefab(fila);
	}

	static GameObject ItemMejora(string nombre, GameObject padre)
	{
		GameObject item = O(nombre, padre);
		L("txtComprar", O("btnComprar", item));
		L("txtMejoraActual", item);
		S("imgBarraMejora", item);
		return item;
	}

	/// <summary>
	/// The four IAPButton text fields point at UI.Text children of the same item. ItemTiendaIAP is
	/// added after the IAPButton, so it sits later in the component list.
	/// </summary>
	static GameObject ItemTienda(string nombre, string producto, GameObject padre)
	{
		GameObject item = O(nombre, padre);
		L("lblNombre", item); L("lblMensaje", item);
		GameObject boton = O("btnComprar", item);
		L("txtComprar", boton); L("txtSimbolo", boton);
		var iap = item.AddComponent<IAPButton>();
		iap.productId = producto;
		iap.titleText = O("txtIAPTitulo", item).AddComponent<UI.Text>();
		iap.descriptionText = O("txtIAPDescripcion", item).AddComponent<UI.Text>();
		iap.priceText = O("txtIAPPrecio", item).AddComponent<UI.Text>();
		iap.currencyText = O("txtIAPSimbolo", item).AddComponent<UI.Text>();
		item.AddComponent<ItemTiendaIAP>();
		return item;
	}

	public static void JuegoComidaEscena()
	{
		GameObject raiz = Comunes();
		GameObject objeto = O("JuegoComida");
		// The scene's music is started at once, so Show reports the object as playing from the
		// first frame.
		objeto.AddComponent<AudioSource>().Play();
		var jc = objeto.AddComponent<JuegoComida>();
		jc.oPremio1 = Premio("1_Premio", raiz);
		jc.oPremio2 = Premio("2_Premio", raiz);
		jc.oPremio3 = Premio("3_Premio", raiz);
		jc.txtIntentos = L("txtIntentos", raiz);
		jc.txtComida = L("txtComida", raiz);
		jc.txtMonedas = L("txtMonedas", raiz);
		jc.txtGemas = L("txtGemas", raiz);
		jc.oSonidoRegalo = O("SonidoRegalo");
		jc.oSonidoRegalo.AddComponent<AudioSource>();
		// The gift modal starts hidden, and so does the second part inside it. When the modal is
		// shown, only RegaloParte1 and the light are visible until a script switches parts.
		jc.oModalRegalo = O("ModalRegalo", raiz, false);
		GameObject contenido = O("ContenidoMensaje", jc.oModalRegalo);
		GameObject parte1 = O("RegaloParte1", contenido);
		GameObject parte2 = O("RegaloParte2", contenido, false);
		jc.oImgRegalo = A("imgRegalo", parte1).gameObject;
		jc.oImgLuz = A("imgLuz", contenido).gameObject;
		L("lblRecompensa", parte2);
		jc.oImgRecompensa = S("imgRecompensa", parte2).gameObject;
	}

	/// <summary>
	/// Each prize carries an Animator, an AudioSource and its label. The spinning wheel and the
	/// prize image start hidden.
	/// </summary>
	static GameObject Premio(string nombre, GameObject padre)
	{
		GameObject premio = O(nombre, padre);
		premio.AddComponent<Animator>();
		premio.AddComponent<AudioSource>();
		O("Ruleta", premio, false);
		O("imgPremio", premio, false);
		L("txtPremio", premio);
		return premio;
	}

	public static void Nivel()
	{
		GameObject raiz = Comunes();
		O("ScriptPrincipal").AddComponent<AudioSource>().Play();

		// The character is tagged Player and named Personaje. The host's touch, hit and leave
		// commands default to that name. With gravityScale 10, one 0.02 s step at timeScale 1
		// lowers velocity.y by 9.81 × 10 × 0.02 = 1.962.
		GameObject ave = O("Personaje", null, true, "Player");
		ave.AddComponent<Animator>();
		ave.AddComponent<AudioSource>();
		ave.AddComponent<Rigidbody2D>().gravityScale = 10f;
		ave.AddComponent<Collider2D>();
		O("Destello", ave, false);
		// The shield and its HEscudo child start hidden, as does the flash.
		O("HEscudo", O("Escudo", ave, false));
		var p = ave.AddComponent<Personaje>();
		p.fondo1 = Imagen("fondo1");
		p.fondo2 = Imagen("fondo2");
		p.oGrupoFondo1 = O("GrupoFondo1");
		// The first background group's end marker sits at x 16 and is tagged with its own name.
		// The second group starts 16 to the right, so its marker lands at 32.
		O("finGrupoFondo1", p.oGrupoFondo1, true, "finGrupoFondo1", 16f).AddComponent<Collider2D>();
		p.oGrupoFondo2 = O("GrupoFondo2", null, true, "Untagged", 16f);
		O("finGrupoFondo2", p.oGrupoFondo2, true, "finGrupoFondo2", 16f).AddComponent<Collider2D>();
		p.txtCartas = L("txtCartas", raiz);
		p.txtMonedas = L("txtMonedas", raiz);
		p.txtGemas = L("txtGemas", raiz);
		p.txtTiempo = L("txtTiempo", raiz, "00:00");
		// Only the first life icon starts visible. The shield button starts hidden.
		p.imgVida1 = O("imgVida1", raiz);
		p.imgVida2 = O("imgVida2", raiz, false);
		p.imgVida3 = O("imgVida3", raiz, false);
		p.barraEnergia = BarraEnergia(raiz);
		p.oBarraDistancia = O("BarraDistancia", raiz).AddComponent<UISlider>();
		p.oMejora1 = O("Mejora1", raiz);
		p.oMejora2 = O("Mejora2", raiz);
		p.btnActivarEscudo = O("btnActivarEscudo", raiz, false);
		p.oPanelFinJuego = PanelFin("pnlFinJuego", raiz);
		p.oPanelNivelCompleto = PanelFin("pnlNivelCompleto", raiz);
		// The end panels come from PanelFin, which has already created their Contenido child.
		p.txtCartasRecogidas1 = L("txtCartasRecogidas1", p.oPanelFinJuego.transform.Find("Contenido").gameObject);
		p.txtCartasRecogidas2 = L("txtCartasRecogidas2", p.oPanelNivelCompleto.transform.Find("Contenido").gameObject);

		GameObject camara = O("Main Camera");
		camara.AddComponent<CamaraFollow>().oPersonaje = ave;
		// The ceiling is 6 above the origin and tagged Obstaculo.
		O("Techo", null, true, "Obstaculo", 0f, 6f).AddComponent<Collider2D>();

		// A single effect prefab is made and shared by all five pick-up prefabs below.
		GameObject efecto = Motor.Prefab(O("Efecto"));
		var generar = O("GenerarNivel").AddComponent<GenerarNivel>();
		generar.oUIRoot = raiz;
		generar.oPersonaje = ave;
		generar.oItemCarta = Item<ItemCarta>("ItemCarta", "carta").gameObject;
		generar.oItemCarta.GetComponent<ItemCarta>().oEfecto = efecto;
		generar.oItemMoneda = Item<ItemMoneda>("ItemMoneda", "moneda").gameObject;
		generar.oItemMoneda.GetComponent<ItemMoneda>().oEfecto = efecto;
		generar.oItemGema = Item<ItemGema>("ItemGema", "gema").gameObject;
		generar.oItemGema.GetComponent<ItemGema>().oEfecto = efecto;
		generar.oItemEnergia = Item<ItemEnergia>("ItemEnergia", "itemEnergia").gameObject;
		generar.oItemEnergia.GetComponent<ItemEnergia>().oEfecto = efecto;
		generar.oItemComidax2 = Item<ItemComidax2>("ItemComidax2", "itemComidax2").gameObject;
		generar.oItemComidax2.GetComponent<ItemComidax2>().oEfecto = efecto;
		// The freed-bird prefabs hang off the cage component rather than the level generator.
		var jaula = Item<ItemJaulaFinNivel>("ItemJaulaFinNivel", "itemJaulaFin");
		jaula.oAveLiberada = Item<AveLiberada>("AveLiberada", "Untagged").gameObject;
		jaula.oAveLiberadaFin = Item<AveLiberadaFin>("AveLiberadaFin", "Untagged").gameObject;
		generar.oItemJaulaFinNivel = jaula.gameObject;
		generar.oObsAspa1 = Item<ObsAspa1>("ObsAspa1", "obstaculoGeneral").gameObject;
		generar.oObsAspa2 = Item<ObsAspa2>("ObsAspa2", "obstaculoGeneral").gameObject;
		// The second blade and the two bird obstacles get an extra movement component after Item
		// has already taken them out of the scene.
		generar.oObsAspa2.AddComponent<Rotar>();
		generar.oObsAve1 = Item<ObsGeneral>("ObsAve1", "obstaculoGeneral").gameObject;
		generar.oObsAve1.AddComponent<ObsMover>();
		generar.oObsAve2 = Item<ObsGeneral>("ObsAve2", "obstaculoGeneral").gameObject;
		generar.oObsAve2.AddComponent<ObsMoverAleatorio>();

		// The lower limit sits 5 below the origin. It keeps the obstacle and coin prefabs, the UI
		// root and the character.
		GameObject limite = O("LimiteInferior", null, true, "Untagged", 0f, -5f);
		limite.AddComponent<Collider2D>();
		var inferior = limite.AddComponent<LimiteInferior>();
		inferior.oObstaculo = generar.oObsAve1;
		inferior.oMoneda = generar.oItemMoneda;
		inferior.oUIRoot = raiz;
		inferior.oPersonaje = ave;
		// The lost-food limit is a child of the camera, 10 to its left. With the camera at the
		// origin, it starts at (-10, 0).
		GameObject perdida = O("LimiteComidaPerdida", camara, true, "Untagged", -10f);
		perdida.AddComponent<Collider2D>();
		perdida.AddComponent<LimiteComidaPerdida>();

		O("AveIntro", null, true, "Untagged", -2f, 2f).AddComponent<AveIntro>();
		O("AveIntroPepe", null, true, "Untagged", -3f, 2f).AddComponent<AveIntroPepe>();
	}

	/// <summary>
	/// Each item is a root object with the given tag, a Collider2D and a T. It is removed from the
	/// scene as a prefab, and the component is returned so the caller can fill its fields or reach
	/// its object.
	/// </summary>
	static T Item<T>(string nombre, string tag) where T : Component, new()
	{
		GameObject item = O(nombre, null, true, tag);
		item.AddComponent<Collider2D>();
		T componente = item.AddComponent<T>();
		Motor.Prefab(item);
		return componente;
	}

	/// <summary>
	/// The panel starts hidden. Its Contenido child holds the Animator, the reward box with its two
	/// labels, and three stars and an energy icon, all hidden.
	/// </summary>
	static GameObject PanelFin(string nombre, GameObject padre)
	{
		GameObject panel = O(nombre, padre, false);
		GameObject contenido = A("Contenido", panel).gameObject;
		GameObject cuadro = O("imgCuadro", contenido);
		L("txtRecompensa", cuadro);
		L("txtAveLiberada", cuadro);
		O("imgEstrella1", contenido, false); O("imgEstrella2", contenido, false); O("imgEstrella3", contenido, false);
		O("imgEnergia", contenido, false);
		return panel;
	}
}
