/*
 * Builds one purchase packet per resource. Currencies are sent as a conversion from their gold
 * cost. Rares and fruits are sent as an item purchase of the resource's kind and amount, with
 * action 5 for rares and 26 for fruits. Any other resource throws BuyResourceRequestException. A
 * resources collection is bought by walking its enumerator.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using proto.game.family_0010;
using package_0010_01 = proto.game.family_0010.packet_0010_01;
using Models;
using proto.model;

[Serializable]
public class BuyResourceRequestException : Exception {
	public BuyResourceRequestException(string message) : base(message) {}
}

public class BuyResourcesRequest : PrinceProtoGameRequest<Packet_0010_01, BuyResourcesResponse> {
	public void run(IResource resourceToBuy) {
		if (resourceToBuy is ICurrency) {
			// The first cost is the resource's gold equivalent and the second is the resource
			// itself.
			PConversionResources i_resources = PConversionResources.Create(resourceToBuy.ToGold.ToPCost, resourceToBuy.ToPCost);
			run(
				new Packet_0010_01(
					package_0010_01.PAction.Create(package_0010_01.PAction.CONVERSION_RESOURCES, i_resources)
				)
			);
		} else {
			PBuyRareItem i_buyRareItem = PBuyRareItem.Create(resourceToBuy.Kind, 
			                                                 PBuyRareItemType.Create(PBuyRareItemType.CNT, resourceToBuy.Amount));
			uint actionType;
			if (resourceToBuy is Rare) {
				actionType = 5;
			} else if (resourceToBuy is Fruit) {
				actionType = 26;
			} else {
				throw new BuyResourceRequestException("Cannot buy resources except rares and fruits");
			}
			
			run(
				new Packet_0010_01(
				package_0010_01.PAction.Create(actionType, i_buyRareItem)
				)
				);
		}

	}

	private void run(IEnumerator<IResource> enumerator) {
		if (enumerator.MoveNext()) {
			// Each item gets a fresh request instance. The recursion stops when MoveNext returns
			// false, so an empty collection sends nothing.
			new BuyResourcesRequest().run(enumerator.Current);
			run(enumerator);
		}
	}

	public void run(IResources resources) {
		run(resources.GetEnumerator());
	}
}
