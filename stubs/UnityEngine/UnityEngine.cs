// Stand-in for the Unity engine (UnityEngine): a plain scene of objects, components, coroutines and frames,
// with Unity's signatures and only the members that the project calls. Nothing is rendered.
// MonoBehaviour.RunFrame() is its own: the host calls it once a frame.
using System;
using System.Buffers.Binary;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public record struct Vector2(float x, float y) {
    public static Vector2 Lerp(Vector2 a, Vector2 b, float t) => new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);
}

public record struct Vector3(float x, float y, float z) {
    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
}

public record struct Rect(float x, float y, float width, float height);

public record struct Color(float r, float g, float b, float a);

public static class ColorUtility {
    public static bool TryParseHtmlString(string htmlString, out Color color) {
        bool lRead = int.TryParse(htmlString?.TrimStart('#'), NumberStyles.HexNumber, null, out int lRgb);
        // Only hex digits read as RRGGBB are taken in this stub; Unity also accepts colour names
        // and the #RGB, #RGBA and #RRGGBBAA forms.
        color = new Color((lRgb >> 16) / 255f, (lRgb >> 8 & 255) / 255f, (lRgb & 255) / 255f, lRead ? 1 : 0);
        return lRead;
    }
}

public enum FilterMode { Point, Bilinear, Trilinear }

public enum TextureWrapMode { Repeat, Clamp }

public class Object {
    public string name { get; set; }

    /// <summary>
    /// Destroy here unlinks and removes a GameObject at once and ignores components; Unity defers
    /// destruction to the end of the frame and also destroys components.
    /// </summary>
    public static void Destroy(Object obj) {
        if (obj is GameObject lObject) {
            lObject.transform.SetParent(null);
            lObject.Remove();
        }
    }

    /// <summary>
    /// This stub searches only MonoBehaviours and includes inactive ones; Unity's FindObjectOfType
    /// skips inactive objects.
    /// </summary>
    public static T FindObjectOfType<T>() where T : Object => MonoBehaviour.sAll.OfType<T>().FirstOrDefault();
}

public class Texture : Object {
    public int width { get; protected set; }
    public int height { get; protected set; }
    public FilterMode filterMode { get; set; }
    public TextureWrapMode wrapMode { get; set; }
}

public class Texture2D : Texture {
    public Texture2D(int width, int height) {
        this.width = width;
        this.height = height;
    }

    /// <summary>Takes the size of a PNG from its header</summary>
    public bool LoadImage(byte[] data) {
        // LoadImage only reads the width and height from a PNG header and keeps no pixels, unlike
        // Unity, which decodes PNG or JPG data.
        width = BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(16));
        height = BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(20));
        return true;
    }
}

public class Sprite : Object {
    public Texture2D texture { get; private set; }

    /// <summary>
    /// rect and pivot are ignored in this stub.
    /// </summary>
    public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture };
}

public class GameObject : Object {
    private readonly List<Component> mComponents = new List<Component>();

    public Transform transform { get; }
    public bool activeSelf { get; private set; } = true;
    public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public GameObject(string name, params Type[] components) {
        this.name = name;
        transform = (Transform)AddComponent(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
        foreach (Type lType in components.Where(t => t != typeof(RectTransform))) {
            AddComponent(lType);
        }
    }

    public Component AddComponent(Type componentType) {
        Component lComponent = (Component)Activator.CreateInstance(componentType);
        lComponent.gameObject = this;
        mComponents.Add(lComponent);
        if (lComponent is MonoBehaviour lBehaviour) {
            MonoBehaviour.sAll.Add(lBehaviour);
            // Awake runs here even when the object is inactive; Unity calls it only once the
            // object is active.
            lBehaviour.Call("Awake");
        }
        return lComponent;
    }

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    public T GetComponent<T>() => mComponents.OfType<T>().FirstOrDefault();

    public void SetActive(bool value) => activeSelf = value;

    internal void Remove() {
        MonoBehaviour.sAll.RemoveAll(b => mComponents.Contains(b));
        foreach (Transform lChild in transform) {
            lChild.gameObject.Remove();
        }
    }
}

public class Component : Object {
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    public T GetComponentInChildren<T>() {
        T lFound = GetComponent<T>();
        foreach (Transform lChild in transform) {
            lFound ??= lChild.GetComponentInChildren<T>();
        }
        return lFound;
    }
}

public class Transform : Component, IEnumerable {
    private readonly List<Transform> mChildren = new List<Transform>();

