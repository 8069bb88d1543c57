/*
 * Fades out the start color of a particle system. FadeOut only sets a flag, and each Update frame
 * then lowers the alpha, fires onFadeOut once it reaches zero and clears the flag so the event
 * does not repeat.
 */
using UnityEngine;
using UnityEngine.Events;

public class ParticleHelper : MonoBehaviour
{
    private bool fadeOut = false, fadeIn = false;

    public UnityEvent onFadeOut;
    public UnityEvent onFadeIn;

    ParticleSystem ps;
    // Start is called before the first frame update
    void Start()
    {
        ps = GetComponent<ParticleSystem>();
    }

    // Update is called once per frame
    void Update()
    {
        ParticleSystem.MainModule main = ps.main;
      
        if (fadeOut)
        {
            Color c = main.startColor.color;
            // A start alpha of 1 reaches zero after about 50 frames at 0.02 per frame.
            c.a -= 0.02f;
            main.startColor = c;

            if (c.a <= 0)
            {
                onFadeOut.Invoke();
                fadeOut = false;
            }
        }

    }

    public void FadeOut()
    {
        fadeOut = true;
    }

    public void SetLoop(bool loop)
    {
        ParticleSystem.MainModule main = ps.main;
        main.loop = loop;
    }
}
