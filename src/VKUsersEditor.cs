/*
 * Empty MonoBehaviour whose constructor, Start and Update do nothing.
 */
using UnityEngine;


public class VKUsersEditor : MonoBehaviour
{
	public VKUsersEditor()
	{
	}


	void Start()
	{
	}
	
	void Update()
	{
	}
}
