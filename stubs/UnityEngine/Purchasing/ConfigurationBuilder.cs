// Stand-in for UnityEngine.Purchasing.ConfigurationBuilder: the products the game asks the store for.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public class ConfigurationBuilder
	{
		internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
		internal readonly StandardPurchasingModule module;

		ConfigurationBuilder(StandardPurchasingModule module)
		{
			this.module = module;
		}

		/// <summary>
		/// The extra modules are ignored here; Unity's builder registers every module it is given.
		/// </summary>
		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
		{
			return new ConfigurationBuilder(first as StandardPurchasingModule);
		}

		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
		{
			string store = module == null ? null : module.storeName;
			products.Add(new ProductDefinition(id, storeIDs == null ? id : storeIDs.ForStore(store, id), type));
			return this;
		}
	}
}
