using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test: a clean engine, clean PlayerPrefs in a temporary persistentDataPath,
/// and no static event handler or lazy singleton left over from a previous test.
/// </summary>
public abstract class EngineTest : IDisposable
{
	protected readonly string DataPath;

	protected EngineTest()
	{
		DataPath = Path.Combine(Path.GetTempPath(), "enginetest-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(DataPath);
		// No static event handler or lazy singleton (Stats) is left over from a previous test.
		foreach (Type type in typeof(MonoBehaviour).Assembly.GetTypes())
		{
			if (type.IsGenericTypeDefinition)
			{
				continue;
			}
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if ((typeof(Delegate).IsAssignableFrom(field.FieldType) || field.FieldType == type) && !field.IsLiteral && !field.IsInitOnly)
				{
					field.SetValue(null, null);
				}
			}
		}
		EngineHost.Reset(DataPath);
	}

	public void Dispose()
	{
		Directory.Delete(DataPath, true);
	}

	/// <summary>An object at (x, y); with a size, a trigger box collider and a rigidbody as well.</summary>
	protected static GameObject Go(string name, float x, float y, string tag = "Untagged", float size = 0)
	{
		var go = new GameObject(name);
		go.tag = tag;
		go.transform.position = new Vector3(x, y, 0);
		if (size > 0)
		{
			var box = go.AddComponent<BoxCollider2D>();
			box.size = new Vector2(size, size);
			box.isTrigger = true;
			go.AddComponent<Rigidbody2D>();
		}
		return go;
	}

	/// <summary>Runs n frames of dt seconds each.</summary>
	protected static void Frames(int n, float dt = 1f / 30f)
	{
		for (int i = 0; i < n; i++)
		{
			EngineHost.Frame(dt);
		}
	}
}
