/*
 * Hides or shows a draggable card cover and lets the player slide it with a touch or the mouse
 * until it reaches an edge. EnableCard shows it and turns its collider on, and DisableCard hides
 * it and turns the collider off; both put it back at its local origin and mark it closed. OnPress
 * starts and stops a drag, and Update moves the cover each frame by the world distance the pointer
 * has moved. Once the cover reaches an edge, it is clamped there and marked open, and it stays
 * there until EnableCard or DisableCard runs again.
 */
using UnityEngine;

public class csHiddenCard_Cover : MonoBehaviour {
    private Camera m_CamObj = null;
    /// <summary>
    /// Set once the cover reaches either limit; while it is true, Update no longer moves the cover.
    /// </summary>
    private bool m_bIsOpen = false;
    /// <summary>
    /// True while a press is held on this cover; OnPress sets and clears it.
    /// </summary>
    private bool m_bDrag = false;

    public bool IsOpen
    {
        get {return m_bIsOpen;}
    }

    /// <summary>
    /// Last drag point in world space; Vector3.zero means no point has been recorded yet.
    /// </summary>
    private Vector3 m_vt3DragPos = Vector3.zero;

    void Start()
    {
        // The camera is found by object name, and Update converts screen positions through it, so
        // Start must run before any drag is handled.
        m_CamObj = GameObject.Find("0_Cam_Main").GetComponent<Camera>();
        DisableCard();
    }

    public void Reset()
    {
        DisableCard();
    }

	public void EnableCard()
	{
        GetComponent<UISprite>().alpha = 1.0f;
        GetComponent<BoxCollider2D>().enabled = true;

        transform.localPosition = Vector3.zero;
        m_bIsOpen = false;
    }

    public void DisableCard()
    {
        // Clearing the last point makes the next drag start from wherever the pointer is.
        m_vt3DragPos = Vector3.zero;

        GetComponent<UISprite>().alpha = 0.0f;
        GetComponent<BoxCollider2D>().enabled = false;

        transform.localPosition = Vector3.zero;
        m_bIsOpen = false;
    }

    void OnPress( bool isPressed )
    {
        if( isPressed )
        {
            m_bDrag = true;
        }
        else
        {
            // Clearing the last point on release keeps the next press from jumping by the distance
            // the pointer moved between drags.
            m_vt3DragPos = Vector3.zero;
            m_bDrag = false;
        }
    }

	// Update is called once per frame
	void Update ()
    {
        if(!m_bIsOpen)
        {
            if(m_bDrag)
            {
                // Limits are in local units, measured from the cover's origin on each axis.
                float x_limit = 142.0f;
                float y_limit = 255.0f;

                // A touch takes priority, and the mouse branch below runs only when there is no
                // touch; both branches do the same steps.
                if(Input.touchCount>0)
                {
                    float screen_x = Input.GetTouch(0).position.x;
                    float screen_y = Input.GetTouch(0).position.y;
                    Vector3 ct = new Vector3(screen_x, screen_y, transform.position.z);
                    Vector3 nowScreenPosToWorld = m_CamObj.GetComponent<Camera>().ScreenToWorldPoint(ct);

                    // When no previous point is recorded, the current point becomes the start, so
                    // this frame's move is zero.
                    if(m_vt3DragPos == Vector3.zero)
                    {
                        m_vt3DragPos = nowScreenPosToWorld;
                    }

                    // Moving by the world delta keeps the cover's offset from the pointer fixed
                    // during the drag.
                    Vector3 move_distance = nowScreenPosToWorld - m_vt3DragPos;
                    transform.position += move_distance;
                    m_vt3DragPos = nowScreenPosToWorld;

                    // Clamps the cover to the limit and opens it; for example, x = 150 adds -150 +
                    // 142 = -8, leaving 142, and x = -160 adds 160 - 142 = 18, leaving -142.
                    if(Mathf.Abs(transform.localPosition.x) >= x_limit)
                    {
                        if(transform.localPosition.x > 0)
                        {
                            transform.localPosition += new Vector3(-transform.localPosition.x + x_limit, 0.0f, 0.0f);
                        }
                        else if(transform.localPosition.x < 0)
                        {
                            transform.localPosition += new Vector3(-transform.localPosition.x - x_limit, 0.0f, 0.0f);
                        }
                        m_bIsOpen = true;
                    }

                    // Same clamp on the vertical axis; for example, y = 300 adds -300 + 255 = -45,
                    // leaving 255.
                    if(Mathf.Abs(transform.localPosition.y) >= y_limit)
                    {
                        if(transform.localPosition.y > 0)
                        {
                            transform.localPosition += new Vector3(0.0f, -transform.localPosition.y + y_limit, 0.0f);
                        }
                        else if(transform.localPosition.y < 0)
                        {
                            transform.localPosition += new Vector3(0.0f, -transform.localPosition.y - y_limit, 0.0f);
                        }
                        m_bIsOpen = true;
                    }
                }else if(Input.GetMouseButton(0)){
                    float screen_x = Input.mousePosition.x;
                    float screen_y = Input.mousePosition.y;
                    Vector3 ct = new Vector3(screen_x, screen_y, transform.position.z);
                    Vector3 nowScreenPosToWorld = m_CamObj.GetComponent<Camera>().ScreenToWorldPoint(ct);

                    if(m_vt3DragPos == Vector3.zero)
                    {
                        m_vt3DragPos = nowScreenPosToWorld;
                    }

                    Vector3 move_distance = nowScreenPosToWorld - m_vt3DragPos;
                    transform.position += move_distance;
                    m_vt3DragPos = nowScreenPosToWorld;

                    if(Mathf.Abs(transform.localPosition.x) >= x_limit)
                    {
                        if(transform.localPosition.x > 0)
                        {
                            transform.localPosition += new Vector3(-transform.localPosition.x + x_limit, 0.0f, 0.0f);
                        }
                        else if(transform.localPosition.x < 0)
                        {
                            transform.localPosition += new Vector3(-transform.localPosition.x - x_limit, 0.0f, 0.0f);
                        }
                        m_bIsOpen = true;
                    }

                    if(Mathf.Abs(transform.localPosition.y) >= y_limit)
                    {
                        if(transform.localPosition.y > 0)
                        {
                            transform.localPosition += new Vector3(0.0f, -transform.localPosition.y + y_limit, 0.0f);
                        }
                        else if(transform.localPosition.y < 0)
                        {
                            transform.localPosition += new Vector3(0.0f, -transform.localPosition.y - y_limit, 0.0f);
                        }
                        m_bIsOpen = true;
                    }
                }
            }
        }
	}
}
