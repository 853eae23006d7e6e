using UnityEngine;
#if H2_AMAZON
using PreviewLabs;
#endif

public class PlayerControl : MonoBehaviour
{
	public float	m_forwardVelocity = 1.0f;
	public float	m_upwardForce = 1.0f;
	
	public GameObject m_helpImage;
	public GameObject m_getReadyText;
	
	Vector3			m_force = new Vector3( 0.0f, 0.0f, 0.0f );
	Vector3			m_defaultVelocity = Vector3.zero;
	
	public TextMesh		m_ScoreMesh;
	public int			m_score;
	
	public AudioClip	m_scoreAudioClip;
	
	public AudioClip	m_TapAudioClip;
	
	Transform			m_cameraTransform;
	Transform			m_transform;
	Vector3				m_cameraPosition;
	
	// Use this for initialization
	void Start ()
	{
		m_force.y = m_upwardForce;
		m_cameraTransform = Camera.main.transform;
		m_cameraPosition = m_cameraTransform.position;
		m_transform = transform;
		
		m_defaultVelocity.x = m_forwardVelocity;
		rigidbody.isKinematic = true;
		rigidbody.useGravity = false;
		
		m_ScoreMesh.text = "" + m_score;
	}
	
	bool			m_bFlying;
	bool			m_bFlyingEnded;
	
	// Update is called once per frame
	void Update ()
	{
		if ( m_bFlyingEnded == true )
		{
			return;	
		}
		
		HandleTouchActions();
		
		m_cameraPosition.x = m_transform.position.x + 0.8f;
		m_cameraTransform.position = m_cameraPosition;
	}
	
	void HandleTouchActions()
	{
		if ( Input.GetMouseButtonDown(0) )
		{
			TouchDownAt( Input.mousePosition );
		}
	}
	
	void TouchDownAt( Vector3 position )
	{
		if ( m_bFlying == false )
		{
			StartFlapping();
		}
		rigidbody.velocity = m_defaultVelocity;
		rigidbody.AddForce( m_force );
		
		if ( SoundManager.IsSoundEnabled() )
		{
			AudioSource.PlayClipAtPoint(m_TapAudioClip, new Vector3( 0.0f, 0.0f, Camera.main.transform.position.z ) );
		}
	}
	
	public void		StartFlapping()
	{
		m_bFlying = true;

		rigidbody.isKinematic = false;
		rigidbody.useGravity = true;
		rigidbody.velocity =  m_defaultVelocity;
		
		m_helpImage.SetActive(false);
		m_getReadyText.SetActive(false);
	}
	
	public void	StopFlying()
	{
		m_bFlyingEnded = true;
		
		if (!rigidbody.isKinematic)
		{
			rigidbody.velocity = Vector3.zero;
		}
	}
	
    void OnTriggerEnter( Collider other)
    {
		if ( other.transform.tag == "BottomTrigger" )
		{
			rigidbody.isKinematic = true;
			rigidbody.useGravity = false;
		}
		else if ( other.transform.tag == "TopTrigger" )
		{
			rigidbody.velocity = m_defaultVelocity;
		}
		else if ( other.transform.tag == "ScoreTrigger" )
		{
			m_score++;
			
			m_ScoreMesh.text = "" + m_score;
			
			if ( SoundManager.IsSoundEnabled() )
			{
				AudioSource.PlayClipAtPoint(m_scoreAudioClip, new Vector3( 0.0f, 0.0f, Camera.main.transform.position.z ) );	
			}
		}
    }
}
