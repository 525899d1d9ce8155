// Stand-in for the platform's in-app purchase service. It takes no payment: every purchase is
// answered unpaid. Only a test's own call (PayNextPurchase, internal to the tests) makes it answer
// paid; nothing the game, play/ or a setting can reach changes that.
namespace AppStore
{
	public static class Billing
	{
		static int paidAnswers;

		// Sends a purchase to the store; the answer comes on a later check of the request.
		public static PurchaseRequest Purchase(string productId, int quantity)
		{
			bool paid = paidAnswers > 0;
			if (paid)
				paidAnswers--;
			return new PurchaseRequest(productId, quantity, paid);
		}

		// Tests only: the next purchase is answered paid.
		internal static void PayNextPurchase()
		{
			paidAnswers++;
		}
	}

	public class PurchaseRequest
	{
		public readonly string productId;
		public readonly int quantity;
		readonly bool answer;
		int checks;

		internal PurchaseRequest(string productId, int quantity, bool answer)
		{
			this.productId = productId;
			this.quantity = quantity;
			this.answer = answer;
		}

		// False on the first check (the store is still answering), true from the next one on.
		public bool isDone
		{
			get
			{
				if (checks < 2)
					checks++;
				return checks > 1;
			}
		}

		public bool paid
		{
			get { return checks > 1 && answer; }
		}
	}
}
