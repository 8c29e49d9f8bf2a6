// Stand-in for the Prime31 Etcetera plug-in on Android: the phone's dialogs, camera and gallery.
// Not Prime31's code: dialogs are printed and kept for the host to read, and the host plays the
// device's side (a pressed button, a photo, a cancel) through EtceteraAndroidManager.
using System;
using System.IO;
using UnityEngine;

public static class EtceteraAndroid {
	/// <summary>The open progress dialog's title, or null.</summary>
	public static string progressDialog;
	/// <summary>The open alert: title, message and buttons, or null.</summary>
	public static string[] alert;
	/// <summary>The phone's gallery folder.</summary>
	public static string galleryPath = Path.Combine(Environment.CurrentDirectory, "gallery");
	internal static string photoName;

	public static void showProgressDialog(string title, string message) {
		Debug.Log("[progress] " + title + ": " + message);
		progressDialog = title;
	}

	public static void hideProgressDialog() { progressDialog = null; }

	public static void showAlert(string title, string message, string positiveButton) {
		alert = new[] { title, message, positiveButton };
		Debug.Log("[alert] " + title + ": " + message + " [" + positiveButton + "]");
	}

	public static void showAlert(string title, string message, string positiveButton, string negativeButton) {
		alert = new[] { title, message, positiveButton, negativeButton };
		Debug.Log("[alert] " + title + ": " + message + " [" + positiveButton + "] [" + negativeButton + "]");
	}

	/// <summary>Opens the camera; the photo comes back through EtceteraAndroidManager.PhotoTaken.</summary>
	public static void promptToTakePhoto(string name) {
		Debug.Log("[camera] take a photo: " + name);
		photoName = name;
	}

	public static void scaleImageAtPath(string filePath, float scale) { }

	public static Texture2D textureFromFileAtPath(string filePath) {
		return File.Exists(filePath) ? new Texture2D(File.ReadAllBytes(filePath)) : null;
	}

	public static bool saveImageToGallery(string pathToPhoto, string title) {
		if (!File.Exists(pathToPhoto)) return false;
		Directory.CreateDirectory(galleryPath);
		File.Copy(pathToPhoto, Path.Combine(galleryPath, title), true);
		return true;
	}
}

#pragma warning disable 67
public static class EtceteraAndroidManager {
	public static event Action<string> alertButtonClickedEvent;
	public static event Action<string> photoChooserSucceededEvent;
	public static event Action photoChooserCancelledEvent;
	public static event Action<string> albumChooserSucceededEvent;

	/// <summary>Stand-in only: the user presses a button of the open alert; there is no other.</summary>
	public static void PressAlertButton(string title) {
		if (EtceteraAndroid.alert == null || System.Array.IndexOf(EtceteraAndroid.alert, title, 2) < 0) {
			Debug.Log("[alert] no button " + title + " on screen");
			return;
		}
		EtceteraAndroid.alert = null;
		if (alertButtonClickedEvent != null) alertButtonClickedEvent(title);
	}

	/// <summary>Stand-in only: the camera takes the given photo file, kept under the requested name.</summary>
	public static void PhotoTaken(string photoFile) {
		Directory.CreateDirectory(Application.persistentDataPath);
		string path = Path.Combine(Application.persistentDataPath, EtceteraAndroid.photoName);
		File.Copy(photoFile, path, true);
		if (photoChooserSucceededEvent != null) photoChooserSucceededEvent(path);
	}

	/// <summary>Stand-in only: the user closes the camera without a photo.</summary>
	public static void PhotoCancelled() {
		if (photoChooserCancelledEvent != null) photoChooserCancelledEvent();
	}
}
