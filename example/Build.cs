// Unity's part: the small tools that make objects as the editor would (a scene object, a prefab, a child,
// blank placeholder art, a box collider, a body, a UI text or image).
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Build
{
    /// <summary>An object of the scene being built.</summary>
    public static GameObject Obj(string name, Transform parent = null, string tag = "Untagged")
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        if (parent != null)
        {
            go.transform.SetParent(parent, false);
        }
        return go;
    }

    /// <summary>A prefab (an asset outside the scene) with blank art: a SpriteRenderer with no sprite and an Animator.</summary>
    public static GameObject Prefab(string name, string tag = "Untagged", string layer = "Default", float x = 0f, float y = 0f)
    {
        GameObject go = Engine.CreatePrefab(name);
        go.tag = tag;
        go.layer = LayerMask.NameToLayer(layer);
        go.transform.position = new Vector3(x, y, 0f);
        Art(go);
        return go;
    }

    /// <summary>A child object, placed at its parent's local x, y.</summary>
    public static GameObject Child(GameObject parent, string name, float x = 0f, float y = 0f, string tag = "Untagged", string layer = null)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y, 0f);
        go.tag = tag;
        go.layer = layer == null ? parent.layer : LayerMask.NameToLayer(layer);
        return go;
    }

    /// <summary>Blank placeholder art.</summary>
    public static GameObject Art(GameObject go)
    {
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<Animator>();
        return go;
    }

    public static T Add<T>(GameObject go, Action<T> set = null) where T : Component
    {
        T c = go.AddComponent<T>();
        if (set != null)
        {
            set(c);
        }
        return c;
    }

    public static BoxCollider2D Box(GameObject go, float w, float h, bool trigger = false)
    {
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(w, h);
        box.isTrigger = trigger;
        return box;
    }

    public static Rigidbody2D Body(GameObject go, float gravity, RigidbodyType2D type = RigidbodyType2D.Dynamic)
    {
        Rigidbody2D body = go.AddComponent<Rigidbody2D>();
        body.gravityScale = gravity;
        body.bodyType = type;
        return body;
    }

    public static Text UIText(string name, Transform parent, string text = "", bool active = true)
    {
        GameObject go = Obj(name, parent);
        go.layer = LayerMask.NameToLayer(NameLyr.StrUI);
        Text t = go.AddComponent<Text>();
        t.text = text;
        go.SetActive(active);
        return t;
    }

    public static Image UIImage(string name, Transform parent, bool enabled = true)
    {
        GameObject go = Obj(name, parent);
        go.layer = LayerMask.NameToLayer(NameLyr.StrUI);
        Image img = go.AddComponent<Image>();
        img.enabled = enabled;
        return img;
    }

    /// <summary>A sound effect prefab: plays on awake, at its base volume times the SE option (PlaySECtrl).</summary>
    public static GameObject SE(string name, float timePlay = 0.5f)
    {
        GameObject go = Engine.CreatePrefab(name);
        Add<AudioSource>(go, a => a.volume = 0.8f);
        Add<PlaySECtrl>(go, p => p.timePlay = timePlay);
        return go;
    }
}
