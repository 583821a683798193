/*
 * Sets the GUI text to white at 80% opacity on start.
 */
using UnityEngine;

public class NameControl : MonoBehaviour
{
	void Start()
	{
		guiText.material.color = new Color(1f, 1f, 1f, 0.8f);
	}
}
