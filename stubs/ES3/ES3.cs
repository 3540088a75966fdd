// Stand-in for Easy Save 3 (ES3): a key-value store kept in one JSON file, SaveFile.es3, under
// Application.persistentDataPath. Values are written as JSON (primitives as is, structs such as
// Color as an object of their public fields), so they survive a restart of the process.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

public static class ES3
{
    public const string defaultFileName = "SaveFile.es3";

    public static string FilePath
    {
        get { return Path.Combine(Application.persistentDataPath, defaultFileName); }
    }

    public static void Save<T>(string key, T value)
    {
        JsonObject data = ReadFile();
        data[key] = ToNode(value, typeof(T));
        Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
        File.WriteAllText(FilePath, data.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
    }

    public static T Load<T>(string key)
    {
        if (!File.Exists(FilePath))
        {
            throw new FileNotFoundException("File \"" + FilePath + "\" could not be found.");
        }
        JsonObject data = ReadFile();
        if (!data.ContainsKey(key))
        {
            throw new KeyNotFoundException("Key \"" + key + "\" was not found in file \"" + FilePath + "\".");
        }
        return (T)FromNode(data[key], typeof(T));
    }

    public static T Load<T>(string key, T defaultValue)
    {
        JsonObject data = ReadFile();
        if (!data.ContainsKey(key))
        {
            return defaultValue;
        }
        return (T)FromNode(data[key], typeof(T));
    }

    public static bool KeyExists(string key)
    {
        return ReadFile().ContainsKey(key);
    }

    public static bool FileExists()
    {
        return File.Exists(FilePath);
    }

    static JsonObject ReadFile()
    {
        if (!File.Exists(FilePath))
        {
            return new JsonObject();
        }
        return JsonNode.Parse(File.ReadAllText(FilePath)) as JsonObject ?? new JsonObject();
    }

    static bool IsPlain(Type type)
    {
        return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal);
    }

    static JsonNode ToNode(object value, Type type)
    {
        if (value == null)
        {
            return null;
        }
        if (IsPlain(type))
        {
            return JsonSerializer.SerializeToNode(value, type);
        }
        // Any other type, arrays and lists included, is written as an object of its public
        // instance fields only, so a collection becomes an empty object here, while Easy Save 3
        // writes a collection's elements.
        var obj = new JsonObject();
        foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            obj[field.Name] = ToNode(field.GetValue(value), field.FieldType);
        }
        return obj;
    }

    static object FromNode(JsonNode node, Type type)
    {
        if (node == null)
        {
            return type.IsValueType ? Activator.CreateInstance(type) : null;
        }
        if (IsPlain(type))
        {
            return node.Deserialize(type);
        }
        object value = Activator.CreateInstance(type);
        JsonObject obj = node.AsObject();
        foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (obj.ContainsKey(field.Name))
            {
                field.SetValue(value, FromNode(obj[field.Name], field.FieldType));
            }
        }
        return value;
    }
}
