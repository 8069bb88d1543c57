using UnityEngine;
using UnityEngine.UI;



public class StartScreen : MonoBehaviour
{
    /// <summary>
    /// Set in the Inspector; stays null when left unassigned there.
    /// </summary>
    public Text numOfPoints;

    private void OnEnable()
    {
    }
    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }
}
