/// <summary>
/// A mission record as GestionMisiones keeps it in PlayerPrefs: 13 fields separated by '|', the
/// eleven its comment gives in that order, then one more field and the English message last.
/// </summary>
public class Mision
{
	public int iNroMision;
	public string sCodigo;
	public string sTipoMision;
	public string sMensaje;
	public string sTipoRecompensa;
	public int iValorRecompensa;
	public int iValorCumplimientoActual;
	public int iValorCumplimientoRequerido;
	public int bCompleto;
	public int bReclamado;
	public int bFallido;
	public string sCampo12;
	public string sMensajeEN;

	public Mision GetMisionFromString(string sInformacionMision)
	{
		string[] arrCampos = sInformacionMision.Split('|');
		Mision oMision = new Mision();
		oMision.iNroMision = int.Parse(arrCampos[0]);
		oMision.sCodigo = arrCampos[1];
		oMision.sTipoMision = arrCampos[2];
		oMision.sMensaje = arrCampos[3];
		oMision.sTipoRecompensa = arrCampos[4];
		oMision.iValorRecompensa = int.Parse(arrCampos[5]);
		oMision.iValorCumplimientoActual = int.Parse(arrCampos[6]);
		oMision.iValorCumplimientoRequerido = int.Parse(arrCampos[7]);
		oMision.bCompleto = int.Parse(arrCampos[8]);
		oMision.bReclamado = int.Parse(arrCampos[9]);
		oMision.bFallido = int.Parse(arrCampos[10]);
		oMision.sCampo12 = arrCampos[11];
		oMision.sMensajeEN = arrCampos[12];
		return oMision;
	}

	public override string ToString()
	{
		return iNroMision + "|" + sCodigo + "|" + sTipoMision + "|" + sMensaje + "|" + sTipoRecompensa + "|" + iValorRecompensa + "|"
			+ iValorCumplimientoActual + "|" + iValorCumplimientoRequerido + "|" + bCompleto + "|" + bReclamado + "|" + bFallido + "|"
			+ sCampo12 + "|" + sMensajeEN;
	}
}
