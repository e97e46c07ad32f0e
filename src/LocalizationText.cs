/*
 * On Awake, sets the Text on this object to the localized value for key.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizationText : MonoBehaviour
{
    public string key = string.Empty;
    // Use this for initialization
    private void Awake()
    {
        GetComponent<Text>().text = LocalizationManager.GetInstance.GetValue(key);
    }
}
