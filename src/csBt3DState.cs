/******************************
 * 3D 버튼 상태 처리
 ******************************/
using UnityEngine;

public class csBt3DState : MonoBehaviour {
	private Camera							m_Cam3D;
	/// <summary>
	/// Becomes DOWN after a hit and stays so until Fire1 is released, so one press gives only one
	/// click.
	/// </summary>
	private csFlagDef.en_MouseState			m_MouseState	= csFlagDef.en_MouseState.UP;

	void Start () {
		// The camera is looked up on this object or its parents; CheckTouch casts every ray from
		// it.
		m_Cam3D = GetComponentInParent<Camera>();
	}

	// Update is called once per frame
	void Update () {
		CheckTouch();
	}

	public void _OnMouseDown()
	{
		m_MouseState = csFlagDef.en_MouseState.DOWN;
	}

	public void _OnMouseUp()
	{
		m_MouseState = csFlagDef.en_MouseState.UP;
	}

	private void CheckTouch()
	{
		if(Input.GetButtonDown("Fire1"))
		{
			if(m_MouseState == csFlagDef.en_MouseState.UP)
			{
				// Touch 0 takes priority; the mouse path runs only when there is no touch and
				// button 0 is held.
				if(0 < Input.touchCount)
				{
					Ray ray = m_Cam3D.ScreenPointToRay(Input.GetTouch(0).position);
					RaycastHit[] Hit = Physics.RaycastAll(ray, Mathf.Infinity);
					if(0 < Hit.Length)
					{
						for(int Loop=0; Loop<Hit.Length; ++Loop)
						{
							// Matching is by name only: the first hit whose collider name equals
							// this object's name notifies the parent cs3DCard with that name, then
							// marks the press.
							if(Hit[Loop].collider.name.CompareTo(gameObject.name) == 0)
							{
								GetComponentInParent<cs3DCard>().ButtonClick_Child(this.gameObject.name);

								_OnMouseDown();
								break;
							}
						}
					}
				}
				else if(Input.GetMouseButton(0))
				{
					Ray ray = m_Cam3D.ScreenPointToRay(Input.mousePosition);
					RaycastHit[] Hit = Physics.RaycastAll(ray, Mathf.Infinity);
					if(0 < Hit.Length)
					{
						for(int Loop=0; Loop<Hit.Length; ++Loop)
						{
							if(Hit[Loop].collider.name.CompareTo(gameObject.name) == 0)
							{
								GetComponentInParent<cs3DCard>().ButtonClick_Child(this.gameObject.name);

								_OnMouseDown();
								break;
							}
						}
					}
				}
			}
		}
		else if (Input.GetButtonUp("Fire1"))
		{
			// Releasing Fire1 rearms the button for the next press.
			if(m_MouseState == csFlagDef.en_MouseState.DOWN)
			{
				_OnMouseUp();
			}
		}
		else
		{
			if(m_MouseState == csFlagDef.en_MouseState.DOWN)
			{
				_OnMouseDown();
			}
		}
	}
}
