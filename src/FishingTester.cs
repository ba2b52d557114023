/*
 * On enable, resolves the registered FishingController and opens its fishing dialog, so the
 * controller must be registered by then.
 */
using UnityEngine;
using IoC;
using Lazy;
using Controllers;
using Models;

public class FishingTester : MonoBehaviour
{
	void Start()
	{
	}

	void OnEnable()
	{
		IoCContainer.Resolve<FishingController>().displayFishingDialog();		
	}
}
