/*
 * Registers the gifts repository in the IoC container at Awake.
 */
using UnityEngine;

public class GiftsRepositoryManager: MonoBehaviour
{
	private void Awake()
	{
		IoC.IoCContainer.RegisterInstance<IGiftsRepository>(new GiftsProtoRepository());
	}
}
