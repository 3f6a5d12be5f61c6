/*
 * While the game is neither over nor complete, a Player touch sets the static Personaje.bComidax2
 * flag and adds one to the stored iComidasx2Recogidas count. It then spawns oEfecto under UI Root
 * at this position and destroys the pickup.
 */
using UnityEngine;

public class ItemComidax2 : MonoBehaviour {
	
	public GameObject oEfecto;
	private GameObject oUIRoot;
	
	// Use this for initialization
	void Start () {
		oUIRoot=GameObject.Find("UI Root");
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void OnTriggerEnter2D(Collider2D collider) {
        switch(collider.tag)
		{
			case "Player":
				if(!Personaje.bFinJuego && !Personaje.bNivelCompleto){
					Personaje.bComidax2=true;
					PlayerPrefs.SetInt("iComidasx2Recogidas",PlayerPrefs.GetInt("iComidasx2Recogidas")+1);					
							
					GameObject Item=NGUITools.AddChild(oUIRoot, oEfecto);
					Item.transform.position=new Vector2(transform.position.x,transform.position.y);
					DestroyObject(this.gameObject);
				}
				break;
			default:
				break;
		}
	}
}
