/*
 * Wanders an enemy left and right. Two self-restarting coroutines re-roll, at random intervals,
 * its direction and whether it pauses, and Update moves it from those flags. Player attacks call
 * TakeDamage, which spills blood, removes the enemy at zero health and makes a boss drop a pickup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Enemy : MonoBehaviour
{
    public string name;

    public float speed;
    public bool isBoss;

    public int health;

    /// <summary>
    /// True means heading right and false means left. Update ignores it while still is true.
    /// </summary>
    bool canMove = true;
    bool still = true;

    public GameObject blood;

    [SerializeField] private GameObject pickUp;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(moveRandomly());
        StartCoroutine(stayStill());
    }

    // Update is called once per frame
    void Update()
    {
        if (!still)
        {
            if (canMove)
            {
                moveRight();
            }
            else if (!canMove)
            {
                moveLeft();
            }

            

        }
    }

    /// <summary>
    /// Each hit costs one health point and spawns blood that lasts three seconds. Only an exact
    /// drop to zero removes the enemy, so one that starts at 2 dies on the second hit.
    /// </summary>
    public void TakeDamage()
    {
        health--;

        GameObject b = Instantiate(blood, transform.position, Quaternion.identity);
        Destroy(b, 3);

        if(health == 0)
        {
            Destroy(gameObject);
            if(isBoss)
            {
                // The boss drop appears half a unit below where the boss stood.
                Vector3 v = new Vector3(transform.position.x, transform.position.y-0.5f, 0);
                Instantiate(pickUp, v, Quaternion.identity);
            }
        }
    }

    public void moveRight()
    {
        // World space keeps the step pointing right even after the 180-degree turn flips the local
        // axes.
        transform.Translate(Vector3.right * Time.deltaTime * speed, Space.World);
        transform.rotation = Quaternion.Euler(0, 180, 0);
    }

    public void moveLeft()
    {
        transform.Translate(Vector3.left * Time.deltaTime * speed, Space.World);
        transform.rotation = Quaternion.Euler(0, 0, 0);
    }

    IEnumerator moveRandomly()
    {
        canMove = (Random.value < 0.5);

        yield return new WaitForSeconds(calculateRandomNumber());
        StartCoroutine(moveRandomly());
    }

    float calculateRandomNumber()
    {
        float random;
        if (!isBoss)
        {
            // Integer arguments make the upper bound exclusive, so normal enemies wait 1 to 4
            // whole seconds and bosses 3 to 5.
            random = Random.Range(1, 5);
        }
        else
        {
            random = Random.Range(3, 6);
        }

        return random;
    }

    IEnumerator stayStill()
    {
        if (!isBoss)
        {
            // Normal enemies pause on about one roll in five, and bosses on one in two.
            still = (Random.value < 0.2 );
        }
        else
        {
            still = (Random.value < 0.5 );
        }

        yield return new WaitForSeconds(calculateRandomNumber());
        StartCoroutine(stayStill());
    }

    


}
