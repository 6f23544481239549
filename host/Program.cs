// The start: does Unity's part and no more. It starts the stand-in backend on 127.0.0.1 (--port, default 5080)
// and points the game's server URLs at it, builds the scene from scene.json with StandIn.Spawn, then reads
// commands from standard input, one a line:
//   call <Type> <Method> [json-arg ...]   calls a public or internal method on the scene's component of that type
//                                         (or a static one); prints what it returns, an object as JSON
//   type <Type> <field> <text>            types text into the input field held in that field
//   frames <n> / wait <seconds>           runs the loop
//   show <Type>                           prints the active tree under that component
// Where the scene holds several components of one type, <Type> may name one as Type:objectName.
//   # ...                                 a comment
// A scene entry may be "active": false, go "on" an object already there, point serialized references at other entries
// with "refs", and, named by a field path, move what a spawn made there under its "parent" (see README).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using GameServer;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TMPro;
using UnityEngine;
using Object = UnityEngine.Object;

internal static class Program
{
	private static readonly Assembly[] assemblies = { typeof(SingleWindow<>).Assembly, typeof(Object).Assembly };

	private static void Main(string[] args)
	{
		int port = args.Length > 1 && args[0] == "--port" ? int.Parse(args[1]) : 5080;
		using Backend backend = Backend.Start(port);
		Console.WriteLine("backend: " + backend.Url);
		_u.Server.auth = backend.Url + "auth/v0/";
		_u.Server.game = _u.Server.catalog = backend.Url + "game/v0/";
		_u.Server.email = backend.Url + "email/v0/";

		BuildScene(Path.Combine(AppContext.BaseDirectory, "scene.json"));

		string line;
		while ((line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#"))
				continue;
			Console.WriteLine("> " + line);
			try
			{
				Run(line);
			}
			catch (Exception e)
			{
				Console.WriteLine("host: " + (e is TargetInvocationException ? e.InnerException : e).Message);
			}
		}
	}

	internal static void BuildScene(string path)
	{
		var spawned = new Dictionary<string, Component>();
		foreach (JObject entry in JArray.Parse(File.ReadAllText(path)))
		{
			string name = (string)entry["name"];
			Transform parent = entry["parent"] == null ? null : Resolve(spawned, (string)entry["parent"]).transform;
			// An entry named by a field path ("Entry.field", or "Entry.field.index" for one of an array's) takes what a spawn
			// made there, as a prefab's layout holds it: moves it (each element of an array) under its parent and sets its values.
			if (name.Contains('.'))
			{
				object held = Held(spawned, name);
				foreach (object made in held as Array ?? new[] { held })
				{
					if (parent != null)
						GameObjectOf(made).transform.SetParent(parent, false);
					if (entry["values"] != null)
						JsonUtility.FromJsonOverwrite(entry["values"].ToString(), made);
				}
				continue;
			}
			Type type = FindType((string)entry["type"]);
			bool active = (bool?)entry["active"] ?? true;
			GameObject onto = entry["on"] == null ? null : Resolve(spawned, (string)entry["on"]);
			var refs = (entry["refs"] as JObject)?.Properties().ToDictionary(p => p.Name, p => Resolve(spawned, (string)p.Value));
			spawned[name] = StandIn.Spawn(type, name, entry["values"]?.ToString(), parent, active, onto, refs);
		}
	}

	// "Entry" or "Entry.field.field": the object of a spawned entry, or the one held in its fields.
	private static GameObject Resolve(Dictionary<string, Component> spawned, string path) => GameObjectOf(Held(spawned, path));

	private static GameObject GameObjectOf(object held) => held as GameObject ?? ((Component)held).gameObject;

	// What a path holds: a spawned entry's component, then each field's value, or an array's element by index.
	private static object Held(Dictionary<string, Component> spawned, string path)
	{
		string[] names = path.Split('.');
		object held = spawned[names[0]];
		foreach (string field in names.Skip(1))
			held = held is Array array ? array.GetValue(int.Parse(field)) : held.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(held);
		return held;
	}

	private static void Run(string line)
	{
		string[] words = line.Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
		switch (words[0])
		{
			case "call":
				Call(words[1], words[2], words.Length > 3 ? words[3] : "");
				break;
			case "type":
				var field = FindType(words[1]).GetField(words[2], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				((TMP_InputField)field.GetValue(Find(words[1]))).text = words.Length > 3 ? words[3] : "";
				break;
			case "frames":
				StandIn.Frames(int.Parse(words[1]));
				break;
			case "wait":
				StandIn.Frames((int)Math.Ceiling(float.Parse(words[1]) * 60f));
				break;
			case "show":
				Show(Find(words[1]).transform, "");
				break;
			default:
				Console.WriteLine("host: unknown command " + words[0]);
				break;
		}
	}

	private static void Call(string target, string methodName, string arguments)
	{
		Type type = FindType(target);
		var values = new List<JToken>();
		using (var reader = new JsonTextReader(new StringReader(arguments)) { SupportMultipleContent = true })
			while (reader.Read())
				values.Add(JToken.ReadFrom(reader));
		MethodInfo method = type.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
			.Where(m => (m.IsPublic || m.IsAssembly) && m.Name == methodName && m.GetParameters().Count(p => !p.IsOptional) <= values.Count && m.GetParameters().Length >= values.Count)
			// Among overloads, the one taking a JSON string as a string wins.
			.OrderBy(m => m.GetParameters().Zip(values, (p, v) => (v.Type == JTokenType.String) != (p.ParameterType == typeof(string))).Count(differs => differs)).First();
		object[] parameters = method.GetParameters().Select((p, i) => i < values.Count ? values[i].ToObject(p.ParameterType) : p.DefaultValue).ToArray();
		object result = method.Invoke(method.IsStatic ? null : Find(target), parameters);
		if (method.ReturnType != typeof(void))
			Console.WriteLine(result == null || result is string || result is Component || result is GameObject || result.GetType().IsPrimitive || result.GetType().IsEnum ? result ?? "null"
				: JsonConvert.SerializeObject(result, new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore }));
	}

	// The scene's component of the type that <Type> or <Type:objectName> names, inactive ones included.
	private static Component Find(string target)
	{
		string[] parts = target.Split(':', 2);
		Type type = FindType(parts[0]);
		return Object.FindObjectsOfType(type, true).Cast<Component>().FirstOrDefault(c => parts.Length == 1 || c.gameObject.name == parts[1])
			?? throw new InvalidOperationException("no " + target + " in the scene");
	}

	private static Type FindType(string name)
	{
		name = name.Split(':')[0];
		return assemblies.SelectMany(a => a.GetTypes()).FirstOrDefault(t => t.FullName == name)
			?? assemblies.SelectMany(a => a.GetTypes()).FirstOrDefault(t => t.Name == name)
			?? throw new InvalidOperationException("unknown type " + name);
	}

	// Prints the active tree: each object's name and the state of its UI elements.
	private static void Show(Transform transform, string indent)
	{
		if (!transform.gameObject.activeInHierarchy)
			return;
		var states = transform.gameObject.GetComponents<Component>()
			.Where(c => c.GetType().GetMethod("ToString", Type.EmptyTypes).DeclaringType != typeof(Object))
			.Select(c => c.ToString());
		Console.WriteLine(indent + transform.gameObject.name + " " + string.Join(" ", states));
		foreach (Transform child in transform)
			Show(child, indent + "  ");
	}
}
