/*
 * Controls the player character. Update reads horizontal input and Space to attack, and
 * FixedUpdate turns that input into smoothed Rigidbody2D velocity and flips the sprite. Attacks
 * hit every collider on the enemy layer within a circle around attackPoint. Trigger contacts
 * handle damage from enemies, pickups, decorative popups, scripted vehicle events and the level
 * end. Lives is public state that LevelLoaderScript and the heart display both read.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Player : MonoBehaviour
{
    /// <summary>
    /// Input direction times movementSpeed. It is written in Update and consumed in FixedUpdate, so
    /// holding right at speed 5 stores 5.
    /// </summary>
    private float horizontalMovement;

    Rigidbody2D m_Rigidbody2D;
    [Header("Movement")]
    [Range(0, .3f)][SerializeField] private float m_MovementSmoothing = .05f;
    public float movementSpeed = 5f;
    private bool m_FacingRight = true;
    private Vector3 m_Velocity = Vector3.zero;

    [Header("Attack")]
    public Transform attackPoint;
    public LayerMask enemyLayer;
    public float attackRange = 0.5f;
    public float attackRate = 1f;
    /// <summary>
    /// Game time before which Space is ignored.
    /// </summary>
    private float nextAttackTime;

    /// <summary>
    /// LevelLoaderScript reloads the scene once this reaches zero or below, and the hearts hide as
    /// it drops.
    /// </summary>
    public int lives;

    private Animator anim;

    private PickUp pickup;

    public GameObject blood;
    [SerializeField] private GameObject recuerdo;
    [SerializeField] private GameObject emoji;
    [SerializeField] private Transform emojiPos;
    [SerializeField] private GameObject emoji2;
    private LevelLoaderScript levelLoader;
    [SerializeField] private Transform recuerdoPos;
    [SerializeField] private GameObject bus;
    [SerializeField] private GameObject carro;

    // Start is called before the first frame update
    void Start()
    {
        m_Rigidbody2D = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if(Time.time >= nextAttackTime)
        {
            // horizontalMovement still holds last frame's value here, so an attack only fires
            // while standing still. With attackRate 1 the next attack opens one second later, and
            // a rate of 2 halves that.
            if (Input.GetKeyDown(KeyCode.Space) && horizontalMovement == 0)
            {
                Attack();
                nextAttackTime = Time.time + 1f / attackRate;
            }
        }

        //calcular movimiento del jugador
        horizontalMovement = Input.GetAxisRaw("Horizontal") * movementSpeed;
       
        if(horizontalMovement == 0)
        {
            anim.SetBool("Still", true);
        }
        else
        {
            anim.SetBool("Still", false);
            

        }
    }


    //Calculate physics
    private void FixedUpdate()
    {
        //Move our character
        Move(horizontalMovement * Time.deltaTime);
    }

    //Movimiento del jugador
    private void Move(float move)
    {
        //Mover jugador
        Vector3 targetVelocity = new Vector2(move * 10f, m_Rigidbody2D.velocity.y);
        // Vertical speed is kept, and SmoothDamp eases horizontal speed toward move times 10 over
        // about m_MovementSmoothing seconds. With a 0.02 s step and speed 5, move is 0.1, so the
        // target is 1 unit per second.
        m_Rigidbody2D.velocity = Vector3.SmoothDamp(m_Rigidbody2D.velocity, targetVelocity, ref m_Velocity, m_MovementSmoothing);

        //Girar al jugador
        if (move > 0 && !m_FacingRight)
        {
            //Girar
            Flip();
        }
        else if (move < 0 && m_FacingRight)
        {
            //Girar
            Flip();
        }
    }

    //Girar
    private  void Flip()
    {   
        // The facing flag and the sign of the x scale flip together, so the facing checks in Move
        // stay in step with the drawn sprite.
        m_FacingRight = !m_FacingRight;

        Vector3 theScale = transform.localScale;
        theScale.x *= -1;
        transform.localScale = theScale;
    }

    //Attack
    private void Attack()
    {
        //Detect enemies in range
        Collider2D[] hitEnemies = Physics2D.OverlapCircleAll(attackPoint.position, attackRange, enemyLayer);

        //Attack animation
        anim.SetTrigger("Attack");
        
        //Damage enemies
        foreach (Collider2D enemy in hitEnemies)
        {
            // A collider without an Enemy component ends the whole loop, so colliders after it in
            // the array take no damage.
            Enemy e = enemy.GetComponent<Enemy>();
            if (e != null)
            {
                e.TakeDamage();
            }else
            {
                return;
            }
        }
    }

    

     void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;
        // Shows attack reach in the editor. The radius follows attackRange, so pickup id 3 widens
        // the drawn circle too.
        Gizmos.DrawWireSphere(attackPoint.position, attackRange);
    }

    public void removeOneLife()
    {
        // One life lost, with a blood effect that is cleared after three seconds.
        lives--;

        GameObject b = Instantiate(blood, transform.position, Quaternion.identity);
        Destroy(b, 3);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "Enemy")
         {
            
            Enemy e = other.GetComponent<Enemy>();
            // Damage depends on current lives. At 3, a boss empties them with no blood and other
            // enemies cost one. At 2 or 1, any contact costs one and a boss then sets lives to
            // zero. Any other count takes no damage, and the touching enemy is destroyed only in
            // the handled cases.
            if(lives == 3)
            {
                
            if(e.isBoss)
            {
                    lives = 0;
            }
            else
            {
                    removeOneLife();
             }
            Destroy(other.gameObject);
            
            }
           else if(lives == 2)
            {
                removeOneLife();
                Destroy(other.gameObject);
                
                if (e.isBoss)
                {
                    lives = 0;
                }
                
            }
            else if(lives == 1)
            {
                removeOneLife();
                Destroy(other.gameObject);
                if (e.isBoss)
                {
                    lives = 0;
                }
            }
        }
        //Activate Objects
        if (other.tag == "Decoration")
        {
            // The memory and emoji popups run independently and each is cleared after seven
            // seconds. The trigger is destroyed, so it fires once.
            StartCoroutine(Recuerdo());
            StartCoroutine(Emoji());
            Destroy(other.gameObject);
            
        }

        if(other.tag == "PickUp")
        {
            pickup = other.GetComponent<PickUp>();
            pickup.GetPickedUp();
        }
        //End Game
        if(other.tag == "End")
        {
            // The loader is looked up only on contact, and the next scene then loads through its
            // transition.
            levelLoader = FindObjectOfType<LevelLoaderScript>();
            levelLoader.LoadNextLevel();
            
        }
        
        //evento
        if (other.tag == "Evento")
        {
            // This bus appears at a fixed world point rather than near the player, and is removed
            // after five seconds.
            GameObject b = Instantiate(bus, new Vector3(24.8f, -0.8f, 0f), Quaternion.identity);
            Destroy(b, 5);
            
        }
        if (other.tag == "Evento2")
        {
            // Both vehicles spawn at the player's position and are removed after five seconds.
            GameObject b1 = Instantiate(bus, transform.position, Quaternion.identity);
            GameObject b2 = Instantiate(carro, transform.position, Quaternion.identity);
            Destroy(b1, 5);
            Destroy(b2, 5);

        }

        if (other.tag == "Random")
        {
            StartCoroutine(Emoji2());
            Destroy(other.gameObject);

        }
    }

    /// <summary>
    /// Recuerdo, Emoji and Emoji2 follow one pattern: spawn at a set transform, wait seven seconds,
    /// then destroy the spawned object.
    /// </summary>
    IEnumerator Recuerdo()
    {


        GameObject recue = Instantiate(recuerdo, recuerdoPos.position, Quaternion.identity);
        yield return new WaitForSeconds(7f);
        Destroy(recue);


    }

    IEnumerator Emoji()
    {


        GameObject emo = Instantiate(emoji, emojiPos.position, Quaternion.identity);
        yield return new WaitForSeconds(7f);
        Destroy(emo);


    }

    IEnumerator Emoji2()
    {


        GameObject emo = Instantiate(emoji2, emojiPos.position, Quaternion.identity);
        yield return new WaitForSeconds(7f);
        Destroy(emo);


    }
}
