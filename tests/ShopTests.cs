/*
 * Exercises shop purchases against an Inventory, checking balances, delivered items and the number
 * of onUpdated notifications. Buy wraps BeginBuy's callback so each test reads the receipt
 * directly. Purchases cover coin, clover and real-money prices, consumables, characters, lives,
 * upgrades and wallet packs, plus the dialog that suggests a pack when money is short.
 */
using System.Collections.Generic;
using Xunit;

/// <summary>
/// Tests in the same xUnit collection do not run in parallel with one another.
/// </summary>
[Collection("engine")]
public class ShopTests : EngineTest
{
	/// <summary>
	/// xUnit creates a new instance for each test, so every test starts with a fresh inventory and
	/// an update counter of zero.
	/// </summary>
	readonly Inventory inv = new Inventory();
	int updates;

	public ShopTests()
	{
		inv.onUpdated += i => updates++;
	}

	Receipt Buy(ShopItem item)
	{
		// The receipt is only set if BeginBuy invokes the callback before returning; otherwise the
		// helper returns null.
		Receipt receipt = null;
		item.BeginBuy(inv, r => receipt = r);
		return receipt;
	}

	static Money Coins(float amount)
	{
		return new Money(amount, MoneyType.Coins);
	}

	[Fact]
	public void CoinPriceIsWithdrawnAndTheItemDelivered()
	{
		inv.Wallet.Deposit(Coins(100));
		// The counter is reset after the deposit so that only the purchase's notifications count,
		// and two are expected.
		updates = 0;
		var item = new ConsumableShopItem { price = Coins(30), itemType = ConsumableType.WindShoes, count = 3 };
		Assert.Equal(Receipt.ReceiptStatus.Success, Buy(item).Status);
		Assert.Equal(70, inv.Wallet.CoinBalance.amount);
		Assert.Equal(3, inv.Consumables.GetItem(ConsumableType.WindShoes).Count);
		Assert.Equal(0, inv.Consumables.GetItem(ConsumableType.SaveMe).Count);
		Assert.Equal(2, updates);
	}

	[Fact]
	public void ShortageNamesTheMissingAmountAndChangesNothing()
	{
		inv.Wallet.Deposit(Coins(20));
		updates = 0;
		Receipt r = Buy(new ConsumableShopItem { price = Coins(50), itemType = ConsumableType.SaveMe, count = 1 });
		Assert.Equal(Receipt.ReceiptStatus.NotEnoughMoney, r.Status);
		// The shortage is the price minus the balance: 50 - 20 = 30 coins.
		Assert.Equal(30, r.Shortage.amount);
		Assert.Equal(MoneyType.Coins, r.Shortage.currency);
		Assert.Equal(20, inv.Wallet.CoinBalance.amount);
		Assert.Equal(0, inv.Consumables.GetItem(ConsumableType.SaveMe).Count);
		Assert.Equal(0, updates);
	}

	[Fact]
	public void SuggestionIsDeclinedWhenNoPackCoversTheShortage()
	{
		var dialog = Go("suggestion").AddComponent<SuggestItemDialogViewController>();
		dialog.shopItemCtrls = new ShopItemController[] { Go("pack").AddComponent<WalletShopItemController>() };
		dialog.suggestedItems = new List<WalletShopItem> { new WalletShopItem { amount = Coins(500) } };
		bool? accepted = null;
		// The only pack gives 500 coins, less than the 600 needed, so the callback receives false.
		dialog.Init(Coins(600), ok => accepted = ok);
		Assert.False(accepted);
	}

	[Fact]
	public void CharacterIsBoughtWithClovers()
	{
		inv.Wallet.Deposit(new Money(12, MoneyType.Clover));
		inv.Wallet.Deposit(Coins(10));
		// A clover price leaves coins alone: clovers go from 12 to 7 and coins stay at 10.
		var item = new CharacterShopItem { price = new Money(5, MoneyType.Clover), itemType = CharacterType.Girl };
		Assert.Equal(Receipt.ReceiptStatus.Success, Buy(item).Status);
		Assert.True(inv.Characters.GetItem(CharacterType.Girl).IsUnlocked);
		Assert.False(inv.Characters.GetItem(CharacterType.Robot).IsUnlocked);
		Assert.Equal(7, inv.Wallet.CloverBalance.amount);
		Assert.Equal(10, inv.Wallet.CoinBalance.amount);
	}

	[Fact]
	public void LivesPackFillsTheLives()
	{
		inv.Wallet.Deposit(Coins(100));
		var pack = new LivesPackShopItem { price = Coins(40) };
		// Two lives are spent before the purchase, and the pack is expected to bring the count
		// back to 5.
		inv.Lives.SpendLife();
		inv.Lives.SpendLife();
		Assert.Equal(Receipt.ReceiptStatus.Success, Buy(pack).Status);
		Assert.Equal(5, inv.Lives.AvailableLivesCount);
		Assert.Equal(60, inv.Wallet.CoinBalance.amount);
	}

	static UpgradableShopItem Upgrade()
	{
		// Prices are indexed by current level: the first buy at Level0 costs 10 and the second
		// costs 20, so 100 becomes 90 and then 70.
		return new UpgradableShopItem { itemType = UpgradableType.Crown, prices = new[] { Coins(10), Coins(20), Coins(30), Coins(40), Coins(50) } };
	}

	[Fact]
	public void UpgradeIsPricedByItsLevelAndGoesUpOneLevel()
	{
		inv.Wallet.Deposit(Coins(100));
		Buy(Upgrade());
		Assert.Equal(UpgradableLevel.Level1, inv.Upgrades.GetItem(UpgradableType.Crown).Level);
		Assert.Equal(90, inv.Wallet.CoinBalance.amount);
		Buy(Upgrade());
		Assert.Equal(UpgradableLevel.Level2, inv.Upgrades.GetItem(UpgradableType.Crown).Level);
		Assert.Equal(70, inv.Wallet.CoinBalance.amount);
		Assert.Equal(UpgradableLevel.Level0, inv.Upgrades.GetItem(UpgradableType.Bubble).Level);
	}

	[Fact]
	public void RealMoneyPackDepositsOnlyWhenPaid()
	{
		// Before payment the receipt is NotPaid and reports the full real-money price as the
		// shortage. After PayForTests, the same pack succeeds and deposits 500 coins.
		var price = new Money(0.99f, MoneyType.RealMoney, "USD");
		var pack = new WalletShopItem { price = price, amount = Coins(500), product = new InAppProduct() };
		Receipt r = Buy(pack);
		Assert.Equal(Receipt.ReceiptStatus.NotPaid, r.Status);
		Assert.Equal(0.99f, r.Shortage.amount);
		Assert.Equal(MoneyType.RealMoney, r.Shortage.currency);
		Assert.Equal(0, inv.Wallet.CoinBalance.amount);
		Billing.AppStore.PayForTests();
		Assert.Equal(Receipt.ReceiptStatus.Success, Buy(pack).Status);
		Assert.Equal(500, inv.Wallet.CoinBalance.amount);
	}
}
