using System;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;

/// <summary>
/// The game and the engine loaded afresh, as a started player process has them, apart from the statics that the
/// other tests leave behind.
/// </summary>
class NewProcess : AssemblyLoadContext
{
	public NewProcess() : base(true)
	{
	}

	protected override Assembly Load(AssemblyName name)
	{
		if (name.Name != "Game" && name.Name != "UnityEngine" && name.Name != "Player")
			return null;
		return LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll"));
	}
}
