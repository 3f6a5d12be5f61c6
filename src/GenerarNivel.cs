/*
 * Builds a level as a one-row text plan and places it under the UI root. GenerarCadenaAleatoria
 * draws the plan as comma-separated one-letter codes. GenerarFilaObjetos splits that plan and
 * instantiates each non-empty code to the right of the character, half a unit per slot.
 * DevuelveObjeto maps each code to one of the prefab fields, and some codes get a random roll of
 * their own. GenerarItemEspecifico separately drops a batch of copies of one prefab at a fixed
 * spacing.
 */
using System;
using UnityEngine;

public class GenerarNivel : MonoBehaviour
{
    /*
	 * C: carta
	 * F: finNivel
	 * M: moneda
	 * G: gema
	 * A: obstaculo aspa
	 * B: obstaculo aspa2
	 * V: obstaculo ave
	 * W: obstaculo ave 2
	 * - : no hacer nada
	 * E: comida(energia)
	 * 2: comidax2
	 */


	public GameObject oUIRoot;
    public GameObject oPersonaje;

	public GameObject oItemCarta;
	public GameObject oItemMoneda;
	public GameObject oItemGema;
	public GameObject oItemEnergia;
	public GameObject oItemComidax2;
	public GameObject oItemJaulaFinNivel;    

	public GameObject oObsAspa1;	
	public GameObject oObsAspa2;	
	public GameObject oObsAve1;	
	public GameObject oObsAve2;

	// Lays the level out once, ahead of the bird and at its height, ending in the cage.
	void Start() {
		GenerarFilaObjetos(oPersonaje, 3f, oPersonaje.transform.position.y, GenerarCadenaAleatoria(true));
	}

    /// <summary>
    /// Each of the 50 slots draws an int in 1..59: 1 gives M, 3 gives G, 4–8 give C, 9–12 give A,
    /// 13–14 give B, 16 gives E and 17–18 give "2". Any other value (2, 15, 19–59) gives "-". The
    /// closing code follows a trailing comma, so splitting the result always yields 51 tokens.
    /// </summary>
    public string GenerarCadenaAleatoria(bool bIncluirFin = false) {
        string sObjetosCrear = string.Empty;
		
		for (int i = 0; i < 50; i++) {
            int random = UnityEngine.Random.Range(1, 60);
            string sObjeto = "-";
			 
            if(random == 1) {
                sObjeto = "M";
            } else if (random == 3) {
                sObjeto = "G";
            } else if (random > 3 && random <= 8) {
                sObjeto = "C";
            } else if (random > 8 && random <= 12) {
                sObjeto = "A";
            } else if (random > 12 && random <= 14) {
                sObjeto = "B";
            } else if (random > 15 && random <= 16) {
                sObjeto = "E";
            } else if (random > 16 && random <= 18) {
                sObjeto = "2";
            } else {
                sObjeto = "-";
            }
			
			sObjetosCrear += (sObjeto + ",");
		}

		if(bIncluirFin) {
			sObjetosCrear += "F";
		} else {
			sObjetosCrear += "-";
		}

		return sObjetosCrear;
    }

    private void GenerarFilaObjetos(GameObject oPersonaje, float posXOffset, float posY, string sObjetosCrear) {
		// An empty plan places nothing.
		if(sObjetosCrear == string.Empty) {
			return;
		}
		
        string[] dataObjetosCrear = sObjetosCrear.Split(',');
        
		for (int i = 0; i < dataObjetosCrear.Length; i++) {		
			if(dataObjetosCrear[i].Trim() == "-") {
				continue;
			}

			if(dataObjetosCrear[i].Trim() == string.Empty) {
				continue;
			}

			if(DevuelveObjeto(dataObjetosCrear[i]) == false) {
				continue;
			} 

			if(DevuelveObjeto(dataObjetosCrear[i]) != null) { 
				GameObject go = NGUITools.AddChild(oUIRoot, DevuelveObjeto(dataObjetosCrear[i]));
				// The token's index, not the count of placed objects, sets x, so skipped slots
				// still leave gaps. With the offset 3 from Start, token 10 lands at the
				// character's x plus 8, and the closing token 50 lands at x plus 28.
				go.transform.position = new Vector2(oPersonaje.transform.position.x + (i*0.5f) + posXOffset, posY);
			} else {
				Debug.Log("null");
			}
		}
    }

    private GameObject DevuelveObjeto(string sCodigo) { 
        GameObject oObjeto = null;

        // Codes match case-insensitively after trimming, and any unlisted code returns null. "N"
        // yields a coin only when a 1..7 draw equals 2. "G" yields the gem only when a 1..9 draw
        // equals 1, and otherwise the first blade obstacle. Every call for these two codes rolls
        // again.
        switch (sCodigo.ToUpper().Trim()) {
            case "M":
                oObjeto = oItemMoneda;
                break;
            case "N":
                if(UnityEngine.Random.Range(1, 8) == 2) {
                    oObjeto = oItemMoneda;
                } else {                    
                    oObjeto = null;
                }
                break;
            case "C":
                oObjeto = oItemCarta;
                break;
            case "G":
                
                if(UnityEngine.Random.Range(1, 10) == 1) {
                    oObjeto = oItemGema;
                } else {
                    oObjeto = oObsAspa1;
                }

                break;
            case "A":
                oObjeto = oObsAspa1;
                break;
            case "B":
                oObjeto = oObsAspa2;
                break;
            case "V":
                oObjeto = oObsAve1;
                break;
            case "W":
                oObjeto = oObsAve2;
                break;
            case "E":
                oObjeto = oItemEnergia;
                break;
            case "2":
                oObjeto = oItemComidax2;
                break;
            case "F":
                oObjeto = oItemJaulaFinNivel;
                break;
            default:
                break;
        }

        return oObjeto;
    }

	private void GenerarItemEspecifico(GameObject oPersonaje, GameObject objeto, float posXOffset, int cantidad, float espacio, int probabilidad = 1, float posY = -1){
		// The draw covers 1..probabilidad, so the whole batch spawns with a chance of 1 in
		// probabilidad, and the default of 1 always spawns it. A posY of -1 picks a random height
		// in [-9, 7) for each item; any other value fixes the height.
		int iProbabilidad = UnityEngine.Random.Range(1, probabilidad + 1);

		if(iProbabilidad == 1) {
			for (int i = 0; i < cantidad; i++) {
				float posYItem = UnityEngine.Random.Range(-9f, 7f);

				if(posY != -1) {
					posYItem = posY;
				}

				// Añadimos un hijo.	
				GameObject oHijoItem = NGUITools.AddChild(oUIRoot, objeto);

				// Colocamos el objeto delante del personaje.
				oHijoItem.transform.position = new Vector2(oPersonaje.transform.position.x + i * espacio + posXOffset, posYItem);
				oHijoItem.transform.localScale = new Vector3(0.5337917f, 0.5337917f, 0.5337917f);
			}
		}
	}
}
