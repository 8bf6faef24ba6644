// Stand-in for the Unity engine (a host program, not rebuilt): only the members that src/ and the
// start call, plus Engine, the frame loop and the messages that the engine itself would run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine {

public class ExecuteInEditMode : Attribute {}
public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName){} }
public class RequireComponent : Attribute { public RequireComponent(Type type){} }

public record struct Vector2(float x, float y);
public record struct Vector3(float x, float y, float z) {
	public static Vector3 one => new Vector3(1f, 1f, 1f);
	public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
}
public record struct Rect(float x, float y, float width, float height);

public class Object {
	public virtual string name { get; set; }

	public static void Destroy(Object obj){
		// Unity destroys an object at the end of the frame and accepts any Object. This stub
		// removes the GameObject at once and throws for anything else.
		GameObject go = (GameObject)obj;
		go.transform.parent = null;
		go.scene = false;
		GameObject.all.Remove(go);
	}

	// References into the copied hierarchy point to the copies, which wake.
	public static Object Instantiate(Object original){
		var map = new Dictionary<Object, Object>();
		// The copy keeps the original's name, where Unity adds a (Clone) suffix.
		GameObject copy = ((GameObject)original).Copy(map);
		foreach(Component c in map.Values.OfType<Component>().ToList()){
			foreach(FieldInfo field in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)){
				if(field.GetValue(c) is Object o && map.TryGetValue(o, out Object mapped)) field.SetValue(c, mapped);
			}
		}
		foreach(MonoBehaviour b in map.Values.OfType<MonoBehaviour>()){
			if(b.gameObject.activeInHierarchy) b.Wake();
		}
		return copy;
	}

	public static T[] FindObjectsOfType<T>(){
		return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
	}
}

public class GameObject : Object {
	internal static List<GameObject> all = new List<GameObject>();
	internal List<Component> components = new List<Component>();
	internal bool scene;
	/// <summary>
	/// Any string is accepted here, whereas Unity throws for a tag that is not defined in the
	/// project.
	/// </summary>
	public string tag;
	public Transform transform { get; private set; }
	public bool activeSelf { get; private set; } = true;

	public GameObject(string name) : this(name, true) {}

	internal GameObject(string name, bool scene){
		this.name = name;
		this.scene = scene;
		if(scene) all.Add(this);
		transform = AddComponent<Transform>();
	}

	public bool activeInHierarchy => scene && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

	public void SetActive(bool value){ activeSelf = value; }

	public static GameObject Find(string name){ return all.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }

	public T AddComponent<T>() where T : Component, new() { return (T)Add(new T()); }

	internal Component Add(Component c){
		c.gameObject = this;
		components.Add(c);
		if(c is MonoBehaviour b && activeInHierarchy) b.Wake();
		return c;
	}

	public T GetComponent<T>(){ return components.OfType<T>().FirstOrDefault(); }

	internal GameObject Copy(Dictionary<Object, Object> map){
		var go = new GameObject(name) { tag = tag, activeSelf = activeSelf };
		map[this] = go;
		map[transform] = go.transform;
		foreach(Component c in components.Where(c => !(c is Transform))){
			Component k = (Component)c.Clone();
			k.gameObject = go;
			go.components.Add(k);
			map[c] = k;
		}
		foreach(Transform child in transform.children.ToList()) child.gameObject.Copy(map).transform.parent = go.transform;
		return go;
	}
}

public class Component : Object {
	public GameObject gameObject { get; internal set; }
	public Transform transform => gameObject.transform;
	public string tag => gameObject.tag;
	public override string name { get => gameObject.name; set => gameObject.name = value; }
	public T GetComponent<T>(){ return gameObject.GetComponent<T>(); }
	public T[] GetComponentsInChildren<T>(){
		// Inactive children are included here, which Unity leaves out unless asked.
		return gameObject.components.OfType<T>().Concat(transform.children.SelectMany(t => t.GetComponentsInChildren<T>())).ToArray();
	}
	internal object Clone(){ return MemberwiseClone(); }
}

public class Transform : Component {
	internal List<Transform> children = new List<Transform>();
	Transform mParent;
	public Vector3 localPosition;
	public Vector3 localEulerAngles;
	public Vector3 localScale = Vector3.one;

	public Transform parent {
		get { return mParent; }
		// localPosition is kept as it is. Unity's parent setter keeps the world position instead.
		set { mParent?.children.Remove(this); mParent = value; value?.children.Add(this); }
	}
	public int childCount => children.Count;
	public Transform GetChild(int index){ return children[index]; }
	public Vector3 position => parent == null ? localPosition : parent.position + localPosition;
}

public class Behaviour : Component { public bool enabled = true; }
public class Collider : Component {}
public class AudioClip : Object {}
public class Texture2D : Object {}

public class AudioSource : Behaviour {
	public void PlayOneShot(AudioClip clip){ Console.WriteLine("PlayOneShot " + clip.name); }
}

public class MonoBehaviour : Behaviour {
	internal bool awoken, started;

	internal void Wake(){
		awoken = true;
		Engine.Call(this, "Awake", null);
	}

	public Coroutine StartCoroutine(IEnumerator routine){ return new Coroutine(routine); }
}

