/// <summary>
/// The outcome of ShopItem.BeginBuy.
/// </summary>
public class Receipt
{
	public enum ReceiptStatus
	{
		Success,
		NotEnoughMoney,
		NotPaid
	}

	public ReceiptStatus Status { get; private set; }
	/// <summary>
	/// The money still missing (NotEnoughMoney) or left unpaid (NotPaid); null otherwise.
	/// </summary>
	public Money Shortage { get; private set; }
	/// <summary>
	/// Null on success.
	/// </summary>
	public string ErrorMessage { get; private set; }

	public Receipt(ReceiptStatus status, Money shortage, string errorMessage)
	{
		Status = status;
		Shortage = shortage;
		ErrorMessage = errorMessage;
	}
}
