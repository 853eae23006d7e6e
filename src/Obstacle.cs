using UnityEngine;



/// <summary>
/// Trigger volume that reports its m_ObjectType to the GameController when the player enters.
/// </summary>
public class Obstacle : MonoBehaviour
{
    // ----------------------------------------
	// VARIABLE ASSIGNED IN EDITOR
	// ----------------------------------------
	public bool m_BLastChild;
	public int m_Distance;
	public int	m_ObjectType;
	// ----------------------------------------
	// Use this for initialization
	// ----------------------------------------
	void Start ()
	{
		
	}
    // ----------------------------------------
	// When the player enters the trigger, notify the game controller.
	// ----------------------------------------
    void OnTriggerEnter( Collider other)
    {
		Debug.Log("Calling OnTriggerEnter");
		if (other.transform.tag == "Player")
		{
			Debug.Log("Player OnTriggerEnter");
			// The object must be named exactly "GameController" and carry that component, or this
			// throws.
			GameObject.Find("GameController").GetComponent<GameController>().TriggeredDueToPlayer(m_ObjectType);
		}
	}
}
