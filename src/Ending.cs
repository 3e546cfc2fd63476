/*
 * Waits 1.5 seconds after the scene starts, then has the scene's LevelLoaderScript transition to
 * the next scene in build order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Ending : MonoBehaviour
{

    private LevelLoaderScript levelLoader;

    void Start()
    {
        levelLoader = FindObjectOfType<LevelLoaderScript>();
        StartCoroutine(End());
    }


    void Update()
    {

    }

    IEnumerator End()
    {
        yield return new WaitForSeconds(1.5f);
        levelLoader.LoadNextLevel();
    }
}