public class Camera : Behaviour {
	public Rect rect = new Rect(0f, 0f, 1f, 1f);
	public float orthographicSize = 1f;
	/// <summary>
	/// A plain field set by hand. Unity's Camera.main is a property that finds the enabled camera
	/// tagged MainCamera.
	/// </summary>
	public static Camera main;

	public Vector3 WorldToScreenPoint(Vector3 p){
		float pixels = Screen.height / (2f * orthographicSize);
		Vector3 c = transform.position;
		return new Vector3(Screen.width / 2f + (p.x - c.x) * pixels, Screen.height / 2f + (p.y - c.y) * pixels, p.z - c.z);
	}
}

public static class Screen {
	/// <summary>
	/// Fixed at 400 by 800, whereas Unity reports the actual screen.
	/// </summary>
	public static int width = 400;
	public static int height = 800;
}

public static class Time {
	static readonly Stopwatch watch = Stopwatch.StartNew();
	public static float realtimeSinceStartup => (float)watch.Elapsed.TotalSeconds;
}

public static class Application {
	public static void OpenURL(string url){ Console.WriteLine("OpenURL " + url); }
}

public static class Debug {
	public static void Log(object message){ Console.WriteLine(message); }
}

public class WaitForSeconds {
	internal float seconds;
	public WaitForSeconds(float seconds){ this.seconds = seconds; }
}

public class Coroutine {
	internal static List<Coroutine> running = new List<Coroutine>();
	readonly IEnumerator routine;
	object wait;
	int frame;
	float until;
	internal bool done;

	internal Coroutine(IEnumerator routine){
		this.routine = routine;
		Step();
		if(!done) running.Add(this);
	}

	internal bool ready => frame < Engine.frame && (wait is Coroutine c ? c.done : Time.realtimeSinceStartup >= until);

	internal void Step(){
		frame = Engine.frame;
		done = !routine.MoveNext();
		wait = done ? null : routine.Current;
		// Waits count real time here, while Unity's WaitForSeconds follows scaled game time.
		until = wait is WaitForSeconds w ? Time.realtimeSinceStartup + w.seconds : 0f;
	}
}

public class WWW : IDisposable {
	static readonly HttpClient http = new HttpClient();
	readonly Task<byte[]> download;

	public WWW(string url){
		download = Task.Run(async () => {
			var uri = new Uri(url);
			return uri.IsFile ? File.ReadAllBytes(uri.LocalPath) : await http.GetByteArrayAsync(uri);
		});
	}

	/// <summary>
	/// The version is ignored and nothing is cached, so each call downloads again.
	/// </summary>
	public static WWW LoadFromCacheOrDownload(string url, int version){ return new WWW(url); }

	public bool isDone => download.IsCompleted;
	public string error => download.IsFaulted ? download.Exception.GetBaseException().Message : null;
	public string text => Encoding.UTF8.GetString(download.Result);
	public AssetBundle assetBundle => new AssetBundle(text);
	/// <summary>
	/// An empty texture whatever the bytes hold, where Unity decodes the image.
	/// </summary>
	public Texture2D texture => new Texture2D();
	public void Dispose(){}
}

// Here a bundle is the JSON of one asset's component fields.
public class AssetBundle : Object {
	readonly string json;

	internal AssetBundle(string json){ this.json = json; }

	public AssetBundleRequest LoadAssetAsync(string name, Type type){
		var asset = new GameObject(name, false);
		asset.Add((Component)JsonSerializer.Deserialize(json, Type.GetType(name), new JsonSerializerOptions { IncludeFields = true }));
		return new AssetBundleRequest { asset = asset };
	}

	public void Unload(bool unloadAllLoadedObjects){}
}

public class AssetBundleRequest {
	public Object asset;
}

public static class Engine {
	internal static int frame;

	public static void Reset(){
		GameObject.all.Clear();
		Coroutine.running.Clear();
	}

	public static void Frame(){
		frame++;
		foreach(MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour>()){
			if(!b.awoken) b.Wake();
			if(b.enabled && !b.started){
				b.started = true;
				Call(b, "Start", null);
			}
		}
		foreach(string message in new[] { "Update", "LateUpdate" }){
			foreach(MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.enabled && b.started)) Call(b, message, null);
		}
		foreach(Coroutine c in Coroutine.running.ToList()){
			if(c.ready) c.Step();
		}
		Coroutine.running.RemoveAll(c => c.done);
	}

	public static void Run(float seconds){
		float end = Time.realtimeSinceStartup + seconds;
		do {
			Frame();
			Thread.Sleep(10);
		} while(Coroutine.running.Count > 0 && Time.realtimeSinceStartup < end);
	}

	public static void Send(GameObject target, string message, object argument){
		foreach(MonoBehaviour b in target.components.OfType<MonoBehaviour>().ToList()) Call(b, message, argument);
	}

	internal static void Call(MonoBehaviour b, string message, object argument){
		MethodInfo method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if(method == null) return;
		object result = method.Invoke(b, method.GetParameters().Length == 0 ? null : new[] { argument });
		if(result is IEnumerator routine) b.StartCoroutine(routine);
	}
}
}
