// Stand-in for the in-app billing wrapper: every purchase answers unpaid, unless a test's own call makes it answer paid.
using UnityEngine;

public static class InGamePurchaseManager
{
	static bool answerPaid;

	static InGamePurchaseManager()
	{
		Engine.Resetting += () => answerPaid = false;
	}

	// Tests only: from now until Engine.Reset, purchases answer paid (true) or unpaid (false).
	public static void AnswerPaidForTests(bool paid)
	{
		answerPaid = paid;
	}

	// Answers at once through the caller's callback: (paid, sku).
	public static void PurchaseProduct(string sku, bool flag, System.Action<bool, string> onDone)
	{
		Debug.Log("[Billing] purchase of " + sku + (answerPaid ? " paid" : " not paid"));
		onDone(answerPaid, sku);
	}
}
