/*
 * Reports a store purchase to the server. It looks up the product's price by market id, parses the
 * amount, pairs it with the currency, and flags whether the app runs on iPhone. These are sent
 * with the product id, receipt and transaction id. The market id is kept as the sku that
 * createResponse passes to the response.
 */
using proto.game.family_0020;
using Lazy;
using Controllers;
using proto.model;
using UnityEngine;
using proto.tuples;

public class MobilePaymentRequest : PrinceProtoGameRequest<Packet_0020_03, MobilePaymentResponse> {

	private LazyDependency<PurchaserController> _purchaseController = new LazyDependency<PurchaserController>();
	protected PurchaserController purchaseController {
		get {
			return _purchaseController.Force;
		}
	}
	
	protected override MobilePaymentResponse createResponse() {
		MobilePaymentResponse response = base.createResponse();
		response.sku = sku;
		return response;
	}

	
	private string sku;
	public void run(string marketProductId, string product_id, string receipt, string  transaction_id) {
		this.sku = marketProductId;

		PriceInfo priceInfo = purchaseController.GetPriceInfo(marketProductId);
		// double.Parse follows the current culture and throws if the price text isn't a number, in
		// which case nothing is sent.
		double price_amount = double.Parse(priceInfo.priceAmount);
		string price_currency = priceInfo.priceCurrency;
		f_str price_info = f_str.Create(price_amount, price_currency);
		bool is_ios = Application.platform == RuntimePlatform.IPhonePlayer;

		PMobilePayment i_PMobilePayment = 
			PMobilePayment.Create(product_id, receipt, transaction_id, is_ios, price_info);
		Debug.LogFormat("--->>> {0}.run, product_id:{1}", this, product_id);
		// Only the receipt's length is logged, and a null receipt logs 0.
		Debug.LogFormat("--->>> {0}.run, receipt length:{1}", this, receipt == null ? 0 : receipt.Length);
		Debug.LogFormat("--->>> {0}.run, transaction_id:{1}", this, transaction_id);
		Debug.LogFormat("--->>> {0}.run, is_ios:{1}", this, is_ios);
		Debug.LogFormat("--->>> {0}.run, price_info:{1}", this, price_info[DictIdx.ONE]+";"+price_info[DictIdx.TWO]);
		
		
		this.run(
			new Packet_0020_03(
				i_PMobilePayment
			)
		);
	}
}
