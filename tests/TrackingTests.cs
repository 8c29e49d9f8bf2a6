/*
 * Covers the trackable event handlers. A find shows the target's child renderer and collider, and
 * a loss hides them and updates stored figures under the trackable name plus counter, timer and
 * Shared. Target builds an inactive image target named target with one such child. Sight tracks,
 * sleeps in real time, then loses, since the timer follows real time. The handler types differ in
 * whether a sighting shorter than a second is counted.
 */
using System.Threading;
using UnityEngine;
using Xunit;

public class TrackingTests : Host {

	/// <summary>An image target named "target" with the handler, and a child with a renderer and a collider.</summary>
	static T Target<T>(out GameObject content) where T : MonoBehaviour {
		GameObject target = Build("ImageTarget");
		target.AddComponent<TrackableBehaviour>().TrackableName = "target";
		T handler = target.AddComponent<T>();
		content = new GameObject("content");
		content.transform.parent = target.transform;
		content.AddComponent<Renderer>();
		content.AddComponent<Collider>();
		return handler;
	}

	static void Sight(GameObject target, int milliseconds) {
		TrackableBehaviour trackable = target.GetComponent<TrackableBehaviour>();
		trackable.ChangeStatus(TrackableBehaviour.Status.TRACKED);
		Thread.Sleep(milliseconds);
		trackable.ChangeStatus(TrackableBehaviour.Status.NOT_FOUND);
	}

	[Fact]
	public void FoundShowsTheContentAndLostHidesItAndStoresTheFigures() {
		GameObject content, userInterface = new GameObject("userInterface"), woman = new GameObject("smallestWoman");
		HeadLookController headLook = woman.AddComponent<HeadLookController>();
		humanTrackableEventHandler handler = Target<humanTrackableEventHandler>(out content);
		handler.userInterface = userInterface;
		handler.smallestWoman = woman;
		PlayerPrefs.SetInt("targetcounter", 4);
		handler.gameObject.SetActive(true);
		Engine.Frame(0.02f);

		// A loss before the first find leaves the stored totals as they are.
		handler.mTrackableBehaviour.ChangeStatus(TrackableBehaviour.Status.NOT_FOUND);
		Assert.Equal(4, PlayerPrefs.GetInt("targetcounter"));
		// DETECTED counts as found, so the content, the user interface and head look all come on.
		handler.mTrackableBehaviour.ChangeStatus(TrackableBehaviour.Status.DETECTED);
		Assert.True(content.renderer.isVisible && content.collider.enabled && userInterface.activeSelf && headLook.enabled);
		Thread.Sleep(1100);
		handler.mTrackableBehaviour.ChangeStatus(TrackableBehaviour.Status.NOT_FOUND);
		Assert.False(content.renderer.isVisible || content.collider.enabled || userInterface.activeSelf || headLook.enabled);
		// The counter goes from 4 to 5 and the timer holds at least the 1.1 s slept. Shared stays
		// 0 with no share made.
		Assert.Equal(5, PlayerPrefs.GetInt("targetcounter"));
		Assert.InRange(PlayerPrefs.GetFloat("targettimer"), 1.1f, 2f);
		Assert.Equal(0, PlayerPrefs.GetInt("targetShared"));
	}

	/// <summary>Stored totals of 5 finds and 7 s, a loss before any find, then one short sighting: what is stored after it.</summary>
	static (int counter, int timer, int shared) ShortSighting<T>() where T : MonoBehaviour {
		// This helper runs several times in one test, so each call starts from a reset engine.
		Engine.Reset();
		PlayerPrefs.SetInt("targetcounter", 5);
		PlayerPrefs.SetFloat("targettimer", 7f);
		PlayerPrefs.SetInt("targetShared", 2);
		GameObject content;
		T handler = Target<T>(out content);
		handler.gameObject.SetActive(true);
		Engine.Frame(0.02f);
		handler.GetComponent<TrackableBehaviour>().ChangeStatus(TrackableBehaviour.Status.NOT_FOUND);
		Sight(handler.gameObject, 0);
		// The cast to int drops any fraction, so a sighting under a second leaves the timer at 7.
		return (PlayerPrefs.GetInt("targetcounter"), (int)PlayerPrefs.GetFloat("targettimer"), PlayerPrefs.GetInt("targetShared"));
	}

	[Fact]
	public void SomeHandlersCountEveryFindOthersOnlySightingsOverASecond() {
		// DataMining and shortTallMan count the instant find, 5 to 6. The other three leave 5.
		// None changes the whole seconds or Shared.
		Assert.Equal((6, 7, 2), ShortSighting<DataMiningTrackableEventHandler>());
		Assert.Equal((6, 7, 2), ShortSighting<shortTallManTrackableEventHandler>());
		Assert.Equal((5, 7, 2), ShortSighting<smallManTrackableEventHandler>());
		Assert.Equal((5, 7, 2), ShortSighting<tallManTrackableEventHandler>());
		Assert.Equal((5, 7, 2), ShortSighting<emptyGUITrackableEventHandler>());
	}

	[Fact]
	public void AShareIsSavedAtTheNextLoss() {
		GameObject content;
		smallManTrackableEventHandler handler = Target<smallManTrackableEventHandler>(out content);
		handler.gameObject.SetActive(true);
		Engine.Frame(0.02f);
		handler.mTrackableBehaviour.ChangeStatus(TrackableBehaviour.Status.TRACKED);
		// A share during tracking is held and written only at the next loss.
		handler.OnSharedEvent();
		Assert.False(PlayerPrefs.HasKey("targetShared"));
		handler.mTrackableBehaviour.ChangeStatus(TrackableBehaviour.Status.NOT_FOUND);
		Assert.Equal(1, PlayerPrefs.GetInt("targetShared"));
	}

	[Fact]
	public void SingleDTMCountsItsStartAndSavesOnStopAndAtQuit() {
		// SingleDTM counts its start, 2 to 3, and StopDTM saves both counter and share. After the
		// counter key is deleted, quitting writes the held 3 again.
		PlayerPrefs.SetInt("boothcounter", 2);
		GameObject go = Build("sensor");
		SingleDTM dtm = go.AddComponent<SingleDTM>();
		dtm.mTrackableBehaviour = go.AddComponent<TrackableBehaviour>();
		dtm.mTrackableBehaviour.TrackableName = "booth";
		go.SetActive(true);
		Engine.Frame(0.02f);
		go.SendMessage("OnSharedEvent");
		go.SendMessage("StopDTM");
		Assert.Equal(3, PlayerPrefs.GetInt("boothcounter"));
		Assert.Equal(1, PlayerPrefs.GetInt("boothShared"));

		PlayerPrefs.DeleteKey("boothcounter");
		Application.Quit();
		Assert.Equal(3, PlayerPrefs.GetInt("boothcounter"));
	}
}
