/*
 * SceneChange loads the named scene after a 0.1 second wait, run as a coroutine on this component.
 */
using UnityEngine;
using System.Collections;

public class csMyInfoManager : MonoBehaviour
{
    public void SceneChange(string StrScene)
    {
        StartCoroutine(Co_SceneChange(StrScene));
    }

    IEnumerator Co_SceneChange(string StrSceneName)
    {
        yield return new WaitForSeconds(0.1f);
        Application.LoadLevel(StrSceneName);
    }
}
