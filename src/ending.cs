using UnityEngine;
using UnityEngine.UI;

public class ending : MonoBehaviour {

	public byte r; 
	public byte g;
	public byte b;
	byte f = 0;
	
	int J;


	void Start () {
		
		InvokeRepeating("john", 0, 0.01f);
	}
	
	// Update is called once per frame
	void Update () {
		
		GetComponent<SpriteRenderer>().color = new Color32(r, g, b, f);	

		
		// Once fully opaque, starts the fade-out after a two second pause.
		if (f == 255 && !IsInvoking("albert"))
		{
			InvokeRepeating("albert", 2, 0.01f);
		}
		
		// J counts fade-out steps, so this runs once the fade-out has begun and the sprite is clear.
		if (J > 0 && f == 0 && !IsInvoking("kill"))
		{
		Invoke("kill", 2);
		}
	}
	void john()
	{
		if (f < 255)
		{
			f++;
			
		}
		
	}
	void albert()
	{
		if (f > 0)
		{
			CancelInvoke("john");
			f--;
			J++;
		}
		
	}
	void kill()
	{
		
		// Quits the player; does nothing in the editor.
		Application.Quit();
	}
}
