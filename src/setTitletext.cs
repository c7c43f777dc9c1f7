/*
 * Puts a string into the first Text found on this object or below.
 */
using UnityEngine;
using UnityEngine.UI;

public class setTitletext : MonoBehaviour
{

    public void setText(string _text)
    {
        GetComponentInChildren<Text>().text = _text;
    }
}
