/*
 * A Player touch adds a coin to the static and stored counts, spawns oEfecto under UI Root and
 * destroys the coin. This handler has no check on game over or level complete, so coins keep
 * counting after either.
 */
using UnityEngine;

public class ItemMoneda : MonoBehaviour {
	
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
				Personaje.iMonedasRecogidas++;
				PlayerPrefs.SetInt("iMonedasRecogidas",PlayerPrefs.GetInt("iMonedasRecogidas")+1);
				GameObject Item= NGUITools.AddChild(oUIRoot, oEfecto);
					Item.transform.position=new Vector2(transform.position.x,transform.position.y);
				DestroyObject(this.gameObject);
				break;
			default:
				break;
		}
	}
}
