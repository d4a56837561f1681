/*
 * Converts between .NET objects and AMF3 bytes for the lobby messages. Writing goes through a
 * fresh Writer for each call. The Writer walks the value recursively and keeps three reference
 * tables (strings, objects by identity, traits), so a repeated string, object or traits block is
 * sent as an index. Reading uses the instance's own fields, which Read resets, and ReadValue
 * dispatches on the marker byte to the array, object, vector and scalar readers. Both sides
 * register a container before its contents, so a nested reference to it gets the same index on
 * both ends. Only one Read can run at a time on an instance, because position and the tables are
 * shared fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace SSJJ.Packet.AmfData
{
    /// <summary>
    /// The lobby protocol's AMF3 codec. A message is one AMF3 value (a common.net.APC object)
    /// framed by a 4-byte big-endian length. Typed objects are matched to local classes by the
    /// alias tables: classNameIndex (wire name → type, for reading; LobbyServer fills it) and
    /// sendClassNameIndex (type → wire name, for writing; a type missing there is written under the
    /// first wire name classNameIndex gives it, else as an anonymous object).
    /// Reading gives: null, bool, int (AMF3 integer), double, string, DateTime, byte[], ArrayList
    /// (a dense array), Hashtable (an array with named keys, or an object of unknown class), or an
    /// instance of the aliased class with its public fields and properties set by name.
    /// </summary>
    public class CAmf3Helper
    {
        /// <summary>
        /// Static and shared by every reader and writer, so an alias added here affects all later
        /// messages. ReadObject looks traits names up in it, and WireName scans it in reverse.
        /// </summary>
        public static Dictionary<string, Type> classNameIndex = new Dictionary<string, Type>();
        /// <summary>
        /// WireName consults this table before classNameIndex, so an entry here wins over any
        /// reverse match there.
        /// </summary>
        public static Dictionary<Type, string> sendClassNameIndex = new Dictionary<Type, string>();

        /// <summary>
        /// AMF3 type marker bytes. ReadValue accepts all of them. The Writer only emits Null,
        /// False, True, Integer, Double, String, Date, Array, Object and ByteArray.
        /// </summary>
        private const byte MUndefined = 0x00, MNull = 0x01, MFalse = 0x02, MTrue = 0x03, MInteger = 0x04, MDouble = 0x05,
            MString = 0x06, MXmlDoc = 0x07, MDate = 0x08, MArray = 0x09, MObject = 0x0A, MXml = 0x0B, MByteArray = 0x0C,
            MVectorInt = 0x0D, MVectorUInt = 0x0E, MVectorDouble = 0x0F, MVectorObject = 0x10, MDictionary = 0x11;

        /// <summary>
        /// The signed 29-bit range an AMF3 integer can hold. For example, 0x10000000 (268435456) is
        /// above IntMax, so WriteValue sends it as a double.
        /// </summary>
        private const int IntMax = 0x0FFFFFFF, IntMin = -0x10000000;

        /// <summary>
        /// Describes an object's class: the sealed member names are in the order their values
        /// follow. The reader keeps each inline Traits in traitsTable so that later objects can
        /// point to it by index.
        /// </summary>
        private class Traits
        {
            public string className;
            public bool dynamic;
            public bool externalizable;
            public List<string> members = new List<string>();
        }

        // ---------------------------------------------------------------- writing

        /// <summary>The APC as one framed message: 4-byte big-endian length, then the AMF3 value.</summary>
        public static byte[] apctoAMF3(object apc)
        {
            // Write runs first so the body length is known before the 4-byte prefix is filled.
            byte[] body = Write(apc);
            byte[] framed = new byte[body.Length + 4];
            // Big-endian length prefix. For example, a 300-byte body gives the bytes 00 00 01 2C.
            framed[0] = (byte)(body.Length >> 24);
            framed[1] = (byte)(body.Length >> 16);
            framed[2] = (byte)(body.Length >> 8);
            framed[3] = (byte)body.Length;
            Buffer.BlockCopy(body, 0, framed, 4, body.Length);
            return framed;
        }

        /// <summary>One AMF3 value, unframed.</summary>
        public static byte[] Write(object value)
        {
            // A new Writer per message means its reference indexes start at 0, just as Read
            // restarts its tables for each message.
            var writer = new Writer();
            writer.WriteValue(value);
            return writer.stream.ToArray();
        }

        private class Writer
        {
            public readonly MemoryStream stream = new MemoryStream();
            private readonly Dictionary<string, int> strings = new Dictionary<string, int>();
            /// <summary>
            /// Objects are matched by identity, so two distinct lists that compare equal are still
            /// written separately.
            /// </summary>
            private readonly Dictionary<object, int> objects = new Dictionary<object, int>(ReferenceComparer.Instance);
            /// <summary>
            /// Keyed by the string WriteTraits builds from the class name, the dynamic flag and the
            /// member names.
            /// </summary>
            private readonly Dictionary<string, int> traits = new Dictionary<string, int>();

            public void WriteValue(object value)
            {
                // DBNull is written the same as null.
                if (value == null || value is DBNull) { stream.WriteByte(MNull); return; }
                if (value is bool) { stream.WriteByte((bool)value ? MTrue : MFalse); return; }
                if (value is string) { stream.WriteByte(MString); WriteString((string)value); return; }
                // An enum falls through to the integer branch as its Int32 value.
                if (value is Enum) value = Convert.ToInt32(value);
                if (value is int || value is short || value is byte || value is sbyte || value is ushort)
                {
                    int i = Convert.ToInt32(value);
                    // Masking sends negative values as 29-bit two's complement. For example, -1
                    // becomes 0x1FFFFFFF, written as FF FF FF FF, and ReadValue sign-extends it
                    // back to -1.
                    if (i >= IntMin && i <= IntMax) { stream.WriteByte(MInteger); WriteU29(i & 0x1FFFFFFF); return; }
                    stream.WriteByte(MDouble); WriteDouble(i); return;
                }
                // These types always go as a double, even when the value would fit an AMF3
                // integer.
                if (value is long || value is uint || value is ulong || value is float || value is double || value is decimal)
                {
                    stream.WriteByte(MDouble); WriteDouble(Convert.ToDouble(value)); return;
                }
                if (value is char) { stream.WriteByte(MString); WriteString(value.ToString()); return; }
                if (value is DateTime)
                {
                    stream.WriteByte(MDate);
                    // Header 1 marks an inline date. The date is not entered in the objects table.
                    WriteU29(1);
                    // Milliseconds since the Unix epoch in UTC. For example, 1970-01-01 00:00:01
                    // UTC gives 1000.0. ToUniversalTime treats an Unspecified kind as local time.
                    WriteDouble((((DateTime)value).ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds);
                    return;
                }
                // This test must stay before the IList test, because byte[] also implements IList.
                if (value is byte[])
                {
                    stream.WriteByte(MByteArray);
                    if (WriteObjectRef(value)) return;
                    var bytes = (byte[])value;
                    // The low bit 1 means inline data, not a reference. For example, 5 bytes give
                    // header 0x0B.
                    WriteU29((bytes.Length << 1) | 1);
                    stream.Write(bytes, 0, bytes.Length);
                    return;
                }
                // IDictionary is tested before IList, so a type implementing both is written as an
                // object.
                if (value is IDictionary) { WriteAssociative((IDictionary)value); return; }
                if (value is IList) { WriteList((IList)value); return; }
                // Everything not matched above is written by reflection as a typed object.
                WriteTyped(value);
            }

            private void WriteList(IList list)
            {
                stream.WriteByte(MArray);
                if (WriteObjectRef(list)) return;
                // The header holds the dense count; for example, 3 items give 7. The empty string
                // after it ends the (absent) associative part, so ReadArray returns an ArrayList.
                WriteU29((list.Count << 1) | 1);
                WriteString("");
                foreach (var item in list)
                    WriteValue(item);
            }

            /// <summary>A dictionary goes as an anonymous dynamic object: its keys become member names.</summary>
            private void WriteAssociative(IDictionary dict)
            {
                stream.WriteByte(MObject);
                if (WriteObjectRef(dict)) return;
                // Anonymous dynamic traits with no sealed members produce the header byte 0x0B,
                // and ReadObject turns this into a Hashtable.
                WriteTraits(new Traits { className = "", dynamic = true });
                foreach (DictionaryEntry entry in dict)
                {
                    string key = Convert.ToString(entry.Key, System.Globalization.CultureInfo.InvariantCulture);
                    // Null or empty keys are skipped, because an empty name is the terminator of
                    // the dynamic member list.
                    if (string.IsNullOrEmpty(key)) continue;
                    WriteString(key);
                    WriteValue(entry.Value);
                }
                WriteString("");
            }

            private void WriteTyped(object value)
            {
                stream.WriteByte(MObject);
                if (WriteObjectRef(value)) return;
                var type = value.GetType();
                var members = Members(type);
                // An empty wire name makes the object anonymous, so this class's reader yields a
                // Hashtable for it.
                var traitsInfo = new Traits { className = WireName(type), dynamic = false };
                foreach (var member in members) traitsInfo.members.Add(member.Name);
                WriteTraits(traitsInfo);
                foreach (var member in members)
                    WriteValue(member is FieldInfo ? ((FieldInfo)member).GetValue(value) : ((PropertyInfo)member).GetValue(value, null));
            }

            private void WriteTraits(Traits t)
            {
                string key = t.className + "|" + t.dynamic + "|" + string.Join(",", t.members.ToArray());
                int index;
                if (traits.TryGetValue(key, out index))
                {
                    // Bit 0 set means an inline object and bit 1 clear means a traits reference.
                    // For example, index 2 gives 0x09.
                    WriteU29((index << 2) | 1);
                    return;
                }
                // The current Count is the next free index, which matches the reader appending to
                // traitsTable.
                traits[key] = traits.Count;
                // Member count shifted by 4, the dynamic flag 0x08, and 0x03 for inline object
                // with inline traits. For example, two sealed members give 0x23.
                WriteU29((t.members.Count << 4) | (t.dynamic ? 0x08 : 0) | 0x03);
                WriteString(t.className);
                foreach (var member in t.members)
                    WriteString(member);
            }

            /// <summary>
            /// Returns true after writing a reference, so callers stop. For example, the first
            /// object seen gets index 0, and writing it again emits the single byte 0x00.
            /// </summary>
            private bool WriteObjectRef(object value)
            {
                int index;
                if (objects.TryGetValue(value, out index))
                {
                    WriteU29(index << 1);
                    return true;
                }
                // The value is registered before its contents are written, so a self-reference
                // inside it resolves to this index.
                objects[value] = objects.Count;
                return false;
            }

            private void WriteString(string s)
            {
                // The empty string is always inline (header 1) and never takes a table slot;
                // ReadString mirrors this.
                if (s.Length == 0) { WriteU29(1); return; }
                int index;
                if (strings.TryGetValue(s, out index)) { WriteU29(index << 1); return; }
                strings[s] = strings.Count;
                var bytes = Encoding.UTF8.GetBytes(s);
                // The header carries the UTF-8 byte length, not the character count. For example,
                // "é" is 2 bytes, so the header is 5.
                WriteU29((bytes.Length << 1) | 1);
                stream.Write(bytes, 0, bytes.Length);
            }

            private void WriteU29(int v)
            {
                // Uses 1 to 3 bytes of 7 bits with a continuation bit, or 4 bytes where the last
                // carries a full 8 bits. For example, 200 becomes 0x81 0x48.
                v &= 0x1FFFFFFF;
                if (v < 0x80) stream.WriteByte((byte)v);
                else if (v < 0x4000) { stream.WriteByte((byte)(((v >> 7) & 0x7F) | 0x80)); stream.WriteByte((byte)(v & 0x7F)); }
                else if (v < 0x200000)
                {
                    stream.WriteByte((byte)(((v >> 14) & 0x7F) | 0x80));
                    stream.WriteByte((byte)(((v >> 7) & 0x7F) | 0x80));
                    stream.WriteByte((byte)(v & 0x7F));
                }
                else
                {
                    stream.WriteByte((byte)(((v >> 22) & 0x7F) | 0x80));
                    stream.WriteByte((byte)(((v >> 15) & 0x7F) | 0x80));
                    stream.WriteByte((byte)(((v >> 8) & 0x7F) | 0x80));
                    stream.WriteByte((byte)(v & 0xFF));
                }
            }

            private void WriteDouble(double d)
            {
                var bytes = BitConverter.GetBytes(d);
                // AMF3 doubles are big-endian IEEE 754.
                if (BitConverter.IsLittleEndian) System.Array.Reverse(bytes);
                stream.Write(bytes, 0, 8);
            }
        }

        /// <summary>
        /// Returning "" makes the object anonymous on the wire.
        /// </summary>
        private static string WireName(Type type)
        {
            string name;
            if (sendClassNameIndex.TryGetValue(type, out name))
                return name;
            foreach (var pair in classNameIndex)
                if (pair.Value == type)
                    return pair.Key;
            return "";
        }

        /// <summary>The members a class carries on the wire: public instance fields, then readable and writable properties.</summary>
        private static List<MemberInfo> Members(Type type)
        {
            // Only public members are written, although SetMember on the reading side also accepts
            // non-public ones.
            var list = new List<MemberInfo>();
            foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
                if (!field.IsInitOnly && !field.IsLiteral)
                    list.Add(field);
            foreach (var property in type.GetProperties(BindingFlags.Instance | BindingFlags.Public))
                if (property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0)
                    list.Add(property);
            return list;
        }

        /// <summary>
        /// Identity comparison for the Writer's object table, using the runtime's identity hash
        /// rather than any overridden GetHashCode.
        /// </summary>
        private sealed class ReferenceComparer : IEqualityComparer<object>
        {
            public static readonly ReferenceComparer Instance = new ReferenceComparer();
            public new bool Equals(object a, object b) { return ReferenceEquals(a, b); }
            public int GetHashCode(object o) { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o); }
        }

        // ---------------------------------------------------------------- reading

        private byte[] data;
        /// <summary>
        /// Reading state is kept per instance; Read resets all of it before each message.
        /// </summary>
        private int position;
        private List<string> stringTable;
        private List<object> objectTable;
        private List<Traits> traitsTable;

        /// <summary>
        /// Decodes one framed message (4-byte big-endian length, then one AMF3 value); a buffer
        /// whose first four bytes are not its own length is read as an unframed value.
        /// </summary>
        public object Read(byte[] buffer)
        {
            // The tables are cleared so reference indexes never point into an earlier message.
            data = buffer;
            position = 0;
            stringTable = new List<string>();
            objectTable = new List<object>();
            traitsTable = new List<Traits>();
            if (buffer.Length >= 4)
            {
                int length = (buffer[0] << 24) | (buffer[1] << 16) | (buffer[2] << 8) | buffer[3];
                // The prefix is used only when it equals the rest of the buffer exactly; otherwise
                // decoding starts at offset 0. Bytes after the value are not examined.
                if (length == buffer.Length - 4)
                    position = 4;
            }
            return ReadValue();
        }

        private object ReadValue()
        {
            byte marker = ReadByte();
            switch (marker)
            {
                case MUndefined:
                case MNull:
                    return null;
                case MFalse:
                    return false;
                case MTrue:
                    return true;
                case MInteger:
                {
                    int v = ReadU29();
                    // Sign-extends bit 28. For example, 0x1FFFFFFF becomes -1 and 0x0FFFFFFF stays
                    // 268435455.
                    return (v & 0x10000000) != 0 ? v - 0x20000000 : v;
                }
                case MDouble:
                    return ReadDouble();
                case MString:
                    return ReadString();
                case MXmlDoc:
                case MXml:
                {
                    int header = ReadU29();
                    // A low bit of 0 means the rest of the header is an index into objectTable.
                    if ((header & 1) == 0) return objectTable[header >> 1];
                    // XML is returned as a plain string but still takes an object table slot.
                    string xml = ReadUtf8(header >> 1);
                    objectTable.Add(xml);
                    return xml;
                }
                case MDate:
                {
                    int header = ReadU29();
                    if ((header & 1) == 0) return objectTable[header >> 1];
                    // The result has DateTimeKind.Utc.
                    var date = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(ReadDouble());
                    objectTable.Add(date);
                    return date;
                }
                case MArray:
                    return ReadArray();
                case MObject:
                    return ReadObject();
                case MByteArray:
                {
                    int header = ReadU29();
                    if ((header & 1) == 0) return objectTable[header >> 1];
                    var bytes = new byte[header >> 1];
                    // Take bounds-checks and advances first, so the copy reads from position minus
                    // length.
                    Take(bytes.Length);
                    Buffer.BlockCopy(data, position - bytes.Length, bytes, 0, bytes.Length);
                    objectTable.Add(bytes);
                    return bytes;
                }
                case MVectorInt:
                case MVectorUInt:
                case MVectorDouble:
                case MVectorObject:
                    return ReadVector(marker);
                case MDictionary:
                {
                    int header = ReadU29();
                    if ((header & 1) == 0) return objectTable[header >> 1];
                    var table = new Hashtable();
                    // The table is added before its pairs are read so nested references to it
                    // resolve.
                    objectTable.Add(table);
                    // The weak-keys flag is read and discarded.
                    ReadByte(); // weak keys
                    for (int i = 0; i < header >> 1; i++)
                    {
                        object key = ReadValue();
                        object value = ReadValue();
                        // Pairs with a null key are dropped, because Hashtable cannot hold a null
                        // key.
                        if (key != null) table[key] = value;
                    }
                    return table;
                }
                default:
                    // Any other marker, including values above 0x11, aborts the whole Read and
                    // reports the offset.
                    throw new InvalidDataException("AMF3: unknown marker 0x" + marker.ToString("X2") + " at " + (position - 1));
            }
        }

        private object ReadArray()
        {
            int header = ReadU29();
            if ((header & 1) == 0) return objectTable[header >> 1];
            int denseCount = header >> 1;
            // An empty first key means a pure dense array, returned as an ArrayList.
            string key = ReadString();
            if (key.Length == 0)
            {
                var list = new ArrayList(denseCount);
                // The list is registered before its elements so references nested inside resolve
                // to it.
                objectTable.Add(list);
                for (int i = 0; i < denseCount; i++)
                    list.Add(ReadValue());
                return list;
            }
            var table = new Hashtable();
            objectTable.Add(table);
            // Named entries come first, then the dense items go into the same Hashtable under int
            // keys. For example, header 5 with key "a" gives {"a": v, 0: x, 1: y}.
            while (key.Length != 0)
            {
                table[key] = ReadValue();
                key = ReadString();
            }
            for (int i = 0; i < denseCount; i++)
                table[i] = ReadValue();
            return table;
        }

        private object ReadObject()
        {
            int header = ReadU29();
            if ((header & 1) == 0) return objectTable[header >> 1];
            Traits traits;
            // Bit 1 clear means header>>2 indexes an earlier traits block from this message.
            if ((header & 2) == 0)
                traits = traitsTable[header >> 2];
            else
            {
                traits = new Traits();
                traits.externalizable = (header & 4) != 0;
                traits.dynamic = (header & 8) != 0;
                traits.className = ReadString();
                // For example, header 0x23 gives two sealed members, not dynamic and not
                // externalizable.
                int count = header >> 4;
                for (int i = 0; i < count; i++)
                    traits.members.Add(ReadString());
                // The traits are stored even when they are externalizable, just before the throw
                // below.
                traitsTable.Add(traits);
            }
            if (traits.externalizable)
                throw new InvalidDataException("AMF3: externalizable class " + traits.className + " is not supported");

            Type type = null;
            if (!string.IsNullOrEmpty(traits.className))
                classNameIndex.TryGetValue(traits.className, out type);
            if (type == null)
            {
                var table = new Hashtable();
                objectTable.Add(table);
                foreach (var member in traits.members)
                    table[member] = ReadValue();
                if (traits.dynamic)
                    for (string name = ReadString(); name.Length != 0; name = ReadString())
                        table[name] = ReadValue();
                return table;
            }

            // Passing true allows a non-public parameterless constructor. A type without one makes
            // Activator throw.
            object instance = Activator.CreateInstance(type, true);
            // The instance is registered before its members are read, so a member that refers back
            // to it gets this instance.
            objectTable.Add(instance);
            foreach (var member in traits.members)
                SetMember(instance, type, member, ReadValue());
            if (traits.dynamic)
                for (string name = ReadString(); name.Length != 0; name = ReadString())
                    SetMember(instance, type, name, ReadValue());
            return instance;
        }

        private object ReadVector(byte marker)
        {
            int header = ReadU29();
            if ((header & 1) == 0) return objectTable[header >> 1];
            int count = header >> 1;
            // The fixed-length flag is read and ignored.
            ReadByte(); // fixed
            var list = new ArrayList(count);
            objectTable.Add(list);
            // Only object vectors carry an element type name; it is read so the stream stays
            // aligned, then dropped.
            if (marker == MVectorObject) ReadString(); // element type name
            for (int i = 0; i < count; i++)
            {
                switch (marker)
                {
                    // Int and uint vector items are raw 4-byte big-endian values, not U29.
                    case MVectorInt: list.Add(ReadInt32()); break;
                    // Reinterprets the same bits. For example, FF FF FF FF gives 4294967295.
                    case MVectorUInt: list.Add((uint)ReadInt32()); break;
                    case MVectorDouble: list.Add(ReadDouble()); break;
                    default: list.Add(ReadValue()); break;
                }
            }
            return list;
        }

        private static void SetMember(object instance, Type type, string name, object value)
        {
            // Fields are tried before properties, and non-public ones are allowed. A readonly
            // field falls through to a property of the same name.
            var field = type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (field != null && !field.IsInitOnly)
            {
                field.SetValue(instance, ConvertTo(value, field.FieldType));
                return;
            }
            var property = type.GetProperty(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // A read-only property or an indexer leaves the value unset without an error.
            if (property != null && property.CanWrite && property.GetIndexParameters().Length == 0)
                property.SetValue(instance, ConvertTo(value, property.PropertyType), null);
        }

        /// <summary>Fits a decoded value to a member's type (numbers, enums, arrays and lists of a type).</summary>
        private static object ConvertTo(object value, Type target)
        {
            if (value == null)
                return target.IsValueType && Nullable.GetUnderlyingType(target) == null ? Activator.CreateInstance(target) : null;
            if (target.IsInstanceOfType(value))
                return value;
            var underlying = Nullable.GetUnderlyingType(target);
            if (underlying != null)
                target = underlying;
            if (target.IsEnum)
                return Enum.ToObject(target, Convert.ToInt64(value));
            if (target == typeof(string))
                return Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
            if (target.IsPrimitive || target == typeof(decimal))
            {
                if (value is double && target != typeof(double) && target != typeof(float) && target != typeof(decimal))
                    value = Math.Round((double)value);
                return Convert.ChangeType(value, target, System.Globalization.CultureInfo.InvariantCulture);
            }
            var list = value as IList;
            if (list != null && target.IsArray)
            {
                var elementType = target.GetElementType();
                // Each element is converted recursively to the array's element type.
                var array = System.Array.CreateInstance(elementType, list.Count);
                for (int i = 0; i < list.Count; i++)
                    array.SetValue(ConvertTo(list[i], elementType), i);
                return array;
            }
            if (list != null && typeof(IList).IsAssignableFrom(target) && !target.IsAbstract && !target.IsInterface)
            {
                var result = (IList)Activator.CreateInstance(target);
                // A generic list takes its first type argument as the element type; a non-generic
                // list gets object.
                var elementType = target.IsGenericType ? target.GetGenericArguments()[0] : typeof(object);
                foreach (var item in list)
                    result.Add(ConvertTo(item, elementType));
                return result;
            }
            var table = value as IDictionary;
            if (table != null && typeof(IDictionary).IsAssignableFrom(target) && !target.IsAbstract && !target.IsInterface)
            {
                var result = (IDictionary)Activator.CreateInstance(target);
                var args = target.IsGenericType ? target.GetGenericArguments() : new[] { typeof(object), typeof(object) };
                foreach (DictionaryEntry entry in table)
                    result[ConvertTo(entry.Key, args[0])] = ConvertTo(entry.Value, args[1]);
                return result;
            }
            // Anything not handled is returned as it is; if it still doesn't fit, the field or
            // property setter throws.
            return value;
        }

        private byte ReadByte()
        {
            Take(1);
            return data[position - 1];
        }

        private void Take(int count)
        {
            // Every read goes through this check, so a short buffer raises InvalidDataException
            // instead of reading past the end.
            if (count < 0 || position + count > data.Length)
                throw new InvalidDataException("AMF3: message ends early");
            position += count;
        }

        private int ReadU29()
        {
            int result = 0;
            for (int i = 0; i < 3; i++)
            {
                byte b = ReadByte();
                if ((b & 0x80) == 0)
                    return (result << 7) | b;
                result = (result << 7) | (b & 0x7F);
            }
            // After three continuation bytes, the fourth byte contributes all 8 of its bits.
            return (result << 8) | ReadByte();
        }

        private int ReadInt32()
        {
            Take(4);
            int p = position - 4;
            // Big-endian, as used by the int and uint vectors.
            return (data[p] << 24) | (data[p + 1] << 16) | (data[p + 2] << 8) | data[p + 3];
        }

        private double ReadDouble()
        {
            Take(8);
            var bytes = new byte[8];
            Buffer.BlockCopy(data, position - 8, bytes, 0, 8);
            if (BitConverter.IsLittleEndian) System.Array.Reverse(bytes);
            return BitConverter.ToDouble(bytes, 0);
        }

        private string ReadString()
        {
            int header = ReadU29();
            // A low bit of 0 means a reference into stringTable.
            if ((header & 1) == 0)
                return stringTable[header >> 1];
            int length = header >> 1;
            // The empty string is not added to the table, matching the Writer, so indexes stay
            // aligned.
            if (length == 0)
                return "";
            string s = ReadUtf8(length);
            stringTable.Add(s);
            return s;
        }

        private string ReadUtf8(int length)
        {
            Take(length);
            // Take advances first, so decoding starts at position minus length.
            return Encoding.UTF8.GetString(data, position - length, length);
        }
    }
}
