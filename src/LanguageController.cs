/*
 * At startup, asks LanguageManager to load the file for the language chosen in the inspector.
 */
using UnityEngine;

public class LanguageController : MonoBehaviour {

    public Language currentLanguage;

    // Use this for initialization
    void Start()
    {
        LanguageManager.LoadLanguageFile(currentLanguage);
    }
}
