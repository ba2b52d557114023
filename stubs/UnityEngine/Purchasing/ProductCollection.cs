// Stand-in for UnityEngine.Purchasing.ProductCollection: the products the store knows.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public class ProductCollection
	{
		readonly List<Product> products;

		internal ProductCollection(List<Product> products)
		{
			this.products = products;
		}

		public Product[] all
		{
			get { return products.ToArray(); }
		}

		public Product WithID(string id)
		{
			return products.Find(p => p.definition.id == id);
		}
	}
}
