/*
 * Picks the title logo sprite for the stored language. Awake settles the static language string
 * from the PlayerPrefs key "language", falling back to GetLanguageFormDevice, and writes it back
 * so the key exists afterwards. Start, or any later call to CheckLanguage, maps that string to an
 * entry of logos. The sprite is shown either on the logo Image or on one of this object's first
 * two children, and the others are hidden. An unknown string or a missing sprite falls back to
 * index 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class LogoHelper : MonoBehaviour
{
    public static LogoHelper instance;

    /// <summary>
    /// CheckLanguage uses indexes 0 to 20, so the array needs 21 entries. Index 0 is the fallback,
    /// and a null entry means that language has no logo of its own.
    /// </summary>
    public Sprite[] logos;
    /// <summary>
    /// When left unassigned, Start uses the Image on this object. The per-language localScale then
    /// belongs to this object and also scales its children.
    /// </summary>
    public Image logo;
    /// <summary>
    /// Static, so every LogoHelper shares it; both Awake and CheckLanguage overwrite it.
    /// </summary>
    public static string language;
    void Awake()
    {
        // Set first so other objects can call CheckLanguage through the static instance.
        instance = this;
        // Once a language has been saved, the device fallback is no longer consulted.
        language = PlayerPrefs.HasKey("language")
                           ? PlayerPrefs.GetString("language")
                           : GetLanguageFormDevice();

        // Saved even when it was just read, which leaves the stored value unchanged but creates
        // the key on a first run.
        PlayerPrefs.SetString("language", language);
    }
    void Start()
    {
        if (logo == null)
        {
            logo = GetComponent<Image>();
        }
        // Runs after every Awake, so a language saved in another object's Awake is picked up here.
        CheckLanguage();
    }

    public void CheckLanguage()
    {
        // Read again from PlayerPrefs rather than from the field, so a language saved elsewhere
        // after Awake takes effect on the next call.
        language = PlayerPrefs.GetString("language");

        // Matching is exact and case-sensitive, and an empty or unknown string reaches default.
        // Each case has its own sprite index and scale, and both the found and the fallback branch
        // break out.
        switch (language)
        {
            case "francis":
                // The usual path puts the sprite on the logo Image, enables it and hides every
                // child so only that image shows; here the scale is 1.2.
                if (logos[1] != null)
                {
                    logo.sprite = logos[1];
                    logo.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                    logo.enabled = true;
                    // The loop covers all children whatever their number, so children shown by an
                    // earlier espanol, portugales or arabic call are turned off again.
                    for (int i = 0; i < transform.childCount; i++)
                    {
                        transform.GetChild(i).gameObject.SetActive(false);
                    }
                    break;
                }
                else
                {
                    DefaultLogo();
                    break;
                }
            case "espanol":
                // Unlike most languages, the sprite is shown on child 0 with the logo Image turned
                // off and child 1 hidden. This object therefore needs at least two children.
                if (logos[2] != null)
                {
                    logo.sprite = logos[2];
                    logo.enabled = false;
                    logo.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
                    transform.GetChild(0).GetComponent<Image>().sprite = logos[2];
                    transform.GetChild(0).gameObject.SetActive(true);
                    transform.GetChild(1).gameObject.SetActive(false);
                    break;
                }
                else
                {
                    DefaultLogo();
                    break;
                }
            case "portugales":
                // Same layout as espanol: child 0 carries the sprite at 0.9 scale.
                if (logos[3] != null)
                {
                    logo.sprite = logos[3];
                    logo.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
                    logo.enabled = false;
                    transform.GetChild(0).GetComponent<Image>().sprite = logos[3];
                    transform.GetChild(0).gameObject.SetActive(true);
                    transform.GetChild(1).gameObject.SetActive(false);
                    break;
                }
                else
                {
                    DefaultLogo();
                    break;
                }
            case "italiano":
                if (logos[4] != null)
                {
                    logo.sprite = logos[4];
                    for (int i = 0; i < transform.childCount; i++)
                    {
                        transform.GetChild(i).gameObject.SetActive(false);
                    }
                    logo.transform.localScale = new Vector3(1.14f, 1.14f, 1.14f);
                    logo.enabled = true;
                    break;
                }
                else
                {
                    DefaultLogo();
                    break;
                }
            case "deutsch":
                // Scale 1.15. As in the other single-image cases, a null entry drops to
                // DefaultLogo instead of keeping the previous sprite.
                if (logos[5] != null)
                {
                    logo.sprite = logos[5];
                    logo.transform.localScale = new Vector3(1.15f, 1.15f, 1.15f);
                    logo.enabled = true;
                    for (int i = 0; i < transform.childCount; i++)
                    {
                        transform.GetChild(i).gameObject.SetActive(false);
                    }
                    break;
                }
                else
                {
                    DefaultLogo();
                    break;
                }
            // ruski is what GetLanguageFormDevice returns, so a first run without a saved key
            // lands in this case.
            case "ruski":
                Debug.Log("Logo helper CheckLanguage ruski");
                if (logos[6] != null)
                {
                    logo.sprite = logos[6];
                    logo.transform.localScale = new Vector3(1.07f, 1.07f, 1.07f);
                    logo.enabled = true;
                    for (int i = 0; i < transform.childCount; i++)
                    {
                        transform.GetChild(i).gameObject.SetActive(false);
                    }
                    break;
                }
                else
                {
                    DefaultLogo();
                    break;
                }
            case "turkey":
                // Turkey, hungarian, indonesian, thai and chinese all keep scale 1, the same size
                // as the default logo.
                if (logos[7] != null)
                {
                    logo.sprite = logos[7];
                    logo.transform.localScale = new Vector3(1, 1, 1);
                    logo.enabled = true;
                    for (int i = 0; i < transform.childCount; i++)
                    {
                        transform.GetChild(i).gameObject.SetActive(false);
                    }
                    break;
                }
                else
                {
                    DefaultLogo();
                    break;
                }
            case "japanese":
                Debug.Log("Logo helper CheckLanguage japanese");
                // Entry 8 at 1.2 scale. Along with francis, swedish and ukrainian, this is the
                // largest scale used.
                if (logos[8] != null)
                {
                    logo.sprite = logos[8];
                    logo.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                    logo.enabled = true;
                    for (int i = 0; i < transform.childCount; i++)
                    {
                        transform.GetChild(i).gameObject.SetActive(false);
                    }
                    break;
                }
                else
                {
                    DefaultLogo();
                    break;
                }
            case "korean":
                Debug.Log("Logo helper CheckLanguage korean");
                // Korean, czech, polish and danish all use 0.99 scale.
                if (logos[9] != null)
                {
                    logo.sprite = logos[9];
                    logo.transform.localScale = new Vector3(.99f, .99f, .99f);
                    logo.enabled = true;
                    for (int i = 0; i < transform.childCount; i++)
                    {
                        transform.GetChild(i).gameObject.SetActive(false);
                    }
                    break;
                }
                else
                {
                    DefaultLogo();
                    break;
                }
            case "czech":
                if (logos[10] != null)
                {
                    logo.sprite = logos[10];
                    logo.transform.localScale = new Vector3(.99f, .99f, .99f);
                    logo.enabled = true;
                    for (int i = 0; i < transform.childCount; i++)
                    {
                        transform.GetChild(i).gameObject.SetActive(false);
                    }
                    break;
                }
                else
                {
                    DefaultLogo();
                    break;
                }
            case "polish":
                if (logos[11] != null)
                {
                    logo.sprite = logos[11];
                    logo.transform.localScale = new Vector3(.99f, .99f, .99f);
                    logo.enabled = true;
                    for (int i = 0; i < transform.childCount; i++)
                    {
                        transform.GetChild(i).gameObject.SetActive(false);
                    }
                    break;
                }
                else
                {
                    DefaultLogo();
                    break;
                }
            case "danish":
                if (logos[12] != null)
                {
                    logo.sprite = logos[12];
                    logo.transform.localScale = new Vector3(.99f, .99f, .99f);
                    logo.enabled = true;
                    for (int i = 0; i < transform.childCount; i++)
                    {
                        transform.GetChild(i).gameObject.SetActive(false);
                    }
                    break;
                }
                else
                {
                    DefaultLogo();
                    break;
                }
            case "swedish":
                if (logos[13] != null)
                {
                    logo.sprite = logos[13];
                    logo.transform.localScale = new Vector3(1.20f, 1.20f, 1.20f);
                    logo.enabled = true;
                    for (int i = 0; i < transform.childCount; i++)
                    {
                        transform.GetChild(i).gameObject.SetActive(false);
                    }
                    break;
                }
                else
                {
                    DefaultLogo();
                    break;
                }
            case "ukrainian":
                if (logos[14] != null)
                {
                    logo.sprite = logos[14];
                    logo.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                    logo.enabled = true;
                    for (int i = 0; i < transform.childCount; i++)
                    {
                        transform.GetChild(i).gameObject.SetActive(false);
                    }
                    break;
                }
                else
                {
                    DefaultLogo();
                    break;
                }
            case "arabic":
                // Arabic mirrors espanol: the sprite goes on child 1, while child 0 and the logo
                // Image are hidden. logo.sprite is not updated.
                if (logos[15] != null)
                {
                    logo.transform.localScale = new Vector3(1, 1, 1);
                    logo.enabled = false;
                    transform.GetChild(0).gameObject.SetActive(false);
                    transform.GetChild(1).GetComponent<Image>().sprite = logos[15];
                    transform.GetChild(1).gameObject.SetActive(true);
                    break;
                }
                else
                {
                    DefaultLogo();
                    break;
                }
            case "hungarian":
                if (logos[16] != null)
                {
                    logo.sprite = logos[16];
                    logo.transform.localScale = new Vector3(1, 1, 1);
                    logo.enabled = true;
                    for (int i = 0; i < transform.childCount; i++)
                    {
                        transform.GetChild(i).gameObject.SetActive(false);
                    }
                    break;
                }
                else
                {
                    DefaultLogo();
                    break;
                }
            case "indonesian":
                if (logos[17] != null)
                {
                    logo.sprite = logos[17];
                    logo.transform.localScale = new Vector3(1, 1, 1);
                    logo.enabled = true;
                    for (int i = 0; i < transform.childCount; i++)
                    {
                        transform.GetChild(i).gameObject.SetActive(false);
                    }
                    break;
                }
                else
                {
                    DefaultLogo();
                    break;
                }
            case "romanian":
                if (logos[18] != null)
                {
                    logo.sprite = logos[18];
                    logo.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
                    logo.enabled = true;
                    for (int i = 0; i < transform.childCount; i++)
                    {
                        transform.GetChild(i).gameObject.SetActive(false);
                    }
                    break;
                }
                else
                {
                    DefaultLogo();
                    break;
                }
            case "thai":
                if (logos[19] != null)
                {
                    logo.sprite = logos[19];
                    logo.transform.localScale = new Vector3(1f, 1f, 1f);
                    logo.enabled = true;
                    for (int i = 0; i < transform.childCount; i++)
                    {
                        transform.GetChild(i).gameObject.SetActive(false);
                    }
                    break;
                }
                else
                {
                    DefaultLogo();
                    break;
                }
            case "chinese":
                if (logos[20] != null)
                {
                    logo.sprite = logos[20];
                    logo.transform.localScale = new Vector3(1, 1, 1);
                    logo.enabled = true;
                    for (int i = 0; i < transform.childCount; i++)
                    {
                        transform.GetChild(i).gameObject.SetActive(false);
                    }
                    break;
                }
                else
                {
                    DefaultLogo();
                    break;
                }
            default:
                DefaultLogo();
                break;
        }
    }
    /// <summary>
    /// Fallback for every miss: index 0 on the logo Image at scale 1 with all children hidden. It
    /// also undoes the child-based layouts of espanol, portugales and arabic.
    /// </summary>
    void DefaultLogo()
    {
        logo.sprite = logos[0];
        logo.transform.localScale = new Vector3(1, 1, 1);
        logo.enabled = true;
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Returns "ruski" whatever the device, so the ruski case is taken whenever no language has
    /// been saved.
    /// </summary>
    public static string GetLanguageFormDevice()
    {
        return "ruski";
    }
}
