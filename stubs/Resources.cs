// Stand-in for Unity's Resources and its prefabs: an asset is Resources/<path>.json beside the
// program. A TextAsset gets the file's text, a ScriptableObject is filled from its fields, and a plain
// Load is a prefab: { "ComponentType": { "field": value } }, built anew by each Instantiate.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        // Assets are read anew on each load, so there is nothing to unload.
        public static void UnloadUnusedAssets()
        {
        }

        internal static Object Load(string path, Type type)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            if (!File.Exists(file))
            {
                return null;
            }
            string text = File.ReadAllText(file);
            if (type == typeof(TextAsset))
            {
                return new TextAsset { name = Path.GetFileName(path), text = text };
            }
            if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                Object asset = (Object)Activator.CreateInstance(type);
                asset.name = Path.GetFileName(path);
                Prefab.Fill(asset, JObject.Parse(text), null);
                return asset;
            }
            return new Prefab { name = Path.GetFileName(path), json = JObject.Parse(text) };
        }
    }

    internal class Prefab : Object
    {
        internal JObject json;

        // Builds a live copy whose components wake once all their fields are set.
        internal GameObject Build()
        {
            PlayerLoop.deferredAwakes = new List<Component>();
            GameObject root = new GameObject(name);
            root.AddComponent<RectTransform>();
            AddComponents(root, json);
            List<Component> awakes = PlayerLoop.deferredAwakes;
            PlayerLoop.deferredAwakes = null;
            foreach (Component component in awakes)
            {
                PlayerLoop.Send(component, "Awake");
            }
            return root;
        }

        private static void AddComponents(GameObject gameObject, JObject components)
        {
            foreach (JProperty entry in components.Properties())
            {
                Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(entry.Name) ?? a.GetType("UnityEngine.UI." + entry.Name)).First(t => t != null);
                Fill(gameObject.AddComponent(type), (JObject)entry.Value, gameObject);
            }
        }

        internal static void Fill(object target, JObject fields, GameObject owner)
        {
            foreach (JProperty field in fields.Properties())
            {
                FieldInfo fieldInfo = target.GetType().GetField(field.Name);
                PropertyInfo property = target.GetType().GetProperty(field.Name);
                Type type = fieldInfo != null ? fieldInfo.FieldType : property.PropertyType;
                object value = Convert(field.Value, type, owner, field.Name);
                if (fieldInfo != null)
                {
                    fieldInfo.SetValue(target, value);
                }
                else
                {
                    property.SetValue(target, value);
                }
            }
        }

        // A Unity-object field: {} (or { "property": value }) makes a child named after the field
        // holding that component, the child itself for a GameObject (whose keys are its components),
        // or a blank placeholder asset; a string is the asset at that path. Other values as they are.
        private static object Convert(JToken value, Type type, GameObject owner, string name)
        {
            if (type.IsArray && value is JArray array)
            {
                Array result = Array.CreateInstance(type.GetElementType(), array.Count);
                for (int i = 0; i < array.Count; i++)
                {
                    result.SetValue(Convert(array[i], type.GetElementType(), owner, name + i), i);
                }
                return result;
            }
            if (!typeof(Object).IsAssignableFrom(type))
            {
                return value.ToObject(type);
            }
            if (value.Type == JTokenType.String)
            {
                return Resources.Load((string)value, type);
            }
            JObject fields = (JObject)value;
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                GameObject child = new GameObject(name);
                object result = child;
                if (type == typeof(GameObject))
                {
                    AddComponents(child, fields);
                }
                else
                {
                    result = child.AddComponent(type);
                    Fill(result, fields, child);
                }
                child.transform.SetParent(owner.transform);
                return result;
            }
            Object asset = (Object)Activator.CreateInstance(type);
            asset.name = name;
            Fill(asset, fields, owner);
            return asset;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        private static Scene activeScene;

        public static Scene GetActiveScene()
        {
            return activeScene;
        }

        // Destroys the live objects and makes the named scene active; the host then creates its roots.
        public static void LoadScene(string sceneName)
        {
            PlayerLoop.DestroyAll();
            activeScene = new Scene { name = sceneName };
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = new Color(1f, 1f, 1f, 1f);
        public Material material;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}
