/*
 * During play, a Player touch adds one to both the static Personaje.iGemasRecogidas counter and
 * the stored iGemasRecogidas total. It then spawns oEfecto under UI Root at this spot and destroys
 * itself.
 */
using UnityEngine;

public class ItemGema : MonoBehaviour {
	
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
					Personaje.iGemasRecogidas++;
					PlayerPrefs.SetInt("iGemasRecogidas",PlayerPrefs.GetInt("iGemasRecogidas")+1);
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
