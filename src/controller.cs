/*
 * Player controller that moves sideways, jumps while grounded, and flips gravity with S from the
 * floor or W from the ceiling. Each flip also toggles color, which selects the sprite palette and
 * is read by colorchanger. FixedUpdate refreshes the probe flags and Update acts on them.
 */
using UnityEngine;


public class controller : MonoBehaviour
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

    public byte groundr;
    public byte groundg;
    public byte groundb;
    public byte grounda;


    public byte skyr;
    public byte skyg;
    public byte skyb;
    public byte skya;


    public int color = 1;


    void FixedUpdate()
    {


        // Grounded only when both foot probes overlap the ground layer; headache applies the same
        // test to the head probes.
        onground = Physics2D.OverlapCircle(shoe1.position, radius, ground) & Physics2D.OverlapCircle(shoe2.position, radius, ground);
        headache = Physics2D.OverlapCircle(hat1.position, radius, ground) & Physics2D.OverlapCircle(hat2.position, radius, ground);

        float horizontal = Input.GetAxis("Horizontal");

        GetComponent<Rigidbody2D>().velocity = new Vector2(horizontal * maxspeed, GetComponent<Rigidbody2D>().velocity.y);


    }

    // Update is called once per frame
    void Update()
    {
        // When this component is the nearest controller found, color is read back unchanged.
        color = GetComponentInParent<controller>().color;
    
    // Jump
        if (onground && (Input.GetAxisRaw("Jump") != 0))
        {
            GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().transform.position.x, jumpforce);
        }

    // Gravity flip ground
        if (onground && Input.GetKeyDown(KeyCode.S))
        {
            // Moves the body by fliplength across the surface; the sign of fliplength follows
            // gravity, so after one floor flip the same code moves it the other way.
            transform.position = new Vector2(GetComponent<Rigidbody2D>().transform.position.x, (GetComponent<Rigidbody2D>().transform.position.y) - fliplength);
            GetComponent<Rigidbody2D>().transform.Rotate (Vector2.right, 180);

            // Negating gravity, jump force, flip distance and color together keeps them
            // consistent. For example, gravityScale 1 becomes -1 and jumpforce 8 becomes -8, so
            // the jump still pushes away from the new floor.
            GetComponent<Rigidbody2D>().gravityScale *= -1f;
            jumpforce *= -1f;
            fliplength *= -1f;
            color *= -1;
        }

    // Gravity flip up
        else if (headache && Input.GetKeyDown(KeyCode.W))
        {
            // The ceiling flip only repositions the body and toggles color; gravity is not
            // reversed here.
            transform.position = new Vector2(GetComponent<Rigidbody2D>().transform.position.x, (GetComponent<Rigidbody2D>().transform.position.y + fliplength));
            color *= -1;
        }
        
        // color -1 shows the ground palette and color 1 shows the sky palette; other values keep
        // the current tint.
        if (color == -1)
        {
            GetComponent<SpriteRenderer>().color = new Color32(groundr, groundg, groundb, grounda);
        }

        if (color == 1)
        {
            GetComponent<SpriteRenderer>().color = new Color32(skyr, skyg, skyb, skya);
        }
    }      
   
}
