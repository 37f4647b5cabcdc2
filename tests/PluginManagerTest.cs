/*
 * Lets tests drive PluginManager as if on an Android device and record traffic in both directions.
 * Start must come first: it sets EngineHost to a non-editor Android platform and then starts the
 * plugin manager. Listen compiles one handler per named event that passes every argument to Note,
 * which formats them with Show into Heard. TakeCalls formats EngineHost.AndroidCalls with the same
 * Show and then drains them. Answer delivers a message to the AndroidPluginManager in the scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Base of the kit's tests. The game's side: Listen subscribes to PluginManager's static events and
/// writes what they carry into Heard ("PurchaseInappSucesfullEvent(CoinPack1)"). The Android side:
/// TakeCalls reads what reached AndroidJavaClass ("AndroidPluginManager.buyInapp(id,False)"), Answer
/// plays its UnitySendMessage on the backend.
/// </summary>
public abstract class PluginManagerTest : EngineTest
{
	/// <summary>
	/// NonPublic is included so events with non-public declarations are found too.
	/// </summary>
	private const BindingFlags Statics = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
	protected readonly List<string> Heard = new List<string>();

	protected static void Start(string deviceModel = "Nexus 5")
	{
		EngineHost.Platform = RuntimePlatform.Android;
		EngineHost.IsEditor = false;
		EngineHost.DeviceModel = deviceModel;
		PluginManager.StartPluginManager();
	}

	protected void Listen(params string[] events)
	{
		foreach (string name in events)
		{
			// An unknown name makes e null, and the next line then throws.
			EventInfo e = typeof(PluginManager).GetEvent(name, Statics);
			// Builds one typed parameter per argument of the delegate's Invoke, so the lambda
			// matches any event signature.
			ParameterExpression[] ps = e.EventHandlerType.GetMethod("Invoke").GetParameters().Select(p => Expression.Parameter(p.ParameterType)).ToArray();
			// For a handler taking one string id, the body is Note("PurchaseInappSucesfullEvent",
			// new object[] { id }), with each argument boxed to object.
			Expression body = Expression.Call(Expression.Constant(this), GetType().GetMethod("Note"), Expression.Constant(name),
				Expression.NewArrayInit(typeof(object), ps.Select(p => Expression.Convert(p, typeof(object)))));
			Delegate handler = Expression.Lambda(e.EventHandlerType, body, ps).Compile();
			// GetAddMethod(true) also returns a non-public add accessor, and the target is null
			// because the event is static.
			e.GetAddMethod(true).Invoke(null, new object[] { handler });
		}
	}

	/// <summary>
	/// This must stay public, because Listen looks it up with GetType().GetMethod("Note"), which
	/// finds only public methods.
	/// </summary>
	public void Note(string name, object[] args)
	{
		Heard.Add(name + "(" + string.Join(",", args.Select(Show)) + ")");
	}

	/// <summary>
	/// The order of checks matters: string, byte[] and IDictionary are all IEnumerable, so they
	/// must be tested before the generic list case. For example, a dictionary {k: 1} gives "k=1"
	/// and a list of "a","b" gives "[a,b]".
	/// </summary>
	private static string Show(object value)
	{
		if (value is string) return (string)value;
		if (value is byte[]) return "bytes " + System.Text.Encoding.UTF8.GetString((byte[])value);
		if (value is IDictionary) return string.Join(" ", ((IDictionary)value).Keys.Cast<object>().Select(k => k + "=" + ((IDictionary)value)[k]));
		if (value is IEnumerable) return "[" + string.Join(",", ((IEnumerable)value).Cast<object>().Select(Show)) + "]";
		if (value is PMFacebookInfo) return ((PMFacebookInfo)value).id + " " + ((PMFacebookInfo)value).name;
		if (value is FBResult) return ((FBResult)value).Text + " " + ((FBResult)value).Error;
		if (value is Texture2D) return "texture " + ((Texture2D)value).width + "x" + ((Texture2D)value).height;
		// InvariantCulture keeps numbers culture-independent, so 1.5f always prints as "1.5".
		return Convert.ToString(value, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// The calls that reached the Android side since the last take.
	/// </summary>
	protected static string[] TakeCalls()
	{
		// Keeps only the text after the last dot of the class name, so "a.b.AndroidPluginManager"
		// becomes "AndroidPluginManager". A name with no dot gives -1 + 1 = 0, which keeps the
		// whole name.
		string[] calls = EngineHost.AndroidCalls.Select(c => c.ClassName.Substring(c.ClassName.LastIndexOf('.') + 1) + "." + c.Method + "(" + string.Join(",", c.Args.Select(Show)) + ")").ToArray();
		// Clearing the list means the next TakeCalls returns only calls made after this one.
		EngineHost.AndroidCalls.Clear();
		return calls;
	}

	protected static AndroidPluginManager Backend
	{
		// This returns null when no AndroidPluginManager exists, and Answer then throws.
		get { return (AndroidPluginManager)UnityEngine.Object.FindObjectOfType(typeof(AndroidPluginManager)); }
	}

	protected static void Answer(string method, string message = "")
	{
		// SendMessage calls the named method on the backend's GameObject with the message string.
		Backend.gameObject.SendMessage(method, message);
	}
}
