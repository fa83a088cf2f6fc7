// Stand-in for Unity: the object model (objects, game objects, components, behaviours, transforms,
// coroutines). Written from the scripts' calls, not from Unity's source. A child's position follows
// its parent's; its rotation and scale are its own.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool mDestroyed;

        public virtual string name { get; set; }

        /// <summary>
        /// A destroyed object equals null, as in Unity.
        /// </summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.mDestroyed;
            bool bNull = (object)b == null || b.mDestroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return base.Equals(other); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Instantiate(original, null);
        }

        /// <summary>
        /// The copy keeps the original's local position, now relative to parent.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Clone(original, parent, null, Quaternion.identity);
        }

        /// <summary>
        /// The copy is placed before it wakes.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Clone(original, null, position, rotation);
        }

        static T Clone<T>(T original, Transform parent, Vector3? position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, parent, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component)
                {
                    CopyFields((Component)pair.Key, (Component)pair.Value, map);
                }
            }
            if (position.HasValue)
            {
                copy.transform.position = position.Value;
                copy.transform.rotation = rotation;
            }
            Engine.Wake(copy);
            return (T)map[original];
        }

        /// <summary>
        /// The game object goes at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            // The argument is cast to GameObject, so passing a component throws
            // InvalidCastException here, whereas Unity destroys just that component.
            // DestroyImmediate below does the same cast.
            Engine.sToDestroy.Add((GameObject)obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            Engine.DestroyNow((GameObject)obj);
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.layer = source.layer;
            copy.mActive = source.mActive;
            map[source] = copy;
            foreach (Component component in source.mComponents)
            {
                map[component] = component is Transform && !(component is RectTransform) ? copy.transform : copy.AddNew(component.GetType());
            }
            copy.transform.mParent = parent;
            if (parent != null)
            {
                parent.mChildren.Add(copy.transform);
            }
            foreach (Transform child in source.transform.mChildren)
            {
                CloneTree(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        /// <summary>
        /// Public fields are copied, as a scene file would hold them: references to the original's own
        /// objects point at the copy's, and each list or array is a new one.
        /// </summary>
        static void CopyFields(Component source, Component copy, Dictionary<Object, Object> map)
        {
            // Only public instance fields are read. A private field marked SerializeField keeps
            // its default in the copy, and a public field marked NonSerialized is copied; Unity
            // does the opposite in both cases.
            foreach (FieldInfo field in source.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                field.SetValue(copy, Map(field.GetValue(source), map));
            }
            if (source is Behaviour)
            {
                ((Behaviour)copy).mEnabled = ((Behaviour)source).mEnabled;
            }
        }

        static object Map(object value, Dictionary<Object, Object> map)
        {
            if (value is Object && map.ContainsKey((Object)value))
            {
                return map[(Object)value];
            }
            if (value is Array)
            {
                Array copy = (Array)((Array)value).Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(Map(copy.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in (IList)value)
                {
                    copy.Add(Map(item, map));
                }
                return copy;
            }
            return value;
        }
    }

    public sealed class GameObject : Object
    {
        public int layer;

        /// <summary>
        /// Stand-in only: a prefab template that the scene builds but that is not in play.
        /// </summary>
        public bool isTemplate;

        internal List<Component> mComponents = new List<Component>();
        internal bool mActive = true;

        public GameObject(string name)
        {
            this.name = name;
            Engine.sObjects.Add(this);
            AddNew(typeof(Transform));
        }

        public Transform transform { get { return (Transform)mComponents[0]; } }
        public bool activeSelf { get { return mActive; } }

        internal bool activeInHierarchy
        {
            get { return mActive && (transform.mParent == null || transform.mParent.gameObject.activeInHierarchy); }
        }

        internal bool inPlay
        {
            get { return !mDestroyed && !isTemplate && (transform.mParent == null || transform.mParent.gameObject.inPlay); }
        }

        public void SetActive(bool value)
        {
            if (mActive != value)
            {
                mActive = value;
                Engine.Wake(this);
            }
        }

        public T GetComponent<T>()
        {
            foreach (Component component in mComponents)
            {
                if (component is T)
                {
                    return (T)(object)component;
                }
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component
        {
            T component = (T)AddNew(typeof(T));
            if (component is MonoBehaviour && !Engine.sBuilding && inPlay && activeInHierarchy)
            {
                Engine.Wake((MonoBehaviour)(Component)component);
            }
            return component;
        }

        /// <summary>
        /// A RectTransform takes the place of the Transform, so add it first.
        /// </summary>
        internal Component AddNew(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type, true);
            component.mGameObject = this;
            if (component is Transform && mComponents.Count > 0)
            {
                mComponents[0] = component;
            }
            else
            {
                mComponents.Add(component);
            }
            return component;
        }
    }

    public class Component : Object
    {
        internal GameObject mGameObject;

        public GameObject gameObject { get { return mGameObject; } }
        public Transform transform { get { return mGameObject.transform; } }
        public override string name { get { return mGameObject.name; } set { mGameObject.name = value; } }

        public T GetComponent<T>() { return mGameObject.GetComponent<T>(); }

        public Component GetComponent(Type type)
        {
            foreach (Component component in mGameObject.mComponents)
            {
                if (type.IsInstanceOfType(component))
                {
                    return component;
                }
            }
            return null;
        }
    }

    public class Behaviour : Component
    {
        internal bool mEnabled = true;

        /// <summary>
        /// Enabling an awake behaviour on an active object calls its OnEnable.
        /// </summary>
        public bool enabled
        {
            get { return mEnabled; }
            set
            {
                bool wasEnabled = mEnabled;
                mEnabled = value;
                MonoBehaviour behaviour = this as MonoBehaviour;
                // Only switching on sends a message. Switching enabled off sends no OnDisable
                // here, whereas Unity calls OnDisable when a behaviour is disabled.
                if (value && !wasEnabled && behaviour != null && behaviour.mAwoken && gameObject.activeInHierarchy)
                {
                    Engine.Send(behaviour, "OnEnable");
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool mAwoken;
        internal bool mStarted;

        /// <summary>
        /// Runs the routine up to its first yield at once, then once a frame after Update.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(this, routine);
            Engine.sCoroutines.Add(coroutine);
            coroutine.Resume();
            return coroutine;
        }

        public void StopCoroutine(Coroutine routine)
        {
            routine.mDone = true;
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour mOwner;
        internal bool mDone;
        IEnumerator mRoutine;
        float mResumeTime;
        int mYieldFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            mOwner = owner;
            mRoutine = routine;
        }

        internal bool due { get { return Time.frameCount > mYieldFrame && Time.time >= mResumeTime; } }

        internal void Resume()
        {
            if (!mRoutine.MoveNext())
            {
                mDone = true;
                return;
            }
            WaitForSeconds wait = mRoutine.Current as WaitForSeconds;
            mYieldFrame = Time.frameCount;
            mResumeTime = Time.time + (wait != null ? wait.mSeconds : 0);
        }
    }

    public sealed class WaitForSeconds
    {
        internal float mSeconds;

        public WaitForSeconds(float seconds) { mSeconds = seconds; }
    }

    /// <summary>
    /// Resumes once a frame.
    /// </summary>
    public sealed class WaitForEndOfFrame
    {
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        internal Transform mParent;
        internal List<Transform> mChildren = new List<Transform>();

        public Vector3 position
        {
            get { return mParent == null ? localPosition : mParent.position + localPosition; }
            set { localPosition = mParent == null ? value : value - mParent.position; }
        }

        public Quaternion rotation
        {
            get { return localRotation; }
            set { localRotation = value; }
        }

        /// <summary>
        /// Setting it turns the object around z only: the game is flat.
        /// </summary>
        public Vector3 right
        {
            get { return rotation * new Vector3(1, 0, 0); }
            set { rotation = Quaternion.Euler(0, 0, (float)(Math.Atan2(value.y, value.x) * 180 / Math.PI)); }
        }

        /// <summary>
        /// The world position stays.
        /// </summary>
        public void SetParent(Transform parent)
        {
            Vector3 world = position;
            if (mParent != null)
            {
                mParent.mChildren.Remove(this);
            }
            mParent = parent;
            if (parent != null)
            {
                parent.mChildren.Add(this);
            }
            position = world;
        }
    }

    public class RectTransform : Transform
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }
}
