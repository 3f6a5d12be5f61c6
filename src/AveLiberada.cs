/*
 * After a 2-second delay, eases the object toward a point 1.7 units to its right for 2 seconds,
 * then holds it mirrored for 2 seconds, and repeats. AnimarVuelo sets bAnimar when the delay ends,
 * and Update does nothing until then.
 */
using UnityEngine;
using System.Collections;

public class AveLiberada : MonoBehaviour {
	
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
		vPosicionFinal= new Vector3(transform.position.x + 1.7f, transform.position.y, transform.position.z);
		StartCoroutine(AnimarVuelo());
	}
	
	public IEnumerator AnimarVuelo()
	{
	  yield return new WaitForSeconds(2f); //retardo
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
				// This phase leaves the position alone and only sets x scale to -1. The moving
				// phase never resets the scale, so the object stays mirrored from then on.
				transform.localScale=new Vector3(-1f,1f,1f);
			}
		}		
	}	
}
