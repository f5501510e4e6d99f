// Replacement for the client framework `hcore` (core part): table attributes, logging,
// singletons, [InitOnLoad] methods, callbacks, byte buffers and the field-by-field binary
// Serializer with its JSON dump. Also declares the framework namespaces the scripts import
// (client_common, client_tools, XLS, Pathfinding.RVO, FrameWork.ObjectPool), of which they use
// nothing else.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

/// <summary>Base of every exported table row class.</summary>
public class Table { }

/// <summary>Marks a table row field with its column; key and list columns index the row.</summary>
[AttributeUsage(AttributeTargets.Field)]
public class TableMemberAttribute : Attribute
{
    public readonly int column;
    public readonly bool isKey, isList;
    public TableMemberAttribute(int column, bool isKey, bool isList = false)
    {
        this.column = column;
        this.isKey = isKey;
        this.isList = isList;
    }
}

public delegate void LoadFileCallback();

/// <summary>Log category of the game logic.</summary>
public class LogicLog { }

/// <summary>Marks a static method that InitOnLoadMethodManager runs at start.</summary>
[AttributeUsage(AttributeTargets.Method)]
public class InitOnLoadAttribute : Attribute { }

namespace client_common { static class Namespace { } }
namespace client_tools { static class Namespace { } }
namespace XLS { static class Namespace { } }
namespace Pathfinding.RVO { static class Namespace { } }
namespace FrameWork.ObjectPool { static class Namespace { } }

namespace hcore
{
    public delegate void Callback();
    public delegate void Callback<T>(T a);
    public delegate void Callback<T1, T2>(T1 a, T2 b);
    public delegate void Callback<T1, T2, T3>(T1 a, T2 b, T3 c);
    public delegate void Callback<T1, T2, T3, T4>(T1 a, T2 b, T3 c, T4 d);
    public delegate void Callback<T1, T2, T3, T4, T5>(T1 a, T2 b, T3 c, T4 d, T5 e);

    public static class LogSystem<T>
    {
        public static void Error(string msg, params object[] args) { Console.Error.WriteLine("[" + typeof(T).Name + "] error: " + msg); }
        public static void Warn(string msg, params object[] args) { Console.WriteLine("[" + typeof(T).Name + "] warn: " + msg); }
        public static void Info(string msg, params object[] args) { Console.WriteLine("[" + typeof(T).Name + "] " + msg); }
    }

    /// <summary>
    /// One shared instance per type. The instance is published before its constructor runs, so a
    /// constructor that reaches Singleton&lt;T&gt;.instance again gets the same object.
    /// </summary>
    public class Singleton<T> where T : new()
    {
        static T s_instance;
        static bool created;

        public static T instance
        {
            get
            {
                if (!created)
                {
                    created = true;
                    s_instance = (T)global::System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(T));
                    typeof(T).GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)
                        .Invoke(s_instance, null);
                }
                return s_instance;
            }
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class SingltonClassAttribute : Attribute { }

