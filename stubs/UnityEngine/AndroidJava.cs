// Stand-in for Unity's Android bridge (AndroidJavaClass, AndroidJavaObject) and the phone's Java side: the activity answers from the Device settings by SendMessage to the object the game expects.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// The phone, as the host sets it. Every Java call is recorded in Calls as "class.method(args)".
	/// Answers go at once (inside the Call) to GameObject.Find("DeviceInfo") for the device queries and
	/// to GameObject.Find("AndroidManager") for billing.
	/// </summary>
	public static class Device
	{
		/// <summary>Google account e-mail(s), comma separated; sent to the game joined with '|'.</summary>
		public static string Account = "player@example.com";
		public static string DeviceId = "device-0001";
		public static string PhoneNo = "01000000000";
		/// <summary>Four dotted numbers; the patch server's EdgeVersion must share the first two.</summary>
		public static string BundleVersion = "1.0.0.0";
		/// <summary>Install referrer; empty means none. GetRemoveReferrerId clears it.</summary>
		public static string ReferrerId = string.Empty;
		/// <summary>Push registration id answered to GetGCMInit as "1|PushToken"; empty means not registered.</summary>
		public static string PushToken = "push-token-0001";
		/// <summary>Installed package names, comma separated, for IsExistApp.</summary>
		public static string InstalledApps = string.Empty;
		public static readonly List<string> Calls = new List<string>();
		static string sPurchaseData, sSignature;
		static bool sPaid;
		static int sOrderNo;

		/// <summary>
		/// The next InAppBuyItem_U is paid, once: AndroidManager.InAppConsumeResult_J gets
		/// {"Result":0,"OrderId":..,"Sku":<the item bought>,"purchaseData":purchaseData,"signature":signature}.
		/// A null purchaseData becomes {"orderId":..,"productId":<the item>,"purchaseState":0}.
		/// Without it a purchase answers InAppBuyItemResult_J("-1005"), a user cancel. Host.Reset drops an unused one.
		/// </summary>
		public static void SetPurchaseResult(string purchaseData, string signature)
		{
			sPaid = true; sPurchaseData = purchaseData; sSignature = signature ?? string.Empty;
		}

		internal static void ClearPurchase()
		{
			sPaid = false; sPurchaseData = null; sSignature = null;
		}

		internal static void Record(string className, string method, object[] args)
		{
			string[] parts = new string[args == null ? 0 : args.Length];
			for (int i = 0; i < parts.Length; i++) parts[i] = args[i] == null ? "null" : args[i] is AndroidJavaObject ? ((AndroidJavaObject)args[i]).className : args[i].ToString();
			string call = className + "." + method + "(" + string.Join(", ", parts) + ")";
			Calls.Add(call);
			Debug.Log("[device] " + call);
		}

		static string Arg(object[] args, int i) { return args != null && args.Length > i && args[i] != null ? args[i].ToString() : string.Empty; }

		/// <summary>What the activity's Java side does for each call.</summary>
		internal static void Answer(string method, object[] args)
		{
			switch (method)
			{
			case "GetGoogleID": Send("DeviceInfo", "SetGoogleID", string.Join("|", Account.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)).Replace(" ", string.Empty)); break;
			case "GetDeviceID": Send("DeviceInfo", "SetDeviceID", DeviceId); break;
			case "GetPhoneNo": Send("DeviceInfo", "SetPhoneNo", PhoneNo); break;
			case "GetBundleVersion": Send("DeviceInfo", "SetBundleVersion", BundleVersion); break;
			case "GetGCMInit": Send("DeviceInfo", "SetGCMInit", (PushToken.Length > 0 ? "1|" : "0|") + PushToken); break;
			case "GetReferrerId": Send("DeviceInfo", "SetReferrerId", ReferrerId); break;
			case "GetRemoveReferrerId": ReferrerId = string.Empty; Send("DeviceInfo", "SetRemoveReferrerId", "true"); break;
			case "IsExistApp": Send("DeviceInfo", "SetExistApp", Array.IndexOf(InstalledApps.Replace(" ", string.Empty).Split(','), Arg(args, 0)) >= 0 ? "true" : "false"); break;
			case "GetMD5String": Send("DeviceInfo", "SetMD5String", MD5Hex(Arg(args, 0) + Arg(args, 1) + Arg(args, 2) + Arg(args, 3))); break;
			case "InAppInit_U": Send("AndroidManager", "InAppInitResult_J", "0"); break;
			case "InAppBuyItem_U": Buy(Arg(args, 0)); break;
			}
		}

		static void Buy(string sku)
		{
			if (!sPaid) { Send("AndroidManager", "InAppBuyItemResult_J", "-1005"); return; }
			sPaid = false;
			string orderId = "GPA.0000-" + (++sOrderNo).ToString("0000");
			string data = sPurchaseData ?? "{\"orderId\":" + Quote(orderId) + ",\"productId\":" + Quote(sku) + ",\"purchaseState\":0}";
			Send("AndroidManager", "InAppConsumeResult_J", "{\"Result\":0,\"OrderId\":" + Quote(orderId) + ",\"Sku\":" + Quote(sku) + ",\"purchaseData\":" + Quote(data) + ",\"signature\":" + Quote(sSignature) + "}");
		}

		/// <summary>MD5 of the UTF-8 text, as 32 lowercase hex digits.</summary>
		public static string MD5Hex(string text)
		{
			byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(text));
			StringBuilder sb = new StringBuilder();
			foreach (byte b in hash) sb.Append(b.ToString("x2"));
			return sb.ToString();
		}

		static string Quote(string s)
		{
			StringBuilder sb = new StringBuilder("\"");
			foreach (char c in s)
			{
				if (c == '"' || c == '\\') sb.Append('\\').Append(c);
				else if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4"));
				else sb.Append(c);
			}
			return sb.Append('"').ToString();
		}

		static void Send(string objectName, string method, string value)
		{
			GameObject go = GameObject.Find(objectName);
			if (go != null) go.SendMessage(method, value);
			else Debug.Log("[device] no object " + objectName + " for " + method + "(" + value + ")");
		}
	}

	/// <summary>A Java object: records its calls; UnityPlayer's currentActivity answers as the phone.</summary>
	public class AndroidJavaObject
	{
		internal readonly string className;
		static AndroidJavaObject sActivity;

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
		}

		public void Call(string methodName, params object[] args)
		{
			Device.Record(className, methodName, args);
			if (this == sActivity) Device.Answer(methodName, args);
		}

		/// <summary>Builder-style calls (Intent.setAction, putExtra...) return the object itself; others the default.</summary>
		public T Call<T>(string methodName, params object[] args)
		{
			Call(methodName, args);
			return this is T ? (T)(object)this : default(T);
		}

		public void CallStatic(string methodName, params object[] args)
		{
			Device.Record(className, methodName, args);
		}

		/// <summary>UnityPlayer.currentActivity is the phone's activity; a string field gives its own name; others the default.</summary>
		public T GetStatic<T>(string fieldName)
		{
			if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity" && typeof(T) == typeof(AndroidJavaObject))
			{
				if (sActivity == null) sActivity = new AndroidJavaObject("currentActivity");
				return (T)(object)sActivity;
			}
			return typeof(T) == typeof(string) ? (T)(object)fieldName : default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
