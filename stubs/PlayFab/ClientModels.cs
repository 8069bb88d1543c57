// Stand-in for PlayFab's client request and result types (PlayFab SDK, an online service that is not
// rebuilt here); only the types and fields the game uses.
using System.Collections.Generic;

namespace PlayFab.ClientModels
{
	public class LoginWithCustomIDRequest
	{
		public string CustomId;
		/// <summary>When true, a first login with an unknown CustomId makes the account.</summary>
		public bool? CreateAccount;
	}

	public class LoginResult
	{
		public string PlayFabId;
	}

	public class GetTitleDataRequest
	{
	}

	public class GetTitleDataResult
	{
		public Dictionary<string, string> Data;
	}

	public class ItemPurchaseRequest
	{
		public string ItemId;
		public uint Quantity;
	}

	public class StartPurchaseRequest
	{
		public List<ItemPurchaseRequest> Items;
	}

	public class StartPurchaseResult
	{
		public string OrderId;
	}

	public class PayForPurchaseRequest
	{
		public string Currency;
		public string OrderId;
		public string ProviderName;
	}

	public class PayForPurchaseResult
	{
	}

	public class ConfirmPurchaseRequest
	{
		public string OrderId;
	}

	public class ConfirmPurchaseResult
	{
	}
}
