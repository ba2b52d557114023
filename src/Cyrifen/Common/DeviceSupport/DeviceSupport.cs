using System;
using UnityEngine;

namespace CyriFen.Common.DeviceSupport
{
	/// <summary>
	/// Every device is supported except the models listed in the inspector.
	/// </summary>
	public class DeviceSupport : MonoBehaviour, IDeviceSupport
	{
		public string[] unsupportedDeviceModels;

		public bool isSupported
		{
			get
			{
				return unsupportedDeviceModels == null || Array.IndexOf(unsupportedDeviceModels, SystemInfo.deviceModel) < 0;
			}
		}
	}
}
