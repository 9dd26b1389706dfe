// A plain stand-in for the Unity engine: only the members that the scripts call, plus Host, which
// does the engine's part (presses keys, runs frames, clears the scene between runs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object obj){
            return obj != null && !obj.destroyed;
        }

        /// <summary>
        /// Destruction happens at once here, where Unity waits until the end of the frame. A
        /// component is only marked destroyed and stays in its object's list, where Unity removes
        /// it.
        /// </summary>
        public static void Destroy(Object obj){
            GameObject go = obj as GameObject;
            if(go != null && go.activeInHierarchy){
                go.Activate(false);
            }
            obj.Forget();
        }

        internal virtual void Forget(){
            destroyed = true;
        }
    }

    public class Component : Object {
        public GameObject gameObject;
        internal bool awake;

        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public Renderer renderer { get { return gameObject.renderer; } }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type){ return gameObject.GetComponent(type); }
        public Component GetComponent(string type){ return gameObject.GetComponent(type); }
        public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>(); }
        public Component[] GetComponentsInChildren(Type type){ return gameObject.GetComponentsInChildren(type); }
    }

    public class Behaviour : Component {
        bool isEnabled = true;

        public bool enabled {
            get { return isEnabled; }
            set {
                bool changed = isEnabled != value;
                isEnabled = value;
                if(changed && awake && gameObject.activeInHierarchy){
                    Host.Call(this, value ? "OnEnable" : "OnDisable");
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour {
        internal bool started;

        public static void print(object message){
            Debug.Log(message);
        }
    }

    public class GameObject : Object {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        bool isActive = true;

        public GameObject(string name){
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Host.scene.Add(this);
        }

        public bool activeSelf { get { return isActive; } }
        internal bool activeInHierarchy { get { return isActive && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        public bool active { get { return activeSelf; } set { SetActive(value); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }

        public void SetActive(bool value){
            bool wasActive = activeInHierarchy;
            isActive = value;
            if(wasActive != activeInHierarchy){
                Activate(value);
            }
        }

        // Runs Awake/OnEnable or OnDisable on this object and the children that follow it.
        internal void Activate(bool on){
            foreach(Component component in components.ToArray()){
                if(on){
                    Host.Wake(component);
                }else if(component is Behaviour && ((Behaviour)component).enabled){
                    Host.Call(component, "OnDisable");
                }
            }
            foreach(Transform child in transform.children.ToArray()){
                if(child.gameObject.activeSelf){
                    child.gameObject.Activate(on);
                }
            }
        }

        internal override void Forget(){
            base.Forget();
            Host.scene.Remove(this);
            components.ForEach(component => component.destroyed = true);
            foreach(Transform child in transform.children.ToArray()){
                child.gameObject.Forget();
            }
            transform.parent = null;
        }

        public Component AddComponent(Type type){
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            if(activeInHierarchy){
                Host.Wake(component);
            }
            return component;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(string type){
            Assembly scripts = typeof(Component).Assembly;
            return AddComponent(scripts.GetType(type) ?? scripts.GetType("UnityEngine." + type));
        }

        public Component GetComponent(Type type){ return components.FirstOrDefault(type.IsInstanceOfType); }
        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
        public Component GetComponent(string type){ return components.FirstOrDefault(component => component.GetType().Name == type); }

        // The root is included; inactive children and all below them are left out.
        public Component[] GetComponentsInChildren(Type type){
            List<Component> found = components.Where(type.IsInstanceOfType).ToList();
            foreach(Transform child in transform.children){
                if(child.gameObject.activeSelf){
                    found.AddRange(child.gameObject.GetComponentsInChildren(type));
                }
            }
            return found.ToArray();
        }

        public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren(typeof(T)).Cast<T>().ToArray(); }
        public T GetComponentInChildren<T>() where T : Component { return GetComponentsInChildren<T>().FirstOrDefault(); }

        /// <summary>
        /// This delivers even to an inactive object, where Unity sends no messages to inactive
        /// objects.
        /// </summary>
        public void SendMessage(string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver){
            bool received = false;
            foreach(Component component in components.ToArray()){
                received |= Host.Call(component, methodName);
            }
            if(!received && options == SendMessageOptions.RequireReceiver){
                Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
            }
        }

        public static GameObject Find(string name){ return Host.scene.FirstOrDefault(go => go.name == name && go.activeInHierarchy); }
        /// <summary>
        /// This never throws here. Unity throws for a tag that is not defined in the project and
        /// gives null only for a defined tag that no active object has.
        /// </summary>
        public static GameObject FindWithTag(string tag){ return Host.scene.FirstOrDefault(go => go.tag == tag && go.activeInHierarchy); }
    }

    public class Transform : Component {
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent {
            get { return parentTransform; }
            // localPosition, rotation and scale stay as they are, so the world position moves,
            // where Unity by default keeps the world position.
            set {
                if(parentTransform != null){
                    parentTransform.children.Remove(this);
                }
                parentTransform = value;
                if(value != null){
                    value.children.Add(this);
                }
            }
        }

        public Transform Find(string path){
            Transform found = this;
            foreach(string childName in path.Split('/')){
                found = found.children.FirstOrDefault(child => child.gameObject.name == childName);
                if(found == null){
                    return null;
                }
            }
            return found;
        }

        public Matrix4x4 localToWorldMatrix {
            get {
                Matrix4x4 local = Matrix4x4.TRS(localPosition, localRotation, localScale);
                return parent == null ? local : parent.localToWorldMatrix * local;
            }
        }

        public Matrix4x4 worldToLocalMatrix {
            get {
                Quaternion q = localRotation;
                Vector3 p = localPosition;
                Matrix4x4 local = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1 / localScale.x, 1 / localScale.y, 1 / localScale.z))
                    * Matrix4x4.TRS(Vector3.zero, new Quaternion(-q.x, -q.y, -q.z, q.w), Vector3.one)
                    * Matrix4x4.TRS(new Vector3(-p.x, -p.y, -p.z), Quaternion.identity, Vector3.one);
                return parent == null ? local : local * parent.worldToLocalMatrix;
            }
        }
    }

    public record struct Vector3(float x, float y, float z) {
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
    }

    public record struct Quaternion(float x, float y, float z, float w) {
        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
    }

    public struct Matrix4x4 {
        /// <summary>
        /// Unity's default Matrix4x4 is all zeros, but a default one here has no array, so
        /// multiplying it or calling MultiplyPoint on it throws.
        /// </summary>
        float[] m; // row by row

        internal static Matrix4x4 TRS(Vector3 p, Quaternion q, Vector3 s){
            float x = q.x, y = q.y, z = q.z, w = q.w;
            return new Matrix4x4 { m = new float[] {
                (1 - 2 * (y * y + z * z)) * s.x, 2 * (x * y - z * w) * s.y, 2 * (x * z + y * w) * s.z, p.x,
                2 * (x * y + z * w) * s.x, (1 - 2 * (x * x + z * z)) * s.y, 2 * (y * z - x * w) * s.z, p.y,
                2 * (x * z - y * w) * s.x, 2 * (y * z + x * w) * s.y, (1 - 2 * (x * x + y * y)) * s.z, p.z,
                0, 0, 0, 1 } };
        }

        public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b){
            Matrix4x4 product = new Matrix4x4 { m = new float[16] };
            for(int i = 0; i < 16; i++){
                for(int k = 0; k < 4; k++){
                    product.m[i] += a.m[i / 4 * 4 + k] * b.m[k * 4 + i % 4];
                }
            }
            return product;
        }

        public Vector3 MultiplyPoint(Vector3 v){
            return new Vector3(m[0] * v.x + m[1] * v.y + m[2] * v.z + m[3],
                               m[4] * v.x + m[5] * v.y + m[6] * v.z + m[7],
                               m[8] * v.x + m[9] * v.y + m[10] * v.z + m[11]);
        }
    }

    public class Renderer : Component {
        public bool enabled = true;
        public Material[] sharedMaterials = new Material[0];
        /// <summary>
        /// This returns the shared material itself, where Unity's renderer.material hands back a
        /// copy made for this renderer.
        /// </summary>
        public Material material { get { return sharedMaterials.FirstOrDefault(); } set { sharedMaterials = new Material[] { value }; } }
    }

    public class MeshRenderer : Renderer {
    }

    public class MeshFilter : Component {
        /// <summary>
        /// Here mesh and sharedMesh are the same object, where Unity's mesh getter gives a copy of
        /// the shared mesh.
        /// </summary>
        public Mesh mesh;
        public Mesh sharedMesh { get { return mesh; } set { mesh = value; } }
    }

    // One submesh is all that the scripts make.
    public class Mesh : Object {
        public Vector3[] vertices = new Vector3[0];
        public int[] triangles = new int[0];

        public int subMeshCount { get { return 1; } }
        /// <summary>
        /// The submesh argument is ignored and every triangle is returned, where Unity gives only
        /// that submesh's triangles and reports an out-of-range index.
        /// </summary>
        public int[] GetTriangles(int submesh){ return triangles; }
    }

    public class Material : Object {
    }

    public enum KeyCode { Escape, Space }

    public static class Input {
        internal static HashSet<KeyCode> down = new HashSet<KeyCode>(), next = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key){ return down.Contains(key); }
    }

    public static class Time {
        public static float time;
        /// <summary>
        /// This is a fixed step that timeScale does not change, where Unity's deltaTime varies from
        /// frame to frame and is scaled by timeScale.
        /// </summary>
        public static float deltaTime = 0.02f;
        public static float timeScale = 1;
    }

    public class WaitForSeconds {
        internal float until;

        public WaitForSeconds(float seconds){
            until = Time.time + seconds;
        }
    }

    // Kept in memory only.
    public static class PlayerPrefs {
        static Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static void SetInt(string key, int value){ prefs[key] = value; }
        public static int GetInt(string key, int defaultValue = 0){ return prefs.TryGetValue(key, out object value) && value is int i ? i : defaultValue; }
        public static void SetString(string key, string value){ prefs[key] = value; }
        public static string GetString(string key, string defaultValue = ""){ return prefs.TryGetValue(key, out object value) && value is string s ? s : defaultValue; }
        public static void Save(){ }
        public static void DeleteAll(){ prefs.Clear(); }
    }

    public enum SystemLanguage { English, French, German, Japanese, Portuguese, Spanish }

    public static class Application {
        public static SystemLanguage systemLanguage;
        public static string loadedLevelName = "";

        /// <summary>
        /// Only the name is recorded: the scene's objects stay and nothing is loaded, where Unity
        /// destroys the current scene and loads the named one.
        /// </summary>
        public static void LoadLevel(string name){
            loadedLevelName = name;
            Debug.Log("Application.LoadLevel " + name);
        }
    }

    public static class AudioListener {
        public static bool pause;
    }

    public static class Debug {
        public static void Log(object message){ Console.WriteLine(message); }
        public static void LogError(object message){ Console.WriteLine("Error: " + message); }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class HideInInspector : Attribute {
    }

    public class AddComponentMenu : Attribute {
        public AddComponentMenu(string menuName){ }
    }

    // The host's part: what the engine does around the scripts.
    public static class Host {
        internal static List<GameObject> scene = new List<GameObject>();
        static List<IEnumerator> coroutines = new List<IEnumerator>();

        public static void PressKey(KeyCode key){
            Input.next.Add(key);
        }

        // One frame: Start what is new, Update what is active, step the coroutines, move time on.
        public static void Frame(){
            Input.down = Input.next;
            Input.next = new HashSet<KeyCode>();
            IEnumerator[] waiting = coroutines.ToArray();
            foreach(MonoBehaviour script in Running()){
                if(!script.started && Runs(script)){
                    script.started = true;
                    Call(script, "Start");
                }
            }
            foreach(MonoBehaviour script in Running()){
                if(script.started && Runs(script)){
                    Call(script, "Update");
                }
            }
            // Coroutines keep running here after their object is deactivated or destroyed, where
            // Unity stops them.
            foreach(IEnumerator routine in waiting){
                WaitForSeconds wait = routine.Current as WaitForSeconds;
                if((wait == null || Time.time >= wait.until) && !routine.MoveNext()){
                    coroutines.Remove(routine);
                }
            }
            Time.time += Time.deltaTime * Time.timeScale;
        }

        public static void Clear(){
            foreach(GameObject go in scene.ToArray()){
                go.Forget();
            }
            coroutines.Clear();
            PlayerPrefs.DeleteAll();
            Input.next.Clear();
            Time.time = 0;
            Time.timeScale = 1;
            AudioListener.pause = false;
            Application.loadedLevelName = "";
        }

        static List<MonoBehaviour> Running(){
            return scene.Where(go => go.activeInHierarchy).SelectMany(go => go.components).OfType<MonoBehaviour>().ToList();
        }

        static bool Runs(MonoBehaviour script){
            return script.enabled && script.gameObject.activeInHierarchy;
        }

        internal static void Wake(Component component){
            if(!component.awake){
                component.awake = true;
                Call(component, "Awake");
            }
            Behaviour behaviour = component as Behaviour;
            if(behaviour != null && behaviour.enabled && component.gameObject.activeInHierarchy){
                Call(component, "OnEnable");
            }
        }

        // Calls a method by name whatever its access; an IEnumerator result runs as a coroutine.
        internal static bool Call(Component component, string methodName){
            MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if(method == null){
                return false;
            }
            // With DoNotWrapExceptions, a script's exception leaves Frame and skips the scripts
            // after it, where Unity logs the exception and goes on.
            IEnumerator routine = method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null) as IEnumerator;
            if(routine != null && routine.MoveNext()){
                coroutines.Add(routine);
            }
            return true;
        }
    }
}
