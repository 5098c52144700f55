/*
 * Shows a chosen card as a 3D model that the user opens by dragging up or down, then hides the
 * view again. Start loads three card prefabs and finds the lights, buttons, background and score
 * group by name, and then Reset builds fresh copies of the prefabs. Play puts the card's front
 * texture and a shared back texture on every copy and starts Co_CardOpenPlay. Each frame that
 * coroutine reads the drag through CheckTouch and turns it into the speed of the open animation.
 * ButtonClick_Child either ends the loop when OK is pressed or swaps between the horizontal and
 * vertical copy. IsOpen turns true as soon as OK is pressed and is set again once the view has
 * closed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class cs3DCard : MonoBehaviour
{
	#region enum, struct

	/// <summary>
	/// Chooses the card copy: HOR uses the first copy and its M_OPEN1 clip, and VER uses the second
	/// copy and M_OPEN2.
	/// </summary>
	public enum en_3DCARD_TYPE
	{
		HOR = 0,
		VER,
	}

	#endregion

	#region Member Var



	private GameObject			m_Parent_3DCard;
	private Object				m_ObjCardOpen1;	//prefab_(hor)
	private Object				m_ObjCardOpen2;	//prefab_(ver)
	private Object				m_ObjCardOpen3;	//prefab_(3D로 표관)

	private GameObject			m_pfCardOpen1;
	private GameObject			m_pfCardOpen2;
	private GameObject			m_pfCardOpen3;

	private GameObject			m_pfLight;
	private GameObject			m_pfLight1;

	private GameObject			m_pfBtOK;
	private GameObject			m_pfBtRotate;

	private GameObject			m_pfbg;

	private GameObject			m_pf3D_Group_Score;


	/// <summary>
	/// When set by the OK button, this ends the drag loop in Co_CardOpenPlay. Reset and Play clear
	/// it.
	/// </summary>
	protected bool			m_bIsOpen				= false;

	private en_3DCARD_TYPE	m_en3DCardType			= en_3DCARD_TYPE.HOR;

	/// <summary>
	/// DOWN while an accepted drag is held. A release only counts, and clears the stored position,
	/// when the state is DOWN.
	/// </summary>
	private csFlagDef.en_MouseState

		m_MouseState						= csFlagDef.en_MouseState.UP;

	/// <summary>
	/// Screen position of the previous drag sample. Vector3.zero means there is no sample yet, so
	/// the next sample only records a position and gives no movement.
	/// </summary>
	private Vector3			m_vtLastTouchPos		= Vector3.zero;
	private Camera			m_Cam3D				= null;

	/// <summary>
	/// Vertical drag in pixels since the last sample, used directly as the animation speed. The
	/// loop clamps it and sets it back to 0 every frame.
	/// </summary>
	private float			m_fNowMoveGap			= 0;

	#endregion

	#region property

	public bool IsOpen
	{
		get
		{
			return m_bIsOpen;
		}
	}

	#endregion

	#region MonoBehaviour

	// Use this for initialization
	void Start ()
	{
		m_Cam3D = GetComponentInParent<Camera>();
		// The field of view follows the aspect ratio. For example, a 1080x1920 screen gives
		// 1920/1080*100 ≈ 177.8, and a 1920x1080 screen gives 56.25.
		m_Cam3D.fieldOfView = ((float)Screen.height / (float)Screen.width) * 100.0f;

		// The prefabs are loaded only here, and Reset instantiates copies of them, so Start has to
		// run before Reset or Play.
		m_ObjCardOpen1 = Resources.Load ("InGame/3DModel/CardOpen/Prefabs/pf_CardOpen1");
		m_ObjCardOpen2 = Resources.Load ("InGame/3DModel/CardOpen/Prefabs/pf_CardOpen2");
		m_ObjCardOpen3 = Resources.Load ("InGame/3DModel/CardOpen/Prefabs/pf_CardOpen3");

		// GameObject.Find only finds active objects, so these must be active in the scene when
		// Start runs. Reset then hides them.
		m_pfLight	   = GameObject.Find ("Light_CardOpen");
		m_pfLight1	   = GameObject.Find ("Light_CardOpen1");

		m_pfBtOK	   = GameObject.Find ("bt_3DOK");
		m_pfBtRotate   = GameObject.Find ("bt_3DRotate");

		m_pfbg		   = transform.FindChild ("bg").gameObject;

		m_pf3D_Group_Score = GameObject.Find("3D_Group_Score");

		Reset ();
	}


	/// <summary>
	/// Hides every part of the view and replaces the three card copies with new ones parented under
	/// this object, so textures and animation state from an earlier open are dropped. It also
	/// clears the open flag and the mouse state.
	/// </summary>
	public void Reset()
	{
		m_pfbg.SetActive (false);
		m_pf3D_Group_Score.SetActive(false);

		//if instanticate old object, destroy it
		if (m_pfCardOpen1 != null) 
		{
			// DestroyImmediate removes the old copy at once, before the new one is created.
			DestroyImmediate(m_pfCardOpen1.gameObject);
		}
		if (m_pfCardOpen2 != null)
		{
			DestroyImmediate(m_pfCardOpen2.gameObject);
		}
		if (m_pfCardOpen3 != null) 
		{
			DestroyImmediate(m_pfCardOpen3.gameObject);
		}

		m_pfCardOpen1 = (GameObject)Instantiate (m_ObjCardOpen1, Vector3.zero, Quaternion.identity);
		m_pfCardOpen2 = (GameObject)Instantiate (m_ObjCardOpen2, Vector3.zero, Quaternion.identity);
		m_pfCardOpen3 = (GameObject)Instantiate (m_ObjCardOpen3, Vector3.zero, Quaternion.identity);
		
		m_pfCardOpen1.transform.parent = gameObject.transform;
		m_pfCardOpen2.transform.parent = gameObject.transform;
		m_pfCardOpen3.transform.parent = gameObject.transform;

		// The two copies that the drag loop switches between sit at y -50 and z -3. The third copy
		// stays at the local origin.
		m_pfCardOpen1.transform.localPosition = new Vector3 (0, -50, -3);
		m_pfCardOpen2.transform.localPosition = new Vector3 (0, -50, -3);
		m_pfCardOpen3.transform.localPosition = new Vector3 (0, 0, 0);

		m_pfCardOpen1.transform.localRotation = Quaternion.Euler (0, -180, 0);
		m_pfCardOpen2.transform.localRotation = Quaternion.Euler (0, -180, 0);
		m_pfCardOpen3.transform.localRotation = Quaternion.Euler (0, -180, 0);

		m_pfCardOpen1.transform.localScale = new Vector3 (100, 100, 100);
		m_pfCardOpen2.transform.localScale = new Vector3 (100, 100, 100);
		m_pfCardOpen3.transform.localScale = new Vector3 (100, 100, 100);

		m_pfCardOpen1.SetActive (false);
		m_pfCardOpen2.SetActive (false);
		m_pfCardOpen3.SetActive (false);

		m_pfLight.SetActive (false);
		m_pfLight1.SetActive (false);

		m_pfBtOK.SetActive (false);
		m_pfBtRotate.SetActive (false);	

		m_bIsOpen = false;
		m_MouseState = csFlagDef.en_MouseState.UP;
	}

	/// <summary>
	/// Writes into the copies that Reset created, so Reset must have run first. The front texture
	/// is loaded from the "card" asset bundle under the card's sprite name, and the back texture
	/// from Resources.
	/// </summary>
	public void Play(csCard card)
	{
		m_bIsOpen = false;

		AssetBundle CardBundle = csUpdateInfo.GetAssetBundle("card", PATCHINFO_KIND.INGAME);
		//Texture Load (front. back)
		Texture CardTexFront = CardBundle.Load(card.GetCardSpriteName(), typeof(Texture)) as Texture;
		Texture CardTexBack = Resources.Load("InGame/3dModel/CardOpen/Textures/back") as Texture;

		//same instance.. not applied for instantiated object. so, check
		Transform ObjBox = m_pfCardOpen1.transform.FindChild("Box005");
		// Material 0 of the Box005 mesh is the face and material 1 is the back. Reading .materials
		// gives this renderer its own material instances, so the texture change stays on this
		// copy.
		SkinnedMeshRenderer MeshRendBox = ObjBox.GetComponent<SkinnedMeshRenderer>(); 
		MeshRendBox.materials[0].mainTexture = CardTexFront;
		MeshRendBox.materials[1].mainTexture = CardTexBack;
		
		ObjBox = m_pfCardOpen2.transform.FindChild("Box005");
		MeshRendBox = ObjBox.GetComponent<SkinnedMeshRenderer>(); 
		MeshRendBox.materials[0].mainTexture = CardTexFront;
		MeshRendBox.materials[1].mainTexture = CardTexBack;

		ObjBox = m_pfCardOpen3.transform.FindChild("Box005");
		MeshRendBox = ObjBox.GetComponent<SkinnedMeshRenderer>(); 
		MeshRendBox.materials[0].mainTexture = CardTexFront;
		MeshRendBox.materials[1].mainTexture = CardTexBack;

		
		StartCoroutine(Co_CardOpenPlay());
	}


	/// <summary>
	/// Shows the view, then loops once per frame until m_bIsOpen is set. Dragging up gives a
	/// positive speed that plays the opening forward, and dragging down rewinds it. With no drag
	/// the speed is 0, so the card holds its pose. After OK it waits 0.5 s and hides everything.
	/// </summary>
	IEnumerator Co_CardOpenPlay()
	{
		m_pf3D_Group_Score.SetActive(true);
		m_pfbg.SetActive (true);
		
		m_pfLight.SetActive (true);
		m_pfLight1.SetActive (true);
		
		m_pfBtOK.SetActive (true);
		m_pfBtRotate.SetActive (true);

		m_pfCardOpen1.SetActive (false);
		m_pfCardOpen2.SetActive (false);

		GameObject pfCardOpen = (m_en3DCardType == en_3DCARD_TYPE.HOR) ? m_pfCardOpen1 : m_pfCardOpen2;
		pfCardOpen.SetActive (true);

		Animation ani = (m_en3DCardType == en_3DCARD_TYPE.HOR) ? m_pfCardOpen1.GetComponent<Animation>() : m_pfCardOpen2.GetComponent<Animation>();
		string ani_name = (m_en3DCardType == en_3DCARD_TYPE.HOR) ? "M_OPEN1" : "M_OPEN2";

		//play 해서 playing 상태로 만든다. => 이후에 정지키고, 움직일수 있으니까.
		//startspeed will be 0, initital play must be needed
		if (!ani.isPlaying)
		{
			ani.Play(ani_name);
		}
		ani[ani_name].speed = 0;

		// Remembers the current type so that a rotate press made during the loop can be detected.
		en_3DCARD_TYPE now_type = m_en3DCardType;
		while (!m_bIsOpen)
		{
			//changed type => need initital
			if (now_type != m_en3DCardType)
			{
				// Drag state is cleared so that movement made on the old copy is not applied to
				// the new one.
				m_vtLastTouchPos = Vector3.zero;
				m_MouseState = csFlagDef.en_MouseState.UP;
				m_fNowMoveGap = 0;


				now_type = m_en3DCardType;

				ani.Stop();

				//switch
				if (m_en3DCardType == en_3DCARD_TYPE.HOR)
				{
					m_pfCardOpen1.SetActive(true);
					m_pfCardOpen2.SetActive(false);

					ani = m_pfCardOpen1.GetComponent<Animation>();
				}	
				else if (m_en3DCardType == en_3DCARD_TYPE.VER)
				{
					m_pfCardOpen1.SetActive(false);
					m_pfCardOpen2.SetActive(true);

					ani = m_pfCardOpen2.GetComponent<Animation>();
				}

				ani_name = (m_en3DCardType == en_3DCARD_TYPE.HOR) ? "M_OPEN1" : "M_OPEN2";

				//startspeed will be 0, initital play must be needed
				if (!ani.isPlaying)
				{
					ani.Play(ani_name);
				}
				ani[ani_name].speed = 0;
			}

			CheckTouch();

			// The clip time before this frame plays, used below to decide which end to hold if the
			// clip stops.
			float fOldTime = ani[ani_name].time;

			//clamp the drag speed unless the animation is almost finished
			if ((ani[ani_name].length - ani[ani_name].time) > 0.1f)
			{
				// Example: a 30-pixel upward drag in one frame gives speed 4, not 30. Within the
				// last 0.1 s of the clip the full 30 is used.
				if (m_fNowMoveGap < -4.0f)
					m_fNowMoveGap = -4.0f;
				else if (m_fNowMoveGap > 4.0f)
					m_fNowMoveGap = 4.0f;
			}

			ani[ani_name].speed = m_fNowMoveGap;

			// The animation advances at the set speed during this yield.
			yield return null;
			
			//if stopped, play again and hold at the nearer end
			if (!ani.isPlaying)
			{
				ani.Play(ani_name);

				// Example: for a 1 s clip that stopped after time 0.7, the time is set to 0.999 so
				// the card stays open. At 0.3 the time that Play sets is kept.
				if (fOldTime > (ani[ani_name].length * 0.5f))
				{
					ani[ani_name].time = ani[ani_name].length - 0.001f;
				}

				ani[ani_name].speed = 0;
			}
			// Cleared every frame, so the card only moves on frames that have fresh drag movement.
			m_fNowMoveGap = 0;
		}


		//wait for half seconds
		yield return new WaitForSeconds(0.5f);


		m_pfbg.SetActive (false);
		m_pf3D_Group_Score.SetActive(false);
		
		m_pfCardOpen1.SetActive (false);
		m_pfCardOpen2.SetActive (false);

		m_pfLight.SetActive (false);
		m_pfLight1.SetActive (false);

		m_pfBtOK.SetActive (false);
		m_pfBtRotate.SetActive (false);

		// Lets callers polling IsOpen see that the view has closed.
		m_bIsOpen = true;
	}

	/// <summary>
	/// Turns the press and drag of the first touch, or of the mouse when there is no touch, into
	/// m_fNowMoveGap. A new press on a collider whose name contains "bt_3D" is ignored, so the OK
	/// and rotate buttons do not drag the card. The first sample after the position was cleared
	/// only stores it. Later samples store the y difference from the previous sample.
	/// </summary>
	private void CheckTouch()
	{
		if (Input.GetButtonDown("Fire1"))
		{
			//no click
			if (m_MouseState == csFlagDef.en_MouseState.UP)
			{
				//mobile
				if (Input.touchCount > 0)
				{
					//button collider, return

					Ray ray = m_Cam3D.ScreenPointToRay(Input.GetTouch(0).position);
					
					// RaycastAll reports every collider along the ray, so a button behind the card
					// still stops the press.
					RaycastHit[] hitArray = Physics.RaycastAll(ray, Mathf.Infinity);
					
					if (hitArray.Length > 0)
					{
						for (int i = 0; i < hitArray.Length; ++i)
						{
							if (hitArray[i].collider.name.Contains("bt_3D"))
								return;
						}
					}


					//MouseDown
					_OnMouseDown();

					if (m_vtLastTouchPos == Vector3.zero)
					{
						m_vtLastTouchPos = Input.GetTouch(0).position;
					}
					else
					{
						// Example: a previous y of 400 and a current y of 430 give a gap of 30, an
						// upward drag.
						m_fNowMoveGap = Input.GetTouch(0).position.y - m_vtLastTouchPos.y;

						m_vtLastTouchPos = Input.GetTouch(0).position;
					}
				}
				else
				{
					//button collider, return
					if (Input.GetMouseButton(0))
					{
						Ray ray = m_Cam3D.ScreenPointToRay(Input.mousePosition);
						
						RaycastHit[] hitArray = Physics.RaycastAll(ray, Mathf.Infinity);
						
						if (hitArray.Length > 0)
						{
							for (int i = 0; i < hitArray.Length; ++i)
							{
								if (hitArray[i].collider.name.Contains("bt_3D"))
									return;
							}
						}


						_OnMouseDown();

						if (m_vtLastTouchPos == Vector3.zero)
						{
							m_vtLastTouchPos = Input.mousePosition;
						}
						else
						{
							m_fNowMoveGap = Input.mousePosition.y - m_vtLastTouchPos.y;
							m_vtLastTouchPos = Input.mousePosition;
						}
					}
				}
			}
			//clicked
			else
			{
				//mobile
				if (Input.touchCount > 0)
				{
					if (m_vtLastTouchPos == Vector3.zero)
					{
						m_vtLastTouchPos = Input.GetTouch(0).position;
					}
					else
					{
						m_fNowMoveGap = Input.GetTouch(0).position.y - m_vtLastTouchPos.y;

						m_vtLastTouchPos = Input.GetTouch(0).position;
					}


				}
				else
				{
					if (Input.GetMouseButton(0))
					{
						if (m_vtLastTouchPos == Vector3.zero)
						{
							m_vtLastTouchPos = Input.mousePosition;
						}
						else
						{
							m_fNowMoveGap = Input.mousePosition.y - m_vtLastTouchPos.y;
							m_vtLastTouchPos = Input.mousePosition;
						}
					}
				}
			}
		}
		else if (Input.GetButtonUp("Fire1"))
		{
			// Only a press that was accepted is released, so a release after pressing a button
			// leaves the state as it is.
			if (m_MouseState == csFlagDef.en_MouseState.DOWN)
			{
				_OnMouseUp();

				m_vtLastTouchPos = Vector3.zero;
			}
		}
		else
		{
			//no click inital (Fire1 Release)
			
			if (m_MouseState == csFlagDef.en_MouseState.DOWN)
			{
				// Frames with neither a Fire1 press nor a release still sample Input.mousePosition
				// while the state is DOWN, so a held drag keeps producing movement.
				_OnMouseDown();

				if (m_vtLastTouchPos == Vector3.zero)
				{
					m_vtLastTouchPos = Input.mousePosition;
				}
				else
				{
					m_fNowMoveGap = Input.mousePosition.y - m_vtLastTouchPos.y;
					m_vtLastTouchPos = Input.mousePosition;
				}
			}
		}
	}

	#endregion

	#region Method



	public void _OnMouseDown()
	{
		m_MouseState = csFlagDef.en_MouseState.DOWN;
	}

	public void _OnMouseUp()
	{
		m_MouseState = csFlagDef.en_MouseState.UP;
	}




	/// <summary>
	/// Receives the name of the pressed button and matches it with Contains. A name holding
	/// "bt_3DOK" ends the open loop. A name holding "bt_3DRotate" flips between HOR and VER, and
	/// the loop picks this up on its next frame. Other names are only logged.
	/// </summary>
	public void ButtonClick_Child(string StrName)
	{
		if (StrName.Contains("bt_3DOK"))
		{
			m_bIsOpen = true;
		}
		else if (StrName.Contains("bt_3DRotate"))
		{
			m_en3DCardType = (m_en3DCardType == en_3DCARD_TYPE.HOR) ? en_3DCARD_TYPE.VER : en_3DCARD_TYPE.HOR;
		}
		


		Debug.Log (StrName);
	}

	#endregion


}
