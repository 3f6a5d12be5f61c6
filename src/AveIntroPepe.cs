/*
 * Shuttles the object over a 0.5-unit horizontal span in 2-second phases, flipping its x scale to
 * face its direction, and freezes it after 5 seconds. Start picks the first phase at random, the
 * DelayAtrapar coroutine sets bPosicionFinal, and Update stops moving the object once that flag is
 * on.
 */
using UnityEngine;
using System.Collections;

public class AveIntroPepe : MonoBehaviour {

	private Vector3 vPosicionInicial;
	private Vector3 vPosicionFinal;
	private Vector3 vPosicionFinal2;
	bool bPosicionB= false;
	bool bPosicionFinal= false;
	float currentLerpTime;
	bool bPosicionA=true;
	float tiempoEnEspera=2;
	float fVelocidad=0.2f;
	
	void Start () {		
		vPosicionInicial = transform.position;
		vPosicionFinal= new Vector3(transform.position.x + 0.5f, transform.position.y, transform.position.z);		
		vPosicionFinal2= new Vector3(transform.position.x + 2f, 0, transform.position.z);
		
		// The int overload excludes its upper bound, so this gives 1 or 2 and either phase is
		// equally likely to come first.
		if (Random.Range(1,3)==1)
		{
			transform.position=vPosicionInicial;
			bPosicionA=true;
			bPosicionB=false;
		}
		else
		{
			bPosicionA=false;
			bPosicionB=true;
			transform.position=vPosicionFinal;
		}
		
		StartCoroutine(DelayAtrapar());
	}
	
	public IEnumerator DelayAtrapar()
	{
	  yield return new WaitForSeconds(5f);
	  bPosicionFinal= true;
	} 
	
	void Update () {
		if (!bPosicionFinal)
		{
			currentLerpTime += Time.deltaTime;
			// On reaching 2 s the phase flips and the timer restarts at 0, so the lerp factor
			// (t/2)*0.2 climbs from 0 to 0.2 within each phase.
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
				transform.localScale=new Vector2(1f,1f);
			} else if (bPosicionB) {
				float lerpStep = (currentLerpTime / tiempoEnEspera);
				transform.position = Vector3.Lerp(transform.position, vPosicionInicial, lerpStep * fVelocidad);
				transform.localScale=new Vector2(-1f,1f);
			}
		}
		else
		{
			// Only the timer advances here, so position and scale stay as they were when the flag
			// was set.
			currentLerpTime += Time.deltaTime;
		}		
	}
}
