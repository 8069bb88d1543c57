/*
 * Hides its object on start and disables touch input through TouchController for 2.5 seconds on
 * request.
 */
using UnityEngine;

public class openSef : MonoBehaviour
{
    private void Start()
    {
        gameObject.SetActive(false);
    }

    public void NoInteractible()
    {
        TouchController.instance.SetInteractable(false);
        // Invoke looks up Interactible by its string name, so renaming that method leaves input
        // disabled.
        Invoke("Interactible", 2.5f);
    }

    private void Interactible()
    {
        TouchController.instance.SetInteractable(true);
    }
}
