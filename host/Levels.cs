using System;
using System.Reflection;
using Stubs;

/// <summary>
/// The game scenes: each class named after a level with "Scene" at its end builds that level.
/// </summary>
public static partial class Levels {

	public static void register(){
		foreach(Type type in typeof(Levels).Assembly.GetTypes()){
			MethodInfo build = type.GetMethod("build", BindingFlags.Public | BindingFlags.Static);
			if(type.Name.EndsWith("Scene") && build != null) Player.registerScene(type.Name.Substring(0, type.Name.Length - 5), (Action)Delegate.CreateDelegate(typeof(Action), build));
		}
	}
}
