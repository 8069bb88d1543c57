/*
 * Reshapes a UI Text for right-to-left display when the saved language is farsi or arabic, or when
 * the object is tagged defaultFont. Unless dontFixLines is set, Unity's text generator first wraps
 * the text at the current rect size. Those wraps are then written in as explicit line breaks
 * before the result goes through UPersianUtils.RtlFix.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using UPersian.Utils;

public class ArabicFixerUIText : MonoBehaviour {

    Text textComponent;
    bool fixHere;

    public bool dontFixLines = false;




    private void Awake()
    {
        textComponent = GetComponent<Text>();

        // Only a Text with no LocalizedText, or with one whose xmlTag is empty, is fixed from
        // OnEnable.
        fixHere = GetComponent<LocalizedText>() == null || GetComponent<LocalizedText>().xmlTag == "";
    }

    private void OnEnable()
    {
        if (fixHere && LanguageControllerNew.instance != null)
        {
            FixArabicText();
        }
    }

    /// <summary>
    /// Holds the last string this component wrote. If the Text still holds that string,
    /// FixArabicText skips it, so the same text isn't run through RtlFix a second time.
    /// </summary>
    string textField = "";

    protected char LineEnding = '\n';

    public void FixArabicText()
    {
        if(textComponent == null)
        {
            textComponent = GetComponent<Text>();
        }

        string language = PlayerPrefs.GetString("language");
        if (language.Equals("farsi") || language.Equals("arabic") || tag.Equals("defaultFont"))
        {
            if (!textField.Equals(textComponent.text))
            {
                Debug.Log("________ FIXING ARABIC " + gameObject.name, gameObject);

                string fixedText = MyRtlFix(textComponent.text);

                textComponent.text = fixedText;

                textField = fixedText;
            }
        }
    }



    string MyRtlFix(string baseText)
    {
        if (!dontFixLines)
        {
            TextGenerator componentText = textComponent.cachedTextGenerator;
            // Layout uses the current rect size, so the break points match how the Text wraps at
            // this width.
            componentText.Populate(baseText, textComponent.GetGenerationSettings(textComponent.rectTransform.rect.size));
            
            List<UILineInfo> lines = textComponent.cachedTextGenerator.lines as List<UILineInfo>;
            
            if (lines == null)
            {
                return null;
            }

            string finalText = "";

            for (int n = 0; n < lines.Count; n++)
            {
                if (n < lines.Count - 1)
                {
                    int start = lines[n].startCharIdx;
                    // A slice runs up to the start of the next line. For example, lines starting
                    // at 0 and 14 give characters 0 to 13.
                    int length = lines[n + 1].startCharIdx - lines[n].startCharIdx;

                    finalText += baseText.Substring(start, length);

                    // A break is added only when the slice doesn't already end in a newline or
                    // carriage return, so breaks that are already there aren't doubled.
                    if(finalText.Length > 0 && finalText[finalText.Length - 1] != '\n' && finalText[finalText.Length - 1] != '\r')
                    {
                        finalText += LineEnding;
                    }
                }
                else
                {
                    // The last line has no following start index, so it takes the rest of the
                    // string.
                    finalText += baseText.Substring(lines[n].startCharIdx);
                }
            }

            return UPersianUtils.RtlFix(finalText);
        }
        else
        {
            return UPersianUtils.RtlFix(baseText);
        }

    }
}
