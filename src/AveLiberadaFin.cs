/*
 * After a 2-second delay, eases the object toward a point 0.1 units to its right at the height of
 * the Personaje object. It alternates 2-second moving phases with 2-second mirrored holding
 * phases, and AnimarVuelo turns Update on through bAnimar.
 */
using UnityEngine;
using System.Collections;

public class AveLiberadaFin : MonoBehaviour {
	
	private Vector3 vPosicionInicial;
	private Vector3 vPosicionFinal;
	bool bPosicionB= false;
	float currentLerpTime;
	bool bPosicionA=true;
	float tiempoEnEspera=2;
	float fVelocidad=0.2f;
	bool bAnimar=false;
	
	void Start () {		
		vPosicionInicial = transform.position;
		// Requires an active object named Personaje when Start runs, because GameObject.Find
		// returns null otherwise. The target height is read once here and is not tracked
		// afterwards.
		vPosicionFinal= new Vector3(transform.position.x + 0.1f, GameObject.Find("Personaje").transform.position.y, transform.position.z);
		StartCoroutine(AnimarVuelo());
	}
	
	public IEnumerator AnimarVuelo()
	{
	  yield return new WaitForSeconds(2f);
	  bAnimar=true;
	  StopCoroutine("AnimarVuelo");
	}
	
	void Update () {
		if (bAnimar)
		{
			currentLerpTime += Time.deltaTime;
			if (currentLerpTime >= tiempoEnEspera) {
				currentLerpTime = tiempoEnEspera;
				
				if (bPosicionA)
				{
					bPosicionA=false;
					bPosicionB=true;
					currentLerpTime = 0;
				}
				else
				{
					bPosicionA=true;
					bPosicionB=false;
					currentLerpTime = 0;
				}
			}
			
			if (bPosicionA) {
				float lerpStep = (currentLerpTime / tiempoEnEspera);
				transform.position = Vector3.Lerp(transform.position, vPosicionFinal, lerpStep * fVelocidad);
			}
			else
			{
				transform.localScale=new Vector3(-1f,1f,1f);
			}
		}		
	}	
}
