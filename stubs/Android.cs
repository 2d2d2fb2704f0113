/*
 * Stand-in for the Android bridge (AndroidJavaClass, AndroidJavaObject) and for the game's Java
 * activity behind "currentActivity". The activity answers as the SDK does: by a message to a scene
 * object by name, delivered at the start of the next frame, or by printing the call alone. Ads are
 * always ready and watched; billing never takes money; no redeem code is valid.
 */
using System;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		public virtual void Call(string methodName, params object[] args) { }

		public T GetStatic<T>(string fieldName) { return (T)(object)AndroidActivity.current; }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { }
	}

	public class AndroidActivity : AndroidJavaObject
	{
		public static AndroidJavaObject current = new AndroidActivity();

		public override void Call(string methodName, params object[] args)
		{
			Debug.Log("[sdk] " + methodName + "(" + string.Join(", ", args.Select(a => Convert.ToString(a, CultureInfo.InvariantCulture))) + ")");
			switch (methodName)
			{
				case "HasAwardAds": Answer("UI", "HasVideo", args[0]); break;
				case "ShowVideo": Answer("UI", "VideoBack"); break;
				case "IsShowAdTip": Answer("shopPlane", "ShowAdTip"); break;
				case "DoPay": Pay(args); break;
				case "GetRedeemCode": Answer("setting", "RedeemCodeErr", "兑换码无效"); break;
				case "GetVersionName": Answer("setting", "GetVersionName", Application.version); break;
				case "SwitchAboutUs": Answer("setting", "OpenAboutUs"); break;
				case "SwitchShare": Answer("setting", "ShowShare"); break;
				case "IsShowComment": Answer("UI", "ShowComment"); break;
				case "GotoMarket": Answer("UI", "CommentBack"); break;
				case "GetTime": Answer("TimeManager", "TimeBack", DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString()); break;
				case "ExitSDK": Answer("SDKInteractive", "OpenQuit"); break;
			}
		}

		// DoPay(price, id, name, desc): billing is not available here.
		protected virtual void Pay(object[] args) { Answer("shopPlane", "PayClose"); }

		protected static void Answer(string objectName, string methodName, object arg = null)
		{
			World.SendMessageNextFrame(objectName, methodName, arg);
		}
	}
}
