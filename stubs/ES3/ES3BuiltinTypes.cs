// Replacement for Easy Save 3 (ES3Types.ES3Type_int, _string, _enum...): the built-in serializers of plain values.
using System;
using ES3Internal;
using Newtonsoft.Json.Linq;

namespace ES3Internal
{
    // A number, bool, char or string, written as a JSON value.
    public class ES3ValueType : ES3Type
    {
        public ES3ValueType(Type type) : base(type) { }
        public override void Write(object obj, ES3Writer writer) => writer.WriteToken(new JValue(obj));
        public override object Read<T>(ES3Reader reader) => ReadAs(reader, type);
        internal override object ReadAs(ES3Reader reader, Type declared) => reader.Current.ToObject(type);
    }
}

namespace ES3Types
{
    public class ES3Type_int : ES3ValueType { public static ES3Type Instance; public ES3Type_int() : base(typeof(int)) { Instance = this; } }
    public class ES3Type_uint : ES3ValueType { public static ES3Type Instance; public ES3Type_uint() : base(typeof(uint)) { Instance = this; } }
    public class ES3Type_long : ES3ValueType { public static ES3Type Instance; public ES3Type_long() : base(typeof(long)) { Instance = this; } }
    public class ES3Type_ulong : ES3ValueType { public static ES3Type Instance; public ES3Type_ulong() : base(typeof(ulong)) { Instance = this; } }
    public class ES3Type_float : ES3ValueType { public static ES3Type Instance; public ES3Type_float() : base(typeof(float)) { Instance = this; } }
    public class ES3Type_double : ES3ValueType { public static ES3Type Instance; public ES3Type_double() : base(typeof(double)) { Instance = this; } }
    public class ES3Type_bool : ES3ValueType { public static ES3Type Instance; public ES3Type_bool() : base(typeof(bool)) { Instance = this; } }
    public class ES3Type_string : ES3ValueType { public static ES3Type Instance; public ES3Type_string() : base(typeof(string)) { Instance = this; } }

    // Any enum: its underlying number; read back as the enum the caller or the member asks for.
    public class ES3Type_enum : ES3Type
    {
        public static ES3Type Instance;
        public ES3Type_enum() : base(typeof(Enum)) { Instance = this; }
        public ES3Type_enum(Type type) : base(type) { }

        public override void Write(object obj, ES3Writer writer) =>
            writer.WriteToken(new JValue(Convert.ChangeType(obj, Enum.GetUnderlyingType(obj.GetType()))));
        public override object Read<T>(ES3Reader reader) => ReadAs(reader, typeof(T));
        internal override object ReadAs(ES3Reader reader, Type declared)
        {
            Type e = Nullable.GetUnderlyingType(declared) ?? declared;
            if (!e.IsEnum) e = type;
            JToken token = reader.Current;
            if (!e.IsEnum) return token.ToObject<long>();
            return token.Type == JTokenType.String ? Enum.Parse(e, (string)token) : Enum.ToObject(e, token.ToObject<long>());
        }
    }

    // Written as DateTime.ToBinary(), which keeps the kind.
    public class ES3Type_DateTime : ES3Type
    {
        public static ES3Type Instance;
        public ES3Type_DateTime() : base(typeof(DateTime)) { Instance = this; }
        public override void Write(object obj, ES3Writer writer) => writer.WriteToken(new JValue(((DateTime)obj).ToBinary()));
        public override object Read<T>(ES3Reader reader) => DateTime.FromBinary(reader.Current.ToObject<long>());
    }

    public class ES3Type_byteArray : ES3Type
    {
        public static ES3Type Instance;
        public ES3Type_byteArray() : base(typeof(byte[])) { Instance = this; }
        public override void Write(object obj, ES3Writer writer) => writer.WriteToken(new JValue(Convert.ToBase64String((byte[])obj)));
        public override object Read<T>(ES3Reader reader) => Convert.FromBase64String((string)reader.Current);
        public override void ReadInto<T>(ES3Reader reader, object obj) => ((byte[])Read<T>(reader)).CopyTo((byte[])obj, 0);
    }
}
