using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    public GameObject heart1;
    public GameObject heart2;
    public GameObject heart3;

    private Player player;

    // Start is called before the first frame update
    void Start()
    {
        player = FindObjectOfType<Player>();
    }

    // Update is called once per frame
    void Update()
    {
        checkLives();
    }

    public void checkLives()
    {
        // Hearts hide cumulatively: 2 lives hides one, 1 hides two, 0 hides all. Nothing
        // re-enables them, so only a scene reload restores them.
        if(player.lives <= 2)
        {
            heart1.SetActive(false);
        }
        if (player.lives <= 1)
        {
            heart2.SetActive(false);
        }
        if (player.lives <= 0)
        {
            heart3.SetActive(false);
        }

    }
}
