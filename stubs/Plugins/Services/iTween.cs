// Stand-in for the iTween plug-in: each tween the game starts (move, rotate, shake, audio, camera fade, Stab) is an
// iTween component on the tweened object that runs for real over its time in Update (after its delay, eased), then
// sends "oncomplete" to "oncompletetarget" (a GameObject or a component's object) or to the tweened object, and
// removes itself. The *Update calls move one eased frame toward their target at once.
// The camera fade is an object "iTween Camera Fade" whose CameraFade.alpha tweens (nothing is drawn).
// Eases: easeInOutExpo, easeInOutBack, and easeOutExpo for any other name (the default); loopType "pingPong" runs
// a tween back and forth without end.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	// The full-screen fade: its alpha (0 clear .. 1 covered), colour and texture.
	public class CameraFade : MonoBehaviour
	{
		public float alpha;
		public Color color = Color.black;
		public Texture2D texture;
	}

	protected enum Kind { MoveTo, MoveBy, RotateTo, RotateBy, Shake, Audio, Fade, Stab }

	const float Rad2Deg = 57.29578f;
	static GameObject cameraFade;
	float time, delay;
	bool ignoreTimeScale;
	Kind kind;
	Hashtable args;
	string easeType, loopType;
	float elapsed, lastReal;
	bool started, stopped;
	Vector3 from, to, shakeOffset;
	AudioSource source;
	CameraFade fade;

	public static float CameraFadeAlpha {
		get { return cameraFade != null ? cameraFade.GetComponent<CameraFade>().alpha : 0f; }
	}

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			h[args[i]] = args[i + 1];
		return h;
	}

	// Prepares the object: an empty MoveBy runs before its first real tween.
	public static void Init(GameObject target) { MoveBy(target, Vector3.zero, 0f); }

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.MoveTo); }
	public static void MoveAdd(GameObject target, Hashtable args) { Launch(target, args, Kind.MoveBy); }
	public static void MoveAdd(GameObject target, Vector3 amount, float time) { Launch(target, Hash("amount", amount, "time", time), Kind.MoveBy); }
	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, args, Kind.MoveBy); }
	public static void MoveBy(GameObject target, Vector3 amount, float time) { Launch(target, Hash("amount", amount, "time", time), Kind.MoveBy); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, Kind.RotateTo); }
	public static void RotateBy(GameObject target, Hashtable args) { Launch(target, args, Kind.RotateBy); }
	public static void ShakePosition(GameObject target, Vector3 amount, float time) { Launch(target, Hash("amount", amount, "time", time), Kind.Shake); }
	public static void AudioTo(GameObject target, float volume, float pitch, float time) { Launch(target, Hash("volume", volume, "pitch", pitch, "time", time), Kind.Audio); }

	// Plays the clip once through the target's AudioSource (added if missing) after delay seconds.
	public static void Stab(GameObject target, AudioClip clip, float delay)
	{
		Launch(target, Hash("audioclip", clip, "delay", delay, "time", 0f), Kind.Stab);
	}

	public static void Stop(GameObject target)
	{
		if (target == null) return;
		foreach (iTween t in target.GetComponents<iTween>())
			t.Halt();
	}

	public static GameObject CameraFadeAdd() { return AddFade(null, Color.black); }

	// Makes the fade object if there is none (an existing one stays as it is), clear at first.
	protected static GameObject AddFade(Texture2D texture, Color color)
	{
		if (cameraFade == null) {
			cameraFade = new GameObject("iTween Camera Fade");
			CameraFade f = cameraFade.AddComponent<CameraFade>();
			f.texture = texture;
			f.color = color;
		}
		return cameraFade;
	}

	public static void CameraFadeTo(Hashtable args)
	{
		if (cameraFade != null) Launch(cameraFade, args, Kind.Fade);
	}

	// Jumps to "amount" now and tweens back to the alpha it had.
	public static void CameraFadeFrom(Hashtable args)
	{
		if (cameraFade == null) return;
		CameraFade f = cameraFade.GetComponent<CameraFade>();
		Hashtable a = Lower(args);
		float back = f.alpha;
		f.alpha = a.Contains("amount") ? F(a["amount"]) : 1f;
		a["amount"] = back;
		Launch(cameraFade, a, Kind.Fade);
	}

	public static void CameraFadeDestroy()
	{
		if (cameraFade != null) Destroy(cameraFade);
		cameraFade = null;
	}

	public static void MoveUpdate(GameObject target, Hashtable args)
	{
		if (target == null) return;
		Hashtable a = Lower(args);
		Transform tr = target.transform;
		tr.position = Vector3.Lerp(tr.position, Read(a, "position", false, tr.position), Step(a, "time"));
	}

	public static void RotateUpdate(GameObject target, Hashtable args)
	{
		if (target == null) return;
		Hashtable a = Lower(args);
		Transform tr = target.transform;
		tr.eulerAngles = LerpAngles(tr.eulerAngles, Read(a, "rotation", true, tr.eulerAngles), Step(a, "time"));
	}

	// Turns toward "looktarget"; "axis" names the axes that may turn ("y": only yaw, "yx": yaw and pitch).
	public static void LookUpdate(GameObject target, Hashtable args)
	{
		if (target == null) return;
		Hashtable a = Lower(args);
		Transform tr = target.transform;
		Vector3 d = Read(a, "looktarget", false, tr.position) - tr.position;
		float flat = (float)System.Math.Sqrt(d.x * d.x + d.z * d.z);
		if (flat < 1e-5f && System.Math.Abs(d.y) < 1e-5f) return;
		Vector3 now = tr.eulerAngles;
		Vector3 goal = new Vector3(-(float)System.Math.Atan2(d.y, flat) * Rad2Deg, (float)System.Math.Atan2(d.x, d.z) * Rad2Deg, 0f);
		string axis = a.Contains("axis") ? ((string)a["axis"]).ToLowerInvariant() : "xyz";
		if (axis.IndexOf('x') < 0) goal.x = now.x;
		if (axis.IndexOf('y') < 0) goal.y = now.y;
		if (axis.IndexOf('z') < 0) goal.z = now.z;
		tr.eulerAngles = LerpAngles(now, goal, Step(a, a.Contains("looktime") ? "looktime" : "time"));
	}

	// One frame's share of an approach that has covered all but ~2% of the way after `time` seconds.
	static float Step(Hashtable a, string key)
	{
		float t = a.Contains(key) ? F(a[key]) : 1f;
		return t <= 0f ? 1f : 1f - (float)System.Math.Exp(-4.0 * Time.deltaTime / t);
	}

	static float F(object o) { return System.Convert.ToSingle(o); }

	static Hashtable Lower(Hashtable args)
	{
		Hashtable a = new Hashtable();
		foreach (DictionaryEntry e in args)
			a[e.Key.ToString().ToLowerInvariant()] = e.Value;
		return a;
	}

	// A Vector3 argument, or a Transform's position (eulerAngles when angles), then "x" overrides.
	static Vector3 Read(Hashtable a, string key, bool angles, Vector3 v)
	{
		object o = a[key];
		if (o is Vector3) v = (Vector3)o;
		else if (o is Transform) v = angles ? ((Transform)o).eulerAngles : ((Transform)o).position;
		if (a.Contains("x")) v.x = F(a["x"]);
		return v;
	}

	static float DeltaAngle(float a, float b)
	{
		float d = (b - a) % 360f;
		if (d > 180f) d -= 360f;
		if (d < -180f) d += 360f;
		return d;
	}

	static Vector3 LerpAngles(Vector3 a, Vector3 b, float t)
	{
		return new Vector3(a.x + DeltaAngle(a.x, b.x) * t, a.y + DeltaAngle(a.y, b.y) * t, a.z + DeltaAngle(a.z, b.z) * t);
	}

	static iTween Launch(GameObject target, Hashtable args, Kind kind)
	{
		if (target == null) return null;
		Hashtable a = Lower(args);
		// A new move, rotation, fade or audio tween replaces the running one of its kind on that object.
		if (kind != Kind.Shake && kind != Kind.Stab)
			foreach (iTween old in target.GetComponents<iTween>())
				if (old.kind == kind) old.Halt();
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = a;
		t.time = a.Contains("time") ? F(a["time"]) : 1f;
		t.delay = a.Contains("delay") ? F(a["delay"]) : 0f;
		t.ignoreTimeScale = a.Contains("ignoretimescale") && (bool)a["ignoretimescale"];
		t.easeType = a.Contains("easetype") ? a["easetype"].ToString().ToLowerInvariant() : "easeoutexpo";
		t.loopType = a.Contains("looptype") ? a["looptype"].ToString().ToLowerInvariant() : "none";
		t.lastReal = Time.realtimeSinceStartup;
		return t;
	}

	void Halt()
	{
		if (stopped) return;
		stopped = true;
		enabled = false;
		Destroy(this);
	}

	void Update()
	{
		if (stopped) return;
		float dt = Time.deltaTime;
		if (ignoreTimeScale) {
			float now = Time.realtimeSinceStartup;
			dt = now - lastReal;
			lastReal = now;
		}
		if (delay > 0f) {
			delay -= dt;
			if (delay > 0f) return;
			dt = -delay;
			delay = 0f;
		}
		if (!started) {
			started = true;
			Begin();
			if (stopped) return;
		}
		elapsed += dt;
		float p = time <= 0f ? 1f : Mathf.Clamp(elapsed / time, 0f, 1f);
		Apply(p);
		if (p < 1f) return;
		if (loopType == "pingpong") {
			Vector3 s = from;
			from = to;
			to = s;
			elapsed = 0f;
			return;
		}
		Halt();
		Complete();
	}

	void Begin()
	{
		Transform tr = transform;
		switch (kind) {
		case Kind.MoveTo:
			from = tr.position;
			to = Read(args, "position", false, from);
			break;
		case Kind.MoveBy:
			from = tr.position;
			to = from + tr.TransformDirection(Read(args, "amount", false, Vector3.zero));
			break;
		case Kind.RotateTo:
			from = tr.eulerAngles;
			to = LerpAngles(from, Read(args, "rotation", true, from), 1f);
			break;
		case Kind.RotateBy:
			from = tr.eulerAngles;
			to = from + Read(args, "amount", false, Vector3.zero) * 360f;
			break;
		case Kind.Shake:
			to = Read(args, "amount", false, Vector3.zero);
			shakeOffset = Vector3.zero;
			break;
		case Kind.Audio:
			source = GetComponent<AudioSource>();
			if (source == null) { Halt(); return; }
			from = new Vector3(source.volume, source.pitch, 0f);
			to = new Vector3(args.Contains("volume") ? F(args["volume"]) : from.x, args.Contains("pitch") ? F(args["pitch"]) : from.y, 0f);
			break;
		case Kind.Fade:
			fade = GetComponent<CameraFade>();
			if (fade == null) { Halt(); return; }
			from = new Vector3(fade.alpha, 0f, 0f);
			to = new Vector3(args.Contains("amount") ? F(args["amount"]) : 1f, 0f, 0f);
			break;
		case Kind.Stab:
			source = GetComponent<AudioSource>();
			if (source == null) source = gameObject.AddComponent<AudioSource>();
			AudioClip clip = args["audioclip"] as AudioClip;
			if (clip != null) source.PlayOneShot(clip);
			break;
		}
	}

	void Apply(float p)
	{
		Vector3 v = Vector3.Lerp(from, to, Ease(easeType, p));
		switch (kind) {
		case Kind.MoveTo: case Kind.MoveBy: transform.position = v; break;
		case Kind.RotateTo: case Kind.RotateBy: transform.eulerAngles = v; break;
		case Kind.Shake:
			// Shakes about wherever the object is, shrinking to nothing at the end, where it is back in place.
			Vector3 o = to * (1f - p);
			Vector3 next = new Vector3(Random.Range(-o.x, o.x), Random.Range(-o.y, o.y), Random.Range(-o.z, o.z));
			transform.localPosition = transform.localPosition - shakeOffset + next;
			shakeOffset = next;
			break;
		case Kind.Audio: source.volume = v.x; source.pitch = v.y; break;
		case Kind.Fade: fade.alpha = v.x; break;
		}
	}

	static float Ease(string type, float t)
	{
		if (t <= 0f) return 0f;
		if (t >= 1f) return 1f;
		switch (type) {
		case "easeinoutexpo":
			return t < 0.5f ? (float)System.Math.Pow(2, 20 * t - 10) / 2f : 1f - (float)System.Math.Pow(2, 10 - 20 * t) / 2f;
		case "easeinoutback": {
			const float s = 2.5949095f;	// overshoot
			float u = t * 2f;
			if (u < 1f) return u * u * ((s + 1f) * u - s) / 2f;
			u -= 2f;
			return (u * u * ((s + 1f) * u + s) + 2f) / 2f;
		}
		default: return 1f - (float)System.Math.Pow(2, -10 * t);
		}
	}

	void Complete()
	{
		if (!args.Contains("oncomplete")) return;
		object o = args["oncompletetarget"];
		GameObject target = gameObject;
		if (o is GameObject) target = (GameObject)o;
		else if (o is Component) target = (Component)o != null ? ((Component)o).gameObject : null;
		if (target == null) return;
		target.SendMessage((string)args["oncomplete"]);
	}
}
