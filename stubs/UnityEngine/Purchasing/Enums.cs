// Stand-in for the enums of UnityEngine.Purchasing.
namespace UnityEngine.Purchasing
{
	public enum ProductType
	{
		Consumable
	}

	public enum PurchaseProcessingResult
	{
		Complete,
		Pending
	}

	public enum InitializationFailureReason
	{
	}

	public enum PurchaseFailureReason
	{
		PaymentDeclined
	}
}
