// Stand-in for Unity's Object, GameObject, Component, Transform and MonoBehaviour: the members the scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public static GameObject Instantiate(GameObject original)
        {
            Transform t = original.GetComponent<Transform>();
            return Instantiate(original, t.localPosition, t.rotation, null);
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            return Instantiate(original, position, rotation, null);
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
        {
            GameObject clone = original.Clone();
            clone.name = original.name + "(Clone)";
            Transform t = clone.GetComponent<Transform>();
            if (parent != null)
            {
                t.SetParent(parent);
            }
            else
            {
                Engine.roots.Add(clone);
            }
            t.position = position;
            t.rotation = rotation;
            Engine.Wake(clone);
            return clone;
        }

        /// <summary>
        /// Takes only a GameObject, while Unity's Destroy accepts any Object, including components.
        /// </summary>
        public static void Destroy(GameObject obj, float t = 0)
        {
            Engine.destroys.Add(new KeyValuePair<GameObject, double>(obj, Engine.time + t));
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeInHierarchy
        {
            get
            {
                Transform parent = GetComponent<Transform>().parent;
                return activeSelf && (parent == null || parent.gameObject.activeInHierarchy);
            }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value && Engine.InScene(this))
            {
                Engine.Wake(this);
            }
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in components)
            {
                if (c is T found)
                {
                    return found;
                }
            }
            return null;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        // 复制预制体: 脚本是新的, 其余组件连同数值一起复制
        internal GameObject Clone()
        {
            GameObject copy = new GameObject(name);
            copy.tag = tag;
            copy.activeSelf = activeSelf;
            Transform from = GetComponent<Transform>();
            Transform to = copy.GetComponent<Transform>();
            to.localPosition = from.localPosition;
            to.rotation = from.rotation;
            to.localScale = from.localScale;
            foreach (Component c in components)
            {
                if (!(c is Transform))
                {
                    // Scripts are created with their default field values, so values set on the
                    // prefab's script are lost. Unity copies serialized fields.
                    Component cc = c is MonoBehaviour ? (Component)Activator.CreateInstance(c.GetType()) : c.Copy();
                    cc.gameObject = copy;
                    copy.components.Add(cc);
                }
            }
            foreach (Transform child in from.children)
            {
                child.gameObject.Clone().GetComponent<Transform>().SetParent(to);
            }
            return copy;
        }

        public static GameObject Find(string name)
        {
            return Engine.Active().Find(go => go.name == name);
        }

        /// <summary>
        /// An undefined tag gives null here, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.Active().Find(go => go.tag == tag);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.Active().FindAll(go => go.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public string tag
        {
            get { return gameObject.tag; }
        }

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }

        internal Component Copy()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localPosition;
        /// <summary>
        /// A plain world rotation that is never combined with the parent's. Unity also keeps a
        /// separate localRotation, which is absent here.
        /// </summary>
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        /// <summary>
        /// Parent rotation and scale are ignored: world position is just the parent's position plus
        /// localPosition, unlike Unity.
        /// </summary>
        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        /// <summary>
        /// Keeps localPosition, so the world position moves with the new parent, whereas Unity's
        /// SetParent keeps the world position by default. A null parent throws here, while Unity
        /// allows it.
        /// </summary>
        internal void SetParent(Transform newParent)
        {
            if (parent != null)
            {
                parent.children.Remove(this);
            }
            Engine.roots.Remove(gameObject);
            parent = newParent;
            newParent.children.Add(this);
        }

        // 按路径查找子物体, 未激活的也算
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.Find(c => c.name == part);
                if (t == null)
                {
                    return null;
                }
            }
            return t;
        }

        public void Translate(Vector3 translation)
        {
            localPosition = localPosition + rotation * translation;
        }

        public void Rotate(Vector3 eulers)
        {
            rotation = rotation * Quaternion.Euler(eulers);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            Engine.timers.Add(new Engine.Timer(this, methodName, null, time, -1));
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.timers.Add(new Engine.Timer(this, methodName, null, time, repeatRate));
        }

        public void CancelInvoke()
        {
            Engine.timers.RemoveAll(t => t.owner == this && t.routine == null);
        }

        public void CancelInvoke(string methodName)
        {
            Engine.timers.RemoveAll(t => t.owner == this && t.routine == null && t.method == methodName);
        }

        public void StartCoroutine(string methodName)
        {
            System.Collections.IEnumerator routine = (System.Collections.IEnumerator)Engine.Method(GetType(), methodName, 0).Invoke(this, null);
            Engine.Resume(new Engine.Timer(this, methodName, routine, 0, -1));
        }
    }
}
