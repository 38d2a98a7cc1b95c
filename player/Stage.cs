// Scene stand-in helpers: objects built as a scene file would hold them, their serialized fields set as Unity's
// loader sets them (before Awake), null references filled with blank placeholders named after the field.
using System;
using System.Reflection;
using Telletia.Unity.Activity;
using Telletia.Unity.Common;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Stage
{
    const BindingFlags Instance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    // An object with the ReferencedObject id the activity looks up and the component it asks for; setup runs on
    // the filled component before the object wakes.
    public static T Build<T>(UIReferencedObjectIds id, Action<T> setup = null, Transform parent = null) where T : Component
    {
        return Build<T, UIReferencedObject, UIReferencedObjectIds>(typeof(T).Name, id, setup, parent);
    }

    // The same for any kind of ReferencedObject, the object named as given; an id of NONE (-1) adds no reference.
    public static T Build<T, TReference, TId>(string name, TId id, Action<T> setup = null, Transform parent = null)
        where T : Component where TReference : ReferencedObject<TId> where TId : struct, Enum
    {
        var go = new GameObject(name);
        go.SetActive(false);
        if (parent != null)
        {
            go.transform.SetParent(parent, false);
        }
        if (Convert.ToInt32(id) != -1)
        {
            go.AddComponent<TReference>().Id = id;
        }
        if (typeof(Telletia.Unity.UI.UserInterface).IsAssignableFrom(typeof(T)))
        {
            ScreenSized(go);
        }
        var component = Add<T>(go);
        Fill(component);
        setup?.Invoke(component);
        go.SetActive(true);
        return component;
    }

    // A UI fills the screen, as under a Canvas: a Canvas on a RectTransform stretched over its parent (a root
    // Canvas over the screen).
    public static void ScreenSized(GameObject go)
    {
        Add<Canvas>(go);
        var rect = Add<RectTransform>(go);
        rect.anchorMin = Vector2.zero;
        rect.anchorMax = Vector2.one;
        rect.sizeDelta = Vector2.zero;
    }

    // The object's component of that type, added when it has none (AddComponent adds what the class requires).
    public static T Add<T>(GameObject go) where T : Component
    {
        return (T)Add(go, typeof(T));
    }

    static Component Add(GameObject go, Type type)
    {
        return go.GetComponent(type) ?? go.AddComponent(type);
    }

    // A serialized field, searched along the class chain.
    static FieldInfo Field(object target, string field)
    {
        for (var t = target.GetType(); t != null; t = t.BaseType)
        {
            var f = t.GetField(field, Instance | BindingFlags.DeclaredOnly);
            if (f != null)
            {
                return f;
            }
        }
        throw new MissingFieldException(target.GetType().Name, field);
    }

    public static void Set(object target, string field, object value)
    {
        Field(target, field).SetValue(target, value);
    }

    // Fills each null serialized GameObject/Component reference with a blank child object named after the field.
    public static void Fill(Component component, int depth = 2)
    {
        for (var t = component.GetType(); t != null && t.Assembly != typeof(MonoBehaviour).Assembly; t = t.BaseType)
        {
            foreach (var f in t.GetFields(Instance | BindingFlags.DeclaredOnly))
            {
                if (f.IsStatic || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) || f.GetValue(component) != null)
                {
                    continue;
                }
                if (f.FieldType == typeof(GameObject))
                {
                    f.SetValue(component, (f.Name.Contains("Prefab") ? Prefab(f.Name) : Child(component, f.Name)).gameObject);
                }
                else if (typeof(Component).IsAssignableFrom(f.FieldType) && !f.FieldType.IsAbstract)
                {
                    var child = Child(component, f.Name);
                    var placeholder = f.FieldType == typeof(Transform) ? child : Add(child.gameObject, f.FieldType);
                    f.SetValue(component, placeholder);
                    if (depth > 0)
                    {
                        Fill(placeholder, depth - 1);
                    }
                }
            }
        }
    }

    // A prefab stand-in: active itself, kept under an inactive holder so that it neither wakes nor is clicked.
    public static Transform Prefab(string name)
    {
        var holder = new GameObject("prefabs");
        holder.SetActive(false);
        var go = new GameObject(name);
        go.transform.SetParent(holder.transform, false);
        return go.transform;
    }

    public static T Get<T>(object target, string field)
    {
        return (T)Field(target, field).GetValue(target);
    }

    // A placeholder is a UI object, on a RectTransform.
    static Transform Child(Component parent, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go.AddComponent<RectTransform>();
    }

    // A button that calls what the scene's OnClick would call.
    public static Button Button(Transform parent, string name, UnityAction onClick)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent, false);
        var button = go.AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }
}
