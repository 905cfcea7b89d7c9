// Stand-in for Aspose.Email (paid library, not served): the MAPI property bag; a .msg's properties are read from its compound file through OpenMcdf, the storage library MsgReader runs on.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Aspose.Email.Mapi
{
    public static class MapiPropertyTag
    {
        public const long PR_IMPORTANCE = 0x00170003;
    }

    public class PropertyDescriptor
    {
        internal static readonly Guid PSETID_Appointment = new Guid("00062002-0000-0000-C000-000000000046");
        internal static readonly Guid PSETID_Task = new Guid("00062003-0000-0000-C000-000000000046");
        internal static readonly Guid PSETID_Address = new Guid("00062004-0000-0000-C000-000000000046");
        internal static readonly Guid PSETID_Common = new Guid("00062008-0000-0000-C000-000000000046");
        internal static readonly Guid PSETID_Meeting = new Guid("6ED8DA90-450B-101B-98DA-00AA003F1305");
        internal static readonly Guid PS_MAPI = new Guid("00020328-0000-0000-C000-000000000046");
        internal static readonly Guid PS_PUBLIC_STRINGS = new Guid("00020329-0000-0000-C000-000000000046");

        /// <summary>Canonical names of the tagged and numbered named properties the callers look for.</summary>
        static readonly Dictionary<string, string> s_CanonicalNames = new Dictionary<string, string>
        {
            { "1091", "PidTagFlagCompleteTime" },
            { "65E2", "PidTagChangeKey" },
            { PSETID_Task + "8104", "PidLidTaskStartDate" },
            { PSETID_Task + "8105", "PidLidTaskDueDate" },
        };

        /// <summary>The string name of a named property; for numbered ones the canonical name without "PidLid".</summary>
        public string Name { get; internal set; }
        public string CanonicalName { get; internal set; }
        internal Guid PropertySet { get; set; }
        internal int Lid { get; set; } = -1;

        /// <summary>
        /// Only the four tags and numbered named properties in s_CanonicalNames get a name here;
        /// any other property has a null Name and CanonicalName in this stub, while Aspose.Email
        /// names the many properties it knows.
        /// </summary>
        internal static PropertyDescriptor ForTag(long tag)
        {
            s_CanonicalNames.TryGetValue(((tag >> 16) & 0xFFFF).ToString("X4"), out string strCanonical);
            return new PropertyDescriptor { CanonicalName = strCanonical, Name = strCanonical?.Substring(6) };
        }

        internal static PropertyDescriptor ForName(Guid set, int lid, string name)
        {
            if (name != null)
                return new PropertyDescriptor { PropertySet = set, Name = name, CanonicalName = "PidName" + name };
            s_CanonicalNames.TryGetValue(set + lid.ToString("X4"), out string strCanonical);
            return new PropertyDescriptor { PropertySet = set, Lid = lid, CanonicalName = strCanonical, Name = strCanonical?.Substring(6) };
        }
    }

    /// <summary>One property: its tag (id in the high word, type in the low word) and its raw little-endian data.</summary>
    public class MapiProperty
    {
        public MapiProperty(long tag, byte[] data)
        {
            Tag = tag;
            Data = data ?? new byte[0];
            Descriptor = PropertyDescriptor.ForTag(tag);
        }

        public long Tag { get; }
        public byte[] Data { get; }
        public PropertyDescriptor Descriptor { get; internal set; }

        public object GetValue()
        {
            switch ((int)(Tag & 0xFFFF))
            {
                case 0x0002: return BitConverter.ToInt16(Data, 0);
                case 0x0003:
                case 0x000A: return BitConverter.ToInt32(Data, 0);
                case 0x0004: return BitConverter.ToSingle(Data, 0);
                case 0x0005: return BitConverter.ToDouble(Data, 0);
                case 0x0006:
                case 0x0014: return BitConverter.ToInt64(Data, 0);
                case 0x0007: return DateTime.FromOADate(BitConverter.ToDouble(Data, 0));
                case 0x000B: return GetBoolean();
                case 0x001F: return Encoding.Unicode.GetString(Data).TrimEnd('\0');
                case 0x0040:
                    long lFileTime = BitConverter.ToInt64(Data, 0);
                    return lFileTime > 0 && lFileTime < DateTime.MaxValue.ToFileTimeUtc() ? DateTime.FromFileTimeUtc(lFileTime) : DateTime.MinValue;
                case 0x0048: return new Guid(Data.Take(16).ToArray());
                case 0x101F: return Encoding.Unicode.GetString(Data).Split(new[] { '\0' }, StringSplitOptions.RemoveEmptyEntries);
                default: return Data;
            }
        }

        public bool GetBoolean()
        {
            return Data.Length > 0 && Data[0] != 0;
        }

        public int GetInt32()
        {
            return BitConverter.ToInt32(Data, 0);
        }
    }

    public class MapiPropertyCollection : Dictionary<long, MapiProperty>
    {
        public void Add(MapiProperty property)
        {
            this[property.Tag] = property;
        }

        internal T Get<T>(long tag)
        {
            return TryGetValue(tag, out MapiProperty property) && property.GetValue() is T value ? value : default(T);
        }

        internal T GetNamed<T>(Guid set, int lid)
        {
            MapiProperty property = Values.FirstOrDefault(x => x.Descriptor.Lid == lid && x.Descriptor.PropertySet == set);
            return property != null && property.GetValue() is T value ? value : default(T);
        }

        internal void Set(long tag, object value)
        {
            byte[] data;
            switch (value)
            {
                case null: return;
                case string s: data = Encoding.Unicode.GetBytes(s); break;
                case bool b: data = new[] { (byte)(b ? 1 : 0) }; break;
                case int i: data = BitConverter.GetBytes(i); break;
                case DateTime d: data = BitConverter.GetBytes(d.ToFileTimeUtc()); break;
                default: data = (byte[])value; break;
            }
            Add(new MapiProperty(tag, data));
        }
    }

    /// <summary>
    /// Reads the top-level property stream of an Outlook .msg (MS-OXMSG): fixed-size values from
    /// "__properties_version1.0", the others from their "__substg1.0_" streams, and the names of
    /// named properties (0x8000 and up) from "__nameid_version1.0". 8-bit strings become Unicode.
    /// </summary>
    internal static class MsgPropertyReader
    {
        internal static MapiPropertyCollection Read(Stream stream, Encoding string8Encoding)
        {
            MapiPropertyCollection properties = new MapiPropertyCollection();
            using (OpenMcdf.RootStorage root = OpenMcdf.RootStorage.Open(stream, OpenMcdf.StorageModeFlags.LeaveOpen))
            {
                Dictionary<int, PropertyDescriptor> names = ReadNames(root);
                byte[] table = ReadStream(root, "__properties_version1.0") ?? new byte[0];
                // A top-level message's property stream has a 32-byte header, then 16 bytes per property.
                for (int i = 32; i + 16 <= table.Length; i += 16)
                {
                    int iType = BitConverter.ToUInt16(table, i);
                    int iId = BitConverter.ToUInt16(table, i + 2);
                    byte[] data;
                    // Multi-valued properties other than string ones are skipped by this chain, so
                    // this stub never lists them, while Aspose.Email reads them from the .msg as
                    // well.
                    if (iType == 0x001E || iType == 0x001F)
                    {
                        data = ReadStream(root, StreamName(iId, iType));
                        if (data != null && iType == 0x001E)
                            data = Encoding.Unicode.GetBytes(string8Encoding.GetString(data).TrimEnd('\0'));
                        iType = 0x001F;
                    }
                    else if (iType == 0x101E || iType == 0x101F)
                    {
                        // Each value has its own stream, "<name>-0000000N"; the length stream has 4 bytes per value.
                        int iCount = (ReadStream(root, StreamName(iId, iType)) ?? new byte[0]).Length / 4;
                        StringBuilder values = new StringBuilder();
                        for (int n = 0; n < iCount; n++)
                        {
                            byte[] value = ReadStream(root, StreamName(iId, iType) + "-" + n.ToString("X8")) ?? new byte[0];
                            values.Append((iType == 0x101E ? string8Encoding.GetString(value) : Encoding.Unicode.GetString(value)).TrimEnd('\0')).Append('\0');
                        }
                        data = Encoding.Unicode.GetBytes(values.ToString());
                        iType = 0x101F;
                    }
                    else if (iType == 0x0102 || iType == 0x0048)
                        data = ReadStream(root, StreamName(iId, iType));
                    else if ((iType & 0x1000) == 0 && iType != 0x000D)
                        data = table.Skip(i + 8).Take(8).ToArray();
                    else
                        continue;
                    if (data == null)
                        continue;
                    MapiProperty property = new MapiProperty(((long)iId << 16) | (uint)iType, data);
                    if (names.TryGetValue(iId, out PropertyDescriptor descriptor))
                        property.Descriptor = descriptor;
                    properties.Add(property);
                }
            }
            return properties;
        }

        static string StreamName(int id, int type)
        {
            return "__substg1.0_" + id.ToString("X4") + type.ToString("X4");
        }

        static byte[] ReadStream(OpenMcdf.Storage storage, string name)
        {
            if (!storage.TryOpenStream(name, out OpenMcdf.CfbStream stream))
                return null;
            using (stream)
            using (MemoryStream memory = new MemoryStream())
            {
                stream.CopyTo(memory);
                return memory.ToArray();
            }
        }

        /// <summary>Maps property ids 0x8000+n to their property set and number or string name.</summary>
        static Dictionary<int, PropertyDescriptor> ReadNames(OpenMcdf.RootStorage root)
        {
            Dictionary<int, PropertyDescriptor> names = new Dictionary<int, PropertyDescriptor>();
            if (!root.TryOpenStorage("__nameid_version1.0", out OpenMcdf.Storage nameStorage))
                return names;
            byte[] guids = ReadStream(nameStorage, "__substg1.0_00020102") ?? new byte[0];
            byte[] entries = ReadStream(nameStorage, "__substg1.0_00030102") ?? new byte[0];
            byte[] strings = ReadStream(nameStorage, "__substg1.0_00040102") ?? new byte[0];
            for (int i = 0; i + 8 <= entries.Length; i += 8)
            {
                int iNameOrOffset = BitConverter.ToInt32(entries, i);
                int iIndexAndKind = BitConverter.ToInt32(entries, i + 4);
                int iGuidIndex = (iIndexAndKind & 0xFFFF) >> 1;
                Guid set = iGuidIndex == 1 ? PropertyDescriptor.PS_MAPI
                         : iGuidIndex == 2 ? PropertyDescriptor.PS_PUBLIC_STRINGS
                         : guids.Length >= (iGuidIndex - 2) * 16 ? new Guid(guids.Skip((iGuidIndex - 3) * 16).Take(16).ToArray()) : Guid.Empty;
                string strName = null;
                if ((iIndexAndKind & 1) == 1)
                    strName = Encoding.Unicode.GetString(strings, iNameOrOffset + 4, BitConverter.ToInt32(strings, iNameOrOffset));
                names[0x8000 + (int)((uint)iIndexAndKind >> 16)] = PropertyDescriptor.ForName(set, iNameOrOffset, strName);
            }
            return names;
        }
    }
}
