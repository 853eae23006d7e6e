/*
 * Swaps the renderer's shared material texture to show a button's look. Non-toggle buttons show
 * m_texture2 while pressed and m_texture1 once released. Toggle buttons keep their texture through
 * touches and change it only through SetState.
 */
using UnityEngine;

public class ButtonState : MonoBehaviour
{
	public	bool		m_bPressed;
	public	Texture2D	m_texture1;
	public	Texture2D	m_texture2;
	public	int			m_state = 1;
	public	bool		m_isToggle;
	
	void Awake()
	{
		if ( m_texture1 )
		{
			gameObject.renderer.sharedMaterial.mainTexture = m_texture1;
		}
	}

	public void TouchDown()
	{
		m_bPressed = true;
		
		if ( m_isToggle == false  )
		{
			if ( m_texture2 )
			{
				gameObject.renderer.sharedMaterial.mainTexture = m_texture2;
			}
		}
	}
	
	public void TouchUp()
	{
		if ( m_isToggle == false )
		{
			if ( m_texture1 )
			{
				gameObject.renderer.sharedMaterial.mainTexture = m_texture1;
			}
		}
		
		m_bPressed = false;
	}
	
	/// <summary>
	/// Only toggle buttons react; state 1 picks m_texture1 and any other value picks m_texture2.
	/// </summary>
	public void SetState(int state)
	{
		if ( m_isToggle == true )
		{
			m_state = state;
				
			if ( m_state == 1 )
			{
				gameObject.renderer.sharedMaterial.mainTexture = m_texture1;
			}
			else
			{
				gameObject.renderer.sharedMaterial.mainTexture = m_texture2;
			}
		}
	}
}
