/*
 * Holds one public method whose empty body changes nothing when called.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnderlineText : MonoBehaviour
{
    public void SetUnderlineForRestorePurchase(){
    }
}
