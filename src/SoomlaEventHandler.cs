/*
 * Grants rewards when the store reports a completed market purchase. Gold packs add 1000, 2500 or
 * 5000 gold, BlockAds or BlockAd calls PurchaseBlockAd, and UnlimitedArty calls PurchaseArty. Any
 * other item id is ignored.
 */
using UnityEngine;
using Soomla;
using Soomla.Store;
using System.Collections.Generic;

public class SoomlaEventHandler {
	
	static Dictionary<string, int> goldByItemId = new Dictionary<string, int>(){
		{
			"gold1000", 
			1000
		},
		
		{
			"gold2500", 
			2500
		},
		
		{
			"gold5000", 
			5000
		}
	};

	public SoomlaEventHandler()
	{
		// Each constructed instance adds its own handler, so the instance must be created only
		// once for each purchase to be granted once.
		StoreEvents.OnMarketPurchase += onMarketPurchase;
	}
	
	public void onMarketPurchase(PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra){
		int goldGained = 0;
		switch(pvi.ItemId){
		case "gold1000":
			goldGained = 1000;
			ManagerGeneral.PurchaseGold(goldGained);
			break;
		case "gold2500":
			goldGained = 2500;
			ManagerGeneral.PurchaseGold(goldGained);
			break;
		case "gold5000":
			goldGained = 5000;
			ManagerGeneral.PurchaseGold(goldGained);
			break;
		case "BlockAds":
		case "BlockAd":
			ManagerGeneral.PurchaseBlockAd();
			break;
		case "UnlimitedArty":
			ManagerGeneral.PurchaseArty();
			break;
		}
	}
}
