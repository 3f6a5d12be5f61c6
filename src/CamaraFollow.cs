/*
 * Keeps the camera's x a screen-width-dependent distance ahead of oPersonaje, leaving y and z
 * fixed.
 */
using UnityEngine;

public class CamaraFollow : MonoBehaviour {
	public GameObject oPersonaje;
	private float fOffset=1f;
	private float fOffset2=1f;
	
	void Start () {
		int iAncho=Screen.width;
		// Example: a 640 px width gives 0.5 + 0.3 = 0.8, while 1280 px gives 1.3, which is capped
		// to 1.
		fOffset2=(iAncho/1280f)+ 0.3f;
		if (fOffset2>1)
		{
			fOffset2=1;
		}
	}
	
	void Update () {
		transform.position=new Vector3(oPersonaje.transform.position.x + fOffset2,transform.position.y,transform.position.z);
	}
}
