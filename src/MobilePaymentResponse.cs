/*
 * Handles the server's answer to a mobile store payment: depending on the packet variance it
 * confirms or fails store transactions through the purchaser controller, and it reports errors in
 * a dialog. Accepting transactions also runs an events fetch and sends purchase tracking to
 * analytics for each product the controller confirms.
 */
using proto;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

public class MobilePaymentResponse : PrinceProtoBaseResponse<proto.game.family_0020.Packet_0020_04> {
	private Lazy.LazyDependency<Controllers.PurchaserController> _purchaseController = new Lazy.LazyDependency<Controllers.PurchaserController>();
	private Lazy.LazyDependency<UIControllers.ErrorUIController> _errorUIController = new Lazy.LazyDependency<UIControllers.ErrorUIController>();
	private Lazy.LazyDependency<Cyrifen.Prince.Analytics.PrinceAnalytics> _princeAnalytics = new Lazy.LazyDependency<Cyrifen.Prince.Analytics.PrinceAnalytics>();

	protected Controllers.PurchaserController purchaseController { get { return _purchaseController.Force; } }
	protected UIControllers.ErrorUIController errorUIController {get {return _errorUIController.Force;} }
	protected Cyrifen.Prince.Analytics.PrinceAnalytics princeAnalytics {get {return _princeAnalytics.Force;} }

	/// <summary>
	/// Only this class can read it; other code can only assign it.
	/// </summary>
	public string sku {private get; set;}

	/// <summary>
	/// Variances 0 and 1 carry a single transaction id, which ToString turns into a one-item list;
	/// variance 4 carries a whole list.
	/// </summary>
	protected override void handlePacket(proto.game.family_0020.Packet_0020_04 packet) {
		Debug.LogFormat("--->>> {0}.handlePacket, packet.variance:{1}", this, packet.variance);
		switch (packet.variance) {
			case 0:{
				List<string> list = new List<string>();
				list.Add(packet.value.ToString());
				acceptTransactions(list);
				break;
			}
			case 4:{
				// If value is not a List<string>, the as-cast passes null on.
				acceptTransactions(packet.value as List<string>);
				break;
			}
			case 1:{
				List<string> list = new List<string>();
				list.Add(packet.value.ToString());
				failTransactions(list);
				// Variance 1 produces the dialog text "Payment error:1;Receipt;".
				showFailDialog(packet.variance, "Receipt");
				break;
			}
			default:{
				// Any other variance has no message, so code 7 produces "Payment error:7;;"
				// because string.Format renders null as empty.
				showFailDialog(packet.variance, null);
				break;
			}
		}
	}

	/// <summary>
	/// Commits the ids, then runs a FetchEventsRequest, then tracks only the products that
	/// CommitTransactions returned.
	/// </summary>
	private void acceptTransactions(List<string> transactions) {
		Debug.LogFormat("--->>> {0}.acceptTransactions, start", this);
		List<Product> confirmedProducts = purchaseController.CommitTransactions(transactions);
		var fer = new FetchEventsRequest();
		fer.run();
		sendConfirmedProductsToAnalytics(confirmedProducts);
		Debug.LogFormat("--->>> {0}.acceptTransactions, end", this);
	}

	/// <summary>
	/// Makes the same commit call as acceptance but skips the events fetch and the analytics.
	/// </summary>
	private void failTransactions(List<string> transactions) {
		Debug.LogFormat("--->>> {0}.failTransactions, start", this);
		List<Product> confirmedProducts = purchaseController.CommitTransactions(transactions);
		Debug.LogFormat("--->>> {0}.failTransactions, end", this);
	}

	private void sendConfirmedProductsToAnalytics(List<Product> confirmedProducts){
		Debug.LogFormat("--->>> {0}.sendConfirmedProductsToAnalytics, start", this);
		// The price is looked up by the product's store-specific id, and that id is also sent as
		// the tracked product id.
		foreach(Product product in confirmedProducts){
			string productID = product.definition.storeSpecificId;
			Controllers.PriceInfo priceInfo = purchaseController.GetPriceInfo(productID);
			princeAnalytics.trackPurchase(priceInfo.priceAmount, priceInfo.priceCurrency, productID);
		}
		Debug.LogFormat("--->>> {0}.sendConfirmedProductsToAnalytics, end", this);
	}

	private void showFailDialog(uint errorCode, string errorMsg) {
		string s = string.Format("Payment error:{0};{1};", errorCode, errorMsg);
		errorUIController.display(s);
	}
}
