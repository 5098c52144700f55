/*
 * Player card whose Move makes the sprite visible and slides it to one of three seats on the left,
 * chosen by m_nOrder. On the way it grows the parent's scale to m_fMaxScale.
 */
using UnityEngine;
using System.Collections;

public class csCard_Player : csCard
{
	#region Method
	
	//방안으로 이동.
	public override void Move()
	{
		m_bMoveing = true;
		
		GetComponent<UISprite>().alpha = 1.0f;
		StartCoroutine(Co_Move());
	}

	//이동하는 도중에. 방의 엔터를 누르면 이동이 멈춥니다.
	IEnumerator Co_Move()
	{
		// Runs until m_bMoveing clears. Example: from the origin, seat 1 at (-300, -40) is about
		// 303 units away, so at 3000 per second the trip takes about 0.1 s. Arriving sets the
		// parent's scale to m_fMaxScale even if it has not finished growing.
		m_Vec2MovePos = GetPosToMove();
		Vector3 m_Vec3OriScale = new Vector3(0.7f, 0.7f, 0.7f);

		float fMoveSpeed = m_fMoveSpeed * 3.0f;
		while (m_bMoveing)
		{
			Vector2 m_Vec2MyPosition = transform.localPosition;
			
			Vector2 vec2Dir = m_Vec2MovePos - m_Vec2MyPosition;
			vec2Dir.Normalize();
			
			Vector2 vec2Temp = vec2Dir * (Time.deltaTime * fMoveSpeed);
			vec2Temp = m_Vec2MyPosition + vec2Temp; 
			
			//이동할 거리.
			float fNowDistance = Vector2.Distance(vec2Temp, m_Vec2MyPosition);
			//목표지점까지의 거리
			float fDestDistance = Vector2.Distance(m_Vec2MovePos, m_Vec2MyPosition);
			
			//목표지점까지 도달 햇으면.
			if (fNowDistance >= fDestDistance)
			{
				m_Vec2MyPosition = m_Vec2MovePos;
				
				transform.parent.localScale = new Vector3(m_fMaxScale, m_fMaxScale, m_fMaxScale);
				
				m_bMoveing = false;
			}
			else
			{
				m_Vec2MyPosition = vec2Temp;
			}
			
			transform.localPosition = m_Vec2MyPosition;
			
			if (transform.parent.localScale.x < m_fMaxScale)
			{
				Vector3 Vec3MyScale = transform.parent.localScale;
				Vector3 vec3Scale = m_Vec3OriScale - Vec3MyScale;
				vec3Scale.Normalize();
				
				Vector3 vect3TempScale = vec3Scale * (Time.deltaTime * m_fScaleSpeed);
				
				transform.parent.localScale += vect3TempScale;
				
				if (transform.parent.localScale.x > m_fMaxScale)
				{
					transform.parent.localScale = new Vector3(m_fMaxScale, m_fMaxScale, m_fMaxScale);
				}
			}

			yield return null;
		}
	}
	
	/// <summary>
	/// Seats 1 to 3 are 260 units apart going left, at y -40. Any other order logs an error and
	/// targets the origin.
	/// </summary>
	private Vector2 GetPosToMove()
	{
		switch(m_nOrder)
		{
		case 1:
			return new Vector2(-300.0f, -40.0f);
		case 2:
			return new Vector2(-560.0f, -40.0f);
		case 3:
			return new Vector2(-820.0f, -40.0f);	
		default:
			Debug.LogError("Error (Func:GetPosToMove(),because:m_nOrder NOT SET)");	
			return Vector2.zero;
		}
	}

	#endregion
}
