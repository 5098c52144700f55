using UnityEngine;

/// <summary>
/// UIViewport 를 고로시켜서 만든거임 후훗
/// 왜냐하면 RE-POSITION 문제 
/// UIVIEWPORT 를 쓰지만 원하는시점에 수동으로 REPOSITION 을 하기위해서임
/// </summary>
[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/ViewportEx Camera")]
public class UIViewportEx : UIViewport
{
    /// <summary>
    /// Does the same work as UIViewport's rect and size update, but the size comes from fullSize,
    /// which is set from outside. An example is csCamScrollReposition.
    /// </summary>
    void LateUpdate()
    {
        if (topLeft != null && bottomRight != null)
        {
            Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
            Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);
            
            // The corner points are turned into a normalised viewport rect from 0 to 1 of the
            // screen.
            Rect screenRect = new Rect(tl.x / Screen.width, br.y / Screen.height, ((br.x) - (tl.x)) / Screen.width, ((tl.y) - (br.y)) / Screen.height);
            //calculate max-height based on screen rect height
            float size = fullSize * screenRect.height;

            if (screenRect != mCam.rect)
            {
                mCam.rect = screenRect;
            }

            // 가로 모드인 경우
            if (screenRect.height < screenRect.width)
            {
                float cameraTop = mCam.rect.yMin * Screen.height;
                float cameraBottom = mCam.rect.yMax * Screen.height;
                size = (cameraBottom - cameraTop) * 0.5f * transform.lossyScale.y;

                // Assigning only on a change avoids setting the camera again every frame.
                if (!Mathf.Approximately(mCam.orthographicSize, size))
                {
                    mCam.orthographicSize = size;
                }
            }
            // 세로모드인 경우
            else if (mCam.orthographicSize != size)
            {
                mCam.orthographicSize = size;
            }
            //------------------------------------------------------------------------------------------
            // 설명
            // 캠크기 조정 프로세스를 그대로 가져옴
            // 하지만 캠크기를 조정하는 시점을 변경함
            // NGUI 기존의 방식은 해상도가 변경될때 작까거나 화면을 조정했을때
            // 캠이 변경됨
            // 하지만 우리는 폐쇄몰에서의 문제로 인해서 캠크기를 고정하고
            // GROUP MOVE 를 조정함으로 인해서 캠 크기를 강제로 지정해줌
            //------------------------------------------------------------------------------------------
        }
    }
}
