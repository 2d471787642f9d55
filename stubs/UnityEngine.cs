// A plain stand-in for the Unity engine (UnityEngine), which can't be had here: only the members
// that the scripts of src/ call, and Player, by which the host (example/, tests/) sets a scene up
// and runs its frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	/// <summary>
	/// What Unity's player does: it holds the running scene, loads scenes by their set-ups and runs
	/// the frames.
	/// </summary>
	public static class Player {
		public static readonly List<GameObject> scene = new List<GameObject>();
		/// <summary>The host's set-up of each scene, by name, as the build's list of scenes.</summary>
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static string sceneName;
		internal static string loading;
		static readonly List<(IEnumerator body, float at)> routines = new List<(IEnumerator, float)>();

		/// <summary>
		/// Destroys the scene's objects (PlayerPrefs stay) and sets the named scene up.
		/// </summary>
		public static void Load(string name){
			if(!scenes.TryGetValue(name, out Action setUp)){
				Debug.Log("Scene '" + name + "' is not set up");
				return;
			}
			scene.Clear();
			routines.Clear();
			GUI.labels.Clear();
			sceneName = name;
			setUp();
			Wake();
		}

		/// <summary>
		/// One frame: new behaviours wake, then Update, Rigidbody moves, coroutines, OnGUI; the
		/// scene loads at its end.
		/// </summary>
		public static void Frame(){
			Wake();
			MonoBehaviour[] behaviours = Behaviours();
			foreach(MonoBehaviour b in behaviours){
				if(b.enabled) b.Call("Update");
			}
			foreach(GameObject o in scene.ToArray()){
				Rigidbody body = o.GetComponent<Rigidbody>();
				if(body != null) o.transform.position += body.velocity * Time.deltaTime;
			}
			foreach(var routine in routines.ToArray()){
				if(Time.time >= routine.at){
					routines.Remove(routine);
					Resume(routine.body);
				}
			}
			GUI.labels.Clear();
			foreach(MonoBehaviour b in behaviours){
				if(b.enabled) b.Call("OnGUI");
			}
			Time.time += Time.deltaTime;
			Input.pressed = KeyCode.None;
			if(loading != null){
				string name = loading;
				loading = null;
				Load(name);
			}
		}

		/// <summary>
		/// Awake and OnEnable, then Start, for the behaviours added since the last frame.
		/// </summary>
		static void Wake(){
			MonoBehaviour[] fresh = Behaviours().Where(b => !b.awake).ToArray();
			foreach(MonoBehaviour b in fresh){
				b.awake = true;
				b.Call("Awake");
				b.Call("OnEnable");
			}
			foreach(MonoBehaviour b in fresh){
				b.Call("Start");
			}
		}

		static MonoBehaviour[] Behaviours(){
			return scene.ToArray().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
		}

		internal static void Resume(IEnumerator body){
			if(body.MoveNext()){
				WaitForSeconds wait = body.Current as WaitForSeconds;
				routines.Add((body, Time.time + (wait == null ? 0 : wait.seconds)));
			}
		}
	}

	public class Object {
		public string name;

		/// <summary>
		/// A copy of the original GameObject, with its tag and components, placed in the scene.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object {
			GameObject source = original as GameObject;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.tag = source.tag;
			copy.components.Clear();
			foreach(Component c in source.components){
				copy.components.Add(c.CopyTo(copy));
			}
			return copy as T;
		}

		public static void Destroy(Object obj){
			Player.scene.Remove(obj as GameObject);
		}
	}

	/// <summary>
	/// A new GameObject enters the running scene; the host takes a prefab out of Player.scene.
	/// </summary>
	public class GameObject : Object {
		public string tag = "Untagged";
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name){
			this.name = name;
			AddComponent<Transform>();
			Player.scene.Add(this);
		}

		public Transform transform {
			get { return (Transform)components[0]; }
		}

		public T AddComponent<T>() where T : Component, new(){
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>(){
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// Calls the method, public or private, on each of the object's behaviours.
		/// </summary>
		public void SendMessage(string methodName){
			if(components.OfType<MonoBehaviour>().Count(b => b.Call(methodName)) == 0){
				Debug.Log("SendMessage " + methodName + " has no receiver!");
			}
		}

		public static GameObject FindWithTag(string tag){
			return Player.scene.Find(o => o.tag == tag);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag){
			return Player.scene.FindAll(o => o.tag == tag).ToArray();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T>(){
			return gameObject.GetComponent<T>();
		}

		internal Component CopyTo(GameObject owner){
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awake;

		internal bool Call(string method){
			MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			m?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
			return m != null;
		}

		/// <summary>
		/// Runs the routine to its first yield; the frame resumes it once its WaitForSeconds has passed.
		/// </summary>
		public void StartCoroutine(IEnumerator routine){
			Player.Resume(routine);
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		/// <summary>
		/// Moves along the object's own axes.
		/// </summary>
		public void Translate(Vector3 translation){
			position += rotation * translation;
		}

		/// <summary>
		/// Turns by Euler angles in degrees, about z, then x, then y, on the object's own axes.
		/// </summary>
		public void Rotate(Vector3 eulers){
			rotation = rotation * Quaternion.AngleAxis(eulers.y, new Vector3(0, 1, 0)) * Quaternion.AngleAxis(eulers.x, new Vector3(1, 0, 0)) * Quaternion.AngleAxis(eulers.z, Vector3.forward);
		}
	}

	public class Renderer : Component {
		public bool enabled = true;
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
	}

	public class Collider : Component {
		public bool enabled = true;
	}

	/// <summary>
	/// Each frame moves its transform by velocity times deltaTime.
	/// </summary>
	public class Rigidbody : Component {
		public Vector3 velocity;
	}

	public class Animator : Behaviour {
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetBool(string name, bool value){
			bools[name] = value;
		}

		public bool GetBool(string name){
			return bools.TryGetValue(name, out bool value) && value;
		}
	}

	public class AudioSource : Behaviour {
		public bool isPlaying;

		public void PlayOneShot(AudioClip clip){
			isPlaying = true;
		}

		public void Stop(){
			isPlaying = false;
		}
	}

	public class AudioClip : Object {
	}

	/// <summary>
	/// The engine's particle effect: it destroys its object duration seconds after it starts.
	/// </summary>
	public class ParticleSystem : MonoBehaviour {
		public float duration = 1;
		private float end;

		void Start(){
			end = Time.time + duration;
		}

		void Update(){
			if(Time.time >= end) Destroy(gameObject);
		}
	}

	/// <summary>
	/// An orthographic camera.
	/// </summary>
	public class Camera : Behaviour {
		public float orthographicSize = 5;

		public static Camera main {
			get { return Player.scene.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}

		public Vector3 ScreenToWorldPoint(Vector3 position){
			float height = Screen.height;
			return transform.position + new Vector3((2 * position.x - Screen.width) / height * orthographicSize, (2 * position.y - height) / height * orthographicSize, position.z);
		}
	}

	/// <summary>
	/// The host makes it with a size: missing art is a blank sprite.
	/// </summary>
	public class Sprite : Object {
		public Bounds bounds;

		public Sprite(float width, float height){
			bounds.size = new Vector3(width, height, 0);
		}
	}

	public struct Bounds {
		public Vector3 size;
	}

	public class Font : Object {
	}

	public class Texture2D : Object {
	}

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y){
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z){
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 forward {
			get { return new Vector3(0, 0, 1); }
		}

		public float magnitude {
			get { return MathF.Sqrt(x * x + y * y + z * z); }
		}

		public Vector3 normalized {
			get { return magnitude > 1e-5f ? this * (1 / magnitude) : new Vector3(); }
		}

		public static Vector3 operator +(Vector3 a, Vector3 b){
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b){
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float d){
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		internal static Vector3 Cross(Vector3 a, Vector3 b){
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w){
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity {
			get { return new Quaternion(0, 0, 0, 1); }
		}

		/// <summary>
		/// The rotation by angle degrees about axis.
		/// </summary>
		public static Quaternion AngleAxis(float angle, Vector3 axis){
			float half = angle * Mathf.Deg2Rad / 2;
			Vector3 v = axis.normalized * MathF.Sin(half);
			return new Quaternion(v.x, v.y, v.z, MathF.Cos(half));
		}

		/// <summary>
		/// From a toward b by t, clamped to 0..1, the shorter way round.
		/// </summary>
		public static Quaternion Lerp(Quaternion a, Quaternion b, float t){
			t = Mathf.Clamp(t, 0, 1);
			float s = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0 ? -t : t;
			Quaternion q = new Quaternion(a.x * (1 - t) + b.x * s, a.y * (1 - t) + b.y * s, a.z * (1 - t) + b.z * s, a.w * (1 - t) + b.w * s);
			float m = MathF.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
		}

		public static Quaternion operator *(Quaternion a, Quaternion b){
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v){
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Vector3.Cross(u, v) * 2;
			return v + t * q.w + Vector3.Cross(u, t);
		}
	}

	public static class Mathf {
		public const float Deg2Rad = MathF.PI / 180;
		public const float Rad2Deg = 180 / MathF.PI;

		public static float Clamp(float value, float min, float max){
			return value < min ? min : value > max ? max : value;
		}

		public static float Min(float a, float b){
			return a < b ? a : b;
		}

		public static float Atan2(float y, float x){
			return MathF.Atan2(y, x);
		}
	}

	public static class Random {
		static readonly System.Random generator = new System.Random();

		public static float Range(float min, float max){
			return min + (float)generator.NextDouble() * (max - min);
		}

		/// <summary>
		/// max is left out.
		/// </summary>
		public static int Range(int min, int max){
			return generator.Next(min, max);
		}
	}

	/// <summary>
	/// In memory, kept across scene loads.
	/// </summary>
	public static class PlayerPrefs {
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key){
			return ints.TryGetValue(key, out int value) ? value : 0;
		}

		public static void SetInt(string key, int value){
			ints[key] = value;
		}

		public static void DeleteAll(){
			ints.Clear();
		}
	}

	public static class Screen {
		public static int width = 1024;
		public static int height = 768;
	}

	public static class Time {
		public static float time;
		public static float deltaTime = 0.02f;
	}

	public enum KeyCode { None, Escape }

	/// <summary>
	/// The host sets pressed for the one frame in which the key is down.
	/// </summary>
	public static class Input {
		public static KeyCode pressed;

		public static bool GetKeyDown(KeyCode key){
			return key == pressed;
		}
	}

	public static class Application {
		public static bool quitAsked;

		public static void Quit(){
			quitAsked = true;
		}
	}

	public static class Debug {
		public static void Log(object message){
			Console.WriteLine(message);
		}
	}

	/// <summary>
	/// Label records the text drawn in the frame, for the host to read.
	/// </summary>
	public static class GUI {
		public static readonly GUISkin skin = new GUISkin();
		public static readonly List<string> labels = new List<string>();

		public static void Label(Rect position, string text){
			labels.Add(text);
		}
	}

	public class GUISkin {
		public readonly GUIStyle label = new GUIStyle();
	}

	public class GUIStyle {
		public readonly GUIStyleState normal = new GUIStyleState(), active = new GUIStyleState(), hover = new GUIStyleState(),
			onHover = new GUIStyleState(), focused = new GUIStyleState(), onFocused = new GUIStyleState();
		public TextAnchor alignment;
		public int fontSize;
		public Font font;
	}

	public class GUIStyleState {
		public Texture2D background;
		public Color textColor;
	}

	public enum TextAnchor { MiddleCenter }

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b){
			this.r = r;
			this.g = g;
			this.b = b;
			a = 1;
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height){
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public class WaitForSeconds {
		public readonly float seconds;

		public WaitForSeconds(float seconds){
			this.seconds = seconds;
		}
	}
}
