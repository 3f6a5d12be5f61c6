/*
 * Shuttles the object over a 0.5-unit horizontal span in 2-second phases and flips its x scale to
 * face the way it moves. After 5 seconds it heads toward a point 3 units to the right at height 0.
 * Start fixes the three positions and picks the first phase, DelayAtrapar sets bPosicionFinal, and
 * Update branches on that flag every frame.
 */
using UnityEngine;
using System.Collections;

public class AveIntro : MonoBehaviour {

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
		vPosicionFinal2= new Vector3(transform.position.x + 3f, 0, transform.position.z);
		
		// Random.Range with int arguments excludes the upper bound, so this gives 1 or 2, an even
		// chance of starting in either phase.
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
				// Lerp starts from the current position, so the motion eases in. At 1 s the factor
				// is (1/2)*0.2 = 0.1, which moves a tenth of the remaining distance this frame.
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
			currentLerpTime += Time.deltaTime;
			// The timer is never reset here, so the factor grows by 0.1 per second and reaches 1
			// at 10 s. Vector3.Lerp clamps any factor above 1, so from then on the object snaps
			// onto the target.
			float lerpStep = (currentLerpTime / tiempoEnEspera);
			transform.position = Vector3.Lerp(transform.position, vPosicionFinal2, lerpStep * fVelocidad);
		}		
	}	
}