    public static class InitOnLoadMethodManager
    {
        /// <summary>Runs every static [InitOnLoad] method in the assembly of the given type.</summary>
        public static void ProcessInitOnLoadMethods(Type type)
        {
            foreach (Type t in type.Assembly.GetTypes())
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.IsDefined(typeof(InitOnLoadAttribute), false) && !t.ContainsGenericParameters)
                        m.Invoke(null, null);
        }
    }

    public class runtime_exception : Exception
    {
        public string what_ = "";
        public runtime_exception() { }
        public runtime_exception(string what) : base(what) { what_ = what; }
        public override string ToString() { return GetType().Name + ": " + what_; }
    }

    /// <summary>A growable byte buffer.</summary>
    public class NetBuffer
    {
        internal byte[] data;
        internal int length;
        public NetBuffer(int capacity) { data = new byte[Math.Max(capacity, 1)]; }
        public NetBuffer(byte[] bytes) { data = (byte[])bytes.Clone(); length = bytes.Length; }
        public int Length { get { return length; } }
        public byte[] ToArray() { byte[] r = new byte[length]; Array.Copy(data, r, length); return r; }

        internal void Append(byte[] bytes)
        {
            if (length + bytes.Length > data.Length) Array.Resize(ref data, Math.Max(data.Length * 2, length + bytes.Length));
            Array.Copy(bytes, 0, data, length, bytes.Length);
            length += bytes.Length;
        }

        public override bool Equals(object obj)
        {
            NetBuffer o = obj as NetBuffer;
            return o != null && ToArray().SequenceEqual(o.ToArray());
        }

        public override int GetHashCode() { return length; }
    }

    /// <summary>Appends to a buffer.</summary>
    public class NetOutStream
    {
        internal readonly NetBuffer buffer;
        internal readonly BinaryWriter writer;
        readonly MemoryStream ms = new MemoryStream();
        public NetOutStream(NetBuffer buffer) { this.buffer = buffer; writer = new BinaryWriter(ms, Encoding.UTF8); }
        internal void Flush()
        {
            writer.Flush();
            buffer.Append(ms.ToArray());
            ms.SetLength(0);
        }
    }

    /// <summary>Reads a buffer from its start.</summary>
    public class NetInStream
    {
        internal readonly BinaryReader reader;
        public NetInStream(NetBuffer buffer) { reader = new BinaryReader(new MemoryStream(buffer.ToArray()), Encoding.UTF8); }
    }

    /// <summary>Writes and reads objects field by field (public instance fields, in declaration order).</summary>
    public static class Serializer
    {
        public enum DataType { DT_DEFAULT = 0, DT_OBJECT = 1, DT_Object = DT_OBJECT }

        public static void Save<T>(NetOutStream stream, DataType type, T data)
        {
            Write(stream.writer, typeof(T), data);
            stream.Flush();
        }

        public static void Save(NetOutStream stream, Type type, object data)
        {
            Write(stream.writer, type, data);
            stream.Flush();
        }

        public static T Load<T>(NetInStream stream)
        {
            return (T)Read(stream.reader, typeof(T));
        }

        public static void Load(NetInStream stream, DataType dataType, Type type, ref object obj)
        {
            obj = Read(stream.reader, type);
        }

        /// <summary>Copy of an object made by writing and reading it back.</summary>
        public static object Copy(Type type, object data)
        {
            NetBuffer buf = new NetBuffer(32);
            Save(new NetOutStream(buf), type, data);
            return Read(new NetInStream(buf).reader, type);
        }

        static IEnumerable<FieldInfo> Fields(Type t)
        {
            return t.GetFields(BindingFlags.Instance | BindingFlags.Public).OrderBy(f => f.MetadataToken);
        }

        static void Write(BinaryWriter w, Type t, object v)
        {
            if (t.IsEnum) { w.Write(Convert.ToInt64(v)); return; }
            switch (Type.GetTypeCode(t))
            {
                case TypeCode.Boolean: w.Write((bool)v); return;
                case TypeCode.Byte: w.Write((byte)v); return;
                case TypeCode.SByte: w.Write((sbyte)v); return;
                case TypeCode.Int16: w.Write((short)v); return;
                case TypeCode.UInt16: w.Write((ushort)v); return;
                case TypeCode.Int32: w.Write((int)v); return;
                case TypeCode.UInt32: w.Write((uint)v); return;
                case TypeCode.Int64: w.Write((long)v); return;
                case TypeCode.UInt64: w.Write((ulong)v); return;
                case TypeCode.Single: w.Write((float)v); return;
                case TypeCode.Double: w.Write((double)v); return;
            }
            if (!t.IsValueType)
            {
                w.Write(v != null);
                if (v == null) return;
            }
            if (t == typeof(string)) { w.Write((string)v); return; }
            if (t == typeof(NetBuffer)) { byte[] b = ((NetBuffer)v).ToArray(); w.Write(b.Length); w.Write(b); return; }
            if (t.IsArray)
            {
                Array a = (Array)v;
                w.Write(a.Length);
                foreach (object e in a) Write(w, t.GetElementType(), e);
                return;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList l = (IList)v;
                w.Write(l.Count);
                foreach (object e in l) Write(w, t.GetGenericArguments()[0], e);
                return;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>))
            {
                IDictionary d = (IDictionary)v;
                w.Write(d.Count);
                foreach (DictionaryEntry e in d)
                {
                    Write(w, t.GetGenericArguments()[0], e.Key);
                    Write(w, t.GetGenericArguments()[1], e.Value);
                }
                return;
            }
            foreach (FieldInfo f in Fields(t)) Write(w, f.FieldType, f.GetValue(v));
        }

        static object Read(BinaryReader r, Type t)
        {
            if (t.IsEnum) return Enum.ToObject(t, r.ReadInt64());
            switch (Type.GetTypeCode(t))
            {
                case TypeCode.Boolean: return r.ReadBoolean();
                case TypeCode.Byte: return r.ReadByte();
                case TypeCode.SByte: return r.ReadSByte();
                case TypeCode.Int16: return r.ReadInt16();
                case TypeCode.UInt16: return r.ReadUInt16();
                case TypeCode.Int32: return r.ReadInt32();
                case TypeCode.UInt32: return r.ReadUInt32();
                case TypeCode.Int64: return r.ReadInt64();
                case TypeCode.UInt64: return r.ReadUInt64();
                case TypeCode.Single: return r.ReadSingle();
                case TypeCode.Double: return r.ReadDouble();
            }
            if (!t.IsValueType && !r.ReadBoolean()) return null;
            if (t == typeof(string)) return r.ReadString();
            if (t == typeof(NetBuffer)) return new NetBuffer(r.ReadBytes(r.ReadInt32()));
            if (t.IsArray)
            {
                Array a = Array.CreateInstance(t.GetElementType(), r.ReadInt32());
                for (int i = 0; i < a.Length; i++) a.SetValue(Read(r, t.GetElementType()), i);
                return a;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList l = (IList)Activator.CreateInstance(t);
                int n = r.ReadInt32();
                for (int i = 0; i < n; i++) l.Add(Read(r, t.GetGenericArguments()[0]));
                return l;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>))
            {
                IDictionary d = (IDictionary)Activator.CreateInstance(t);
                int n = r.ReadInt32();
                for (int i = 0; i < n; i++)
                {
                    object k = Read(r, t.GetGenericArguments()[0]);
                    d[k] = Read(r, t.GetGenericArguments()[1]);
                }
                return d;
            }
            object o = global::System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
            foreach (FieldInfo f in Fields(t)) f.SetValue(o, Read(r, f.FieldType));
            return o;
        }

        static readonly global::System.Text.Json.JsonSerializerOptions jsonText = new global::System.Text.Json.JsonSerializerOptions
        {
            Encoder = global::System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping
        };

        /// <summary>JSON text of an object's public fields.</summary>
        public static string ToJson(Type t, object v)
        {
            StringBuilder sb = new StringBuilder();
            Json(sb, t, v);
            return sb.ToString();
        }

        static void Json(StringBuilder sb, Type t, object v)
        {
            if (v == null) { sb.Append("null"); return; }
            t = v.GetType();
            if (t == typeof(string) || t.IsEnum) { sb.Append(global::System.Text.Json.JsonSerializer.Serialize(v.ToString(), jsonText)); return; }
            if (t == typeof(bool)) { sb.Append((bool)v ? "true" : "false"); return; }
            if (t.IsPrimitive) { sb.Append(Convert.ToString(v, CultureInfo.InvariantCulture)); return; }
            if (t == typeof(NetBuffer)) { sb.Append('"').Append(Convert.ToBase64String(((NetBuffer)v).ToArray())).Append('"'); return; }
            if (v is IDictionary)
            {
                sb.Append('{');
                bool first = true;
                foreach (DictionaryEntry e in (IDictionary)v)
                {
                    if (!first) sb.Append(',');
                    first = false;
                    sb.Append(global::System.Text.Json.JsonSerializer.Serialize(Convert.ToString(e.Key, CultureInfo.InvariantCulture), jsonText)).Append(':');
                    Json(sb, typeof(object), e.Value);
                }
                sb.Append('}');
                return;
            }
            if (v is IEnumerable)
            {
                sb.Append('[');
                bool first = true;
                foreach (object e in (IEnumerable)v)
                {
                    if (!first) sb.Append(',');
                    first = false;
                    Json(sb, typeof(object), e);
                }
                sb.Append(']');
                return;
            }
            sb.Append('{');
            bool firstField = true;
            foreach (FieldInfo f in Fields(t))
            {
                if (!firstField) sb.Append(',');
                firstField = false;
                sb.Append('"').Append(f.Name).Append("\":");
                Json(sb, f.FieldType, f.GetValue(v));
            }
            sb.Append('}');
        }
    }

    /// <summary>Values stored by integer key, each saved with the Serializer.</summary>
    public class Packet
    {
        public Dictionary<int, NetBuffer> values = new Dictionary<int, NetBuffer>();

        public static Packet LoadPacket(NetBuffer buffer)
        {
            Packet p = new Packet();
            if (buffer != null && buffer.Length > 0) p.values = Serializer.Load<Dictionary<int, NetBuffer>>(new NetInStream(buffer));
            return p;
        }

        public NetBuffer ToBuffer()
        {
            NetBuffer buf = new NetBuffer(32);
            Serializer.Save(new NetOutStream(buf), 0, values);
            return buf;
        }

        public void Set<T>(int key, T value)
        {
            NetBuffer buf = new NetBuffer(8);
            Serializer.Save(new NetOutStream(buf), 0, value);
            values[key] = buf;
        }

        public T Get<T>(int key)
        {
            T v = default(T);
            Get(key, ref v);
            return v;
        }

        public bool Get<T>(int key, ref T value)
        {
            NetBuffer buf;
            if (!values.TryGetValue(key, out buf)) return false;
            value = Serializer.Load<T>(new NetInStream(buf));
            return true;
        }
    }
}
namespace FrameWork.Event { static class Namespace { } }
namespace FrameWork.Logic.AttributeAndComponent { static class Namespace { } }
