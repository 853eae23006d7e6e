/*
 * Keeps a front text mesh and its shadow copy showing identical text.
 */
using UnityEngine;

public class ShadowedTextMesh : MonoBehaviour
{
	public TextMesh	m_frontTextMesh;
	public TextMesh m_shadowTextMesh;
	
	public void SetText(string text)
	{
		m_frontTextMesh.text = text;
		m_shadowTextMesh.text = text;
	}
}
