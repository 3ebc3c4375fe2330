// A plain stand-in for Unity's engine (not Unity): objects, components and the transform tree.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name { get; set; }

    public static T Instantiate<T>(T original, Transform parent) where T : Object
    {
        return Copy(original, parent, null);
    }

    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
    {
        return Instantiate(original, position, rotation, null);
    }

    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
    {
        return Copy(original, parent, t => { t.position = position; t.rotation = rotation; });
    }

    /// <summary>The object and its children leave the scene at the end of the frame.</summary>
    public static void Destroy(Object obj)
    {
        // Unlike Unity, which can destroy a single component, this stub casts to GameObject, so
        // passing a component throws.
        Engine.destroyed.Add((GameObject)obj);
    }

    static T Copy<T>(T original, Transform parent, Action<Transform> place) where T : Object
    {
        var source = original as GameObject ?? ((Component)(Object)original).gameObject;
        var map = new Dictionary<Object, Object>();
        var copy = CopyTree(source, map);
        foreach (var pair in map)
        {
            Relink(pair.Value, map);
        }
        copy.name = source.name + "(Clone)";
        copy.transform.parent = parent;
        place?.Invoke(copy.transform);
        Engine.Awaken(copy);
        return (T)map[original];
    }

    static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
    {
        var copy = (GameObject)source.MemberwiseClone();
        copy.components = new List<Component>();
        map[source] = copy;
        Engine.scene.Add(copy);
        foreach (var component in source.components)
        {
            var part = (Component)component.MemberwiseClone();
            part.awoken = part.started = false;
            map[component] = part;
            copy.components.Add(part);
        }
        copy.transform.children = new List<Transform>();
        foreach (var child in source.transform.children)
        {
            CopyTree(child.gameObject, map).transform.parent = copy.transform;
        }
        return copy;
    }

    /// <summary>
    /// References into the copied tree point to the copies; a Material is copied, as Unity's
    /// renderer.material is per object; other references stay.
    /// </summary>
    static void Relink(Object copy, Dictionary<Object, Object> map)
    {
        for (var type = copy.GetType(); type != typeof(Object); type = type.BaseType)
        {
            foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                var value = field.GetValue(copy);
                if (value is Material material)
                {
                    field.SetValue(copy, new Material { color = material.color });
                }
                else if (value is Object target && map.TryGetValue(target, out var mapped))
                {
                    field.SetValue(copy, mapped);
                }
            }
        }
    }
}

public class GameObject : Object
{
    public string tag;
    internal List<Component> components = new List<Component>();
    internal bool activeSelf_ = true;

    public GameObject(string name, params Type[] components)
    {
        this.name = name;
        this.components.Add(new Transform());
        foreach (var type in components)
        {
            this.AddComponent(type);
        }
        this.components[0].gameObject = this;
        Engine.scene.Add(this);
    }

    public Transform transform => (Transform)this.components[0];
    public bool activeSelf => this.activeSelf_;
    public bool activeInHierarchy => this.activeSelf_ && (this.transform.parent == null || this.transform.parent.gameObject.activeInHierarchy);

    public void SetActive(bool value)
    {
        // Unlike Unity, which runs Awake and OnEnable at once when an object turns active, this
        // stub only sets the flag; Awake waits for the next Engine.Frame.
        this.activeSelf_ = value;
    }

    public T AddComponent<T>() where T : Component
    {
        return (T)this.AddComponent(typeof(T));
    }

    Component AddComponent(Type type)
    {
        // Unlike Unity, Awake is not called here on an active object; the next frame calls it.
        var component = (Component)Activator.CreateInstance(type);
        component.gameObject = this;
        if (component is Transform)
        {
            ((Transform)component).children = this.transform.children;
            this.components[0] = component;
        }
        else
        {
            this.components.Add(component);
        }
        return component;
    }

    public T GetComponent<T>()
    {
        foreach (var component in this.components)
        {
            if (component is T found)
            {
                return found;
            }
        }
        return default;
    }

    /// <summary>The first active object of the scene with that name, or null.</summary>
    public static GameObject Find(string name)
    {
        // Unlike Unity's GameObject.Find, a name with slashes is not read as a path; it must equal
        // one object's name exactly.
        return Engine.scene.Find(o => o.name == name && o.activeInHierarchy);
    }
}

public class Component : Object
{
    public GameObject gameObject;
    internal bool awoken, started;

    public Transform transform => this.gameObject.transform;

    public T GetComponent<T>()
    {
        return this.gameObject.GetComponent<T>();
    }
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    public void StartCoroutine(System.Collections.IEnumerator routine)
    {
        Engine.StartCoroutine(this, routine);
    }
}

public class Transform : Component
{
    internal Vector3 localPosition;
    internal Quaternion localRotation = Quaternion.identity;
    public Vector3 localScale = new Vector3(1, 1, 1);
    internal List<Transform> children = new List<Transform>();
    Transform parent_;

    /// <summary>Setting the parent keeps the local position, rotation and scale.</summary>
    public Transform parent
    {
        get => this.parent_;
        // Unity's parent setter keeps the world position instead.
        set
        {
            this.parent_?.children.Remove(this);
            this.parent_ = value;
            value?.children.Add(this);
        }
    }

    public Vector3 position
    {
        // Unlike Unity, the parent's scale plays no part in position here; only its position and
        // rotation do.
        get => this.parent == null ? this.localPosition : this.parent.position + this.parent.rotation * this.localPosition;
        set => this.localPosition = this.parent == null ? value : Quaternion.Inverse(this.parent.rotation) * (value - this.parent.position);
    }

    public Quaternion rotation
    {
        get => this.parent == null ? this.localRotation : this.parent.rotation * this.localRotation;
        set => this.localRotation = this.parent == null ? value : Quaternion.Inverse(this.parent.rotation) * value;
    }

    public Vector3 up => this.rotation * new Vector3(0, 1, 0);
    public int childCount => this.children.Count;

    public Transform GetChild(int index)
    {
        return this.children[index];
    }

    /// <summary>The direct child with that name, active or not, or null.</summary>
    public Transform Find(string name)
    {
        return this.children.Find(c => c.gameObject.name == name);
    }
}

public class RectTransform : Transform
{
    public Vector2 sizeDelta;

    public Vector2 anchoredPosition
    {
        get => this.localPosition;
        set => this.localPosition = new Vector3(value.x, value.y, this.localPosition.z);
    }
}

public class HideInInspector : Attribute
{
}
