// Stand-in for the phone's app store billing: every purchase comes back unpaid. Only a test's own call to
// PayForTests makes the next purchase pay.
using System;

namespace Billing
{
	public static class AppStore
	{
		static bool paysNext;

		public static void PayForTests()
		{
			paysNext = true;
		}

		/// <summary>
		/// Answers at once: true when paid, else false with the store's message.
		/// </summary>
		public static void Purchase(string productId, Action<bool, string> completed)
		{
			bool paid = paysNext;
			paysNext = false;
			Console.WriteLine("billing: " + productId + (paid ? " paid" : " not paid"));
			completed(paid, paid ? null : "the app store did not take the payment");
		}
	}
}
