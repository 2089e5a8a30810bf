// Stand-ins for the game's Android plug-ins under Cross: the device's identity (UserData), the
// store purchase controller (BillingController, which answers unpaid unless a test says
// otherwise), ads (AdController, AdManager) and analytics (AnalyticsPageView), which only record
// what they are asked.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using UnityEngine;

namespace Cross
{
	/// <summary>What the billing controller hands its callbacks.</summary>
	public class JsonOperation
	{
	}
}

namespace Cross.Android
{
	/// <summary>GAME_DEVICE_ID and GAME_COUNTRY when set, else this machine's id, a network
	/// interface's MAC address and the current region.</summary>
	public static class UserData
	{
		public static string DeviceId
		{
			get
			{
				string id = Environment.GetEnvironmentVariable("GAME_DEVICE_ID");
				if (!string.IsNullOrEmpty(id)) return id;
				return File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : string.Empty;
			}
		}

		public static string MacAddress
		{
			get
			{
				NetworkInterface nic = NetworkInterface.GetAllNetworkInterfaces().FirstOrDefault(
					n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback && n.GetPhysicalAddress().GetAddressBytes().Length > 0);
				return nic == null ? string.Empty : string.Join(":", nic.GetPhysicalAddress().GetAddressBytes().Select(b => b.ToString("X2")));
			}
		}

		public static string CountryCode
		{
			get
			{
				string country = Environment.GetEnvironmentVariable("GAME_COUNTRY");
				return string.IsNullOrEmpty(country) ? RegionInfo.CurrentRegion.TwoLetterISORegionName : country;
			}
		}
	}

	public enum BillingProductId
	{
		diamond1,
		diamond2,
		diamond3,
		diamond4,
		diamond5,
		diamond6,
		continueticket,
		lifepoint,
	}

	/// <summary>Buys billingProductId from the store. The store stand-in answers unpaid: Failure,
	/// then Finally. Only a test's own call sets Paid, and then Success, then Finally.</summary>
	public abstract class BillingController : MonoBehaviour
	{
		public static bool Paid;

		public BillingProductId billingProductId;

		/// <summary>The store stand-in needs no user.</summary>
		public static void Initialize(int userId)
		{
		}

		public abstract void Success(Cross.JsonOperation jo);
		public abstract void Failure(Cross.JsonOperation jo);
		public abstract void Finally(Cross.JsonOperation jo);

		protected virtual void OnClickExecute()
		{
			Cross.JsonOperation jo = new Cross.JsonOperation();
			if (Paid) Success(jo);
			else Failure(jo);
			Finally(jo);
		}
	}
}

namespace Cross.Android.Ad
{
	public class AdTable
	{
	}

	/// <summary>The ad table is ready at once; no ad server is asked.</summary>
	public static class AdManager
	{
		public static bool IsLoaded
		{
			get { return true; }
		}

		public static event Action<AdTable> StartExecute;
	}

	/// <summary>Shows no ad; records each request in asked.</summary>
	public class AdController : MonoBehaviour
	{
		public readonly List<string> asked = new List<string>();

		public void Play()
		{
			asked.Add("Play");
		}

		public void Play(bool first, bool second)
		{
			asked.Add("Play(" + first + ", " + second + ")");
		}

		public void Close()
		{
			asked.Add("Close");
		}
	}
}

namespace Cross.Android.Analytics
{
	/// <summary>Records the page the game reports; sends nothing.</summary>
	public class AnalyticsPageView : MonoBehaviour
	{
		public string page;
	}
}
