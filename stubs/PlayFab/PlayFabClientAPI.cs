// Stand-in for PlayFab's PlayFabClientAPI (PlayFab SDK, an online sign-in and billing service that is
// not rebuilt here). It keeps accounts, title data and orders in memory and answers at once, calling the
// result or error callback before it returns. No payment can be taken here: an order is paid only when a
// test's own call to MarkOrderPaid or MarkNextOrderPaid says so.
using System;
using System.Collections.Generic;
using PlayFab.ClientModels;

namespace PlayFab
{
	public static class PlayFabClientAPI
	{
		class Order
		{
			public bool Paid;
			public bool Confirmed;
		}

		static readonly object gate = new object();
		static readonly Dictionary<string, string> accounts = new Dictionary<string, string>();
		static readonly Dictionary<string, string> titleData = new Dictionary<string, string>();
		static readonly Dictionary<string, Order> orders = new Dictionary<string, Order>();
		static string loggedInPlayer;
		static bool nextOrderPaid;

		static string NewId()
		{
			return Guid.NewGuid().ToString("N").Substring(0, 16).ToUpperInvariant();
		}

		static void Answer<T>(string error, string api, T result, Action<T> resultCallback, Action<PlayFabError> errorCallback)
		{
			if (error == null)
				resultCallback?.Invoke(result);
			else
				errorCallback?.Invoke(new PlayFabError("/Client/" + api, error));
		}

		/// <summary>Logs in the account of request.CustomId under PlayFabSettings.TitleId, making it
		/// first if CreateAccount is set.</summary>
		public static void LoginWithCustomID(LoginWithCustomIDRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback)
		{
			string error = null;
			LoginResult result = null;
			lock (gate)
			{
				string key = PlayFabSettings.TitleId + "\n" + request.CustomId;
				if (string.IsNullOrEmpty(PlayFabSettings.TitleId))
					error = "no TitleId is set";
				else if (string.IsNullOrEmpty(request.CustomId))
					error = "no CustomId given";
				else if (!accounts.ContainsKey(key) && request.CreateAccount != true)
					error = "no account for this CustomId";
				else
				{
					if (!accounts.ContainsKey(key))
						accounts[key] = NewId();
					loggedInPlayer = accounts[key];
					result = new LoginResult { PlayFabId = loggedInPlayer };
				}
			}
			Answer(error, "LoginWithCustomID", result, resultCallback, errorCallback);
		}

		/// <summary>Returns a copy of the title data held, once a player is logged in.</summary>
		public static void GetTitleData(GetTitleDataRequest request, Action<GetTitleDataResult> resultCallback, Action<PlayFabError> errorCallback)
		{
			string error = null;
			GetTitleDataResult result = null;
			lock (gate)
			{
				if (loggedInPlayer == null)
					error = "not logged in";
				else
					result = new GetTitleDataResult { Data = new Dictionary<string, string>(titleData) };
			}
			Answer(error, "GetTitleData", result, resultCallback, errorCallback);
		}

		/// <summary>Opens an order for the requested items and gives its id.</summary>
		public static void StartPurchase(StartPurchaseRequest request, Action<StartPurchaseResult> resultCallback, Action<PlayFabError> errorCallback)
		{
			string error = null;
			StartPurchaseResult result = null;
			lock (gate)
			{
				if (request.Items == null || request.Items.Count == 0)
					error = "no items to buy";
				else if (request.Items.Exists(i => i == null || string.IsNullOrEmpty(i.ItemId) || i.Quantity == 0))
					error = "an item has no ItemId or no quantity";
				else
				{
					string orderId = NewId();
					orders[orderId] = new Order { Paid = nextOrderPaid };
					nextOrderPaid = false;
					result = new StartPurchaseResult { OrderId = orderId };
				}
			}
			Answer(error, "StartPurchase", result, resultCallback, errorCallback);
		}

		/// <summary>Succeeds only for an order a test has marked paid; any other order is unpaid.</summary>
		public static void PayForPurchase(PayForPurchaseRequest request, Action<PayForPurchaseResult> resultCallback, Action<PlayFabError> errorCallback)
		{
			string error;
			lock (gate)
				error = OrderError(request.OrderId);
			Answer(error, "PayForPurchase", new PayForPurchaseResult(), resultCallback, errorCallback);
		}

		/// <summary>Confirms a paid order once.</summary>
		public static void ConfirmPurchase(ConfirmPurchaseRequest request, Action<ConfirmPurchaseResult> resultCallback, Action<PlayFabError> errorCallback)
		{
			string error;
			lock (gate)
			{
				error = OrderError(request.OrderId);
				if (error == null)
					orders[request.OrderId].Confirmed = true;
			}
			Answer(error, "ConfirmPurchase", new ConfirmPurchaseResult(), resultCallback, errorCallback);
		}

		static string OrderError(string orderId)
		{
			if (orderId == null || !orders.TryGetValue(orderId, out Order order))
				return "unknown order";
			if (!order.Paid)
				return "unpaid";
			if (order.Confirmed)
				return "order already confirmed";
			return null;
		}

		/// <summary>Test hook: puts one entry of title data (what the service's owner would set).</summary>
		public static void SetTitleData(string key, string value)
		{
			lock (gate)
				titleData[key] = value;
		}

		/// <summary>Test hook: marks a started order paid. Returns false for an unknown order id.</summary>
		public static bool MarkOrderPaid(string orderId)
		{
			lock (gate)
			{
				if (orderId == null || !orders.TryGetValue(orderId, out Order order))
					return false;
				order.Paid = true;
				return true;
			}
		}

		/// <summary>Test hook: the next order StartPurchase opens is paid (the game pays for an order
		/// in the same call chain that starts it, so a test cannot name its id beforehand).</summary>
		public static void MarkNextOrderPaid()
		{
			lock (gate)
				nextOrderPaid = true;
		}

		/// <summary>Test hook: forgets accounts, the login, title data, orders and the TitleId.</summary>
		public static void Reset()
		{
			lock (gate)
			{
				accounts.Clear();
				titleData.Clear();
				orders.Clear();
				loggedInPlayer = null;
				nextOrderPaid = false;
				PlayFabSettings.TitleId = null;
			}
		}
	}
}
