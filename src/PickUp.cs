/*
 * Applies a boost chosen by id when the player reaches it, then removes itself. Id 1 fires Resize
 * on the virtual camera's Animator, 2 raises player speed to 20, and 3 widens attack range to 1.5.
 */
using Cinemachine;
using UnityEngine;

public class PickUp : MonoBehaviour
{
    private CinemachineVirtualCamera camera;
    [SerializeField] private int id;
    private Animator animator;
    private Player player;

    // Start is called before the first frame update
    void Start()
    {
        player = FindObjectOfType<Player>();
        camera = FindObjectOfType<CinemachineVirtualCamera>();
        animator = camera.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void GetPickedUp()
    {
        // Any other id changes nothing and leaves the pickup in place.
        if(id == 1)
        {
            animator.SetTrigger("Resize");
            Destroy(gameObject);
        }

        if(id == 2)
        {
            player.movementSpeed = 20;
            Destroy(gameObject);
        }

        if(id == 3)
        {
            player.attackRange = 1.5f;
            Destroy(gameObject);
        }
    }
}
