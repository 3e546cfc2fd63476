/*
 * Keeps one music object alive across scene loads. A later copy that finds another instance
 * destroys itself, so the first copy survives every load.
 */
using UnityEngine;

public class MusicPlayer : MonoBehaviour
{

    private void Awake()
    {
        SetUpSingleton();
    }

    void SetUpSingleton()
    {
        if (FindObjectsOfType(GetType()).Length > 1)
        {
            Destroy(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
        }
    }

    void Start()  
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
