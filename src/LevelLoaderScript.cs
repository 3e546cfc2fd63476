/*
 * Plays a scene-transition animation, waits, then loads a scene by build index. It reloads the
 * current scene once the player has no lives left.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelLoaderScript : MonoBehaviour
{

    public Animator transition;
    public float transitionTime = 1f;
    private Player player;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The player is looked up every frame. While lives stay at or below zero, a new reload
        // starts each frame until the scene changes.
        player = FindObjectOfType<Player>();
        if(player.lives <= 0)
        {
            LoadThisLevel();
        }
    }

    public void LoadNextLevel()
    {
        StartCoroutine(LoadLevel(SceneManager.GetActiveScene().buildIndex + 1));
    }

    public void LoadThisLevel()
    {
        StartCoroutine(LoadLevel(SceneManager.GetActiveScene().buildIndex));
    }

    IEnumerator LoadLevel(int levelIndex)
    {
        // The trigger starts the animation, and the transitionTime wait lets it play before the
        // scene swaps.
        transition.SetTrigger("Start");

        yield return new WaitForSeconds(transitionTime);

        SceneManager.LoadScene(levelIndex);
    }


    public void LoadLevelX(int levelIndex)
    {
        StartCoroutine(LoadLevel(levelIndex));
    }
}
