// Stands in for Unity's Java bridge on Android (AndroidJavaClass / AndroidJavaObject), only as far as
// the share intent of src/ShareIntent.cs goes: it keeps the intent's action, type and extras, knows
// the Intent constants and prints the chooser that the activity is asked to start.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		protected readonly string className;
		string action;
		string type;
		readonly Dictionary<string, object> extras = new Dictionary<string, object> ();

		public AndroidJavaObject (string className) { this.className = className; }

		public ReturnType Call<ReturnType> (string methodName, params object[] args)
		{
			switch (methodName) {
			case "setAction":
				action = (string)args [0];
				break;
			case "putExtra":
				extras [(string)args [0]] = args [1];
				break;
			case "setType":
				type = (string)args [0];
				break;
			default:
				// Any other method throws here, where Unity calls whatever Java method is named.
				throw new NotSupportedException (className + "." + methodName);
			}
			return (ReturnType)(object)this;
		}

		public void Call (string methodName, params object[] args)
		{
			// Starting the activity only prints the chooser's title and the target intent; on
			// Android the system shows the share chooser.
			if (methodName != "startActivity")
				throw new NotSupportedException (className + "." + methodName);
			AndroidJavaObject chooser = (AndroidJavaObject)args [0];
			AndroidJavaObject intent = (AndroidJavaObject)chooser.extras ["android.intent.extra.INTENT"];
			Engine.Print ("Android: starting chooser \"" + chooser.extras ["android.intent.extra.TITLE"] + "\" for "
				+ intent.action + " (" + intent.type + "): subject \"" + intent.Extra ("android.intent.extra.SUBJECT")
				+ "\", text \"" + intent.Extra ("android.intent.extra.TEXT") + "\"");
		}

		object Extra (string key)
		{
			object value;
			extras.TryGetValue (key, out value);
			return value;
		}

		protected static AndroidJavaObject CreateChooser (AndroidJavaObject target, string title)
		{
			AndroidJavaObject chooser = new AndroidJavaObject ("android.content.Intent");
			chooser.action = "android.intent.action.CHOOSER";
			chooser.extras ["android.intent.extra.INTENT"] = target;
			chooser.extras ["android.intent.extra.TITLE"] = title;
			return chooser;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		static readonly Dictionary<string, object> statics = new Dictionary<string, object> {
			{ "android.content.Intent.ACTION_SEND", "android.intent.action.SEND" },
			{ "android.content.Intent.EXTRA_TEXT", "android.intent.extra.TEXT" },
			{ "android.content.Intent.EXTRA_SUBJECT", "android.intent.extra.SUBJECT" },
			{ "com.unity3d.player.UnityPlayer.currentActivity", new AndroidJavaObject ("com.unity3d.player.UnityPlayerActivity") },
		};

		public AndroidJavaClass (string className) : base (className) { }

		public FieldType GetStatic<FieldType> (string fieldName)
		{
			object value;
			if (!statics.TryGetValue (className + "." + fieldName, out value))
				throw new NotSupportedException (className + "." + fieldName);
			return (FieldType)value;
		}

		public ReturnType CallStatic<ReturnType> (string methodName, params object[] args)
		{
			if (className != "android.content.Intent" || methodName != "createChooser")
				throw new NotSupportedException (className + "." + methodName);
			return (ReturnType)(object)CreateChooser ((AndroidJavaObject)args [0], (string)args [1]);
		}
	}
}
