/*
 * Runs a slideshow. It shows the first sprite and plays the fade animation after four seconds.
 * Each nextImage call advances to the next sprite or, past the last, loads the next scene in build
 * order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FadeController : MonoBehaviour
{
    public List<Sprite> images = new List<Sprite>();
    public Image _image;
    int cont;
    int maxCont;

    // Start is called before the first frame update
    void Start()
    {
        maxCont = images.Count;
        _image.sprite = images[0];
        Invoke("playFade", 4);
    }


    void playFade()
    {
        GetComponent<Animator>().Play(Animator.StringToHash("FadeFade"), -1, 0);
    }

    public void nextImage()
    {
        cont++;
        // With three images, the first and second calls show images[1] and images[2], and the
        // third loads the next scene.
        if ( cont <= maxCont-1)
        {
            _image.sprite = images[cont];
        }
        else
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        }

        Invoke("playFade", 4);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
