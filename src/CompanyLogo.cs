/*
 * Each time this component is enabled it shows the logo object and, half a second later, starts
 * loading scene index 1 asynchronously.
 */
using UnityEngine;
using System.Collections;

public class CompanyLogo : MonoBehaviour 
{
    public GameObject _logoSprite;
    private void OnEnable()
    {
        _logoSprite.SetActive(false);
        StartCoroutine("PlayeAction");
    }

    IEnumerator PlayeAction()
    {
        _logoSprite.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        Application.LoadLevelAsync(1);
    }
}
