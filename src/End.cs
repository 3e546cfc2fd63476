/*
 * Waits 1.5 seconds after the scene starts. It then asks the scene's LevelLoaderScript to play its
 * transition and load build index 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class End : MonoBehaviour
{

    private LevelLoaderScript levelLoader;
    
    void Start()
    {
        
        levelLoader = FindObjectOfType<LevelLoaderScript>();
        StartCoroutine(Ends(0));
    }


    void Update()
    {
        
    }


  

    IEnumerator Ends(int levelIndex)
    {
        yield return new WaitForSeconds(1.5f);
        levelLoader.LoadLevelX(levelIndex);
    }
}