    public Transform parent { get; private set; }
    public Vector3 localPosition { get; set; }

    public void SetParent(Transform parent) {
        this.parent?.mChildren.Remove(this);
        this.parent = parent;
        parent?.mChildren.Add(this);
    }

    public Transform Find(string n) {
        Transform lFound = this;
        foreach (string lName in n.Split('/')) {
            lFound = lFound?.mChildren.FirstOrDefault(c => c.gameObject.name == lName);
        }
        return lFound;
    }

    public IEnumerator GetEnumerator() => mChildren.ToList().GetEnumerator();
}

public class RectTransform : Transform {
    public Vector2 sizeDelta { get; set; }
}

public class CanvasGroup : Component {
    public float alpha { get; set; } = 1;
}

public sealed class Coroutine {
    private readonly Stack<IEnumerator> mStack = new Stack<IEnumerator>();

    internal bool Done => mStack.Count == 0;

    internal Coroutine(IEnumerator routine) {
        mStack.Push(routine);
    }

    /// <summary>Runs up to the next yield that waits: a frame, or an unfinished coroutine</summary>
    internal void Step() {
        while (mStack.Count > 0) {
            IEnumerator lTop = mStack.Peek();
            if (lTop.Current is Coroutine lWaited && !lWaited.Done) {
                return;
            }
            if (!lTop.MoveNext()) {
                mStack.Pop();
            }
            else if (lTop.Current is IEnumerator lNested) {
                mStack.Push(lNested);
            }
            else if (lTop.Current is not Coroutine) {
                return;
            }
        }
    }
}

public class MonoBehaviour : Component {
    internal static readonly List<MonoBehaviour> sAll = new List<MonoBehaviour>();

    private readonly List<Coroutine> mCoroutines = new List<Coroutine>();
    private bool mStarted;

    public Coroutine StartCoroutine(IEnumerator routine) {
        Coroutine lCoroutine = new Coroutine(routine);
        mCoroutines.Add(lCoroutine);
        lCoroutine.Step();
        return lCoroutine;
    }

    internal void Call(string pMethod) {
        GetType().GetMethod(pMethod, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
    }

    /// <summary>One frame: Start where not done yet, Update, coroutines, then time goes on</summary>
    public static void RunFrame() {
        foreach (MonoBehaviour lBehaviour in sAll.Where(b => !b.mStarted && b.gameObject.activeInHierarchy).ToList()) {
            lBehaviour.mStarted = true;
            lBehaviour.Call("Start");
        }
        foreach (MonoBehaviour lBehaviour in sAll.Where(b => b.gameObject.activeInHierarchy).ToList()) {
            lBehaviour.Call("Update");
        }
        foreach (MonoBehaviour lBehaviour in sAll.ToList()) {
            foreach (Coroutine lCoroutine in lBehaviour.mCoroutines.ToList()) {
                if (sAll.Contains(lBehaviour)) {
                    lCoroutine.Step();
                }
            }
            lBehaviour.mCoroutines.RemoveAll(c => c.Done);
        }
        Time.time += Time.deltaTime;
    }
}

public static class Time {
    public static float time { get; internal set; }
    /// <summary>
    /// deltaTime is fixed at 0.02 in this stub, unlike Unity, where it is the measured time of the
    /// last frame.
    /// </summary>
    public static float deltaTime => 0.02f;
}

public static class Debug {
    public static void Log(object message) => Console.WriteLine(message);

    public static void LogError(object message) => Console.Error.WriteLine(message);
}

public static class Application {
    public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
    public static string persistentDataPath => Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Vertikal")).FullName;
}

public static class Resources {
    public static void UnloadUnusedAssets() {
    }
}
