// Stand-in for the store extensions of UnityEngine.Purchasing (IExtensionProvider, IStoreExtension, IAppleExtensions).
using System;

namespace UnityEngine.Purchasing
{
	public interface IStoreExtension
	{
	}

	public interface IAppleExtensions : IStoreExtension
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : IStoreExtension;
	}
}
