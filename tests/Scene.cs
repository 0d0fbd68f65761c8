using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a new game with the start's levels, its printed lines kept in output.
/// </summary>
public abstract class Scene {
	protected StringWriter output = new StringWriter();

	protected Scene(){
		Host.Reset();
		System.Console.SetOut(output);
		Levels.Register();
	}

	protected static void Load(int level){
		Application.LoadLevel(level);
		Levels.Settle();
	}

	protected static void Wait(float seconds){
		Host.Step((int)(seconds / Time.deltaTime));
	}

	protected static T Find<T>() where T : Component {
		return (T)Object.FindObjectOfType(typeof(T));
	}
}
