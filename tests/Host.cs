using System;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The host's part for each test: a fresh engine, app folder and phone, and frames to run.
/// </summary>
public abstract class Host : IDisposable {
	protected readonly string folder = Path.Combine(Path.GetTempPath(), "app-tests-" + Guid.NewGuid().ToString("N"));

	protected Host() {
		Engine.Reset();
		Application.persistentDataPath = Path.Combine(folder, "data");
		Resources.folder = Path.Combine(folder, "Resources");
		EtceteraAndroid.galleryPath = Path.Combine(folder, "gallery");
		EtceteraAndroid.alert = null;
		EtceteraAndroid.progressDialog = null;
		Screen.width = 1280;
		Screen.height = 720;
	}

	public virtual void Dispose() {
		Engine.Reset();
		if (Directory.Exists(folder)) Directory.Delete(folder, true);
	}

	/// <summary>Runs frames of 1/50 s for the given game time.</summary>
	protected static void Run(float seconds) {
		for (float t = 0f; t < seconds - 0.001f; t += 0.02f) Engine.Frame(0.02f);
	}

	/// <summary>Runs frames at the pace of real time until the condition holds or the time is up.</summary>
	protected static void RunUntil(Func<bool> done, float seconds) {
		for (float t = 0f; t < seconds && !done(); t += 0.02f) {
			Engine.Frame(0.02f);
			Thread.Sleep(20);
		}
	}

	/// <summary>A new object built as the editor would: inactive until the host has set its fields.</summary>
	protected static GameObject Build(string name, Transform parent = null) {
		GameObject go = new GameObject(name);
		go.SetActive(false);
		go.transform.parent = parent;
		return go;
	}
}
