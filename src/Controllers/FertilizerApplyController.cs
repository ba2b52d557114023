/*
 * Defines an exception for fertilizer applying and a purchasable controller that destroys its
 * object once sold.
 */
using Models;
using IoC;
using System;
using UnityEngine;

namespace Controllers
{
	public class FertilizerApplyControllerException : Exception
	{
		public FertilizerApplyControllerException(string message):
		base(message)
		{
		}
	}

	public class FertilizerApplyController : PurchasableObjectController<FertilizerApplyModel, FertilizerApplyNetworkHelper>
	{
		override public void sold(){
			destroy();
		}
	}
}
