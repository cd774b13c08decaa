/*
 * Moves a 2D player sideways from the Horizontal axis, lets it jump while grounded, and flips it
 * between floor and ceiling. FixedUpdate refreshes the onground and headache flags with circle
 * probes. Update reads those flags to decide on jumps and flips, so they can be up to one physics
 * step old. S or Down flips from the floor, and W or Up flips from the ceiling.
 */
using UnityEngine;


public class Controller : MonoBehaviour
{
    //check for ground
    public float maxspeed;
    bool onground;
    public Transform shoe1;
    public Transform shoe2;
    public LayerMask ground;
    float radius = 0.2f;
    public float jumpforce;
    bool headache;
    public Transform hat1;
    public Transform hat2;
    public float fliplength;
    public float colorchange = 1;


    void FixedUpdate()
    {
        // Both feet must overlap the ground layer, since & needs both results to be non-null.
        onground = Physics2D.OverlapCircle(shoe1.position, radius, ground) & Physics2D.OverlapCircle(shoe2.position, radius, ground);
        headache = Physics2D.OverlapCircle(hat1.position, radius, ground) & Physics2D.OverlapCircle(hat2.position, radius, ground);

		float horizontal = Input.GetAxis("Horizontal");

        GetComponent<Rigidbody2D>().velocity = new Vector2(horizontal * maxspeed, GetComponent<Rigidbody2D>().velocity.y);


    }

    // Update is called once per frame
    void Update() {

		// Jump
		if (onground && (Input.GetAxisRaw("Jump") != 0))
		{
			GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().transform.position.x, jumpforce);
		}

		// Gravity flip ground
		if ((onground && Input.GetKeyDown(KeyCode.S)) | (onground && Input.GetKeyDown(KeyCode.DownArrow)))
		{
			transform.position = new Vector2(GetComponent<Rigidbody2D>().transform.position.x, (GetComponent<Rigidbody2D>().transform.position.y) - fliplength);


			GetComponent<Rigidbody2D>().transform.Rotate (Vector2.left, 180);

			// These four values are negated together so jumps, later flips and colour stay matched
			// to the new gravity, for example jumpforce 8 becomes -8.
			GetComponent<Rigidbody2D>().gravityScale *= -1f;
			jumpforce *= -1f;
			fliplength *= -1f;
			colorchange *= -1;
		} 

		// Gravity flip up
		else if ((headache && Input.GetKeyDown(KeyCode.W)) | (headache && Input.GetKeyDown(KeyCode.UpArrow)))
		{
			// The upward flip only shifts position and toggles the colour; it leaves gravity
			// unchanged.
			transform.position = new Vector2(GetComponent<Rigidbody2D>().transform.position.x, (GetComponent<Rigidbody2D>().transform.position.y + fliplength));


			colorchange *= -1;
		}

	}
}
