// Stand-in for the Java class com.vk.sdk.api.VKParameters of the VK Android SDK: request parameters given as key, value pairs.
using System.Collections.Generic;

namespace com.vk.sdk.api
{
	public class VKParameters : Dictionary<string, string>
	{
		public static VKParameters from(string[] args)
		{
			VKParameters parameters = new VKParameters();
			for (int i = 0; i + 1 < args.Length; i += 2)
				parameters[args[i]] = args[i + 1];
			return parameters;
		}
	}
}
