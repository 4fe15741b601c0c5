// Stand-in for the Everyplay SDK (a video recorder service): it keeps and prints the recorder's
// state; nothing is recorded here.
using System.Collections.Generic;
using UnityEngine;

public static class Everyplay
{
	public delegate void ReadyForRecordingDelegate(bool enabled);

	public static bool IsRecording { get; private set; }
	public static bool HasLastRecording { get; private set; }
	public static Dictionary<string, object> Metadata = new Dictionary<string, object>();
	public static string LastShown;
	static List<ReadyForRecordingDelegate> listeners = new List<ReadyForRecordingDelegate>();

	public static int ReadyListeners { get { return listeners.Count; } }
	/// <summary>
	/// This stub never raises ReadyForRecording; the real SDK raises it once it knows whether
	/// recording works.
	/// </summary>
	public static event ReadyForRecordingDelegate ReadyForRecording
	{
		add { listeners.Add(value); Debug.Log("Everyplay: " + listeners.Count + " listening for ReadyForRecording"); }
		remove { listeners.Remove(value); }
	}

	public static void StartRecording()
	{
		IsRecording = true;
		Debug.Log("Everyplay: recording");
	}

	public static void StopRecording()
	{
		if (IsRecording) HasLastRecording = true;
		IsRecording = false;
		Debug.Log("Everyplay: stopped, last recording " + (HasLastRecording ? "kept" : "none"));
	}

	public static void PlayLastRecording() { Open(HasLastRecording ? "playing the last recording" : "no recording to play"); }
	public static void Show() { Open("showing the Everyplay page"); }
	public static void ShowSharingModal() { Open("showing the sharing dialog"); }

	static void Open(string what)
	{
		LastShown = what;
		Debug.Log("Everyplay: " + what);
	}

	public static void SetMetadata(string key, object val)
	{
		Metadata[key] = val;
		Debug.Log("Everyplay: metadata " + key + " = " + val);
	}

	// A new program run: nothing recorded.
	public static void Reset()
	{
		IsRecording = HasLastRecording = false;
		Metadata.Clear();
		LastShown = null;
		listeners.Clear();
	}
}
