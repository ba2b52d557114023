// Stand-in for the Java class android.content.Intent: the extras an activity hands back with its result.
using System.Collections.Generic;

namespace android.content
{
	public class Intent
	{
		public readonly Dictionary<string, object> extras = new Dictionary<string, object>();
	}
}
