using GMGSDK;

/// <summary>
/// The game's holder of the payment SDK. Nothing else creates it, so the one instance is made on first use.
/// </summary>
public class PaymentManager
{
	public static PaymentManager instance = new PaymentManager();

	public PaymentSdk paymentSdk = new PaymentSdk();

	public PaymentManager()
	{
	}
}
