// Stand-in for the app store's billing service: it answers every purchase "not bought". Only a
// test's own call can add a product to the bought ones; no start, setting or example does.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Tests")]

public static class BillingStore
{
	internal static readonly HashSet<string> bought = new HashSet<string>();

	public static bool Purchase(string productId) {
		return bought.Contains(productId);
	}
}
