/*
 * Each time the object is enabled, sets its local Y to -3 times its Y scale and copies the source
 * camera's orthographicSize into UIViewportEx.fullSize. It does this up to three times, each time
 * waiting for any SpringPosition to finish and then 0.3 s more.
 */
using UnityEngine;
using System.Collections;


public class csCamScrollReposition : MonoBehaviour
{
    
    void Start()
    {
    }

    void Update()
    {

    }

    void OnEnable()
    {
        StartCoroutine(Co_CamScrl_Reposition());
    }

    IEnumerator Co_CamScrl_Reposition()
    {
        float fYGap = 0.0f;

        yield return null;

        for (int i = 0; i < 3; ++i)
        {
            fYGap = -3.0f * transform.localScale.y;
            transform.localPosition = new Vector3(transform.localPosition.x, fYGap, 0.0f);

            GetComponent<UIViewportEx>().fullSize = GetComponent<UIViewportEx>().sourceCamera.orthographicSize;

            if (GetComponent<SpringPosition>() != null)
            {
                while (GetComponent<SpringPosition>().enabled)
                    yield return null;
            }

            yield return new WaitForSeconds(0.3f);

            // Stops once the settled Y is within three gaps; with scale 1 the gap is -3, so it
            // stops when |y| < 9.
            if (Mathf.Abs(transform.localPosition.y) < Mathf.Abs(fYGap * 3f))
                break;
        }
    }
}
