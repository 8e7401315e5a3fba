// The start program: does the engine's part (loads a scene by building its objects, runs frames,
// feeds input, prints what a screen would show) and reads one command a line.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Program {

	public static void Main(string[] args) {
		Setup.RegisterScenes();
		Engine.LoadScene("Title");
		// A first argument names a command script file; without one, commands are read from
		// standard input.
		TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
		string line;
		while( (line = input.ReadLine()) != null ) {
			line = line.Trim();
			// Blank lines and lines starting with # are skipped without being echoed.
			if( line.Length == 0 || line.StartsWith("#") ) continue;
			Console.WriteLine("> " + line);
			// Lines are cleared before each command, so the quit check below sees only what this
			// command printed.
			Engine.Lines.Clear();
			if( line == "quit" || line == "exit" ) break;
			try {
				Run(line);
			}
			catch( Exception e ) {
				// Failures inside methods run by reflection arrive wrapped in
				// TargetInvocationException, so the inner exception is printed instead.
				Console.WriteLine("error: " + (e is TargetInvocationException && e.InnerException != null ? e.InnerException : e));
			}
			if( Engine.Lines.Contains("quit") ) break;   // the game asked to quit
		}
	}

	public static void Run(string line) {
		// After trimming, the line is not empty, so p[0] exists; a command missing its arguments
		// throws and is reported by the catch in Main.
		string[] p = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		switch( p[0] ) {
		case "wait": Engine.Run(float.Parse(p[1])); break;
		case "key": Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), p[1])); Engine.Step(); break;
		case "press": Engine.SetPointer(float.Parse(p[1]), float.Parse(p[2]), true); Engine.Step(); break;
		case "release": Engine.SetPointer(float.Parse(p[1]), float.Parse(p[2]), false); Engine.Step(); break;
		// A tap is a press and then a release at the same point, so it runs two steps.
		case "tap": Run("press " + p[1] + " " + p[2]); Run("release " + p[1] + " " + p[2]); break;
		// Words after the method are joined with single spaces into one argument, so "send obj
		// method 1 2" passes "1 2", which Send reads as a Vector2 when the method expects one.
		case "send": Send(p[1], p[2], p.Length > 3 ? string.Join(" ", p.Skip(3)) : null); Engine.Step(); break;
		case "show": Console.Write(Show(p.Length > 1 ? p[1] : null)); break;
		case "vars": Console.Write(ShowVars()); break;
		case "scene": Console.WriteLine("scene: " + Application.loadedLevelName); break;
		case "target": Setup.SetTarget(p[1] == "found"); Engine.Step(); break;
		// "pinch off" leaves no extra touch; "pinch x y" adds one extra touch at (x, y) for the
		// step.
		case "pinch": Engine.ExtraTouches.Clear(); if( p[1] != "off" ) Engine.ExtraTouches.Add(new Vector2(float.Parse(p[1]), float.Parse(p[2]))); Engine.Step(); break;
		default: Console.WriteLine("unknown command: " + p[0]); break;
		}
	}

	// Finds an object by name or path, inactive ones too.
	public static GameObject Find(string name) {
		// GameObject.Find is tried first; the loop below is the fallback, so inactive objects can
		// also be found.
		GameObject go = GameObject.Find(name);
		if( go != null ) return go;
		foreach( GameObject root in Engine.Roots() ) {
			// For each root, an exact name match returns the root, a "root/..." path is resolved
			// from that root, and any other name is searched for through all its descendants.
			Transform t = root.name == name ? root.transform
				: name.StartsWith(root.name + "/") ? root.transform.Find(name.Substring(root.name.Length + 1)) : FindDeep(root.transform, name);
			if( t != null ) return t.gameObject;
		}
		return null;
	}

	static Transform FindDeep(Transform t, string name) {
		// Each direct child is checked before the search goes deeper, so a match nearer the top is
		// preferred over one deeper in an earlier branch.
		Transform found = t.Find(name);
		if( found != null ) return found;
		for( int i = 0; i < t.childCount; i++ ) {
			found = FindDeep(t.GetChild(i), name);
			if( found != null ) return found;
		}
		return null;
	}

	// What an NGUI button does: SendMessage(method) to the object, with the argument its method takes.
	public static void Send(string target, string method, string arg) {
		GameObject go = Find(target);
		if( go == null ) { Console.WriteLine("no object " + target); return; }
		if( arg == null ) { go.SendMessage(method, SendMessageOptions.DontRequireReceiver); return; }
		Type want = null;
		foreach( Component c in go.GetComponents<Component>() )
			for( Type t = c.GetType(); t != null && want == null; t = t.BaseType ) {
				MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == method && x.GetParameters().Length == 1);
				if( m != null ) want = m.GetParameters()[0].ParameterType;
			}
		object value = arg;
		// A GameObject argument is looked up by name, and a new GameObject with that name is made
		// if none exists; any type not listed keeps the raw string.
		if( want == typeof(GameObject) ) value = Find(arg) ?? new GameObject(arg);
		else if( want == typeof(int) ) value = int.Parse(arg);
		else if( want == typeof(float) ) value = float.Parse(arg);
		else if( want == typeof(bool) ) value = bool.Parse(arg);
		else if( want == typeof(Vector2) ) { string[] xy = arg.Split(' '); value = new Vector2(float.Parse(xy[0]), float.Parse(xy[1])); }
		// DontRequireReceiver means no error is raised if no component has the method.
		go.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
	}

	public static string Show(string under) {
		StringBuilder sb = new StringBuilder();
		if( under != null ) {
			GameObject go = Find(under);
			if( go == null ) return "no object " + under + "\n";
			ShowTree(go.transform, 0, sb);
		}
		else {
			foreach( GameObject root in Engine.Roots() )
				if( root.name != "(placeholders)" ) ShowTree(root.transform, 0, sb);
		}
		return sb.ToString();
	}

	static void ShowTree(Transform t, int depth, StringBuilder sb) {
		// An inactive object is skipped along with its whole subtree.
		if( !t.gameObject.activeSelf ) return;
		sb.Append(new string(' ', depth * 2)).Append(t.name);
		Vector3 p = t.localPosition;
		// Only non-zero positions are printed, with at most two decimals, for example "
		// (277.17,-431.52)".
		if( p != Vector3.zero ) sb.AppendFormat(" ({0:0.##},{1:0.##})", p.x, p.y);
		UILabel label = t.GetComponent<UILabel>();
		if( label != null && !string.IsNullOrEmpty(label.text) ) sb.Append(" \"").Append(label.text.Replace("\n", "\\n")).Append('"');
		UISprite sprite = t.GetComponent<UISprite>();
		if( sprite != null && !string.IsNullOrEmpty(sprite.spriteName) ) sb.Append(" [").Append(sprite.spriteName).Append(']');
		Renderer r = t.GetComponent<Renderer>();
		UIWidget w = t.GetComponent<UIWidget>();
		// An object is marked hidden when either its Renderer or its UIWidget is switched off.
		if( r != null && !r.enabled || w != null && !w.enabled ) sb.Append(" (hidden)");
		Animator a = t.GetComponent<Animator>();
		if( a != null && a.stateName != null ) sb.Append(" <").Append(a.stateName).Append('>');
		// Only the x scale is printed, so a non-uniform scale shows just its first axis.
		if( t.localScale != Vector3.one ) sb.AppendFormat(" x{0:0.##}", t.localScale.x);
		sb.Append('\n');
		for( int i = 0; i < t.childCount; i++ ) ShowTree(t.GetChild(i), depth + 1, sb);
	}

	public static string ShowVars() {
		StringBuilder sb = new StringBuilder();
		foreach( FieldInfo f in typeof(Vars).GetFields(BindingFlags.Static | BindingFlags.Public) ) {
			object v = f.GetValue(null);
			// Int arrays skip index 0 and show clearStage + 1 entries, at least one: with
			// clearStage = 3 the entries at indices 1 to 4 are shown, and with any clearStage
			// below 1 only index 1 is shown.
			if( v is int[] ) v = string.Join(",", ((int[])v).Skip(1).Take(Math.Max(Vars.clearStage + 1, 1)));
			else if( v is System.Collections.ICollection || v is UnityEngine.Object ) continue;
			sb.Append(f.Name).Append(" = ").Append(v).Append('\n');
		}
		return sb.ToString();
	}
}
