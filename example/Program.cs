/*
 * Plays the game's scenes without a screen. Main reads console lines and turns tap, wait and look
 * into engine calls, until input ends or the game quits. The static constructor registers the
 * scenes before any member runs. Start must come before the other calls, because it resets the
 * engine and builds the first registered scene. Tap turns a name into a screen point for a
 * one-frame press, and Look prints what the live objects and the last OnGUI pass show.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

// The host: does Unity's part for the game's scripts, and plays the scenes from typed commands.
public static class Host {
	static Host() {
		Scenes.Register();
	}

	public static void Start(bool japanese) {
		// Set before Engine.Start, which builds the first scene at once, so the flag is already in
		// place for that scene.
		Scenes.japanese = japanese;
		Engine.Start();
	}

	public static void Wait(float seconds) {
		// The time is rounded to whole 0.02 s frames: 1 s gives 50 frames, and 0.005 s gives none.
		Engine.Run(seconds);
	}

	// Taps the object NAME through the camera, or the OnGUI control drawn last with the text or texture NAME.
	// "NAME DZ" taps DZ units along z from the object. False when there is nothing of that name.
	public static bool Tap(string name) {
		float dz = 0;
		GameObject target = GameObject.Find(name);
		int space = name.LastIndexOf(' ');
		// The full name is tried first, so names that contain spaces still match. Only after that
		// fails is the last word read as DZ, as in "Ball 1.5".
		if (target == null && space > 0 && float.TryParse(name.Substring(space + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out dz))
			target = GameObject.Find(name.Substring(0, space));
		if (target != null) {
			Engine.Tap(Camera.main.WorldToScreenPoint(target.transform.position + Vector3.forward * dz));
			return true;
		}
		// The last match is the control drawn on top in the latest frame's OnGUI pass.
		int control = GUI.drawn.FindLastIndex(d => d.text == name);
		if (control < 0) return false;
		Rect r = GUI.drawn[control].rect;
		// OnGUI rects count y down from the top, while screen points count up from the bottom:
		// rect (100, 40, 200, 40) gives the point (200, 420).
		Engine.Tap(new Vector3(r.x + r.width / 2, Screen.height - r.y - r.height / 2, 0));
		return true;
	}

	// The scene's name, each active object that shows something, then the OnGUI controls drawn.
	public static string Look() {
		StringBuilder screen = new StringBuilder("Scene " + Application.loadedLevelName + "\n");
		foreach (GameObject go in Engine.Live()) {
			List<string> shows = new List<string>();
			TextMesh text = go.GetComponent(typeof(TextMesh)) as TextMesh;
			if (text != null && !string.IsNullOrEmpty(text.text)) shows.Add("\"" + text.text + "\"");
			Renderer renderer = go.GetComponent(typeof(Renderer)) as Renderer;
			SpriteRenderer sprite = renderer as SpriteRenderer;
			if (sprite != null && sprite.enabled && sprite.sprite != null) shows.Add("sprite " + sprite.sprite.name);
			else if (renderer != null && renderer.enabled && renderer.material.mainTexture != null) shows.Add("texture " + renderer.material.mainTexture.name);
			AudioSource audio = go.GetComponent(typeof(AudioSource)) as AudioSource;
			if (audio != null && audio.isPlaying && audio.clip != null) shows.Add("plays " + audio.clip.name + " (" + audio.time.ToString("F1", CultureInfo.InvariantCulture) + " s)");
			Animator animator = go.GetComponent(typeof(Animator)) as Animator;
			if (animator != null && animator.told != null) shows.Add("animator: " + animator.told);
			ParticleSystem particles = go.GetComponent(typeof(ParticleSystem)) as ParticleSystem;
			if (particles != null && particles.enableEmission) shows.Add("confetti");
			if (shows.Count > 0) screen.Append("  " + go.name + " " + go.transform.position + ": " + string.Join(", ", shows) + "\n");
		}
		foreach (var d in GUI.drawn) screen.Append("  GUI " + d.kind + " \"" + d.text + "\" " + d.rect + "\n");
		return screen.ToString();
	}

	public static void Main(string[] args) {
		Start(Array.IndexOf(args, "ja") >= 0);
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			line = line.Trim();
			if (Console.IsInputRedirected) Console.WriteLine("> " + line);
			float seconds;
			if (line.StartsWith("tap ")) {
				if (!Tap(line.Substring(4))) Console.WriteLine("Nothing called " + line.Substring(4));
			} else if (line.StartsWith("wait ") && float.TryParse(line.Substring(5), NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) {
				Wait(seconds);
			} else if (line == "look") {
				Console.Write(Look());
			} else if (line.Length > 0) {
				Console.WriteLine("Commands: tap NAME [DZ], wait SECONDS, look");
			}
		}
	}
}
